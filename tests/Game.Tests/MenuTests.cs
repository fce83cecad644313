// The 002 menu screens' own jobs. Most run as a launch of the start in a process of its own
// on a copy of a created player's data folder (StartUpTests' launch helpers); the crystal-pack
// purchase and the signed-in jobs run the game in this process, since only a test's own call opens the
// billing stand-in's store and pays, or signs the player in.
using System;
using System.IO;
using Host;
using UnityEngine;
using Xunit;
using static Game.Tests.StartUpTests;

namespace Game.Tests
{
    /// <summary>
    /// The three Lazy launches below each run on first use, and every Fact that reads them shares
    /// that one output and data folder. A Fact therefore only reads results and never re-runs the
    /// script.
    /// </summary>
    public class MenuTests
    {
        /// <summary>
        /// Ends with the closing quote and a newline, so "print " + Popups is a whole command.
        /// Settings and Armory leave the quote open, so callers add a child path and then "\"".
        /// </summary>
        const string Popups = Panel + "/PopupContainer\"\n";
        const string Settings = Panel + "/PopupContainer/SettingsPopup(Clone)";
        /// <summary>
        /// Clicks the start screen's navigation button and waits 2 s. In the signed-out run the
        /// settings popup is open afterwards.
        /// </summary>
        const string OpenSettings = "click " + Panel + "/MainStartScreen(Clone)/navgroup/navigation\"\nseconds 2\n";

        // Signed out of everything: the leaderboard button (then the settings popup it opens), the
        // contribute popup's Proceed, the settings popup's jobs; a second launch reopens the settings.
        static readonly Lazy<Tuple<string, string, string>> SignedOut = new Lazy<Tuple<string, string, string>>(() =>
        {
            // Both launches use the same folder, so the second one reads whatever the first one
            // stored.
            string data = CopyOfCreated();
            string contribute = "click " + Panel + "/MainStartScreen(Clone)/leftgroup/contribute\"\nseconds 2\n"
                + "click " + Panel + "/PopupContainer/ContributePopup(Clone)/Proceed\"\nwait 2\nseconds 1\n";
            // In order, the first launch does this. It hits the leaderboard prompt and opens
            // settings from it. It runs contribute with the server up, stops the server and
            // proceeds again. It goes through the settings tabs and taps right twice, printing
            // after each tap. It sets both sliders and closes. Then it prints the whole scene at
            // once, 1 s later and 150 s later.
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
            // Only opens settings and prints the container, to show what the first launch kept.
            string second = Launch(data, ToUpdateDone + TapSplash + OpenSettings + "print " + Settings + "/Settings_Container\"\n");
            return Tuple.Create(data, first, second);
        });

        [Fact]
        public void SettingsTabsSwitchPagesAndTheLayoutAndVolumesAreStoredAndKeptOnTheNextLaunch()
        {
            string data = SignedOut.Value.Item1, first = SignedOut.Value.Item2, second = SignedOut.Value.Item3;
            Assert.DoesNotContain("\n! ", first);
            // Starts at the Involved click, so the tab checks ignore the earlier google print.
            string tabs = first.Substring(first.IndexOf("/Involved\"\n"));
            Assert.Contains("  Involved\n    + UISprite: Tab-On", tabs);
            Assert.Contains("  Involved_Container\n", tabs);
            Assert.Contains("  Settings_Container (inactive)\n", tabs);
            // The first launch prints the container twice, so the split gives three parts: the
            // text before, then what followed each tap on right.
            string[] layouts = first.Split("/Settings_Container\"\nSettings_Container\n");
            Assert.Equal(3, layouts.Length);
            // The second tap on the layout already chosen changed nothing.
            Assert.Equal(layouts[1].Substring(0, layouts[1].IndexOf("sfx_slider")), layouts[2].Substring(0, layouts[2].IndexOf("sfx_slider")));
            Assert.Contains("  right\n    + UISprite: Control-On\n    + UIButton\n    + BoxCollider\n    + UIButtonMultiState: state 1", second);
            Assert.Contains("  sfx_slider\n    + UISlider: value 0.25", second);
            Assert.Contains("  music_slider\n    + UISlider: value 0.4", second);
            // Count runs the query on the data folder. Exactly one stored row holds the RIGHT
            // layout.
            Assert.Equal(1, Count(data, "SELECT COUNT(*) FROM configs WHERE key = 'settings.control_layout' AND value = 'RIGHT'"));
            // Google Play's button says SIGN IN signed out (SignedOut's leaderboard prompt), SIGN OUT signed in.
            Assert.Contains("google\n  + UIButton\n  + BoxCollider\n  Label\n    + UILabel: \"SIGN OUT\"", InProcess.Value.Item4);
        }

