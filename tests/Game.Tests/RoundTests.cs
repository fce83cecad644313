// The 002 end-of-round jobs, each launch a process of the start on a copy of a created
// player's data folder (StartUpTests' launch helpers); a launch runs the job's example script.
using System;
using System.IO;
using Xunit;
using static Game.Tests.StartUpTests;

namespace Game.Tests
{
    public class RoundTests
    {
        /// <summary>
        /// Climbs parent folders from the test output directory until one contains Host/examples,
        /// then returns the named script's whole text. If no ancestor has it, the climb reaches the
        /// root, where Path.Combine throws on the null folder.
        /// </summary>
        static string Example(string name)
        {
            string dir = AppContext.BaseDirectory;
            while (!Directory.Exists(Path.Combine(dir, "Host", "examples"))) dir = Path.GetDirectoryName(dir);
            return File.ReadAllText(Path.Combine(dir, "Host", "examples", name));
        }

        // The output from the print of PATH on (to the next command).
        static string After(string output, string print)
        {
            // Every call passes a print argument that ends with the path's closing quote, so
            // ResultScreen(Clone) does not match a print of ResultScreen(Clone)/Title. Only the
            // first such print is found.
            int at = output.IndexOf("> print " + print, StringComparison.Ordinal);
            Assert.True(at >= 0, print);
            // Searching from at + 1 skips this echo's own "> ". The block runs from the echo to
            // the next command echo, or to the end of the output. For an echo "> print A", lines
            // "A" and "+ UILabel", then "> click", it returns the echo and those two lines.
            int end = output.IndexOf("\n> ", at + 1, StringComparison.Ordinal);
            return output.Substring(at, (end < 0 ? output.Length : end) - at);
        }

        // Hybrid Pen 1 won (two turrets, a replicator found), its result screen, the loot screen.
        static readonly Lazy<Tuple<string, string, long>> Won = new Lazy<Tuple<string, string, long>>(() =>
        {
            // Lazy, so the slow launch runs once and both won-round tests read the same folder and
            // output. The item total is taken before the launch so the loot test can require it to
            // grow by exactly one.
            string data = CopyOfCreated();
            long items = Count(data, "SELECT SUM(amount) FROM useritems");
            return Tuple.Create(data, Launch(data, Example("002-loot-screen.txt")), items);
        });

        [Fact]
        public void DisablingTheLastHybridWinsTheResultScreenShowsTheRoundAndItIsStored()
        {
            string data = Won.Value.Item1, output = Won.Value.Item2;
            Assert.DoesNotContain("Exception", output);
            string result = After(output, Panel + "/ResultScreen(Clone)\"");
            foreach (string shown in new[] { "\"THE LAST HYBRID\"", "\"200 kWh\"", "\"2/2\"", "\"1 GOAL COMPLETED\"" })
                Assert.Contains("+ UILabel: " + shown, result);
            // Star2's Filling line is followed, one line later, by an active Filled line, while
            // Star3's Filled is inactive. Two stars are shown, matching stars = 2 in the stored
            // round.
            Assert.Matches("Star2\n *Filling\n.*\n *Filled\n", result);
            Assert.Matches("Star3\n *Filling\n.*\n *Filled \\(inactive\\)", result);
            Assert.Contains("+ PopupAchievementController", After(output, Panel + "/PopupContainer\""));
            // Exactly one stored round for this map carries what the screen showed: score 200, 2
            // stars, both hybrids, one loot and no revive, with a positive duration.
            Assert.Equal(1, Count(data, "SELECT COUNT(*) FROM rounds WHERE map_id = '5330a2003b4eb40020001256' AND score = 200 AND stars = 2 AND hybrids = 2 AND loot = 1 AND revives = 0 AND duration > 0"));
            // Statistics are checked with > 0, so further matching rows do not fail the test.
            Assert.True(Count(data, "SELECT COUNT(*) FROM statistics WHERE task = 'hybrids_disabled' AND value = 2") > 0);
            Assert.True(Count(data, "SELECT COUNT(*) FROM statistics WHERE task = 'stars_mission' AND value = 2") > 0);
            Assert.Equal(1, Count(data, "SELECT COUNT(*) FROM userachievements WHERE _id = '5350a4003b4eb40040001201'"));
        }

