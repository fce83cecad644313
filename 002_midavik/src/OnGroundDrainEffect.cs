/*
 * Fades two tinted materials over duration seconds after run places this pooled effect and shakes
 * the camera, then the effect removes itself.
 */
using UnityEngine;

public class OnGroundDrainEffect : FMonoBehaviour 
{
	private Material[]	_materials;
	public float		duration		= 2;
	private float		_timeCounter	= 10;
	
	private void Awake()
	{
		_materials					= new Material[2];
		_materials[0] 				= transform.Find("1").renderer.material;
		_materials[1] 				= transform.Find("2").renderer.material;
	}
	
	public static void run(Vector3 pPos)
	{
		OnGroundDrainEffect effect	= GameObjectFactory.getGameObject(PrefabEnum.ON_GROUND_DRAIN_EFFECT, true, pPos).GetComponent<OnGroundDrainEffect>();
		effect._timeCounter			= effect.duration;
		CameraShaking.getInstance().shake(0.105f);
	}
	
	private void Update()
	{
		_timeCounter									-= Time.deltaTime;
		// Alpha is remaining time over duration. With duration 2, after 1 second both materials
		// get alpha 0.5. The first material's color is written to both.
		float alpha										= Mathf.Clamp(_timeCounter/duration, 0, 1);
		Color color										= _materials[0].GetColor("_TintColor");
		color.a											= alpha;
		_materials[0].SetColor("_TintColor", color);
		_materials[1].SetColor("_TintColor", color);
		
		if(_timeCounter < 0)
			removeSelf();										
	}
}
