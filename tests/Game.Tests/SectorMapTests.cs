// The sector map jobs, in one launch of the start from the saved player of StartUpTests:
// the world map's first sector with its map screen and briefing, then the second sector.
using System;
using Xunit;
using static Game.Tests.StartUpTests;

namespace Game.Tests
{
    public class SectorMapTests
    {
        /// <summary>
        /// The sector number is appended at each use: 1 or 2, followed by the closing quote.
        /// </summary>
        const string World = Panel + "/WorldMapScreen(Clone)/Sectors/5330a1003b4eb4001000000";
        const string Map = Panel + "/MapScreen(Clone)";
        const string Briefing = Map + "/SectorBriefing";

        /// <summary>
        /// A single launch is shared by both tests. Sector 1's map and briefing are each printed
        /// twice, the locked slot and Back are tapped between those prints, and sector 2 is left
        /// with Escape. After tells the prints apart by their order.
        /// </summary>
        static readonly Lazy<string> Output = new Lazy<string>(() => Launch(CopyOfCreated(), ToUpdateDone + TapSplash
            + "click " + Panel + "/MainStartScreen(Clone)/start\"\nseconds 1\n"
            + "click " + World + "1\"\nseconds 2.2\nprint " + Map + "\"\nseconds 3\nprint " + Briefing + "\"\n"
            + "click " + Briefing + "/Confirm\"\nseconds 1\nprint " + Map + "\"\n"
            + "click " + Map + "/Map_locked(Clone)\"\nprint Sound_Locked\nprint " + Panel + "\"\n"
            + "click " + Map + "/Briefing\"\nseconds 1\nprint " + Briefing + "\"\nclick " + Briefing + "/Confirm\"\nseconds 1\n"
            + "click " + Map + "/Back\"\nseconds 1\nprint " + Panel + "\"\n"
            + "click " + World + "2\"\nseconds 1\nkey Escape\nseconds 1\nprint " + Panel + "\"\n"));

        // What the start printed after the n-th command that begins with the given words.
        static string After(string command, int n = 1)
        {
            string output = Output.Value;
            int at = -1;
            // Each pass searches after the previous hit, so the loop lands on the n-th echo. The
            // leading newline means the command must start a line.
            for (int i = 0; i < n; i++) at = output.IndexOf("\n> " + command, at + 1, StringComparison.Ordinal);
            // Unlike RoundTests' After, this skips the echo line and returns only the printout.
            at = output.IndexOf('\n', at + 1);
            int end = output.IndexOf("\n> ", at, StringComparison.Ordinal);
            return output.Substring(at, (end < 0 ? output.Length : end) - at);
        }

        [Fact]
        public void ASectorOpensItsMapWithOneOpenSlotAndLockedOnesAndBackLeadsToTheWorldMap()
        {
            // The map's first print, taken 2.2 s after the sector tap while the briefing is still
            // typing.
            string map = After("print " + Map + "\"");
            foreach (string shown in new[] { "\"OUTSKIRTS\"", "\"0/15\"", "\"0 kWh\"", "\"MISSION 1\"", "\"PLAY\"", "\"MISSION 5\"" })
                Assert.Contains("+ UILabel: " + shown, map);
            Assert.Contains("Glow", map);
            Assert.DoesNotContain("Glow (inactive)", map);
            // Four locked slots, counted by splitting on their name.
            Assert.Equal(4, map.Split("Map_locked(Clone)").Length - 1);
            // The locked slot's tap: its sound, and no screen change (the overlay stays off).
            Assert.DoesNotContain("\n! ", Output.Value);
            Assert.Contains("+ AudioSource: playing Locked", After("print Sound_Locked"));
            // The first panel print comes right after the locked slot's tap.
            Assert.Contains("Overlay (inactive)", After("print " + Panel + "\""));
            Assert.Contains("WorldMapScreen(Clone)", After("print " + Panel + "\"", 3));
            // Removing the world map's name first keeps WorldMapScreen(Clone) from counting as a
            // MapScreen(Clone).
            Assert.DoesNotContain("MapScreen(Clone)", After("print " + Panel + "\"", 3).Replace("WorldMapScreen(Clone)", ""));
        }

        [Fact]
        public void TheBriefingOpensOverTheMapTypesItsTextAndConfirmRemovesItTillTheBriefingButtonBringsItBack()
        {
            string opened = After("print " + Map + "\"");
            Assert.Contains("SectorBriefing", opened);
            // Only the briefing's start is typed by then, shown with the talking narrator sprite.
            Assert.Contains("+ UILabel: \"The first ", opened);
            Assert.Contains("+ UISprite: narrator_m_talk_", opened);
            Assert.DoesNotContain("forest.\"", opened);
            // The briefing's first print, three seconds later, holds the whole sentence.
            Assert.Contains("+ UILabel: \"The first sector at the edge of the forest.\"", After("print " + Briefing));
            Assert.DoesNotContain("SectorBriefing", After("print " + Map + "\"", 2));
            // The briefing's second print follows the Briefing button.
            Assert.Contains("+ UILabel: \"OUTSKIRTS\"", After("print " + Briefing, 2));
            Assert.Contains("WorldMapScreen(Clone)", After("print " + Panel + "\"", 2));
        }
    }
}
