/*
 * Runs one destructible energy-knot generator. Start picks the drain point, the animation and the
 * renderers to hide for the current myID, and builds an energy-knot shield effect when the level
 * has one. decreaseHealth takes only DRAIN hits: while the shield is up it just tints the shield
 * red through a per-frame timer, and otherwise it adds hit power to _health until maxHealth is
 * reached. kill then runs destoryObject and waitForSecondsBeforeDestory in turn, which spawn
 * effects, release the 3x3 grid tiles, drop loot and finally unregister and destroy the object.
 */
using System;
using System.Collections;
using UnityEngine;

public class GeneratorControl : GameElement
{
	private void Awake()
	{
		this.initBase(true, true, false);
		this.getMaterials();
	}

	private void Start()
	{
		// Puts the generator on layer 25 and publishes it through the static _cachedInstance
		// before any other setup.
		base.gameObject.layer = 25;
		_cachedInstance = this;
		GameObject original = (GameObject)Resources.Load("HitFX/HitFx");
		GameObject gameObject = (GameObject)GameObjectFactory.InstantiateWithDebug(original, base.transform.position, base.transform.rotation);
		gameObject.transform.parent = base.transform;
		this._isTargetOnMe = false;
		// Has two slots. Only the 0x1F5 variant fills them, and destoryObject destroys just the
		// non-null entries.
		this._objectsToBeTurnoffOnDestoryArray = new Renderer[2];
		this._dstTransformForDrain = base.transform;
		// Offset that places the shield effect on this variant's model: (0, 0.02, 0) for 0x1F5,
		// (-0.2, 0.27, -0.05) for the final else branch, and zero for 0x3F1 and 0x423.
		Vector3 b = Vector3.zero;
		// Id 6 is not matched by any branch of the chain below, so it also gets the else-branch
		// offset and root Animation. It differs only in its drain point.
		if (this.myID == 6)
		{
			this._dstTransformForDrain = base.transform.Find("generator");
		}
		if (this.myID == 0x1F5)
		{
			b.y = 0.02f;
			this._objectsToBeTurnoffOnDestoryArray[0] = base.transform.Find("armored_energy_knot").transform.Find("Cylinder003").renderer;
			this._objectsToBeTurnoffOnDestoryArray[1] = base.transform.Find("armored_energy_knot").transform.Find("energy_knot_leg_1").renderer;
			this._myAnimation = base.transform.Find("armored_energy_knot").gameObject.GetComponent<Animation>();
		}
		else if (this.myID == 0x3F1)
		{
			this._myAnimation = base.transform.Find("drilling node").animation;
		}
		else if (this.myID == 0x423)
		{
			this._myAnimation = base.transform.Find("generator").GetComponent<Animation>();
		}
		else
		{
			b.y = 0.27f;
			b.x = -0.2f;
			b.z = -0.05f;
			this._objectsToBeTurnoffOnDestoryArray[0] = null;
			this._objectsToBeTurnoffOnDestoryArray[1] = null;
			this._myAnimation = base.GetComponent<Animation>();
		}
		// A missing Animation is logged but not guarded, and Update and playAnimation dereference
		// _myAnimation.
		if (this._myAnimation == null)
		{
			Debug.Log(base.gameObject.name + " : NULL ANIM");
		}
		this._contextPausingManager = ContextPausingManager.getInstance();
		this._myTransform = base.gameObject.GetComponent<Transform>();
		this._lootControl = LootControl.getInstance();
		this._cameraMovement = CameraMovement.getInstance();
		this._myAudio = base.GetComponent<AudioSource>();
		GFTools.prepareAudioSource(this._myAudio);
		// Grid cell of the generator as [x, z] rounded to integers. destoryObject releases the 3x3
		// block of tiles around it.
		this._myPosition = new int[2];
		this._myPosition[0] = MathTools.getRoundedInt(base.transform.position.x);
		this._myPosition[1] = MathTools.getRoundedInt(base.transform.position.z);
		this._gridReservationManager = GridReservationManager.getInstance();
		this._soundControl = new BaseSoundControl(base.gameObject, SoundNames.GENERATOR_DICT, "Sounds/Generators/", true);
		this._gridControl = GridControl.getInstance();
		this._playerBulletMaker = BulletMaker.getInstance();
		this._main = Main.getInstance();
		if (this._main.energyKnotsHaveShield())
		{
			this._main.addEventListener("energy_knot_shield_is_destroyed", new FMonoBehaviour.EventFunc(this.energyKnotShieldIsDestroyed));
			// The shield is instantiated without a parent, so it is not destroyed along with the
			// generator. OnDestroy and energyKnotShieldIsDestroyed remove it.
			this._shieldEffect = (GameObject)GameObjectFactory.InstantiateWithDebug(Resources.Load("ShieldEnergyKnotoEffect/EnergyKnotShield"), null, null);
			// Height is the ground level times 5 plus the variant offset. For example, level 1
			// with the else-branch offset gives y = 5.27.
			this._shieldEffect.transform.position = b + new Vector3(base.transform.position.x, this._mbInteractiveObject.getLevel() * 5f, base.transform.position.z);
			// Keeps the shield's starting tint as the colour that updateShieldEffectColor fades
			// away from.
			this._initShieldColor = this._shieldEffect.transform.Find("default").renderer.material.GetColor("_TintColor");
		}
		this.playAnimation("GeneratorTesla", 1f, 0f, true);
		if (GameGlobalVariables.EasterEggs.ENEMY_PAPER)
		{
			base.transform.localScale = new Vector3(base.transform.localScale.x, base.transform.localScale.y, 0.01f);
		}
		// Begins the self-rescheduling loop-sound coroutine right away. destoryObject stops it by
		// name.
		base.StartCoroutine("waitBeforeNextLoopSound", 0f);
	}