        [Fact]
        public void OneMusicTrackPlaysAtATimeTheNextAfterItsLengthAndATapSoundForItsLengthAtTheSettingsVolumes()
        {
            string first = SignedOut.Value.Item2;
            // Starts at the last Close, the settings one. Splitting on the bare print command
            // gives four parts: the text before and one part per scene print.
            string[] prints = first.Substring(first.LastIndexOf("/Close\"\n")).Split("> print\n");
            Assert.Equal(4, prints.Length);
            // Just after the tap on Close, a second later, and after the first track's 150 s (the next one).
            for (int i = 1; i < 4; i++)
                Assert.Single(System.Text.RegularExpressions.Regex.Matches(prints[i], "\nSound_Music-[^\n]*\n  \\+ AudioSource: playing Music-[^\n]* volume 0.1\n"));
            // Close's tap sound plays at the sfx slider's 0.25 right after the tap. One second
            // later it has ended.
            Assert.Contains("\nSound_Button-Close\n  + AudioSource: playing Button-Close volume 0.25\n", prints[1]);
            Assert.DoesNotContain("Sound_Button-Close", prints[2]);
        }

        [Fact]
        public void SignedOutTheLeaderboardAsksToSignInAndContributePostsNothingAndWithNoServerSaysHqOffline()
        {
            string first = SignedOut.Value.Item2;
            // The leaderboard button, signed out, shows this prompt instead of a board.
            Assert.Contains("+ UILabel: \"Sign in to Google Play Games first.\"", first);
            Assert.Contains("google\n  + UIButton\n  + BoxCollider\n  Label\n    + UILabel: \"SIGN IN\"", first);
            // The ping succeeded, but no contributions request was ever made.
            Assert.Contains("GET ping -> 200", first);
            Assert.DoesNotContain("contributions", first);
            // After Proceed the contribute popup is still open, since nothing was posted.
            Assert.Contains("ContributePopup(Clone)", first.Substring(first.IndexOf("/Proceed\"")));
            // This second Proceed came after "server stop".
            Assert.Contains("+ UILabel: \"HQ OFFLINE\"", first);
        }

        const string Armory = Panel + "/ArmoryScreen(Clone)";
        const string OpenArmory = "click " + Panel + "/MainStartScreen(Clone)/rightgroup/armory\"\nseconds 2\n";

        /// <summary>
        /// Builds a drag command from one armory child to another, with both paths quoted.
        /// </summary>
        static string Drag(string item, string target)
        {
            return "drag " + Armory + "/" + item + "\" " + Armory + "/" + target + "\"\n";
        }

        // A shop item of the tab dropped on the equip slot and bought.
        static string Buy(string tab, string item)
        {
            // Opens the tab, drops the item on ShopDrop and presses the action button, then waits
            // 1 s for the purchase.
            return "click " + Armory + "/Navigation/" + tab + "\"\n" + Drag("ShopPanel/Shop/" + item, "ShopDrop") + "click " + Armory + "/ActionBtn\"\nseconds 1\n";
        }

