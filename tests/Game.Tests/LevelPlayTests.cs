// The level play jobs, from the saved player of StartUpTests: the map Test Range 1 (player on
// 1,2, a wall on 3,1..3,3) played from the start screen; walking and the camera in one launch.
using System;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;
using static Game.Tests.StartUpTests;

namespace Game.Tests
{
    public class LevelPlayTests
    {
        const string Bars = "print \"UI Root (2D)/Camera/Anchor/HealthBars\"\n";

        // From the start screen to the level of a sector's first map, its briefing closed by two taps
        // on the player's tile.
        internal static string ToLevel(string sector, string map, string player) => LevelTests.Play(sector, map) + "seconds 6\n"
            + "tap tile:" + player + "\nseconds 0.5\ntap tile:" + player + "\nseconds 0.5\n";

        internal const string Life = "print \"UI Root (2D)/Camera/Anchor/Panel/HUD/Life\"\n";

        // The HUD's life and shield together at each print of the life bar.
        internal static int[] Lives(string output)
        {
            MatchCollection m = Regex.Matches(output, "LifeLabel\n    \\+ UILabel: \"(\\d+)/.*?ShieldLabel\n    \\+ UILabel: \"(\\d+)/", RegexOptions.Singleline);
            int[] lives = new int[m.Count];
            for (int i = 0; i < m.Count; i++) lives[i] = int.Parse(m[i].Groups[1].Value) + int.Parse(m[i].Groups[2].Value);
            return lives;
        }

        static readonly Lazy<string> Walked = new Lazy<string>(() => Launch(CopyOfCreated(), ToLevel("5330a1003b4eb40010000003", "5330a2003b4eb40020000011", "1,2")
            + "tap tile:3,2\nseconds 1\ntap tile:12,2\nseconds 1\nprint Camera\nprint Player/PlayerRoot\n"
            + "tap tile:5,2\n" + string.Concat(Array.ConvertAll(new int[14], i => "seconds 0.25\nprint Player/PlayerRoot/swapPart(Clone)\n"))
            + "tap tile:6,1\nseconds 2\nprint Player/PlayerRoot\ntap tile:2,1\nseconds 4\nprint Player/PlayerRoot\ntap tile:1,3\nseconds 2\nprint Player/PlayerRoot\n"
            + "print Camera\nkey CameraZoomOut\nseconds 1\nprint Camera\nprint " + Panel + "/HUD/Objectives\"\n"
            + "swipe 100 400 1200 400 0.3\nseconds 1\nprint Camera\nprint Player/PlayerRoot\n"
            + "key CameraZoomOut\nseconds 1\nprint Camera\nprint " + Panel + "/HUD/Objectives\"\n"
            + "pinch 400 300 600 300 900 300 700 300 0.3\nseconds 1\nprint Camera\n"));

        // Hybrid Camp 1: the player on 1,4 shoots the turret on 5,4 down with five crystals.
        static readonly Lazy<string> Fought = new Lazy<string>(() => Launch(CopyOfCreated(), ToLevel("5330a1003b4eb40010000004", "5330a2003b4eb40020000016", "1,4")
            + "print\n" + string.Concat(Array.ConvertAll(new int[5], i => "tap tile:5,4\nseconds 0.6\n" + Bars)) + "seconds 3\nprint\n"));

        const string Weapons = "print " + Panel + "/HUD/Weapons";

        // Hybrid Camp 1: the fire button tapped twice, then fire at the turret on 5,4 and its cooldown,
        // then wind at the hybrid on 4,1.
        static readonly Lazy<string> Armed = new Lazy<string>(() => Launch(CopyOfCreated(), ToLevel("5330a1003b4eb40010000004", "5330a2003b4eb40020000016", "1,4")
            + Weapons + "\"\nclick " + Panel + "/HUD/Weapons/Fire\"\nseconds 0.2\n" + Weapons + "/Fire\"\nclick " + Panel + "/HUD/Weapons/Fire\"\nseconds 0.2\n" + Weapons + "/Fire\"\n"
            + "click " + Panel + "/HUD/Weapons/Fire\"\nseconds 0.2\ntap tile:5,4\nseconds 1\n" + Bars + Weapons + "/Fire\"\nseconds 2\n" + Weapons + "/Fire\"\nseconds 3\n" + Weapons + "/Fire\"\n"
            + "click " + Panel + "/HUD/Weapons/Wind\"\nseconds 0.2\ntap tile:4,1\nseconds 0.3\nprint Robot03*\nseconds 1.5\nprint Robot03*\n" + Bars));

