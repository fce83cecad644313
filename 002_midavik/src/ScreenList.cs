/*
 * Asset path constants for every screen and popup view under MainWelririx, in the same path form
 * that SplashScreenController passes to Facade.prefabFactory.GetPrototype. Screens and popups sit
 * in separate folders.
 */
using UnityEngine;

public class ScreenList
{
    /// <summary>
    /// Full-screen views. Constant and asset names do not always match: MAP points to MapScreen,
    /// MISSION_RESULT_SCREEN to ResultScreen and ACHIEVEMENTS_SCREEN to AchievementScreen.
    /// </summary>
    public const string SPLASH_SCREEN               = "MainWelririx/Screens/SplashScreen";
    public const string GENDER_SCREEN               = "MainWelririx/Screens/GenderScreen";
    public const string MAIN_START_SCREEN           = "MainWelririx/Screens/MainStartScreen";
    public const string WORLD_MAP_SCREEN            = "MainWelririx/Screens/WorldMapScreen";
    public const string MAP                         = "MainWelririx/Screens/MapScreen";
    public const string SECTOR_SCREEN               = "MainWelririx/Screens/SectorScreen";
    public const string MISSION_RESULT_SCREEN       = "MainWelririx/Screens/ResultScreen";
    public const string ACHIEVEMENTS_SCREEN         = "MainWelririx/Screens/AchievementScreen";
    public const string ARMORY_SCREEN               = "MainWelririx/Screens/ArmoryScreen";
    public const string LOOT_SCREEN                 = "MainWelririx/Screens/LootScreen";
    public const string CONTRIBUTE_SCREEN           = "MainWelririx/Screens/ContributeScreen";
    public const string HOF_SCREEN                  = "MainWelririx/Screens/HOFScreen";
    public const string CREDITS_SCREEN              = "MainWelririx/Screens/CreditsScreen";
    public const string ENDGAME_SCREEN              = "MainWelririx/Screens/EndGameScreen";

    /// <summary>
    /// Popups. SIMPLE_POPUP points to the asset named Popup and SHOP_HELP_POPUP to HelpPopup, so
    /// search by the path string rather than by the constant name.
    /// </summary>
    public const string EMPTY_POPUP                 = "MainWelririx/Popups/EmptyPopup";
    public const string SETTINGS_POPUP              = "MainWelririx/Popups/SettingsPopup";
    public const string ACHIEVEMENTS_POPUP          = "MainWelririx/Popups/AchievementPopup";
    public const string SHOP_HELP_POPUP             = "MainWelririx/Popups/HelpPopup";
    public const string LOOT_HELP_POPUP             = "MainWelririx/Popups/LootHelpPopup";
    public const string CONTRIBUTE_POPUP            = "MainWelririx/Popups/ContributePopup";
    public const string BUYCRYSTALS_POPUP           = "MainWelririx/Popups/BuyCrystalsPopup";
    public const string BUYFULLVERSION_POPUP        = "MainWelririx/Popups/BuyFullVersionPopup";
    public const string BOUGHTFULLVERSION_POPUP     = "MainWelririx/Popups/BoughtFullVersionPopup";
    public const string SIMPLE_POPUP                = "MainWelririx/Popups/Popup";
}
