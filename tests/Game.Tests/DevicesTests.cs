// The traps, lifts and devices of a level: each job plays its own small map
// (a sector of its own) in one launch of the start from the saved player of StartUpTests.
using System.Text.RegularExpressions;
using Xunit;
using static Game.Tests.StartUpTests;
using static Game.Tests.LevelPlayTests;

namespace Game.Tests
{
    public class DevicesTests
    {
        // From the start screen to PLAY on the sector's first map; then the level's briefing is tapped
        // through (its whole text, then closed).
        static string Play(string sector, string map)
        {
            return LevelTests.Play(sector, map) + "seconds 3.5\ntap 5 5\nframes 2\ntap 5 5\nseconds 0.1\n";
        }

        [Fact]
        public void TrapsAndAcidHurtThePlayerInThemWhileTheyAreOnAndNotOutOfThem()
        {
            const string Shoot = "tap tile:4,5\nseconds 1\ntap tile:4,5\nseconds 1\ntap tile:4,5\nseconds 0.5\n";
            string output = Launch(CopyOfCreated(), Play("5330a1003b4eb40010000008", "5330a2003b4eb40020000036")
                + Life + "seconds 1\n" + Life + "seconds 2\n" + Life + "seconds 3\n" + Life
                + "tap tile:3,4\nseconds 1\n" + Life + "seconds 5\n" + Life + "seconds 2\n" + Life
                + Shoot + Life + "seconds 1\n" + Life + "tap tile:6,3\nseconds 2\n" + Life + "seconds 2\n" + Life);
            Assert.DoesNotContain("Exception", output);
            Assert.Contains("SLUG: trap-yard-1", output);
            int[] lives = Lives(output);
            Assert.Equal(11, lives.Length);
            string all = string.Join(", ", lives);
            // Between the beam traps: on for 2 s from the start, then off for 8 s.
            Assert.True(lives[0] > lives[1] && lives[1] > lives[2], all);
            Assert.Equal(lives[2], lives[3]);
            // Between the movable trap's guns: off when he gets there, then their beam sweeps over
            // him, then off again.
            Assert.Equal(lives[3], lives[4]);
            Assert.True(lives[5] < lives[4], all);
            Assert.Equal(lives[5], lives[6]);
            // In the acid of the explosive he blew up, then out of it.
            Assert.True(lives[7] < lives[6] && lives[8] < lives[7], all);
            Assert.Equal(lives[9], lives[10]);
        }

        [Fact]
        public void ABridgeSwitchLowersItsBridgeAndALiftSwitchBringsTheLiftThatCarriesThePlayerUp()
        {
            const string Tile = "call Grid GridControl.getRegisteredTileByPlayer\n";
            string output = Launch(CopyOfCreated(), Play("5330a1003b4eb40010000009", "5330a2003b4eb40020000041")
                + "tap tile:5,6\nseconds 2\n" + Tile + "click \"950(Clone)\"\nseconds 1.3\nprint \"994(Clone)\"\n"
                + "seconds 1\ntap tile:2,6\nseconds 6\n" + Tile + "click \"949(Clone)\"\nseconds 9\n"
                + "tap tile:11,3\nseconds 3\nprint \"943(Clone)\"\nseconds 4\n" + Tile);
            Assert.DoesNotContain("Exception", output);
            // Up, the bridge leaves the player at the chasm's edge; down, he crosses it.
            Assert.Contains("\n(9, 0, 5)\n", output);
            Assert.Contains("+ Animation: playing bridge_994", output);
            Assert.Contains("\n(2, 0, ", output);
            // The lift waits at its stop on the switch's floor and carries him to floor 1.
            Assert.Contains("+ Animation: playing lift_1_interactive01", output);
            Assert.EndsWith("\n(11, 1, 3)\n", output);
        }

        [Fact]
        public void AShieldNetworkShieldsTheKnotsAnOilBarrelShotOpenSpillsOilAndAValveShotSpoutsIt()
        {
            string output = Launch(CopyOfCreated(), Play("5330a1003b4eb4001000000a", "5330a2003b4eb40020000046")
                + "seconds 1\nprint \"962(Clone)\"\ncall _MainObject Main.energyKnotsHaveShield\n"
                + "tap tile:3,5\nseconds 1\nprint\ntap tile:6,6\nseconds 1\ntap tile:6,6\nseconds 1\nprint \"75(Clone)\"\nprint \"OilExplode(Clone)\"\n"
                + "tap tile:1,4\nseconds 2\nprint \"50(Clone)/door\"\ntap tile:2,5\nseconds 2\nprint \"50(Clone)/door\"\n");
            Assert.DoesNotContain("Exception", output);
            string node = output.Substring(output.IndexOf("> print \"962(Clone)\""));
            node = node.Substring(0, node.IndexOf("> call"));
            Assert.Equal(2, Regex.Matches(node, "overchargeBeaconEffect\\(Clone\\)\n.*\n    \\+ ParticleRenderer: no material\n").Count);
            Assert.Contains("> call _MainObject Main.energyKnotsHaveShield\nTrue\n", output);
            // The oil barrel shot open is gone and its oil covers the 5 x 5 cells around it.
            string scene = output.Substring(output.IndexOf("> print\n"));
            Assert.DoesNotContain("690(Clone)", scene.Substring(0, scene.IndexOf("> tap")));
            Assert.Equal(25, Regex.Matches(scene, "\nOIL\\(Clone\\)\n").Count);
            // The valve shot is broken: its models off, oil spouting from it.
            Assert.Contains("valve\n    + Transform: position (6, 0, 6) rotation (0, 0, 0)\n    + MeshRenderer: off", output);
            Assert.Contains("\nOilExplode(Clone)\n", output);
            // Stood on, the ground trigger opens its door; left, it closes it.
            string door = output.Substring(output.IndexOf("> tap tile:1,4"));
            Assert.Contains("+ MeshRenderer: off", door.Substring(0, door.IndexOf("> tap tile:2,5")));
            Assert.Contains("door\n  + Transform: position (1, 0, 2) rotation (0, 0, 0)\n  + MeshRenderer: no material\n", door.Substring(door.IndexOf("> tap tile:2,5")));
        }
    }
}
