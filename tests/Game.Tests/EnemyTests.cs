// The enemies of a level (issue 11, jobs 6 and 7): each job plays its own small map (a sector of its
// own) in one launch of the start from the saved player of StartUpTests.
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;
using static Game.Tests.StartUpTests;

namespace Game.Tests
{
    public class EnemyTests
    {
        const string Life = "print \"UI Root (2D)/Camera/Anchor/Panel/HUD/Life\"\n";

        // From the start screen to PLAY on the sector's first map, its briefing tapped through.
        static string Play(string sector, string map)
        {
            return ToUpdateDone + TapSplash
                + "click " + Panel + "/MainStartScreen(Clone)/start\"\nseconds 1\n"
                + "click " + Panel + "/WorldMapScreen(Clone)/Sectors/" + sector + "\"\nseconds 1\n"
                + "click " + Panel + "/MapScreen(Clone)/SectorBriefing/Confirm\"\nseconds 1\n"
                + "click " + Panel + "/MapScreen(Clone)/" + map + "\"\nseconds 6\ntap tile:1,2\nseconds 0.5\ntap tile:1,2\nseconds 0.5\n";
        }

        // The HUD's life and shield together at each print of the life bar.
        static int[] Lives(string output)
        {
            MatchCollection m = Regex.Matches(output, "LifeLabel\n    \\+ UILabel: \"(\\d+)/.*?ShieldLabel\n    \\+ UILabel: \"(\\d+)/", RegexOptions.Singleline);
            int[] lives = new int[m.Count];
            for (int i = 0; i < m.Count; i++) lives[i] = int.Parse(m[i].Groups[1].Value) + int.Parse(m[i].Groups[2].Value);
            return lives;
        }

        [Fact]
        public void ATurretThatSeesThePlayerTurnsToHimAndFiresAndWithAWallBetweenThemItDoesNot()
        {
            const string Sees = "call \"Robot01(Clone)*\" Robot01BulletMaker.isSeeingPlayer\nprint \"Robot01(Clone)*/GunRoot/base2_001\"\n";
            string output = Launch(CopyOfCreated(), Play("5330a1003b4eb40010000006", "5330a2003b4eb40020000061")
                + "seconds 3\n" + Sees + Life + "tap tile:4,1\nseconds 7\n" + Sees + Life
                + "tap tile:1,2\nseconds 4\n" + Sees + Life + "seconds 3\n" + Life);
            Assert.DoesNotContain("Exception", output);
            Assert.Contains("SLUG: enemy-yard-1", output);
            string[] sees = Regex.Matches(output, "isSeeingPlayer\n(\\w+)").Select(m => m.Groups[1].Value).ToArray();
            Assert.Equal(new[] { "False", "True", "False" }, sees);
            // The gun turned from its sweep to the player on 4,1 (seen from 6,2 at about 243 degrees).
            float gun = float.Parse(Regex.Matches(output, "base2_001\n  \\+ Transform: position \\([^)]*\\) rotation \\(0, ([\\d.]+), 0\\)")[1].Groups[1].Value, CultureInfo.InvariantCulture);
            Assert.InRange(gun, 235f, 252f);
            int[] lives = Lives(output);
            Assert.Equal(4, lives.Length);
            Assert.Equal(160, lives[0]);
            Assert.True(lives[1] < lives[0] - 50, string.Join(", ", lives));
            Assert.Equal(lives[2], lives[3]);
        }
    }
}