        [Fact]
        public void AfterAWinWithAReplicatorTheLootScreenOpensItByADragAndAddsItsItem()
        {
            string data = Won.Value.Item1, output = Won.Value.Item2;
            Assert.Contains("LootHelpPopup(Clone)", output);
            // LastIndexOf picks the loot screen's final print, after the drag, and After then cuts
            // out that block alone. Without any such print LastIndexOf gives -1 and Substring
            // throws.
            string loot = After(output.Substring(output.LastIndexOf("> print " + Panel + "/LootScreen(Clone)\"")), Panel + "/LootScreen(Clone)\"");
            Assert.Contains("  Continue\n", loot);
            // An armory item's Name node, optionally after one Transform line, carries a label
            // that begins with a letter, so the opened item's name is shown.
            Assert.Matches("armory_item\\(Clone\\)(.|\n)*Name\n(.*Transform.*\n)? *\\+ UILabel: \"[A-Za-z]", loot);
            // Item3 is the total before the launch; one more unit means the found item was added.
            Assert.Equal(Won.Value.Item3 + 1, Count(data, "SELECT SUM(amount) FROM useritems"));
            Assert.Contains("+ UILabel: \"HYBRID PEN\"", After(output, Panel + "/MapScreen(Clone)/title\""));
        }

        [Fact]
        public void TheObjectivesListTheStarBarTheComboCounterAndTheNotificationsFollowAKill()
        {
            string launched = Launch(CopyOfCreated(), Example("002-objectives-score.txt"));
            // Transform lines are removed so a node's name and its label sit on adjacent lines.
            // The unfiltered output is kept for the position check below.
            string output = System.Text.RegularExpressions.Regex.Replace(launched, "\n *\\+ Transform: [^\n]*", "");
            // Splitting on the two prints of the Hybrids objective gives three parts: before the
            // first, between them (0/2), and after the second (1/2).
            string[] hybrids = output.Split("> print " + Panel + "/HUD/Objectives/Hybrids\"\nHybrids\n");
            Assert.Equal(3, hybrids.Length);
            Assert.Contains("objective count\n    + UILabel: \"0/2\"", hybrids[1]);
            Assert.Contains("objective count\n    + UILabel: \"1/2\"", hybrids[2]);
            Assert.Contains("+ UILabel: \"+100\"", After(output, Panel + "/HUD/Notifications/Targeted notifications container\""));
            Assert.Contains("+ UILabel: \"100\"", After(output, Panel + "/HUD/Combo/Score\""));
            string stars = After(output, Panel + "/HUD/Stars\"");
            // The split count minus one counts the active Star sprites. The disabled one's line
            // reads UISprite (disabled), so it is not counted.
            Assert.Equal(2, stars.Split("    Star\n      + UISprite\n").Length - 1);
            Assert.Contains("    Star\n      + UISprite (disabled)\n", stars);
            Assert.Contains("+ UILabel: \"2/2\"", After(output, Panel + "/ResultScreen(Clone)/Result/Progress/Hybrids\""));
            // Between the kills the player walks to the free tile 3,3 inside the map's ring of 27.
            Assert.Matches("^> print Player/PlayerRoot\nPlayerRoot\n  \\+ Transform: position \\(3(\\.\\d+)?, 0\\.52, 3(\\.\\d+)?\\)", After(launched, "Player/PlayerRoot"));
        }

        [Fact]
        public void CreditsOpenFromTheSettingsAndBackOrTheBackKeyLeadToTheStartScreen()
        {
            string output = Launch(CopyOfCreated(), Example("002-credits.txt"));
            Assert.DoesNotContain("\n! ", output);
            Assert.Contains("+ CreditsScreenController", output);
            // The label goes on after CREDITS with an escaped line break, so only its start is
            // matched.
            Assert.Contains("+ UILabel: \"CREDITS\\n", output);
            string[] starts = output.Split("/MainStartScreen(Clone)/start\"\nstart\n");
            // Three parts mean the printed start button appears exactly twice.
            Assert.Equal(3, starts.Length);
        }

