// The 002 start-up jobs, each launch run as the player's device runs the game: the start
// (Host) in a process of its own on a data folder, the menu scene first, the server's stand-in on
// loopback. A process a launch, because the game keeps its database and managers once a process.
using System;
using System.Diagnostics;
using System.IO;
using Microsoft.Data.Sqlite;
using Xunit;

namespace Game.Tests
{
    public class StartUpTests
    {
        /// <summary>
        /// Starts with an opening quote. Every use closes it with a quote after the path, so script
        /// paths are quoted and match the start's echoes exactly.
        /// </summary>
        internal const string Panel = "\"UI Root (2D)/Camera/Anchor/Panel";
        // Up to the splash's last fade: the update is sent after 1 s and its answer comes in.
        internal const string ToUpdateDone = "seconds 1.2\nwait 3\n";
        /// <summary>
        /// A first launch waits five more seconds after the update, by which time the gender screen
        /// is up.
        /// </summary>
        const string ToGenderScreen = ToUpdateDone + "seconds 5\n";
        internal const string TapSplash = "click " + Panel + "/SplashScreen(Clone)\"\nseconds 1\n";
        /// <summary>
        /// Prints the whole panel tree.
        /// </summary>
        const string Show = "print " + Panel + "\"\n";

        static string NewFolder()
        {
            // Each call makes a fresh GUID name, so every launch starts on its own empty or copied
            // folder.
            return Path.Combine(Path.GetTempPath(), "midavik-startup-" + Guid.NewGuid().ToString("N"));
        }

        // With paused: the script up to its last command runs, paused is done (the app is then in the
        // background), and the script resumed runs.
        internal static string Launch(string data, string script, Action paused = null, string resumed = null)
        {
            // Runs the built Host.dll through dotnet on the named scene and the given data folder;
            // the script is fed on standard input.
            ProcessStartInfo start = new ProcessStartInfo("dotnet")
            {
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
                UseShellExecute = false,
            };
            foreach (string a in new[] { Path.Combine(AppContext.BaseDirectory, "Host.dll"), "--scene", "WelririxMain", "--data", data, "-" })
                start.ArgumentList.Add(a);
            using (Process host = Process.Start(start))
            {
                host.StandardInput.Write(script);
                // last is the echo of the script's final command: for "seconds 1", newline,
                // "files" it is "> files". With paused set, lines are read up to that echo, which
                // is consumed and left out of output. Then paused runs and resumed is written
                // before standard input is closed.
                string output = "", line, last = "> " + script.TrimEnd().Substring(script.TrimEnd().LastIndexOf('\n') + 1);
                if (paused != null)
                {
                    while ((line = host.StandardOutput.ReadLine()) != null && line != last) output += line + "\n";
                    paused();
                    host.StandardInput.Write(resumed);
                }
                // Closing standard input ends the script. Reading all output before WaitForExit
                // keeps a full output pipe from blocking the process.
                host.StandardInput.Close();
                output += host.StandardOutput.ReadToEnd();
                // A launch gets two minutes to exit.
                Assert.True(host.WaitForExit(120000));
                return output;
            }
        }

        internal static long Count(string data, string sql)
        {
            // Reads the live database file of the data folder. Pooling=false makes disposing close
            // the file itself, so the next launch or a byte comparison is not blocked.
            using (SqliteConnection db = new SqliteConnection("Data Source=" + Path.Combine(data, "persistent", "lp_recharge") + ";Pooling=false"))
            {
                db.Open();
                SqliteCommand command = db.CreateCommand();
                command.CommandText = sql;
                // COUNT, SUM and integer columns come back as long. A NULL result, such as SUM
                // over no rows, makes the cast throw.
                return (long)command.ExecuteScalar();
            }
        }

        // A first launch in which the player picks the male character (the character creation's launch), once
        // for the tests that start from a saved player.
        static readonly Lazy<Tuple<string, string>> Created = new Lazy<Tuple<string, string>>(() =>
        {
            // Runs once, on first use. It goes through the gender screen and the male choice, then
            // prints the start screen's two groups, whose output the creation test reads.
            string data = NewFolder();
            string output = Launch(data, ToGenderScreen + "click " + Panel + "/GenderScreen(Clone)/MaleBG/Button\"\nseconds 1\n"
                + "print " + Panel + "/MainStartScreen(Clone)/rightgroup\"\nprint " + Panel + "/MainStartScreen(Clone)/leftgroup\"\n");
            return Tuple.Create(data, output);
        });

