// The 002 menu screens' own jobs (issue 13). Most run as a launch of the start in a process of its own
// on a copy of a created player's data folder (StartUpTests' launch helpers); the crystal-pack
// purchase runs the game in this process, since only a test's own call opens the billing stand-in's
// store and pays.
using System;
using System.IO;
using Host;
using UnityEngine;
using Xunit;
using static Game.Tests.StartUpTests;

namespace Game.Tests
{
    public class MenuTests
    {
        const string Popups = Panel + "/PopupContainer\"\n";
        const string Settings = Panel + "/PopupContainer/SettingsPopup(Clone)";
        const string OpenSettings = "click " + Panel + "/MainStartScreen(Clone)/navgroup/navigation\"\nseconds 2\n";

        // Signed out of everything: the leaderboard button (then the settings popup it opens), the
        // contribute popup's Proceed, the settings popup's jobs; a second launch reopens the settings.
        static readonly Lazy<Tuple<string, string, string>> SignedOut = new Lazy<Tuple<string, string, string>>(() =>
        {
            string data = CopyOfCreated();
            string contribute = "click " + Panel + "/MainStartScreen(Clone)/leftgroup/contribute\"\nseconds 2\n"
                + "click " + Panel + "/PopupContainer/ContributePopup(Clone)/Proceed\"\nwait 2\nseconds 1\n";
            string first = Launch(data, ToUpdateDone + TapSplash
                + "click " + Panel + "/MainStartScreen(Clone)/leftgroup/leaderboard\"\nseconds 2\nprint " + Popups
                + "click " + Panel + "/PopupContainer/Popup(Clone)/BtnCenter\"\nseconds 2\nprint " + Settings + "/google\"\n"
                + "click " + Settings + "/Close\"\nseconds 2\n"
                + contribute + "print " + Popups + "server\nserver stop\n"
                + "click " + Panel + "/PopupContainer/ContributePopup(Clone)/Proceed\"\nwait 2\nseconds 1\nprint " + Popups
                + "click " + Panel + "/PopupContainer/Popup(Clone)/BtnCenter\"\nseconds 2\n"
                + OpenSettings + "click " + Settings + "/Involved\"\nprint " + Settings + "\"\nclick " + Settings + "/Settings\"\n"
                + "click " + Settings + "/Settings_Container/right\"\nprint " + Settings + "/Settings_Container\"\n"
                + "click " + Settings + "/Settings_Container/right\"\nprint " + Settings + "/Settings_Container\"\n"
                + "set " + Settings + "/Settings_Container/sfx_slider\" UISlider.value 0.25\n"
                + "set " + Settings + "/Settings_Container/music_slider\" UISlider.value 0.4\n"
                + "click " + Settings + "/Close\"\nprint\nseconds 1\nprint\nseconds 150\nprint\n");
            string second = Launch(data, ToUpdateDone + TapSplash + OpenSettings + "print " + Settings + "/Settings_Container\"\n");
            return Tuple.Create(data, first, second);
        });

        [Fact]
        public void SettingsTabsSwitchPagesAndTheLayoutAndVolumesAreStoredAndKeptOnTheNextLaunch()
        {
            string data = SignedOut.Value.Item1, first = SignedOut.Value.Item2, second = SignedOut.Value.Item3;
            Assert.DoesNotContain("\n! ", first);
            string tabs = first.Substring(first.IndexOf("/Involved\"\n"));
            Assert.Contains("  Involved\n    + UISprite: Tab-On", tabs);
            Assert.Contains("  Involved_Container\n", tabs);
            Assert.Contains("  Settings_Container (inactive)\n", tabs);
            string[] layouts = first.Split("/Settings_Container\"\nSettings_Container\n");
            Assert.Equal(3, layouts.Length);
            // The second tap on the layout already chosen changed nothing.
            Assert.Equal(layouts[1].Substring(0, layouts[1].IndexOf("sfx_slider")), layouts[2].Substring(0, layouts[2].IndexOf("sfx_slider")));
            Assert.Contains("  right\n    + UISprite: Control-On\n    + UIButton\n    + BoxCollider\n    + UIButtonMultiState: state 1", second);
            Assert.Contains("  sfx_slider\n    + UISlider: value 0.25", second);
            Assert.Contains("  music_slider\n    + UISlider: value 0.4", second);
            Assert.Equal(1, Count(data, "SELECT COUNT(*) FROM configs WHERE key = 'settings.control_layout' AND value = 'RIGHT'"));
        }

