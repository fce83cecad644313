	/*
	 * Enumerates the game's screens and popups, and NONE is zero, so a default-initialized field
	 * reads as NONE.
	 */
	using UnityEngine;
	
	public enum Screens
	{
		NONE,
		
		SPLASH_SCREEN,
		GENDER_SCREEN,
		MAIN_START_SCREEN,
		WORLD_MAP_SCREEN,
		MINIGAME,
		MAP,
		ARMORY_SCREEN,		
		PREVIOUS_SCREEN,		
		GAMEPLAY_LOADER,
		MISSION_RESULTS,
		
		/// <summary>
		/// Values are positional, so inserting a member shifts every later number.
		/// </summary>
		SETTINGS_POPUP,	
		ACHIEVEMENTS_POPUP,	
		SHOP_HELP_POPUP,
		LOOT_HELP_POPUP,
		CONTRIBUTE_POPUP,
		BUYCRYSTALS_POPUP,		
		BUYFULLVERSION_POPUP,	
		BOUGHTFULLVERSION_POPUP,
		SIMPLE_POPUP,
		
		ACHIEVEMENTS_SCREEN,
		LOOT_SCREEN,
		CONTRIBUTE_SCREEN,
		HOF_SCREEN,
		CREDITS_SCREEN,
		ENDGAME_SCREEN
	}
