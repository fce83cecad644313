// The 002 level-loading jobs: a tap on PLAY in a sector's map screen leads
// through the GameplayLoader scene to GameplayWeb, where the level is built from the map's data. Each
// launch a process of the start on a copy of a created player's data folder (StartUpTests' helpers).
using System.Collections.Generic;
using System.IO;
using Host;
using UnityEngine;
using Xunit;
using static Game.Tests.StartUpTests;

namespace Game.Tests
{
    public class LevelTests
    {
        const string Map = Panel + "/MapScreen(Clone)";

        // From the start screen to PLAY on the first map of a sector (its briefing confirmed first).
        internal static string Play(string sector, string map)
        {
            return ToUpdateDone + TapSplash
                + "click " + Panel + "/MainStartScreen(Clone)/start\"\nseconds 1\n"
                + "click " + Panel + "/WorldMapScreen(Clone)/Sectors/" + sector + "\"\nseconds 1\n"
                + "click " + Map + "/SectorBriefing/Confirm\"\nseconds 1\n"
                + "click " + Map + "/" + map + "\"\n";
        }

        const string Level = "seconds 4\nprint Player/PlayerRoot\nprint \"400(Clone)\"\nprint SunRoot\n"
            + "print \"UI Root (2D)/Camera/GameplayePopupContainer\"\n";

        [Fact]
        public void PlayLoadsTheChosenMapWithThePlayerOnItsCellAndItsLightOnTheSun()
        {
            string output = Launch(CopyOfCreated(), Play("5330a1003b4eb40010000001", "5330a2003b4eb40020000001")
                + "seconds 0.5\nprint \"UI Root (Loader)\"\nseconds 0.8\nprint \"UI Root (2D)/Camera/GameplayePopupContainer\"\n"
                + Level + "tap tile:1,1\nseconds 0.5\ntap tile:1,1\nseconds 0.5\ntap tile:2,1\nseconds 2\nprint Player/PlayerRoot\n");
            Assert.DoesNotContain("Exception", output);
            Assert.Contains("SLUG: outskirts-1", output);
            string loading = output.Substring(output.IndexOf("> print \"UI Root (Loader)\""));
            Assert.Contains("GameplayLoader\n          + GameplayLoaderController\n          + LoaderScreen\n          Label\n            + UILabel: \"Loading", loading);
            Assert.Contains("GameplayePopupContainer\n  GameplayLoader\n", loading);
            string level = output.Substring(output.IndexOf("> print Player/PlayerRoot"));
            Assert.Contains("PlayerRoot\n  + Transform: position (1, 0.52, 1)", level);
            Assert.Contains("400(Clone)\n  + Transform: position (2, 0, 2)", level);
            Assert.Contains("Sun\n    + Transform: position (0, 10, 0) rotation (50, 330, 0)", level);
            Assert.Contains("GameplayePopupContainer\n  + GameplayePopupContainer\n> tap", output);
            // The briefing closed, a tap on a free tile inside the map's ring of 27 walks the player there.
            Assert.Contains("PlayerRoot\n  + Transform: position (2, 0.52, 1)", output.Substring(output.LastIndexOf("> print Player/PlayerRoot")));
        }

        [Fact]
        public void TheSecondSectorsFirstMapLoadsTheSameWayAndARestartBuildsItAgainBehindTheOverlay()
        {
            const string Overlay = "print \"UI Root (2D)/Camera/GameplaySceneChangeOverlay\"\n";
            string output = Launch(CopyOfCreated(), Play("5330a1003b4eb40010000002", "5330a2003b4eb40020000004") + Level
                + "click " + Panel + "/HUD/Pause\"\nseconds 1\n"
                + "click " + Panel + "/Popups/Settings/Restart\"\nseconds 0.6\n" + Overlay + "seconds 3\n" + Overlay + "print Player/PlayerRoot\n");
            Assert.DoesNotContain("Exception", output);
            Assert.Contains("PlayerRoot\n  + Transform: position (1, 0.52, 1)", output);
            Assert.Contains("400(Clone)\n  + Transform: position (1, 0, 3) rotation (0, 90, 0)", output);
            Assert.Contains("Sun\n    + Transform: position (0, 10, 0) rotation (35, 120, 0)", output);
            string restart = output.Substring(output.IndexOf("Checkpoint: Restart mission"));
            Assert.Contains("SLUG: dried-ocean-1", restart);
            Assert.Contains("GameplaySceneChangeOverlay\n  + GameplaySceneChangeOverlay\n  BG\n    + UISprite\n", restart);
            Assert.Contains("BG (inactive)\n    + UISprite:  alpha 0\n", restart);
            Assert.Contains("PlayerRoot\n  + Transform: position (1, 0.52, 1)", restart.Substring(restart.IndexOf("> print Player")));
        }

        // A level object whose prefab can't be loaded still counts as finished, so the level's
        // loading completes with the prefabs that loaded.
        [Fact]
        public void ALevelsLoadingCompletesWhenAPrefabCannotBeLoaded()
        {
            StringWriter log = new StringWriter();
            Engine.Out = log;
            Program.Start(new HostOptions { DataFolder = Path.Combine(Path.GetTempPath(), "midavik-tests"), FirstScene = "Empty" });
            ExternalAssetRepository.init();
            ExternalAssetsController assets = new ExternalAssetsController();
            bool complete = false;
            assets.addEventListener(ExternalAssetsController.ON_ASSETS_COMPLETE_LOADING, e => complete = true);
            assets.loadAssets(new List<int> { 1, 999 }, new List<string>());
            new ScriptRunner(log).Run("seconds 0.5");
            Assert.True(complete);
            Assert.NotNull(ExternalAssetRepository.getPrefab(1));
            Assert.Contains("Can't load resource 'Prefabs/999' id=999", log.ToString());
        }
    }
}
