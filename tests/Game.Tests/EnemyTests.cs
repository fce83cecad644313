// The enemies of a level: each job plays its own small map (a sector of its
// own) in one launch of the start from the saved player of StartUpTests.
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;
using static Game.Tests.StartUpTests;
using static Game.Tests.LevelPlayTests;

namespace Game.Tests
{
    /// <summary>
    /// Each Fact launches its own process of the game from a copy of the created player's data and
    /// judges only the text that process printed.
    /// </summary>
    public class EnemyTests
    {
        [Fact]
        public void ATurretThatSeesThePlayerTurnsToHimAndFiresAndWithAWallBetweenThemItDoesNot()
        {
            // Sees calls the turret's isSeeingPlayer and then prints its gun base. The script runs
            // it three times, so each pattern read from the output yields three values, in the
            // order they were printed.
            const string Sees = "call \"Robot01(Clone)*\" Robot01BulletMaker.isSeeingPlayer\nprint \"Robot01(Clone)*/GunRoot/base2_001\"\n";
            // The player starts on 1,2 and waits 3 s, then stands on 4,1 for 7 s, then goes back
            // to 1,2 for 4 s. The last Life print comes 3 s after the third Sees.
            string output = Launch(CopyOfCreated(), ToLevel("5330a1003b4eb40010000006", "53d0c3179bf27bfe492eb3c6", "1,2")
                + "seconds 3\n" + Sees + Life + "tap tile:4,1\nseconds 7\n" + Sees + Life
                + "tap tile:1,2\nseconds 4\n" + Sees + Life + "seconds 3\n" + Life);
            Assert.DoesNotContain("Exception", output);
            Assert.Contains("SLUG: enemy-yard-1", output);
            // Groups[1] is the word printed on the line after each call: unseen at the start, seen
            // on 4,1, and unseen again back behind the wall on 1,2.
            string[] sees = Regex.Matches(output, "isSeeingPlayer\n(\\w+)").Select(m => m.Groups[1].Value).ToArray();
            Assert.Equal(new[] { "False", "True", "False" }, sees);
            // The gun turned from its sweep to the player on 4,1 (seen from 6,2 at about 243 degrees).
            float gun = float.Parse(Regex.Matches(output, "base2_001\n  \\+ Transform: position \\([^)]*\\) rotation \\(0, ([\\d.]+), 0\\)")[1].Groups[1].Value, CultureInfo.InvariantCulture);
            Assert.InRange(gun, 235f, 252f);
            int[] lives = Lives(output);
            Assert.Equal(4, lives.Length);
            // Lives adds life and shield for each Life print, so 160 is the two summed at the
            // level's start.
            Assert.Equal(160, lives[0]);
            // Under fire on 4,1 the player lost more than 50 of the 160.
            Assert.True(lives[1] < lives[0] - 50, string.Join(", ", lives));
            // Back behind the wall, the player lost nothing during the last 3 s.
            Assert.Equal(lives[2], lives[3]);
        }

        [Fact]
        public void AMeleeHybridChasesThePlayerAndHitsHimBesideHimAndItsHealerRechargesItsShield()
        {
            // Prints the hybrid's robot child and calls get_shield. The script uses it three
            // times: at the start, 3 s later and 5 s after that.
            const string Robots = "print \"Robot03(Clone)*/robot\"\ncall \"Robot03(Clone)*\" RobotControl.get_shield\n";
            string output = Launch(CopyOfCreated(), ToLevel("5330a1003b4eb40010000007", "53e9cff9d7b3099898503117", "3,3")
                + Robots + Life + "seconds 3\n" + Robots + "print \"Robot03(Clone)*/fx_spiral(Clone)\"\nseconds 5\n" + Robots + Life);
            Assert.DoesNotContain("Exception", output);
            Assert.Contains("SLUG: melee-yard-1", output);
            // The hybrid walked from 9,2 along its path to beside the player on 3,3 and swung at him there.
            Match[] at = Regex.Matches(output, "robot\n  \\+ Transform: position \\(([\\d.]+), [\\d.]+, ([\\d.]+)\\)[^\\n]*\n  \\+ Animation: playing ([^\\n]*)").ToArray();
            Assert.Equal(3, at.Length);
            float x = float.Parse(at[2].Groups[1].Value, CultureInfo.InvariantCulture), z = float.Parse(at[2].Groups[2].Value, CultureInfo.InvariantCulture);
            // The squared distance from 3,3 must be at most 4, that is, within 2 units. For
            // example, x 4.5 and z 3 give 2.25.
            Assert.InRange((x - 3) * (x - 3) + (z - 3) * (z - 3), 0f, 4f);
            Assert.Contains("bigbot_walk", at[1].Groups[3].Value);
            Assert.Contains("bigbot_melee_attack", at[2].Groups[3].Value);
            int[] lives = Lives(output);
            Assert.True(lives[1] < lives[0] - 40, string.Join(", ", lives));
            // The healer's charges recharged the hybrid's shield to its most, 20, with its spiral on it.
            float[] shields = Regex.Matches(output, "get_shield\n([\\d.]+)").Select(m => float.Parse(m.Groups[1].Value, CultureInfo.InvariantCulture)).ToArray();
            // The shield rose between the first two reads and stood at exactly 20 by the third.
            Assert.True(shields[0] < shields[1] && shields[2] == 20f, string.Join(", ", shields));
            Assert.Contains("fx_spiral(Clone)\n  + Transform", output);
        }

        [Fact]
        public void EveryRobotTypeWithAControlClassLoadsOnOneMapAndPlaysItsClips()
        {
            // The robot types whose model child is named robot; each gets one print below.
            string[] clipped = { "Robot02", "Robot03", "Robot04", "Robot05", "Robot06", "Robot07", "Robot08", "Robot11" };
            // Robot01 and Robot01Spring have no robot child, so their own parts are printed. The
            // swarm call comes 2 s before the Robot12 print.
            string output = Launch(CopyOfCreated(), ToLevel("5330a1003b4eb40010000017", "53207219581301bf5b08cdaa", "3,6") + "seconds 2\n"
                + string.Concat(clipped.Select(r => "print \"" + r + "(Clone)*/robot\"\n"))
                + "print \"Robot01(Clone)*/GunRoot\"\nprint \"Robot01Spring(Clone)*/default\"\n"
                + "call \"Robot11(Clone)*\" Robot11Control.instatiateSwarmBots\nseconds 2\nprint \"Robot12(Clone)*/robot\"\n");
            Assert.DoesNotContain("Exception", output);
            Assert.DoesNotContain("! ", output);
            // Nine prints show a robot node playing a clip: the eight listed here plus the Robot12
            // made after the swarm call.
            Assert.Equal(clipped.Length + 1, Regex.Matches(output, "\nrobot\n  \\+ Transform[^\\n]*\n  \\+ Animation: playing ").Count);
            Assert.Contains("GunRoot\n  + Transform", output);
            Assert.Contains("default\n  + Transform: position (14, 0, 6)", output);
            // Some printed node plays a clip whose name starts with spawnbot_.
            Assert.Contains("+ Animation: playing spawnbot_", output);
        }
    }
}
