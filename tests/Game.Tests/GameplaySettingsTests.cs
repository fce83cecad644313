using System.Collections.Generic;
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
}