        // The armory's jobs in one launch: the help (first visit), the torso tab, a shop item refused on the
        // sell slot, a purchase (the rare jacket, which leaves the goal "Outfitter" open), the trousers, boots
        // and power glove (the last starter items but the cap replaced: the goal is completed), one too dear,
        // the jacket equipped again and the rare jacket sold; then the second visit, the achievements screen
        // and its Collect.
        static readonly Lazy<Tuple<string, string>> ArmoryLaunch = new Lazy<Tuple<string, string>>(() =>
        {
            string data = CopyOfCreated();
            string help = "click " + Panel + "/PopupContainer/HelpPopup(Clone)\"\nseconds 2\n";
            string achievements = Panel + "/AchievementScreen(Clone)";
            // Popups is printed six times. The prints come after opening the armory, after the
            // first help tap, after the first purchase, after the power glove, on the second
            // visit, and at the end.
            string output = Launch(data, ToUpdateDone + TapSplash + OpenArmory + "print " + Popups + help + "print " + Popups + help
                + "click " + Armory + "/Navigation/torso\"\nprint " + Armory + "\"\n"
                + Drag("ShopPanel/Shop/0300560male-torso-rare-3", "SellDrop") + "print " + Armory + "/SellBtn\"\n"
                + Drag("ShopPanel/Shop/0300560male-torso-rare-3", "ShopDrop") + "print " + Armory + "/ActionBtn\"\nprint " + Armory + "/Attributes/health\"\n"
                + "click " + Armory + "/ActionBtn\"\nframes 2\nprint " + Armory + "/BuyEffect\"\nseconds 2\n"
                + "print " + Armory + "/Crystals/Value\"\nprint " + Armory + "/EquippedItemName\"\nprint " + Popups
                + Buy("legs", "0100200male-legs-uncommon-2") + Buy("shoes", "0200180male-shoes-uncommon-2")
                + Buy("power_glove", "0060300male-power_glove-uncommon-2") + "seconds 1\nprint " + Popups
                + "click " + Panel + "/PopupContainer/AchievementPopup(Clone)\"\nseconds 2\nclick " + Armory + "/Navigation/torso\"\n"
                + Drag("ShopPanel/Shop/0609000000male-torso-rare-4", "ShopDrop") + "print " + Armory + "/0609000000male-torso-rare-4/Background\"\n"
                + "print " + Armory + "/ActionBtn\"\nclick " + Armory + "/ActionBtn\"\nseconds 1\nprint " + Armory + "/Crystals/Value\"\n"
                + Drag("InventoryPanel/Inventory/0100000m_t0-torso-common-1", "ShopDrop") + "print " + Armory + "/ActionBtn\"\n"
                + "click " + Armory + "/ActionBtn\"\nseconds 1\nprint " + Armory + "/EquippedItemName\"\n"
                + Drag("InventoryPanel/Inventory/0300560male-torso-rare-3", "SellDrop") + "print " + Armory + "/SellBtn\"\n"
                + "click " + Armory + "/SellBtn\"\nseconds 2\nprint " + Armory + "/Crystals/Value\"\n"
                + "click " + Armory + "/Back\"\nseconds 2\n" + OpenArmory + "print " + Popups + "click " + Armory + "/Back\"\nseconds 2\n"
                + "print " + Panel + "/MainStartScreen(Clone)/rightgroup/achievements\"\n"
                + "click " + Panel + "/MainStartScreen(Clone)/rightgroup/achievements/Button\"\nseconds 1\n"
                + "click " + achievements + "/List/Grid/GoalGridRow_3/Collect/Button\"\nprint " + achievements + "/List/Grid/GoalGridRow_3/Checkmark\"\n"
                + "seconds 6\nprint " + achievements + "/List/Grid/GoalGridRow_3/Icons\"\nprint " + achievements + "/Overlay/Crystals/Value\"\n"
                + "click " + achievements + "/Overlay/achievements\"\nseconds 2\nprint " + Popups);
            // Positions are left out of the trees read here.
            return Tuple.Create(data, System.Text.RegularExpressions.Regex.Replace(output, "\n *\\+ Transform: [^\n]*", ""));
        });

        static string After(string output, string command)
        {
            // Returns the text after the first "> " + command only. Adding 2 skips "> ". Later
            // prints of the same command are reached by calling After again on the result, as the
            // crystal reads do.
            return output.Substring(output.IndexOf("> " + command) + 2 + command.Length);
        }

