// Stand-in for the Detonator explosion framework's Detonator component: the explosion is not drawn, its
// settings are kept. Explode (on start when explodeOnStart is set, or by ReInit) starts the explosion's time;
// destroyTime seconds later the object goes, back to its pool when the game gave it a prefab (the game's own
// assignPrefabEnum), destroyed otherwise. Reset gives back Detonator's default settings.
using UnityEngine;

public class Detonator : MonoBehaviour
{
	public float ssize = 10f;
	public float duration = 3f;
	public float detail = 1f;
	public float upwardsBias = 0f;
	public float destroyTime = 7f;
	public bool explodeOnStart = true;

	public bool autoCreateFireball = true;
	public bool autoCreateSparks = true;
	public bool autoCreateShockwave = true;
	public bool autoCreateSmoke = true;
	public bool autoCreateGlow = true;
	public bool autoCreateLight = true;
	public bool autoCreateForce = true;
	public bool autoCreateHeatwave = false;

	private PrefabEnum _prefabEnum = PrefabEnum.NONE;
	private float _lastExplosionTime = -1f;

	public void assignPrefabEnum(PrefabEnum pPrefabEnum)
	{
		_prefabEnum = pPrefabEnum;
	}

	public void Reset()
	{
		ssize = 10f;
		duration = 3f;
		detail = 1f;
		upwardsBias = 0f;
		destroyTime = 7f;
		autoCreateFireball = autoCreateSparks = autoCreateShockwave = autoCreateSmoke = true;
		autoCreateGlow = autoCreateLight = autoCreateForce = true;
		autoCreateHeatwave = false;
	}

	/// <summary>
	/// Clears the last explosion and sets it off again.
	/// </summary>
	public void ReInit()
	{
		Explode();
	}

	public void Explode()
	{
		_lastExplosionTime = Time.time;
	}

	void Update()
	{
		if (explodeOnStart)
		{
			explodeOnStart = false;
			Explode();
		}
		if (_lastExplosionTime >= 0f && destroyTime > 0f && Time.time >= _lastExplosionTime + destroyTime)
		{
			_lastExplosionTime = -1f;
			if (_prefabEnum != PrefabEnum.NONE)
			{
				GameObjectFactory.putOffGameObject(_prefabEnum, gameObject);
			}
			else
			{
				Destroy(gameObject);
			}
		}
	}
}
