// The level play jobs (issue 11), from the saved player of StartUpTests: the map Test Range 1 (player on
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
        // From the start screen to a Test Range map's level, its briefing closed by two taps on the player.
        internal static string ToLevel(string map) => ToUpdateDone + TapSplash
            + "click " + Panel + "/MainStartScreen(Clone)/start\"\nseconds 1\n"
            + "click " + Panel + "/WorldMapScreen(Clone)/Sectors/5330a1003b4eb40010000003\"\nseconds 1\n"
            + "click " + Panel + "/MapScreen(Clone)/SectorBriefing/Confirm\"\nseconds 1\n"
            + "click " + Panel + "/MapScreen(Clone)/" + map + "\"\nseconds 6\n"
            + "tap tile:1,2\nseconds 0.5\ntap tile:1,2\nseconds 0.5\n";

        static readonly Lazy<string> Walked = new Lazy<string>(() => Launch(CopyOfCreated(), ToLevel("5330a2003b4eb40020000011")
            + "tap tile:3,2\nseconds 1\ntap tile:12,2\nseconds 1\nprint Camera\nprint Player/PlayerRoot\n"
            + "tap tile:5,2\n" + string.Concat(Array.ConvertAll(new int[14], i => "seconds 0.25\nprint Player/PlayerRoot/swapPart(Clone)\n"))
            + "print Camera\nkey CameraZoomOut\nseconds 1\nprint Camera\nprint " + Panel + "/HUD/Objectives\"\n"
            + "swipe 100 400 1200 400 0.3\nseconds 1\nprint Camera\n"
            + "key CameraZoomOut\nseconds 1\nprint Camera\nprint " + Panel + "/HUD/Objectives\"\n"
            + "pinch 400 300 600 300 900 300 700 300 0.3\nseconds 1\nprint Camera\n"));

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
            Assert.Contains("+ Animation: playing Character_Player_Male_ShopIdle", last);
        }

        [Fact]
        public void TheCameraFollowsTheZoomKeyAndAPinchZoomOutAndBackAndASwipeWhileZoomedOutPansInsideTheBounds()
        {
            (float x, float z)[] camera = Positions("Camera");
            Assert.Equal(1f, camera[0].x);
            Assert.Equal(4.86f, camera[1].x);
            // Zoomed out: the camera pulls back, the objectives slide in; the swipe pans it, no
            // further than the bounds' left edge (x 0 for the point it looks at, 0.14 left of it).
            Assert.True(camera[2].z < camera[1].z - 5);
            Assert.Equal(-0.14f, camera[3].x);
            Assert.Equal(camera[1], camera[4]);
            Assert.Equal(camera[2].z, camera[5].z);
            string[] objectives = Walked.Value.Split("\nObjectives\n");
            Assert.StartsWith("  + ObjectivesControler", objectives[1]);
            Assert.StartsWith("  + Transform: position (0, 2000, 0)", objectives[2]);
        }
    }
}