        [Fact]
        public void TheArmoryShowsItsHelpOnTheFirstVisitOnlyATabListsItsItemsAndTheSellSlotRefusesAShopItem()
        {
            string output = ArmoryLaunch.Value.Item2;
            // Index n of the split is what the nth Popups print showed.
            string[] popups = output.Split("/PopupContainer\"\nPopupContainer\n");
            Assert.Contains("  HelpPopup(Clone)\n", popups[1]);
            Assert.Contains("  HelpPopup(Clone)\n", popups[2]);
            // Part 5 is the second visit, where no help appears.
            Assert.DoesNotContain("HelpPopup", popups[5]);
            Assert.Contains("    torso\n      + UIButton\n      + BoxCollider\n      + UIButtonMultiState: state 1\n", output);
            Assert.Contains("      0300560male-torso-rare-3\n", output);
            Assert.DoesNotContain("female", output);
            Assert.Contains("  EquippedItemName\n    + UILabel: \"JACKET\"", output);
            // The text begins with the command's closing quote. The shop item dropped on SellDrop
            // left the sell button inactive.
            Assert.StartsWith("\"\nSellBtn (inactive)\n", After(output, "print " + Armory + "/SellBtn"));
            Assert.Equal(1, Count(ArmoryLaunch.Value.Item1, "SELECT COUNT(*) FROM configs WHERE key = 'shop_help_viewed' AND value = 'true'"));
        }

        [Fact]
        public void BuyingTakesThePriceAddsAndEquipsTheItemAndAnItemDearerThanTheCrystalsIsRefused()
        {
            string data = ArmoryLaunch.Value.Item1, output = ArmoryLaunch.Value.Item2;
            Assert.DoesNotContain("\n! ", output);
            string buy = After(output, "print " + Armory + "/ActionBtn");
            // After the rare jacket is dropped on ShopDrop, the button offers BUY at 560.
            Assert.StartsWith("\"\nActionBtn\n  + UIButton\n  + BoxCollider\n  + UIButtonMultiState: state 0\n  Label\n    + UILabel: \"BUY\"\n  Crystal\n    + UISprite\n    Label\n      + UILabel: \"560\"", buy);
            // The health attribute previews +20 from the item.
            Assert.Contains("  offset\n    + UILabel: \"+20\"", buy);
            Assert.StartsWith("\"\nBuyEffect\n  + UITexture\n  + FlashEffectAnimation", After(output, "print " + Armory + "/BuyEffect"));
            Assert.Contains("\nEquippedItemName\n  + UILabel: \"RARE JACKET\"", output);
            // The balance is 7777217 after paying 560, so it was 7777777 before.
            Assert.StartsWith("\"\nValue\n  + UILabel: \"7777217\"", After(output, "print " + Armory + "/Crystals/Value"));
            string dear = After(output, "print " + Armory + "/0609000000male-torso-rare-4/Background");
            // The item dearer than the crystals gets a red slot and a disabled button.
            Assert.StartsWith("\"\nBackground\n  + UISprite: Shop-Slot-Red", dear);
            Assert.Contains("+ UIButtonMultiState: state 0 disabled", dear);
            // The balance read after clicking the disabled button. 7777217 − 7776537 = 680, which
            // is what the three starter replacements cost together; the dear item took nothing.
            Assert.StartsWith("\"\nValue\n  + UILabel: \"7776537\"", After(dear, "print " + Armory + "/Crystals/Value"));
            // The dearer item was not bought; the trousers, boots and power glove were, and are worn.
            Assert.Equal(0, Count(data, "SELECT COUNT(*) FROM useritems WHERE _id = '5340a3003b4eb40031000006'"));
            Assert.Equal(3, Count(data, "SELECT COUNT(*) FROM useritems WHERE _id IN ('5340a3003b4eb40031000007', '5340a3003b4eb40031000008', '5340a3003b4eb40031000009') AND active = 1"));
        }