        internal static string CopyOfCreated()
        {
            // Copies only the top-level files of the created player's persistent folder into a new
            // folder, so each test may change its own save. The first call also triggers the
            // creation launch.
            string copy = NewFolder();
            Directory.CreateDirectory(Path.Combine(copy, "persistent"));
            foreach (string f in Directory.GetFiles(Path.Combine(Created.Value.Item1, "persistent")))
                File.Copy(f, Path.Combine(copy, "persistent", Path.GetFileName(f)));
            return copy;
        }

        [Fact]
        public void FirstLaunchBuildsTheDatabaseStoresTheContentAndOpensTheGenderScreen()
        {
            string data = NewFolder();
            string output = Launch(data, ToGenderScreen + "server\n" + Show);
            Assert.Contains("POST exports -> 200 {\"timestamp\":\"\"", output);
            Assert.Contains("GenderScreen(Clone)", output);
            // Besides the database, a backup copy named lp_recharge.1 is written.
            Assert.True(File.Exists(Path.Combine(data, "persistent", "lp_recharge.1")));
            foreach (string table in new[] { "sectors", "maps", "items", "achievements", "settings" })
                Assert.True(Count(data, "SELECT COUNT(*) FROM " + table) > 0, table);
            Assert.Equal(1, Count(data, "SELECT COUNT(*) FROM configs WHERE key = 'import.timestamp'"));
            // No user exists until a gender is picked.
            Assert.Equal(0, Count(data, "SELECT COUNT(*) FROM users"));
        }

        [Fact]
        public void AMaleCharacterIsCreatedWithCrystalsAndStarterItemsAndTheStartScreenShowsThem()
        {
            string data = Created.Value.Item1, output = Created.Value.Item2;
            Assert.Equal(1, Count(data, "SELECT COUNT(*) FROM users WHERE gender = 'male'"));
            Assert.True(Count(data, "SELECT COUNT(*) FROM useritems") > 0);
            // The created player's crystal balance, kWh label and first medal sprite on the start
            // screen.
            Assert.Contains("+ UILabel: \"7777777\"", output);
            Assert.Contains("+ UILabel: \"0 kWh\"", output);
            Assert.Contains("+ UISprite: Contribute-Medal-00", output);
        }

        [Fact]
        public void SecondLaunchAsksWithTheStoredTimestampAndATapLeadsPastTheSplash()
        {
            string data = CopyOfCreated();
            string output = Launch(data, ToUpdateDone + "server\n" + TapSplash + Show);
            // The request carries the timestamp stored by the creation launch.
            Assert.Contains("\"timestamp\":\"1765700000\"", output);
            // The start screen appears only after the first click, the splash tap.
            Assert.Contains("MainStartScreen(Clone)", output.Substring(output.IndexOf("> click")));
            Assert.DoesNotContain("OOPS!", output);
            // After a normal launch the live file and its backup are equal byte for byte.
            Assert.Equal(File.ReadAllBytes(Path.Combine(data, "persistent", "lp_recharge")), File.ReadAllBytes(Path.Combine(data, "persistent", "lp_recharge.1")));
        }

        [Fact]
        public void ATamperedSaveIsRestoredFromTheBackupAndTheStartScreenSaysOops()
        {
            string data = CopyOfCreated();
            string live = Path.Combine(data, "persistent", "lp_recharge");
            // Appending one byte breaks the live file. After the launch its old size is back and
            // the user still exists, so the file came from the backup.
            long size = new FileInfo(live).Length;
            File.AppendAllText(live, "x");
            string output = Launch(data, ToUpdateDone + TapSplash + "print " + Panel + "/PopupContainer\"\n");
            Assert.Contains("+ UILabel: \"OOPS!\"", output);
            Assert.Equal(size, new FileInfo(live).Length);
            Assert.Equal(1, Count(data, "SELECT COUNT(*) FROM users"));
        }

