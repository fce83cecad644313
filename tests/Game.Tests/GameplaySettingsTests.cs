using System.Collections.Generic;
using System.Globalization;
using Xunit;

public class GameplaySettingsTests
{
    // A server setting of a robot variant ("bigbot_02") must land in the table slot that robot
    // reads (its id 637 is the second bigbot id); the base robot keeps slot 0.
    [Fact]
    public void VariantSettingFromServerReachesTheRobotThatReadsIt()
    {
        float lOld = GamePlay.Enemy.ROBOT03_MAX_HEALTH[1];
        try
        {
            new GlobalSettingsParser().setGlobalSettingsFromData(new Dictionary<string, string> { { "enemies.bigbot_02.health", "777" } });

            Assert.Equal(777f, GamePlay.Enemy.ROBOT03_MAX_HEALTH[GamePlay.Enemy.getMyIDInArray(637)]);
            Assert.NotEqual(777f, GamePlay.Enemy.ROBOT03_MAX_HEALTH[GamePlay.Enemy.getMyIDInArray(19)]);
        }
        finally
        {
            GamePlay.Enemy.ROBOT03_MAX_HEALTH[1] = lOld;
        }
    }

    // A server value is read with '.' as the decimal point whatever the device's language, and an
    // unreadable one leaves the built-in value.
    [Fact]
    public void ServerValuesAreReadAlikeOnEveryDeviceAndAnUnreadableOneKeepsTheBuiltInValue()
    {
        float lOld = GamePlay.Enemy.HybridTrap.HEALTH;
        CultureInfo lCulture = CultureInfo.CurrentCulture;
        try
        {
            CultureInfo.CurrentCulture = new CultureInfo("de-DE");
            new GlobalSettingsParser().setGlobalSettingsFromData(new Dictionary<string, string> { { "enemies.bugmine.health", "62.5" } });
            Assert.Equal(62.5f, GamePlay.Enemy.HybridTrap.HEALTH);

            new GlobalSettingsParser().setGlobalSettingsFromData(new Dictionary<string, string> { { "enemies.bugmine.health", "n/a" } });
            Assert.Equal(62.5f, GamePlay.Enemy.HybridTrap.HEALTH);
        }
        finally
        {
            CultureInfo.CurrentCulture = lCulture;
            GamePlay.Enemy.HybridTrap.HEALTH = lOld;
        }
    }
}
