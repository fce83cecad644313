/*
 * Plays the debris left after a generator is destroyed. Start swaps the materials found for four
 * particle and transparent shaders to the dissolve shader with a guide texture, and spawns the
 * destruction particles. Update raises _SliceAmount toward 1 on those materials, and the object
 * destroys itself after ON_DESTROY_DEBRIS_DELAY_GENERATOR seconds.
 */
using System;
using System.Collections;
using UnityEngine;

public class GeneratorOnDestoryControl : MonoBehaviour
{
	private void Start()
	{
		this._sliceGuideTexture = (Resources.Load("Textures/DissolveGuide") as Texture);
		// Materials are gathered for the names of four shaders, and each is then switched to the
		// dissolve shader.
		this._myMaterials = (GetAllMaterials.getAllMaterials(base.transform, new string[]
		{
			Shader.Find("Particles/Alpha Blended").name,
			Shader.Find("FXMaker/Mask Additive Tint").name,
			Shader.Find("Particles/Additive").name,
			Shader.Find("Transparent/Cutout/Soft Edge Unlit").name
		}));
		for (int i = 0; i < this._myMaterials.Length; i++)
		{
			this._myMaterials[i].shader = GameGlobalVariables.Shaders.SHADER_DISOLVE;
			this._myMaterials[i].SetTexture("_SliceGuide", this._sliceGuideTexture);
		}
		this._bulletMaker = BulletMaker.getInstance();
		GFTools.prepareAudioSource(base.audio);
		GameObjectFactory.InstantiateWithDebug(this.parcilesOnDestoryPrefab, base.transform.position, base.transform.rotation);
		this._myPosition = new int[2];
		this._myPosition[0] = MathTools.getRoundedInt(base.transform.position.x);
		this._myPosition[1] = MathTools.getRoundedInt(base.transform.position.z);
		base.StartCoroutine("waitBeforeDestoy", GamePlay.Enemy.ON_DESTROY_DEBRIS_DELAY_GENERATOR);
	}

	private void Update()
	{
		// The dissolve does not advance until the prepare popup has passed.
		if (!GameGlobalVariables.AFTER_PREPARE_POPUP)
		{
			return;
		}
		// Each frame closes 0.4·dt of the remaining gap to 1. For example, from 0 with dt = 0.02
		// the value becomes 0.008, so it approaches 1 smoothly without overshooting.
		this._sliceAmount = Mathf.Lerp(this._sliceAmount, 1f, 0.4f * Time.deltaTime);
		for (int i = 0; i < this._myMaterials.Length; i++)
		{
			this._myMaterials[i].SetFloat("_SliceAmount", this._sliceAmount);
		}
	}

	/// <summary>
	/// Counts non-null entries among the first MAX_GENERATORS_ON_LEVEL slots of
	/// transmittersOnLevel.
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

	private IEnumerator waitBeforeDestoy(float delay)
	{
		yield return new WaitForSeconds(delay);
		// Fire is switched off through BulletMaker only when _dectedWonLevel is true.
		if (this._dectedWonLevel)
		{
			this._bulletMaker.switchFire(false, false, false, true, true);
		}
		UnityEngine.Object.Destroy(base.gameObject);
		yield break;
	}

	private int[] _myPosition;

	public GameObject parcilesOnDestoryPrefab;

	private BulletMaker _bulletMaker;

	private Material[] _myMaterials;

	private float _sliceAmount;

	private Texture _sliceGuideTexture;

	private bool _dectedWonLevel;

	[HideInInspector]
	public GameObject[] transmittersOnLevel;
}
