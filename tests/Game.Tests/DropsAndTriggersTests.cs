// The 002 end-of-round jobs 6 and 7 of issue 12 (drops and loot, triggers), each a launch of the start
// on a copy of a created player's data folder (StartUpTests' launch helpers), on the sectors' own maps.
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;
using static Game.Tests.StartUpTests;

namespace Game.Tests
{
    public class DropsAndTriggersTests
    {
        // From the start screen into the first map of a sector, its in-level briefing closed by two taps on the player.
        static string ToLevel(string sector, string map, string player) => ToUpdateDone + TapSplash
            + "click " + Panel + "/MainStartScreen(Clone)/start\"\nseconds 1\n"
            + "click " + Panel + "/WorldMapScreen(Clone)/Sectors/" + sector + "\"\nseconds 1\n"
            + "click " + Panel + "/MapScreen(Clone)/SectorBriefing/Confirm\"\nseconds 1\n"
            + "click " + Panel + "/MapScreen(Clone)/" + map + "\"\nseconds 6\n"
            + "tap tile:" + player + "\nseconds 0.5\ntap tile:" + player + "\nseconds 0.5\n";

        // The drops lying on the level in a full print (the pooled ones wait inactive at y -1000).
        static int Drops(string tree, string kind = "ENERGY_BALL_\\w+|DROP_ITEM_CRYSTAL_POINT") => Regex.Matches(tree, "\n(" + kind + ")\\(Clone\\)\n  \\+ Transform: position \\((?!0, -1000,)").Count;

        [Fact]
        public void DestroyedCratesDropTheMapsBudgetAndThePlayerPicksTheDropsUpByWalkingOverThem()
        {
            string output = Launch(CopyOfCreated(), ToLevel("5330a1003b4eb40010001206", "5330a2003b4eb40020001226", "1,2")
                + "call \"1(Clone)\" DestoryObjectControl.kill\nseconds 0.5\ncall \"1(Clone)\" DestoryObjectControl.kill\nseconds 1\nprint\n"
                + "tap tile:2,2\nseconds 2\ntap tile:2,3\nseconds 2\ntap tile:1,3\nseconds 2\nprint\n"
                + "key CameraZoomOut\nseconds 1\nprint " + Panel + "/HUD/Objectives/Crystals\"\n");
            Assert.DoesNotContain("Exception", output);
            string[] trees = output.Split("> print\n");
            // Each crate drew one drop of the budget (energy 40 and crystals 2 over two crates), and both were picked up.
            Assert.Equal(2, Drops(trees[1]));
            Assert.Equal(0, Drops(trees[2]));
            Assert.EndsWith("normal count\n    + Transform: position (0, -150, 0) rotation (0, 0, 0)\n    + UILabel: \"" + 2 * Drops(trees[1], "DROP_ITEM_CRYSTAL_POINT") + "\"\n", output);
        }

        [Fact]
        public void SteppingOnTriggerCellsRunsTheirActionsAndStartsTheScriptedTrigger()
        {
            const string Message = "print " + Panel + "/HUD/Messages/MessageBox/TextContent/Label\"\n";
            string output = Launch(CopyOfCreated(), ToLevel("5330a1003b4eb40010001211", "5330a2003b4eb40020001251", "1,2")
                + "tap tile:2,2\nseconds 1.5\n" + Message + "seconds 3\n" + Message
                + "tap tile:3,2\nseconds 1\nprint Camera\nseconds 3.5\nprint Camera\nseconds 1\n" + Message);
            Assert.DoesNotContain("Exception", output);
            // The guard cell started scripted trigger 1: its first message typed out letter by letter.
            string[] labels = Regex.Matches(output, "TextContent/Label\"\nLabel[^\n]*\n  \\+ UILabel: \"([^\"]*)\"").Select(m => m.Groups[1].Value).ToArray();
            Assert.StartsWith("THE HYBRID", labels[0]);
            Assert.Equal("THE HYBRID BEHIND THE WALL GUARDS THE SIGNAL", labels[1]);
            // The signal cell: the camera flew its path with play paused, came back and followed the player again; then the message.
            Assert.Contains("  + CameraMovement (disabled)\n  + CameraPrepare\n", output);
            Assert.EndsWith("\n  + CameraMovement", output.Substring(0, output.LastIndexOf("\n  _camInternal")));
            Assert.StartsWith("THE SIGNAL REACHED", labels[2]);
        }
    }
}
