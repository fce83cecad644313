	/*
	 * Bundles per-shot projectile settings in a struct, so assignment copies them, and names the
	 * impact kinds.
	 */
	using UnityEngine;

	public struct ProjectileBehaviourConfig
	{
		public GameObject owner;
		public float power;
		public float shieldPower;
		public float force;
		public Vector3 dir;
		public float maxRange;
		public int layer;
		public PrefabEnum prefabEnum;
		/// <summary>
		/// Selects one of the ProjectileImpactBehaviourType values declared below.
		/// </summary>
		public ProjectileImpactBehaviourType impactType;
	}

	public enum ProjectileImpactBehaviourType 
	{
		WATER,
		EARTH,
		WIND,
		CRYSTAL,
		ROBOT,
		DRILLERS_NET,
	}
