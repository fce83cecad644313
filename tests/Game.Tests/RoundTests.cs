// The 002 end-of-round jobs (issue 12), each launch a process of the start on a copy of a created
// player's data folder (StartUpTests' launch helpers).
using Xunit;
using static Game.Tests.StartUpTests;

namespace Game.Tests
{
    public class RoundTests
    {
        [Fact]
        public void CreditsOpenFromTheSettingsAndBackOrTheBackKeyLeadToTheStartScreen()
        {
            string settings = "click " + Panel + "/MainStartScreen(Clone)/navgroup/navigation\"\nseconds 2\n"
                + "click " + Panel + "/PopupContainer/SettingsPopup(Clone)/Credits\"\nseconds 2\n";
            string output = Launch(CopyOfCreated(), ToUpdateDone + TapSplash
                + settings + "print " + Panel + "/CreditsScreen(Clone)\"\n"
                + "click " + Panel + "/CreditsScreen(Clone)/Back\"\nseconds 2\nprint " + Panel + "/MainStartScreen(Clone)/start\"\n"
                + settings + "key Escape\nseconds 2\nprint " + Panel + "/MainStartScreen(Clone)/start\"\n");
            Assert.DoesNotContain("\n! ", output);
            Assert.Contains("+ CreditsScreenController", output);
            Assert.Contains("+ UILabel: \"CREDITS\\n", output);
            string[] starts = output.Split("/MainStartScreen(Clone)/start\"\nstart\n");
            Assert.Equal(3, starts.Length);
        }
    }
}