        [Fact]
        public void AnOwnedItemIsEquippedAndOneDroppedOnTheSellSlotIsSoldForItsResaleValue()
        {
            string data = ArmoryLaunch.Value.Item1, output = ArmoryLaunch.Value.Item2;
            // The Drag command is trimmed of its newline to match the echoed command. From there
            // on, equip holds the rest of the run.
            string equip = After(output, Drag("InventoryPanel/Inventory/0100000m_t0-torso-common-1", "ShopDrop").TrimEnd('\n'));
            Assert.Contains("    + UILabel: \"EQUIP\"", equip);
            Assert.Contains("\nEquippedItemName\n  + UILabel: \"JACKET\"", equip);
            // The rare jacket, dropped on the sell slot, is offered for 280.
            Assert.Contains("SellBtn\n  + UIButton\n  + BoxCollider\n  Crystal\n    Label\n      + UILabel: \"280\"", equip);
            // 7776537 + 280 = 7776817 after the sale.
            Assert.StartsWith("\"\nValue\n  + UILabel: \"7776817\"", After(equip, "print " + Armory + "/Crystals/Value"));
            // The sold item's row is gone, and the re-equipped jacket reads active = 1.
            Assert.Equal(0, Count(data, "SELECT COUNT(*) FROM useritems WHERE _id = '5340a3003b4eb40031000005'"));
            Assert.Equal(1, Count(data, "SELECT active FROM useritems WHERE _id = '53452bf53b4eb462138b57aa'"));
        }

        [Fact]
        public void AGoalCompletedInTheArmoryShowsItsPopupAndCollectPaysItsRewardAndPlayGamesSignedOutAsksToSignIn()
        {
            string data = ArmoryLaunch.Value.Item1, output = ArmoryLaunch.Value.Item2;
            // The first purchase alone leaves the starter trousers, boots and power glove worn: no popup; the
            // last of their replacements completes the goal.
            string[] popups = output.Split("/PopupContainer\"\nPopupContainer\n");
            // Part 3 is cut at the next command, so only that print is checked.
            Assert.DoesNotContain("AchievementPopup", popups[3].Substring(0, popups[3].IndexOf("\n> ")));
            Assert.Contains("  AchievementPopup(Clone)\n", popups[4]);
            Assert.Contains("    + UILabel: \"OUTFITTER\"", popups[4]);
            // The achievements group on the start screen shows 1/7.
            Assert.Contains("  Value\n    + UILabel: \"1/7\"\n  Sign\n", output);
            // Collect was clicked just before this print.
            Assert.StartsWith("\"\nCheckmark\n", After(output, "print " + Panel + "/AchievementScreen(Clone)/List/Grid/GoalGridRow_3/Checkmark"));
            string collected = After(output, "print " + Panel + "/AchievementScreen(Clone)/List/Grid/GoalGridRow_3/Icons");
            // After the 6 s wait only the Gold icon is active.
            Assert.StartsWith("\"\nIcons\n  Grey (inactive)\n    + UISprite\n  Silver (inactive)\n    + UISprite\n  Gold\n", collected);
            // 7776817 + 25 = 7776842, so Collect paid 25 crystals. The database agrees below.
            Assert.Contains("+ UILabel: \"7776842\"", collected);
            Assert.Contains("+ UILabel: \"Sign in to Google Play Games first.\"", collected);
            Assert.Equal(7776842, Count(data, "SELECT crystals FROM users"));
            Assert.Equal(1, Count(data, "SELECT collected FROM userachievements WHERE _id = '5350a4003b4eb40040000006'"));
        }

