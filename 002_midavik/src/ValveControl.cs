/*
 * Destructible valve on the level with 10 maximum health. When killed, it adds the valve score and
 * raises a score display event. It also counts a statistic once, hides its two intact models in
 * favour of the destroyed one and spawns an oil explosion effect. Awake expects child objects
 * named destroyed, valve and valve2.
 */
using UnityEngine;

public class ValveControl : GameElement
{
	private const float SPREAD_OIL_DISTANCE_SAMPLE = 0.4f;

	private GameObject _oilPrefab;
	private LevelGridControl _levelGridControl;
	private GameObject _myDestoryedModel;
	private GameObject _myMainModel_01;
	private GameObject _myMainModel_02;
	private GameObject _fxOilPrefab;
	private GameObject _fxOilInstant;
	private GameObject _circleEffect;
	private AudioSource _audio;
	private float _countTimeToStopEmit;

	private void Awake()
	{
		this._mbInteractiveObject = base.gameObject.GetComponent<MBInteractiveObject>();
		this.maxHealth = 10f;
		this.initBase(true, false, false);
		this._audio = base.gameObject.AddComponent<AudioSource>();
		this._audio.playOnAwake = false;
		GFTools.prepareAudioSource(this._audio);
		this._audio.loop = true;
		this._fxOilPrefab = (Resources.Load("Oil/Funtain/OilExplode") as GameObject);
		this._levelGridControl = LevelGridControl.getInstance();
		this._myDestoryedModel = this._myTransform.Find("destroyed").gameObject;
		this._myMainModel_01 = this._myTransform.Find("valve").gameObject;
		this._myMainModel_02 = this._myTransform.Find("valve2").gameObject;
	}

	private void Start()
	{
		GameObject original = (GameObject)Resources.Load("LPR_Effects/5");
		// Places a ground effect 0.02 above the valve, keeping the prefab's own rotation.
		this._circleEffect = (GameObjectFactory.InstantiateWithDebug(original, new Vector3?(base.transform.position + Vector3.up * 0.02f), new Quaternion?(original.transform.rotation)) as GameObject);
	}

	public void decreaseHealth(GameElement.DecreaseHealthObject decreaseHealthObject)
	{
		if (this.killed)
		{
			return;
		}
		if (decreaseHealthObject.normalPower == 0f)
		{
			return;
		}
		// normalPower is added to health, after being trimmed so health cannot pass maxHealth. For
		// example, health 8 with power 5 has the power cut to 2, reaching 10. A negative power
		// lowers health, and any result whose integer part is 0 or less, such as -2 or 0.5, is set
		// to 0.
		if (this._health + decreaseHealthObject.normalPower > this.maxHealth)
		{
			decreaseHealthObject.normalPower -= (this._health + decreaseHealthObject.normalPower - this.maxHealth);
		}
		this._health += decreaseHealthObject.normalPower;
		int num = (int)this._health;
		if (num <= 0)
		{
			this._health = 0f;
		}
		if (this._textControl != null)
		{
			this._textControl.changeHpProgress((int)this._health, (int)this.maxHealth, decreaseHealthObject.skillType == DecreaseHealthType.DRAIN);
		}
		this.kill(decreaseHealthObject.delayIfKillAppears);
	}

	public new void killImmedietly(float delay = 0f)
	{
		this.kill(delay);
	}

	/// <summary>
	/// The killed flag makes the score, event and statistic apply once, however often kill,
	/// killImmedietly or decreaseHealth is called.
	/// </summary>
	public void kill(float delay = 0f)
	{
		if (this.killed)
		{
			return;
		}
		if (GamePlay.VALVE_SCORE > 0f)
		{
			GameGlobalVariables.LevelStats.SCORE += GamePlay.VALVE_SCORE;
			// Listeners receive the score first and the valve's transform second.
			CustomEvent customEvent = new CustomEvent("showScoreOverTarget");
			customEvent.addData(GamePlay.VALVE_SCORE);
			customEvent.addData(base.transform);
			GameGlobalEventDispatcher.Instance.dispatchEvent(customEvent);
		}
		JSCallControl.statistics.environmentStatistics.energy_box++;
		if (this._textControl != null)
		{
			this._textControl.changeHpProgress((int)this._health, (int)this.maxHealth, false);
		}
		this.killed = true;
		this.turnOnDestoryedModel();
	}

	/// <summary>
	/// The destroyed model is optional here, but both intact models must exist.
	/// </summary>
	public void turnOnDestoryedModel()
	{
		if (this._myDestoryedModel != null)
		{
			this._myDestoryedModel.renderer.enabled = true;
		}
		this._myMainModel_01.renderer.enabled = false;
		this._myMainModel_02.renderer.enabled = false;
		this._fxOilInstant = (GameObjectFactory.InstantiateWithDebug(this._fxOilPrefab, new Vector3?(this._myTransform.position), new Quaternion?(this._myTransform.rotation)) as GameObject);
		this._countTimeToStopEmit = 5f;
	}
}