        [Fact]
        public void OneMusicTrackPlaysAtATimeTheNextAfterItsLengthAndATapSoundForItsLengthAtTheSettingsVolumes()
        {
            string first = SignedOut.Value.Item2;
            string[] prints = first.Substring(first.LastIndexOf("/Close\"\n")).Split("> print\n");
            Assert.Equal(4, prints.Length);
            // Just after the tap on Close, a second later, and after the first track's 150 s (the next one).
            for (int i = 1; i < 4; i++)
                Assert.Single(System.Text.RegularExpressions.Regex.Matches(prints[i], "\nSound_Music-[^\n]*\n  \\+ AudioSource: playing Music-[^\n]* volume 0.1\n"));
            Assert.Contains("\nSound_Button-Close\n  + AudioSource: playing Button-Close volume 0.25\n", prints[1]);
            Assert.DoesNotContain("Sound_Button-Close", prints[2]);
        }

        [Fact]
        public void SignedOutTheLeaderboardAsksToSignInAndContributePostsNothingAndWithNoServerSaysHqOffline()
        {
            string first = SignedOut.Value.Item2;
            Assert.Contains("+ UILabel: \"Sign in to Google Play Games first.\"", first);
            Assert.Contains("google\n  + UIButton\n  + BoxCollider\n  Label\n    + UILabel: \"SIGN IN\"", first);
            Assert.Contains("GET ping -> 200", first);
            Assert.DoesNotContain("contributions", first);
            Assert.Contains("ContributePopup(Clone)", first.Substring(first.IndexOf("/Proceed\"")));
            Assert.Contains("+ UILabel: \"HQ OFFLINE\"", first);
        }

        [Fact]
        public void CrystalPacksFailUnpaidAndOnceTheStoreIsOpenAPaidPackAddsItsCrystalsAndACancelledOneNothing()
        {
            string data = CopyOfCreated();
            StringWriter log = new StringWriter();
            Engine.Out = log;
            Program.Start(new HostOptions { DataFolder = data, FirstScene = "WelririxMain" });
            ScriptRunner runner = new ScriptRunner(log);
            string crystals = "click " + Panel + "/MainStartScreen(Clone)/rightgroup/crystals/Button\"\nseconds 2\n";
            string popup = Panel + "/PopupContainer/BuyCrystalsPopup(Clone)";
            runner.Run(ToUpdateDone + TapSplash + crystals + "print " + popup + "\"\nclick " + popup + "/close\"\nseconds 2\n");
            Assert.Contains("+ UILabel: \"BILLING CONNECTION FAILED\"", log.ToString());

            AndroidInAppPurchaseManager.OpenStoreForTests(
                new GoogleProductTemplate { SKU = "lprechargemobilecrystalpack1", price = "$0.99", priceAmountMicros = "990000", priceCurrencyCode = "USD", title = "Crystals 1" },
                new GoogleProductTemplate { SKU = "lprechargemobilecrystalpack2", price = "$1.99", priceAmountMicros = "1990000", priceCurrencyCode = "USD", title = "Crystals 2" },
                new GoogleProductTemplate { SKU = "lprechargemobilecrystalpack3", price = "$2.99", priceAmountMicros = "2990000", priceCurrencyCode = "USD", title = "Crystals 3" });
            AndroidInAppPurchaseManager.PayForTests("lprechargemobilecrystalpack2");
            int before = log.ToString().Length;
            runner.Run(crystals + "print " + popup + "\"\nclick " + popup + "/buy2\"\nseconds 2\nprint " + Popups
                + "key Escape\nseconds 2\nprint " + Panel + "/MainStartScreen(Clone)/rightgroup/crystals\"\n"
                + crystals + "click " + popup + "/buy1\"\nseconds 2\nprint " + Popups);
            string output = log.ToString().Substring(before);
            Assert.Equal(0, runner.Errors);
            Assert.Contains("+ UILabel: \"ADD NOW FOR $1.99\"", output);
            Assert.Contains("+ UILabel: \"SUCCESSFUL\"", output);
            Assert.Contains("+ UILabel: \"" + (7777777 + 12000) + "\"", output);
            Assert.Contains("+ UILabel: \"ATTENTION\"", output);
            Engine.SendToAll("OnApplicationQuit", null);
            Assert.Equal(7777777 + 12000, Count(data, "SELECT crystals FROM users"));
        }
    }
}