	/// <summary>
	/// Drain effects aim here: the child "generator" for id 6, otherwise the generator's own
	/// transform.
	/// </summary>
	public override Transform getDstPointForDrain()
	{
		return this._dstTransformForDrain;
	}

	private IEnumerator waitBeforeNextLoopSound(float delay)
	{
		yield return new WaitForSeconds(delay);
		this._soundControl.playSound("GeneratorLoop", -1, false, false, false, false, false);
		// The integer overload of Random.Range excludes the maximum, so the next loop sound plays
		// after 5 or 6 seconds.
		base.StartCoroutine("waitBeforeNextLoopSound", (float)UnityEngine.Random.Range(5, 7));
		yield break;
	}

	private void energyKnotShieldIsDestroyed(CustomEvent e)
	{
		// Guards against a second shield-destroyed event, or against a shield that was never
		// created.
		if (this._shieldEffect == null)
		{
			return;
		}
		this._shieldEffect.transform.Find("default").GetComponent<EnergyKnotShieldEffect>().destroy();
		// Clearing the reference also makes a running updateShieldEffectColor timer stop on its
		// next tick.
		this._shieldEffect = null;
	}

	public void setID(int pValue)
	{
		this.myID = pValue;
	}

	/// <summary>
	/// Reads the id from the interactive object, which replaces any value set by setID. Ids 0x3F1
	/// and 0x423 share the _04 health and score. Any other id leaves maxHealth and
	/// scoreForThisElement as they were before the health bar is initialised.
	/// </summary>
	public void setTheHealthAndScoreAdd()
	{
		this.myID = this._mbInteractiveObject.interactiveObject.getId();
		switch (this.myID)
		{
		case 6:
			this.maxHealth = GamePlay.Enemy.ENERGY_KNOT_01_MAX_HEALTH;
			this.scoreForThisElement = GamePlay.Score.SCORE_ON_ENERGY_KNOT_01_KILLED_ADDVALUE;
			break;
		case 0x1F5:
			this.maxHealth = GamePlay.Enemy.ENERGY_KNOT_02_MAX_HEALTH;
			this.scoreForThisElement = GamePlay.Score.SCORE_ON_ENERGY_KNOT_02_KILLED_ADDVALUE;
			break;
		case 0x3F1:
			this.maxHealth = GamePlay.Enemy.ENERGY_KNOT_04_MAX_HEALTH;
			this.scoreForThisElement = GamePlay.Score.SCORE_ON_ENERGY_KNOT_04_KILLED_ADDVALUE;
			break;
		case 0x423:
			this.maxHealth = GamePlay.Enemy.ENERGY_KNOT_04_MAX_HEALTH;
			this.scoreForThisElement = GamePlay.Score.SCORE_ON_ENERGY_KNOT_04_KILLED_ADDVALUE;
			break;
		}
		this.inithealthBar();
	}

