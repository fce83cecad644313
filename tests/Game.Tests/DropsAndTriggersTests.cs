// The 002 end-of-round jobs of drops and loot and of triggers, each a launch of the start
// on a copy of a created player's data folder (StartUpTests' launch helpers), on the sectors' own maps.
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;
using static Game.Tests.StartUpTests;
using static Game.Tests.LevelPlayTests;

namespace Game.Tests
{
    public class DropsAndTriggersTests
    {
        // The drops lying on the level in a full print (the pooled ones wait inactive at y -1000).
        static int Drops(string tree, string kind = "ENERGY_BALL_\\w+|DROP_ITEM_CRYSTAL_POINT") => Regex.Matches(tree, "\n(" + kind + ")\\(Clone\\)\n  \\+ Transform: position \\((?!0, -1000,)").Count;

        // Five crystal shots at a turret (taps on its tile), then time for it to fall.
        static string Shoot(string tile) => string.Concat(Enumerable.Repeat("tap tile:" + tile + "\nseconds 0.6\n", 5)) + "seconds 0.4\n";

        // The loot screen after such a win (help popup, replicator, useritems, Continue) is RoundTests' (Hybrid Pen 1).
        [Fact]
        public void DropsArePickedUpByWalkingAndTheWonRoundStoresTheReplicatorAndCrystalsPickedUp()
        {
            string data = CopyOfCreated();
            long crystals = Count(data, "SELECT crystals FROM users");
            string output = Launch(data, ToLevel("5330a1003b4eb40010001206", "5330a2003b4eb40020001226", "1,2")
                + "call \"1(Clone)\" DestoryObjectControl.kill\nseconds 0.5\ncall \"1(Clone)\" DestoryObjectControl.kill\nseconds 0.3\nprint\nseconds 0.7\n"
                + "tap tile:2,2\nseconds 3\ntap tile:2,3\nseconds 2\nprint\n"
                + Shoot("4,4") + "tap tile:3,3\nseconds 3\n" + Shoot("4,1") + Shoot("4,1") + "seconds 10\n");
            Assert.DoesNotContain("Exception", output);
            string[] trees = output.Split("> print\n");
            // Each crate drew one drop of the budget (energy 40 and crystals 2 over two crates), and both were picked up.
            Assert.Equal(2, Drops(trees[1]));
            Assert.Equal(0, Drops(trees[2]));
            // The first hybrid's replicator was picked up: the round stores it and the crystals, which the user got.
            Assert.Equal(1, Count(data, "SELECT loot FROM rounds WHERE map_id = '5330a2003b4eb40020001226'"));
            long picked = Count(data, "SELECT crystals FROM rounds");
            Assert.Equal(2 * Drops(trees[1], "DROP_ITEM_CRYSTAL_POINT"), picked);
            Assert.Equal(crystals + picked, Count(data, "SELECT crystals FROM users"));
        }

        [Fact]
        public void SteppingOnTriggerCellsRunsTheirActionsAndTheScriptedTriggerActivatesItsObjectsWhenItsHybridFalls()
        {
            const string Message = "print " + Panel + "/HUD/Messages/MessageBox/TextContent/Label\"\n";
            string output = Launch(CopyOfCreated(), ToLevel("5330a1003b4eb40010001211", "5330a2003b4eb40020001251", "1,2")
                + "tap tile:2,2\nseconds 1.5\n" + Message + "seconds 3\n" + Message
                + "tap tile:3,2\nseconds 1\nprint Camera\nseconds 3.5\nprint Camera\nseconds 1\n" + Message
                + string.Concat(Enumerable.Repeat("print \"994(Clone)/bridge\"\ntap tile:5,1\nseconds 0.6\n", 8)));
            Assert.DoesNotContain("Exception", output);
            // The guard cell started scripted trigger 1: its first message typed out letter by letter.
            string[] labels = Regex.Matches(output, "TextContent/Label\"\nLabel[^\n]*\n  \\+ UILabel: \"([^\"]*)\"").Select(m => m.Groups[1].Value).ToArray();
            Assert.StartsWith("THE HYBRID", labels[0]);
            Assert.Equal("THE HYBRID ON THE OTHER SIDE GUARDS THE BRIDGE", labels[1]);
            // The signal cell: the camera flew its path with play paused, came back and followed the player again; then the message.
            Assert.Contains("  + CameraMovement (disabled)\n  + CameraPrepare\n", output);
            Assert.EndsWith("\n  + CameraMovement", output.Substring(0, output.LastIndexOf("\n  _camInternal")));
            Assert.StartsWith("THE SIGNAL REACHED", labels[2]);
            // The hybrid of ref_id 2 disabled met the scripted trigger's condition: it activated ref_id 3, the bridge, whose clip lowers it.
            string[] bridge = output.Split("> print \"994(Clone)/bridge\"\n");
            Assert.Contains("  + Animation\n>", bridge[1]);
            Assert.Contains(bridge, b => b.Contains("  + Animation: playing bridge_994"));
        }

        // A level's trigger action needs four fields (the avatar field after them may be left
        // out), and on a map without floors an animation position is an x>y pair, also when
        // animal chunks follow it.
        [Fact]
        public void AnActionWithoutItsAvatarFieldOrWithAPairBeforeAnimalChunksIsLoaded()
        {
            foreach (string action in new[] { "sound>7>>``>``0``0``>``>``>``>``0>0", "sound>7>>>``>``0``0``>``>``3>4*0#5#6#0" })
            {
                Draretra.Trigger trigger = new Draretra.Trigger(new Dictionary<string, string> { { "trigger_name", "t" }, { "trigger_desc", "" },
                    { "trigger_type", "0" }, { "triggers_position", "3,2" }, { "trigger_actions", action } }, false);
                Assert.Single(trigger.getActions());
            }
        }
    }
}