        // Hybrid Camp 1: a finger held on the knot on 2,5 (2 s, then 6 s more), then from 2,4 a swipe
        // toward the turret on 5,4.
        static readonly Lazy<string> Drained = new Lazy<string>(() => Launch(CopyOfCreated(), ToLevel("5330a1003b4eb40010000004", "5330a2003b4eb40020000016", "1,4")
            + "print " + Panel + "/HUD/Stars\"\nhold tile:2,5 2\n" + Bars + "print drainBasedOnBezierCurve(Clone)\nhold tile:2,5 6\nseconds 1\nprint " + Panel + "/HUD/Stars\"\n"
            + "tap tile:2,4\nseconds 2\nswipe tile:2,4 tile:5,4 0.2\nseconds 1\nprint Player/PlayerRoot\n" + Bars));

        // The positions (x, z) of the printed objects with the given name, in order.
        static (float x, float z)[] Positions(string name) => Regex.Matches(Walked.Value, "\n" + Regex.Escape(name) + "\n  \\+ Transform: position \\(([-\\d.]+), [-\\d.]+, ([-\\d.]+)\\)")
            .Select(m => (float.Parse(m.Groups[1].Value), float.Parse(m.Groups[2].Value))).ToArray();

        [Fact]
        public void ATapWalksThePlayerAroundTheWallWithTheWalkClipThenIdleAndATapOnTheWallOrOutsideMovesNobody()
        {
            Assert.Equal((1f, 2f), Positions("PlayerRoot")[0]);
            (float x, float z)[] steps = Positions("swapPart(Clone)");
            Assert.Equal((5f, 2f), steps[steps.Length - 1]);
            // No step on the wall's tiles: the path goes round by row 4.
            Assert.DoesNotContain(steps, s => Math.Round(s.x) == 3 && s.z < 3.5f);
            Assert.Contains(steps, s => s.z > 3.5f);
            Assert.Contains("+ Animation: playing Character_Player_Boy_walk", Walked.Value);
            string last = Walked.Value.Substring(Walked.Value.LastIndexOf("\nswapPart(Clone)\n"));
            Assert.Contains("+ Animation: playing Character_Player_Male_ShopIdle", last.Substring(0, last.IndexOf("\n> ")));
            // The second, third and fourth taps land on the tiles tapped too.
            (float x, float z)[] player = Positions("PlayerRoot");
            Assert.Equal(new[] { (6.0, 1.0), (2.0, 1.0), (1.0, 3.0) }, player.Skip(1).Take(3).Select(p => (Math.Round(p.x), Math.Round(p.z))));
        }

        [Fact]
        public void TheCameraFollowsTheZoomKeyAndAPinchZoomOutAndBackAndASwipeWhileZoomedOutPansInsideTheBounds()
        {
            (float x, float z)[] camera = Positions("Camera");
            Assert.Equal(1f, camera[0].x);
            Assert.Equal(1f, camera[1].x);
            // Zoomed out: the camera pulls back, the objectives slide in; the swipe pans it, no
            // further than the bounds' left edge (x 0 for the point it looks at), and does not
            // dodge the player.
            Assert.True(camera[2].z < camera[1].z - 5);
            Assert.InRange(camera[3].x, -0.14f, 0f);
            (float x, float z)[] player = Positions("PlayerRoot");
            Assert.Equal(player[3], player[4]);
            Assert.Equal(camera[1], camera[4]);
            // The pinch pulls it back too (its first finger starts a short walk before the zoom).
            Assert.True(camera[5].z < camera[4].z - 5);
            string[] objectives = Walked.Value.Split("\nObjectives\n");
            Assert.StartsWith("  + ObjectivesControler", objectives[1]);
            Assert.StartsWith("  + Transform: position (0, 2000, 0)", objectives[2]);
        }
    

        // What each run of the command printed, in order.
        static string[] After(string command) => Fought.Value.Split("\n> " + command + "\n").Skip(1)
            .Select(o => o.Split("\n> ")[0]).ToArray();

        // The texts of the labels named so in what the command printed, in order.
        static string[] Labels(string command, string name) => After(command).SelectMany(o => Regex.Matches(o, "(^|\n) *" + Regex.Escape(name) + "\n *\\+ UILabel: \"([^\"]*)\"")
            .Select(m => m.Groups[2].Value)).ToArray();