        [Fact]
        public void DeathOpensTheRevivePopupYesSpendsItsCostAndTheWonRoundCountsTheRevive()
        {
            string data = CopyOfCreated();
            string output = Launch(data, Example("002-death-revive.txt"));
            string popup = After(output, Panel + "/Popups/Revive\"");
            Assert.Contains("+ UILabel: \"REVIVE FOR 5 CRYSTALS?\"", popup);
            Assert.Contains("+ UILabel: \"YOU HAVE 7777777\"", popup);
            Assert.Contains("Revive (inactive)", output.Substring(output.IndexOf("Revive/Yes\"")));
            // Revived, the player walks off the beam (z 2) to the free tile 3,4.
            Assert.Matches("^> print Player/PlayerRoot\nPlayerRoot\n  \\+ Transform: position \\(3, 0\\.5\\d, (3\\.[5-9]\\d*|4)\\)", After(output, "Player/PlayerRoot"));
            Assert.Contains("+ UILabel: \"THE BEAM\"", output);
            // The balance drops from 7777777 by the 5-crystal price to 7777772; Count returns the
            // single user's crystals column.
            Assert.Equal(7777772, Count(data, "SELECT crystals FROM users"));
            Assert.Equal(1, Count(data, "SELECT COUNT(*) FROM rounds WHERE map_id = '5330a2003b4eb40020001216' AND revives = 1 AND duration > 0 AND stars = 1"));
            Assert.True(Count(data, "SELECT COUNT(*) FROM statistics WHERE task = 'revives_mission' AND value = 1") > 0);
        }

        [Fact]
        public void WithTooFewCrystalsYesSpendsNothingAndNoEndsTheRoundStoringNothing()
        {
            string data = CopyOfCreated();
            string output = Launch(data, Example("002-death-decline.txt"));
            // From the Yes click on; the stretch up to the No click shows what Yes alone did.
            string afterYes = output.Substring(output.IndexOf("Revive/Yes\""));
            Assert.Contains("+ UIButtonMultiState: state 0 disabled", afterYes);
            Assert.Contains("+ UILabel: \"YOU HAVE 7777777\"", afterYes.Substring(0, afterYes.IndexOf("Revive/No\"")));
            // Before No, the popup is still active and the balance is unchanged.
            Assert.DoesNotContain("Revive (inactive)", afterYes.Substring(0, afterYes.IndexOf("Revive/No\"")));
            // No leads back to the map screen, with no round stored and no crystal spent.
            Assert.Contains("+ UILabel: \"DEAR GROUND\"", After(output, Panel + "/MapScreen(Clone)/title\""));
            Assert.Equal(0, Count(data, "SELECT COUNT(*) FROM rounds"));
            Assert.Equal(7777777, Count(data, "SELECT crystals FROM users"));
        }

        [Fact]
        public void PauseStopsTheTapsRestartBuildsTheMapAgainAndQuitLeadsToTheSectorMapStoringNothing()
        {
            string data = CopyOfCreated();
            string output = Launch(data, Example("002-pause-restart-quit.txt"));
            Assert.Contains("Settings\n  + SettingsController", After(output, Panel + "/Popups/Settings\""));
            // Splitting on printed Player positions gives three parts for exactly two prints: the
            // first at 1, 0.52, 2, and the second anywhere else.
            string[] players = output.Split("\nPlayer\n  + Transform: position (");
            Assert.Equal(3, players.Length);
            Assert.StartsWith("1, 0.52, 2)", players[1]);
            Assert.False(players[2].StartsWith("1, 0.52, 2)"), players[2].Substring(0, 20));
            Assert.Contains("Checkpoint: Restart mission", output);
            Assert.Contains("+ UILabel: \"0\"", After(output, Panel + "/HUD/Combo/Score\""));
            Assert.Contains("Abort\n  + AbortController", After(output, Panel + "/Popups/Abort\""));
            // Quit ends on the sector map screen, and the abandoned round is not stored.
            Assert.Contains("+ UILabel: \"TEST RANGE\"", After(output, Panel + "/MapScreen(Clone)/title\""));
            Assert.Equal(0, Count(data, "SELECT COUNT(*) FROM rounds"));
        }

        [Fact]
        public void WinningTheMapOfOrder50OpensTheEndGameScreenAfterTheResultAndATapLeadsToTheStartScreen()
        {
            string data = CopyOfCreated();
            string output = Launch(data, Example("002-end-game.txt"));
            Assert.Contains("+ UILabel: \"HOLD OUT 5\"", After(output, Panel + "/ResultScreen(Clone)/Title\""));
            string end = After(output, Panel + "/EndGameScreen(Clone)\"");
            Assert.Contains("+ EndGameScreenController", end);
            Assert.Contains("+ UILabel: \"CREDITS\\n", end);
            Assert.Matches("title\n(.*Transform.*\n)? *\\+ UILabel: \"[A-Z ]+\"", end);
            Assert.Contains("start\n", After(output, Panel + "/MainStartScreen(Clone)/start\""));
            Assert.Equal(5, Count(data, "SELECT COUNT(*) FROM rounds WHERE stars = 1 AND duration > 0"));
        }
    }
}