        [Fact]
        public void ASaveChangedWhileTheAppIsInTheBackgroundIsRestoredOnResumeAndTheStartScreenSaysOops()
        {
            string data = CopyOfCreated();
            string live = Path.Combine(data, "persistent", "lp_recharge");
            long size = 0;
            // The paused action runs once the start has echoed the first files command. It notes
            // the live size and appends a byte, as if the file changed while the app was in the
            // background.
            string output = Launch(data, ToUpdateDone + TapSplash + "pause on\nfiles\n", () => { size = new FileInfo(live).Length; File.AppendAllText(live, "x"); },
                "pause off\nfiles\nclick " + Panel + "/MainStartScreen(Clone)/start\"\nseconds 1\nkey Escape\nseconds 1\nprint " + Panel + "/PopupContainer\"\n");
            Assert.Contains("+ UILabel: \"OOPS!\"", output);
            // The live file as the start listed it on resume (later rounds of saving may grow it).
            Assert.Contains("\nlp_recharge " + size + " bytes", output.Substring(output.IndexOf("> pause off")));
        }

        [Theory]
        [InlineData("server stop")]
        [InlineData("server bad-signature")]
        public void WithNoServerOrABadSignatureTheUpdateWritesNothingAndStartUpGoesOn(string server)
        {
            string data = NewFolder();
            // The server command comes first, before the start sends its update.
            string output = Launch(data, server + "\n" + ToGenderScreen + Show);
            Assert.Contains("GenderScreen(Clone)", output);
            // With the update failed, no content table has rows and no import timestamp is stored.
            foreach (string table in new[] { "sectors", "maps", "items", "achievements", "settings" })
                Assert.Equal(0, Count(data, "SELECT COUNT(*) FROM " + table));
            Assert.Equal(0, Count(data, "SELECT COUNT(*) FROM configs WHERE key = 'import.timestamp'"));
        }

        [Fact]
        public void StartScreenButtonsOpenTheirScreensAndTheBackKeyClosesPopupsThenSavesAndQuits()
        {
            string data = CopyOfCreated();
            string start = Panel + "/MainStartScreen(Clone)/";
            // Each button is tapped, the panel printed and the back key pressed; the armory takes
            // two back keys. The final back key on the start screen quits.
            string script = ToUpdateDone + TapSplash
                + "click " + start + "start\"\nseconds 1\n" + Show + "key Escape\nseconds 1\n"
                + "click " + start + "rightgroup/armory\"\nseconds 2\n" + Show + "key Escape\nseconds 2\nkey Escape\nseconds 1\n"
                + "click " + start + "rightgroup/achievements/Button\"\nseconds 1\n" + Show + "key Escape\nseconds 1\n"
                + "click " + start + "navgroup/navigation\"\nseconds 2\n" + Show + "key Escape\nseconds 2\n"
                + "click " + start + "rightgroup/crystals/Button\"\nseconds 2\n" + Show + "key Escape\nseconds 2\n"
                + "click " + start + "leftgroup/contribute\"\nseconds 2\n" + Show + "key Escape\nseconds 2\n"
                + "print " + Panel + "/PopupContainer\"\nkey Escape\nprint\n";
            string output = Launch(data, script);
            Assert.DoesNotContain("\n! ", output);
            foreach (string opened in new[] { "WorldMapScreenController", "ArmoryScreenController", "AchievementScreenController",
                "PopupSettingsController", "PopupBuyCrystalsController", "PopupContributeController" })
                Assert.Contains("+ " + opened, output);
            // The first back key only closed the contribute popup; the second quit, before the last print.
            Assert.Contains("EmptyPopup(Clone)", output.Substring(output.LastIndexOf("/PopupContainer\"")));
            // Line endings are normalized first; the quit lines must be the last output.
            Assert.EndsWith("Application.Quit\n(the game quit)\n", output.Replace("\r\n", "\n"));
            // Saving on quit leaves the live file and its backup equal.
            Assert.Equal(File.ReadAllBytes(Path.Combine(data, "persistent", "lp_recharge")), File.ReadAllBytes(Path.Combine(data, "persistent", "lp_recharge.1")));
        }
    }
}