	private void Update()
	{
		// Freezes the generator while any menu is open, including its animation restarts.
		if (GameGlobalVariables.MenuElements.cheakIfOtherMenuElementIsOn("anyMenu"))
		{
			return;
		}
		base.OnMouseUpOutsideOffScreen();
		// Restarts the tesla loop with a 0.5 s cross-fade whenever it has stopped.
		if (!this._myAnimation.IsPlaying("GeneratorTesla"))
		{
			this.playAnimation("GeneratorTesla", 1f, 0.5f, true);
		}
	}

	private IEnumerator waitBeforeSwitchOffUpperBeam(float delay)
	{
		yield return new WaitForSeconds(delay);
		this.switchFireOfUpperBeam(false);
		yield break;
	}

	private void OnDestroy()
	{
		// Unity's bool conversion on the GameObject also skips a shield that was already destroyed
		// elsewhere.
		if (this._shieldEffect)
		{
			UnityEngine.Object.Destroy(this._shieldEffect);
		}
		this._soundControl = null;
		this._gridReservationManager = null;
		this._main = null;
		this._myAnimation = null;
		this.lightnigBolt = null;
		this.lightningBoltLight = null;
		this.lightnigBoltParticleRenderer = null;
		this.lightnigBoltParticleRendererArray = null;
		this.myGroundCrack = null;
		this._myAudio = null;
		this._lootControl = null;
		this._objectsToBeTurnoffOnDestoryArray = null;
		this._cameraMovement = null;
		this.transmittersOnLevel = null;
		this._shieldEffect = null;
		this._shieldEffectTimer = null;
	}

	/// <summary>
	/// Runs every frame from _shieldEffectTimer. It lerps the tint from _initShieldColor toward
	/// (0.6, 0, 0), keeping the alpha. During the first 0.3 s after the timer starts it ramps in;
	/// for example, at 0.15 s t = 0.5, so red sits halfway to 0.6. After that, intensity is 2 -
	/// (time since last hit)/0.3, which Mathf.Lerp clamps: full red up to 0.3 s after a hit, 0.5 at
	/// 0.45 s and none at 0.6 s.
	/// </summary>
	private void updateShieldEffectColor()
	{
		if (this._shieldEffect == null)
		{
			FTimer.destroyTimer(ref this._shieldEffectTimer);
			return;
		}
		Color color = this._shieldEffect.transform.Find("default").renderer.material.GetColor("_TintColor");
		float num = 0.3f;
		float num2 = this._shieldEffectTimer.getInitTime();
		Color value;
		if (Time.time - num2 > num)
		{
			float num3 = 1f - ((Time.time - this._lastTimeDecreaseHealth) * (1f / num) - 1f);
			value = new Color(Mathf.Lerp(this._initShieldColor.r, 0.6f, num3), Mathf.Lerp(this._initShieldColor.g, 0f, num3), Mathf.Lerp(this._initShieldColor.b, 0f, num3), color.a);
		}
		else
		{
			float t = (Time.time - num2) * (1f / num);
			value = new Color(Mathf.Lerp(this._initShieldColor.r, 0.6f, t), Mathf.Lerp(this._initShieldColor.g, 0f, t), Mathf.Lerp(this._initShieldColor.b, 0f, t), color.a);
		}
		this._shieldEffect.transform.Find("default").renderer.material.SetColor("_TintColor", value);
		// Once 0.6 s pass without a new hit, the tint has reached the initial colour, so the timer
		// is destroyed. The next hit creates a fresh one.
		if (Time.time - this._lastTimeDecreaseHealth > 2f * num)
		{
			FTimer.destroyTimer(ref this._shieldEffectTimer);
		}
	}

