	using UnityEngine;
	
	public enum WeaponModes
	{
		/// <summary>
		/// NO_WEAPON is 0, so an unset weapon mode means unarmed.
		/// </summary>
		NO_WEAPON,
		
		CRYSTAL,
		FIRE,
		WIND,
		WATER,
		EARTH,
		DRAIN,
	}