        [Fact]
        public void ACrystalShotLowersTheEnemysHealthBarAndAnEnemyWithNoHealthLeftLeavesTheLevelWithItsDrop()
        {
            // The screen bars: the knot's, the hybrid's, the far turret's, the near turret's.
            string[] health = Labels(Bars.Substring(0, Bars.Length - 1), "Label_health");
            // The near turret's screen bar, shown once it is hit (the others stay hidden).
            Assert.Equal(new[] { "47", "34", "21", "8", "0" }, health);
            string[] scenes = After("print");
            Assert.Contains("Robot01(Clone)(5.0, 0.0, 4.0)", scenes[0]);
            Assert.DoesNotContain("Robot01(Clone)(5.0, 0.0, 4.0)", scenes[1]);
            Assert.Contains("Robot01(Clone)(9.0, 0.0, 2.0)", scenes[1]);
            // The drop: an energy ball in play (the pooled ones wait inactive).
            Assert.Matches("\nENERGY_BALL_[A-Z]+\\(Clone\\)\n", scenes[1]);
        }

        [Fact]
        public void AWeaponButtonSelectsItsWeaponWhoseShotDamagesByItsPowerAndCoolsDownAndWindLiftsAndStomps()
        {
            string armed = Armed.Value;
            Assert.DoesNotContain("\n! ", armed);
            string[] weapons = armed.Split("\n> " + Weapons);
            Assert.Contains("Earth\n    + UIButtonMultiState: state 0 disabled", weapons[1]);
            Assert.StartsWith("/Fire\"\nFire\n  + UIButtonMultiState: state 1\n", weapons[2]);
            Assert.StartsWith("/Fire\"\nFire\n  + UIButtonMultiState: state 0\n", weapons[3]);
            // Fire's shot: the turret's bar falls by the fire's power; the button cools down.
            Assert.Contains("+ UILabel: \"42\"", armed.Split("\n> " + Bars.TrimEnd())[1]);
            Assert.Matches("^/Fire\"\nFire\n  \\+ UIButtonMultiState: state 0 disabled\n(.*\n)*    \\+ UILabel: \"4\"", weapons[4]);
            Assert.Matches("^/Fire\"\nFire\n  \\+ UIButtonMultiState: state 0 disabled\n(.*\n)*    \\+ UILabel: \"2\"", weapons[5]);
            Assert.StartsWith("/Fire\"\nFire\n  + UIButtonMultiState: state 0\n", weapons[6]);
            Assert.Contains("Cooldown (inactive)", weapons[6]);
            // Wind: the hybrid rises and comes down, the stomp takes 10 off its 600.
            string[] hybrid = armed.Split("\n> print Robot03*\n");
            Assert.Matches("^Robot03[^\n]*\n  \\+ Transform: position \\(4, 0\\.[1-9]", hybrid[1]);
            Assert.Matches("^Robot03[^\n]*\n  \\+ Transform: position \\(4, 0, 1\\)", hybrid[2]);
            Assert.Contains("+ UILabel: \"590\"", hybrid[2]);
        }

        [Fact]
        public void AFingerHeldOnAKnotDrainsItIntoTheScoreAndASwipeDodgesAlongItHurtingTheEnemyInTheWay()
        {
            string drained = Drained.Value;
            string[] stars = drained.Split("\n> print " + Panel + "/HUD/Stars\"\n").Select(o => o.Split("\n> ")[0]).ToArray();
            Assert.DoesNotMatch("fill 0\\.[5-9]", stars[1]);
            // The knot's bar falls, the drain effect runs; the drained energy fills the star bar.
            string[] bars = drained.Split("\n> " + Bars.TrimEnd() + "\n");
            Assert.Matches("^HealthBars\n(.*\n)*?    Label_health\n      \\+ UILabel: \"2[0-9][0-9]\"", bars[1]);
            Assert.Contains("\n> print drainBasedOnBezierCurve(Clone)\ndrainBasedOnBezierCurve(Clone)\n", drained);
            Assert.Matches("fill 0\\.[5-9]", stars[2]);
            // The dodge: two tiles along the swipe in a moment; the turret loses the thrust's 20.
            Assert.Matches("PlayerRoot\n  \\+ Transform: position \\(4\\.[0-9]+, 0\\.52, 4", drained);
            Assert.Contains("+ UILabel: \"40\"", bars[2]);
        }
    }
}