	public void decreaseHealth(GameElement.DecreaseHealthObject decreaseHealthObject)
	{
		// Every skill except DRAIN is ignored, so _isKilledByDrain below is always true when set
		// from here.
		if (decreaseHealthObject.skillType != DecreaseHealthType.DRAIN)
		{
			return;
		}
		if (this._main.energyKnotsHaveShield())
		{
			// Repeated hits only move this timestamp, which keeps an existing tint timer alive
			// instead of creating a second one.
			this._lastTimeDecreaseHealth = Time.time;
			if (this._shieldEffectTimer != null)
			{
				return;
			}
			this._shieldEffectTimer = FTimer.createUpdateTimer(new FTimer.ActionOnTimer(this.updateShieldEffectColor));
			return;
		}
		else
		{
			if (decreaseHealthObject.normalPower == 0f)
			{
				return;
			}
			if (this.killed)
			{
				return;
			}
			// Throttles the hit sound to at most one per CRYSTAL_COOLDOWN seconds.
			if (Time.time >= this._lastTimePlayedHitSound + DevicesLevelValues.CRYSTAL_COOLDOWN)
			{
				this._lastTimePlayedHitSound = Time.time;
				this._soundControl.playSound(new SoundParams("GeneratorHit", -1, false, false, true, false, false, default(Vector3), string.Empty, 0, false, 0.1f));
			}
			this.askForSupport();
			// Damage is added to _health, and the knot dies once _health reaches maxHealth. The
			// bar receives the truncated integer value, and a total of zero or less is stored as
			// 0.
			this._health += decreaseHealthObject.normalPower;
			int num = (int)this._health;
			if (num <= 0)
			{
				this._health = 0f;
			}
			this._textControl.changeHpProgress(num, (int)this.maxHealth, decreaseHealthObject.skillType == DecreaseHealthType.DRAIN);
			if (this._health >= this.maxHealth)
			{
				this._isKilledByDrain = (decreaseHealthObject.skillType == DecreaseHealthType.DRAIN);
				this.kill(decreaseHealthObject.delayIfKillAppears);
			}
			return;
		}
	}

	public void killImmedietly(float delay = 0f)
	{
		this.kill(delay);
	}

	/// <summary>
	/// Repeated calls are ignored once killed is set. Whatever delay is passed in is replaced with
	/// 0.7 s, and removal then starts after a random 0.35 to 0.7 s.
	/// </summary>
	public void kill(float delay = 0f)
	{
		if (this.killed)
		{
			return;
		}
		this._cameraMovement.turnShakeForSeconds(GamePlay.GameElements.CAMERA_SHAKE_ON_GENERATOR_KILL);
		DynamicSoundObject dynamicSoundObject = new DynamicSoundObject(GameObjectFactory.getGameObject(PrefabEnum.DYNAMIC_SOUND_DESTROY_WITH_DRAIN, true, new Vector3?(base.gameObject.transform.position), default(Quaternion?), new float?(3f), null));
		dynamicSoundObject.playSound(SoundParams.getDefaultWithSoundType("rDrainDestr"));
		this._gridControl.soundControl.playSoundIncludingDelay(SoundParams.getDefaultWithSoundType("pNodeDrained"), GameGlobalVariables.Sounds.Random.CHANCE);
		GameGlobalVariables.LevelStats.IncreaseDrainComboMultiplier();
		GameGlobalVariables.LevelStats.AddDrainScoreForKill(this.scoreForThisElement);
		// The collider is disabled at once so the dying knot stops receiving hits and targeting
		// during the removal delay.
		base.gameObject.GetComponent<Collider>().enabled = false;
		this.killed = true;
		delay = 0.7f;
		if (this._isKilledByDrain)
		{
			OnGroundDrainEffect.run(this._dstTransformForDrain.position - Vector3.up * 0.45f);
		}
		DestroyRobotMangaExplosion.createEffectAtPosition(base.transform, delay);
		if (this._hitByReflectedFire)
		{
			JSCallControl.statistics.mirrorStatistics.enemies++;
		}
		this._main.decreaseObjectives(Main.ObjectiveType.GENERATOR);
		base.StartCoroutine("destoryObject", UnityEngine.Random.Range(delay / 2f, delay));
	}

