/*
 * Shows an expanding, fading range ring on the player. A tween grows the ring from its starting
 * scale to 3.5 times ROBOT06_ALARM_RANGE on x and y while its alpha falls to 0 over 1.6 seconds.
 * The completion callback then restores the scale and colour and hides the renderer. The
 * _tweenEnded flag keeps a new pulse from starting while one is still running.
 */
using UnityEngine;

public class AlarmRangeShowControl : MonoBehaviour
{
	private Vector3 _scaleToVector3;
	private Vector3 _startScale;
	private Color _startColor;
	private MeshRenderer _myMeshRenderer;
	private Material _myMaterial;
	private Transform _myTransform;
	private bool _tweenEnded = true;
	private static AlarmRangeShowControl _meInstance;

	/// <summary>
	/// Finds the component on the player's "RangeCircle" child on first use and caches it for later
	/// calls.
	/// </summary>
	public static AlarmRangeShowControl getInstance()
	{
		if (AlarmRangeShowControl._meInstance == null)
		{
			AlarmRangeShowControl._meInstance = (Main.GetPlayer().transform.Find("RangeCircle").GetComponent<AlarmRangeShowControl>() as AlarmRangeShowControl);
		}
		return AlarmRangeShowControl._meInstance;
	}

	private void Start()
	{
		this._myMeshRenderer = (base.gameObject.GetComponent<MeshRenderer>() as MeshRenderer);
		this._myMaterial = this._myMeshRenderer.material;
		this._myTransform = (base.gameObject.GetComponent<Transform>() as Transform);
		this._startScale = VectorTools.cloneVector3(base.transform.localScale, 0f, 0f, 0f);
		this._startColor = VectorTools.cloneColor(this._myMaterial.color, 0f, 0f, 0f, 0f);
		this._scaleToVector3 = new Vector3(3.5f * GamePlay.Enemy.ROBOT06_ALARM_RANGE, 3.5f * GamePlay.Enemy.ROBOT06_ALARM_RANGE, 0.1f);
		this._myMeshRenderer.enabled = false;
	}

	/// <summary>
	/// Turning on while a pulse runs only keeps the renderer visible. Turning off hides it at once,
	/// but the running tween still finishes and calls onCompleteTweenAnimation.
	/// </summary>
	public void showRange(bool isOn)
	{
		if (isOn && this._tweenEnded)
		{
			this._tweenEnded = false;
			this._myMaterial.color = VectorTools.cloneColor(this._startColor, 0f, 0f, 0f, 0f);
			iTween.ScaleTo(base.gameObject, iTween.Hash(new object[]
			{
				"time",
				1.6f,
				"easetype",
				iTween.EaseType.linear,
				"scale",
				this._scaleToVector3,
				"oncomplete",
				"onCompleteTweenAnimation"
			}));
			iTween.FadeTo(base.gameObject, iTween.Hash(new object[]
			{
				"time",
				1.6f,
				"easetype",
				iTween.EaseType.linear,
				"alpha",
				0f
			}));
		}
		this._myMeshRenderer.enabled = isOn;
	}

	public void onCompleteTweenAnimation()
	{
		this._tweenEnded = true;
		this._myTransform.localScale = VectorTools.cloneVector3(this._startScale, 0f, 0f, 0f);
		this._myMaterial.color = VectorTools.cloneColor(this._startColor, 0f, 0f, 0f, 0f);
		this._myMeshRenderer.enabled = false;
	}
}
