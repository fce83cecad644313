// The 002 menu screens' own jobs (issue 13). Most run as a launch of the start in a process of its own
// on a copy of a created player's data folder (StartUpTests' launch helpers); the crystal-pack
// purchase runs the game in this process, since only a test's own call opens the billing stand-in's
// store and pays.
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