	/// <summary>
	/// Places flowers, or a grass plane on low-end devices, at the knot's ground height before
	/// waiting. Afterwards it hides the listed renderers and releases the centre tile and its eight
	/// neighbours at the knot's level. It also detaches the ground crack so it outlives the knot,
	/// stops the loop sound and drops loot only when energyOnDrop is positive.
	/// </summary>
	private IEnumerator destoryObject(float delay)
	{
		if (!DeviceDetector.isLowEndDevice())
		{
			GameObjectFactory.getGameObject(PrefabEnum.KNOT_FLOWERS, true, new Vector3?(new Vector3(base.transform.position.x, 0.83f + this._mbInteractiveObject.getLevel() * 5f, base.transform.position.z)), new Quaternion?(base.transform.rotation), null, null);
		}
		else
		{
			GameObjectFactory.getGameObject(PrefabEnum.GRASS_PLANE, true, new Vector3?(new Vector3(base.transform.position.x, 0.08f + this._mbInteractiveObject.getLevel() * 5f, base.transform.position.z)), new Quaternion?(base.transform.rotation), null, null);
		}
		this.cheackAndAddMuliplyedScore(0f);
		yield return new WaitForSeconds(delay);
		// Clears the aim flag on this generator and the global player aiming flag in one
		// assignment.
		this.iAmAimed = (GameGlobalVariables.PLAYER_IS_AIMING = false);
		GameObjectFactory.getGameObject(PrefabEnum.DYNAMIC_SOUND_DESTROY_GENERATOR, true, new Vector3?(base.transform.position + new Vector3(0f, 0.9f, 0f)), new Quaternion?(base.transform.rotation), new float?(3f), null);
		for (int i = 0; i < this._objectsToBeTurnoffOnDestoryArray.Length; i++)
		{
			if (this._objectsToBeTurnoffOnDestoryArray[i])
			{
				UnityEngine.Object.Destroy(this._objectsToBeTurnoffOnDestoryArray[i].gameObject);
			}
		}
		base.GetComponent<Collider>().enabled = false;
		this._gridReservationManager.fillTileWithMe(0, this._myPosition[0], this._myPosition[1], this._mbInteractiveObject.getLevel(), base.gameObject, false);
		this._gridReservationManager.fillTileWithMe(0, this._myPosition[0], this._myPosition[1] - 1, this._mbInteractiveObject.getLevel(), base.gameObject, false);
		this._gridReservationManager.fillTileWithMe(0, this._myPosition[0] - 1, this._myPosition[1] - 1, this._mbInteractiveObject.getLevel(), base.gameObject, false);
		this._gridReservationManager.fillTileWithMe(0, this._myPosition[0] - 1, this._myPosition[1], this._mbInteractiveObject.getLevel(), base.gameObject, false);
		this._gridReservationManager.fillTileWithMe(0, this._myPosition[0] - 1, this._myPosition[1] + 1, this._mbInteractiveObject.getLevel(), base.gameObject, false);
		this._gridReservationManager.fillTileWithMe(0, this._myPosition[0], this._myPosition[1] + 1, this._mbInteractiveObject.getLevel(), base.gameObject, false);
		this._gridReservationManager.fillTileWithMe(0, this._myPosition[0] + 1, this._myPosition[1] + 1, this._mbInteractiveObject.getLevel(), base.gameObject, false);
		this._gridReservationManager.fillTileWithMe(0, this._myPosition[0] + 1, this._myPosition[1], this._mbInteractiveObject.getLevel(), base.gameObject, false);
		this._gridReservationManager.fillTileWithMe(0, this._myPosition[0] + 1, this._myPosition[1] - 1, this._mbInteractiveObject.getLevel(), base.gameObject, false);
		if (this.myGroundCrack)
		{
			this.myGroundCrack.transform.parent = null;
		}
		this._soundControl.stopSound("GeneratorLoop");
		base.StopCoroutine("waitBeforeNextLoopSound");
		this._soundControl.playSound("GeneratorHit", -1, false, false, false, false, false);
		this._gridControl.tunrOnOffGridCursor(true, false);
		if (this.energyOnDrop > 0f)
		{
			this._lootControl.generateLootInMyPosition(base.transform.position, this._mbInteractiveObject.getLevel(), this.energyOnDrop, false);
		}
		JSCallControl.statistics.environmentStatistics.generator++;
		// Final removal waits another ON_DESTROY_DELAY_GENERATOR seconds so the effects and the
		// hit sound can play out.
		base.StartCoroutine("waitForSecondsBeforeDestory", GamePlay.Enemy.ON_DESTROY_DELAY_GENERATOR);
		yield break;
	}