        // The game in this process, since only a test's own call signs the player in (Play Games, and Facebook
        // with two friends on the board) and opens the billing stand-in's store and pays. The crystal packs
        // unpaid; the store opened, a paid and a cancelled pack; then the leaderboard button, the settings'
        // Google Play button, the contribute screen, the hall of fame's boards, Back, and the hall of fame
        // with no server. What each part printed, and the script's errors.
        static readonly Lazy<Tuple<string, string, string, string, int>> InProcess = new Lazy<Tuple<string, string, string, string, int>>(() =>
        {
            string data = CopyOfCreated();
            StringWriter log = new StringWriter();
            // All the Runs below write to this one log. Each part is sliced off by the lengths of
            // the parts before it.
            Engine.Out = log;
            // The game starts in this process on the copied folder, so the sign-in and store calls
            // below reach its objects directly.
            Program.Start(new HostOptions { DataFolder = data, FirstScene = "WelririxMain" });
            // Both sign-ins happen before any script runs. Facebook is given the player's id, a
            // token and two friend ids.
            GooglePlayConnection.SignInForTests(true);
            SPFacebook.SignInForTests("100000000000009", "token-100000000000009", "100000000000002", "100000000000004");
            ScriptRunner runner = new ScriptRunner(log);
            string crystals = "click " + Panel + "/MainStartScreen(Clone)/rightgroup/crystals/Button\"\nseconds 2\n";
            string popup = Panel + "/PopupContainer/BuyCrystalsPopup(Clone)";
            // This run comes before the store is opened, so the crystal pack popup can only fail.
            runner.Run(ToUpdateDone + TapSplash + crystals + "print " + popup + "\"\nclick " + popup + "/close\"\nseconds 2\n");
            string unpaid = log.ToString();

            // The store is opened with three packs, priced in micros; 1990000 shows as $1.99.
            AndroidInAppPurchaseManager.OpenStoreForTests(
                new GoogleProductTemplate { SKU = "lprechargemobilecrystalpack1", price = "$0.99", priceAmountMicros = "990000", priceCurrencyCode = "USD", title = "Crystals 1" },
                new GoogleProductTemplate { SKU = "lprechargemobilecrystalpack2", price = "$1.99", priceAmountMicros = "1990000", priceCurrencyCode = "USD", title = "Crystals 2" },
                new GoogleProductTemplate { SKU = "lprechargemobilecrystalpack3", price = "$2.99", priceAmountMicros = "2990000", priceCurrencyCode = "USD", title = "Crystals 3" });
            // Only pack 2 is paid. Pack 1's buy then ends as cancelled and adds nothing.
            AndroidInAppPurchaseManager.PayForTests("lprechargemobilecrystalpack2");
            // Buys pack 2, prints and escapes, prints the crystals group, then buys pack 1.
            runner.Run(crystals + "print " + popup + "\"\nclick " + popup + "/buy2\"\nseconds 2\nprint " + Popups
                + "key Escape\nseconds 2\nprint " + Panel + "/MainStartScreen(Clone)/rightgroup/crystals\"\n"
                + crystals + "click " + popup + "/buy1\"\nseconds 2\nprint " + Popups + "key Escape\nseconds 2\n");
            string paid = log.ToString().Substring(unpaid.Length);

            string contribute = Panel + "/ContributeScreen(Clone)", hof = Panel + "/HOFScreen(Clone)";
            // The server is started before the hall of fame's boards are printed and stopped
            // before the last HallOfFame click.
            runner.Run("click " + Panel + "/MainStartScreen(Clone)/leftgroup/leaderboard\"\nseconds 1\n"
                + OpenSettings + "print " + Settings + "/google\"\nclick " + Settings + "/Close\"\nseconds 2\n"
                + "click " + Panel + "/MainStartScreen(Clone)/leftgroup/contribute\"\nseconds 2\n"
                + "click " + Panel + "/PopupContainer/ContributePopup(Clone)/Proceed\"\nwait 3\nseconds 4\nprint " + contribute + "\"\n"
                + "click " + contribute + "/Overlay/rightgroup/HallOfFame\"\nwait 2\nserver\nprint " + hof + "\"\n"
                + "click " + hof + "/Overlay/Friends\"\nprint " + hof + "/List/Grid\"\n"
                + "click " + hof + "/Overlay/BackButton\"\nseconds 2\nprint " + contribute + "/Overlay/rightgroup\"\n"
                + "server stop\nclick " + contribute + "/Overlay/rightgroup/HallOfFame\"\nwait 2\nseconds 2\nprint " + Popups
                + "print " + contribute + "/Overlay/rightgroup\"\n");
            string signedIn = log.ToString().Substring(unpaid.Length + paid.Length);
            // Sends OnApplicationQuit to every object before the Lazy returns.
            Engine.SendToAll("OnApplicationQuit", null);
            // Transform lines are removed from the signed-in part only. runner.Errors counts the
            // script's errors across all three runs.
            return Tuple.Create(data, unpaid, paid, System.Text.RegularExpressions.Regex.Replace(signedIn, "\n *\\+ Transform: [^\n]*", ""), runner.Errors);
        });

