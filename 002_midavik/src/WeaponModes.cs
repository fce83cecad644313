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
		NUMBER_OF_WEAPONS,
		
		// Names of the devices that use a weapon's slot.
		FIRE_COLLECTOR = NO_WEAPON,
		FLASK_OF_FAITH = CRYSTAL,
		TORCH = FIRE,
	}