	/// <summary>
	/// Counts non-null entries among the first MAX_GENERATORS_ON_LEVEL slots, so
	/// transmittersOnLevel must be at least that long.
	/// </summary>
	private int cheackNumberOfTransmittersLeft()
	{
		int num = 0;
		for (int i = 0; i < GamePlay.Enemy.MAX_GENERATORS_ON_LEVEL; i++)
		{
			if (this.transmittersOnLevel[i] != null)
			{
				num++;
			}
		}
		return num;
	}

	private IEnumerator waitForSecondsBeforeDestory(float delay)
	{
		yield return new WaitForSeconds(delay);
		// Unregisters from the interactive-object system before the GameObject is destroyed.
		this._mbInteractiveObject.interactiveObject.unRegister();
		if (this._soundControl != null)
		{
			this._soundControl.Clean();
		}
		this._soundControl = null;
		UnityEngine.Object.Destroy(base.gameObject);
		yield break;
	}

	public void switchIAmHitByReflectedFire(MirrorControl.HitByMirrorFireMessageStruct hitByMirrorFireMessageStructValue)
	{
		this._hitByReflectedFire = hitByMirrorFireMessageStructValue.isHit;
	}

	private void switchFireOfUpperBeam(bool isOn)
	{
		if (this.lightnigBoltParticleRenderer != null)
		{
			this.lightnigBoltParticleRenderer.enabled = isOn;
		}
		// The light is toggled only when dynamic lights are on in quality settings. Otherwise it
		// keeps its current state.
		if (GameGlobalVariables.Quality.DYNAMIC_LIGHTS_ON)
		{
			this.lightningBoltLight.enabled = isOn;
		}
		if (!isOn)
		{
			this.lightnigBolt.target = null;
		}
		else
		{
			this.lightnigBolt.target = this.lightnigBoltTarget;
		}
	}

	/// <summary>
	/// Sets Loop for looping calls and PingPong otherwise. The wrap mode is changed even when the
	/// clip is missing, in which case nothing plays.
	/// </summary>
	public void playAnimation(string animationName, float speed, float fadeSpeed, bool isLoop)
	{
		if (isLoop)
		{
			this._myAnimation.wrapMode = WrapMode.Loop;
		}
		else
		{
			this._myAnimation.wrapMode = WrapMode.PingPong;
		}
		if (this._myAnimation[animationName] == null)
		{
			return;
		}
		this._myAnimation[animationName].speed = speed;
		this._myAnimation.CrossFade(animationName, fadeSpeed);
		this._myAnimation.Play();
	}

	public static bool restartInProcess;

	/// <summary>
	/// Set in Start to the most recently started generator.
	/// </summary>
	private static GeneratorControl _cachedInstance;

	public LightningBoltUpperGenerator lightnigBolt;

	public Transform lightnigBoltTarget;

	public Light lightningBoltLight;

	public ParticleRenderer lightnigBoltParticleRenderer;

	public LightningBoltUpperGenerator[] lightningBoltUpperGeneratorArray;

	public ParticleRenderer[] lightnigBoltParticleRendererArray;

	public GameObject myGroundCrack;

	[HideInInspector]
	public float energyOnDrop;

	[HideInInspector]
	public GameObject[] transmittersOnLevel;

	private bool _isKilledByDrain;

	private ISoundControl _soundControl;

	private GridReservationManager _gridReservationManager;

	private Animation _myAnimation;

	private bool _hitByReflectedFire;

	private int[] _myPosition;

	private AudioSource _myAudio;

	private LootControl _lootControl;

	private ContextPausingManager _contextPausingManager;

	/// <summary>
	/// Renderers destroyed when the knot dies. Null entries are skipped.
	/// </summary>
	private Renderer[] _objectsToBeTurnoffOnDestoryArray;

	private CameraMovement _cameraMovement;

	private bool _isTargetOnMe;

	private GameObject _shieldEffect;

	private Color _initShieldColor;

	private FTimer _shieldEffectTimer;

	/// <summary>
	/// Time of the latest DRAIN hit while shielded. It drives the tint fade-out and when the timer
	/// ends.
	/// </summary>
	private float _lastTimeDecreaseHealth;

	private float _lastTimePlayedHitSound;

	private Transform _dstTransformForDrain;
}