        [Fact]
        public void SignedInContributePostsTheEnergyAndShowsTheWorldsTheUsersRankAndMedal()
        {
            string data = InProcess.Value.Item1, output = InProcess.Value.Item4;
            // The post carries the two friend ids given at sign-in and an energy of 0.
            Assert.Contains("POST contributions/ -> 200 {\"friends\":[\"100000000000002\",\"100000000000004\"],\"energy\":0", output);
            string screen = After(output, "print " + Panel + "/ContributeScreen(Clone)");
            Assert.Contains("+ ContributeScreenController", screen);
            Assert.Contains("+ UILabel: \"# 1\"", screen);
            Assert.Contains("+ UILabel: \"#5\"", screen);
            Assert.Contains("+ UILabel: \"0 kWh\"", screen);
            Assert.Contains("+ UISprite: Contribute-Medal-00", screen);
            // A contributed_energy_ config was stored with 0, and the user row carries the
            // Facebook id given at sign-in.
            Assert.Equal(1, Count(data, "SELECT COUNT(*) FROM configs WHERE key LIKE 'contributed_energy_%' AND value = '0'"));
            Assert.Equal(1, Count(data, "SELECT COUNT(*) FROM users WHERE facebook_id = '100000000000009'"));
        }

        [Fact]
        public void TheHallOfFameListsTheWorldAndTheFriendsBackLeadsToContributeAndWithNoServerItSaysSo()
        {
            string output = InProcess.Value.Item4;
            // The leaderboard button, signed in, opens Play Games' screen.
            Assert.Contains("Google Play: leaderboards screen", output);
            Assert.Contains("POST leaderboards/energy -> 200", output);
            string world = After(output, "print " + Panel + "/HOFScreen(Clone)");
            Assert.Contains("+ UILabel: \"Ava Stone\"", world);
            Assert.Contains("+ UILabel: \"152,000 kWh\"", world);
            Assert.Contains("+ UISprite: Contribute-Medal-", world);
            // The friends board is read from its grid print. Cut at the next command, it lacks the
            // world board's entry.
            string friends = After(output, "print " + Panel + "/HOFScreen(Clone)/List/Grid");
            Assert.Contains("+ UILabel: \"Ben Hale\"", friends);
            Assert.DoesNotContain("Ava Stone", friends.Substring(0, friends.IndexOf("\n> ")));
            // After Back, the contribute screen's HallOfFame button shows again.
            Assert.Contains("HallOfFame", After(output, "click " + Panel + "/HOFScreen(Clone)/Overlay/BackButton"));
            // With the server stopped, the hall of fame reports no network. Its button is still
            // under rightgroup at the last print.
            Assert.Contains("+ UILabel: \"No network connection\"", output);
            Assert.Contains("\nrightgroup\n  HallOfFame", output.Substring(output.LastIndexOf("> print")));
        }

        [Fact]
        public void CrystalPacksFailUnpaidAndOnceTheStoreIsOpenAPaidPackAddsItsCrystalsAndACancelledOneNothing()
        {
            string data = InProcess.Value.Item1, output = InProcess.Value.Item3;
            // Item2 is the run before the store opened.
            Assert.Contains("+ UILabel: \"BILLING CONNECTION FAILED\"", InProcess.Value.Item2);
            Assert.Equal(0, InProcess.Value.Item5);
            // Pack 2's button shows the price from its template.
            Assert.Contains("+ UILabel: \"ADD NOW FOR $1.99\"", output);
            Assert.Contains("+ UILabel: \"SUCCESSFUL\"", output);
            // 7777777 + 12000 is shown and stored after the paid pack. The cancelled pack added
            // nothing.
            Assert.Contains("+ UILabel: \"" + (7777777 + 12000) + "\"", output);
            Assert.Contains("+ UILabel: \"ATTENTION\"", output);
            Assert.Equal(7777777 + 12000, Count(data, "SELECT crystals FROM users"));
        }
    }
}
