/*
 * Spawns a loot object at a position while unexplored level loot remains, with a random gate once
 * robots outnumber it.
 */
using UnityEngine;

public class RobotLootFactory
{
    public RobotLootFactory()
    {
    }

    public static DropRobotLoot dropLoot(Vector3 pPos)
    {
        if (GameGlobalVariables.LevelStats.LOOT_STILL_NOT_EXPLORED <= 0)
            return null;

        int robots = Main.getInstance().getRealNumberOfRobots();

        // The roll happens only when robots exceed a positive remaining count, so robots is at
        // least 2 and robots/2 is never 0. The drop happens only when the roll gives 0.
        if (robots > GameGlobalVariables.LevelStats.LOOT_STILL_NOT_EXPLORED
            && Random.Range(0, Random.Range(0, 100000)%(robots/2)) != 0)
            return null;

        GameGlobalVariables.LevelStats.LOOT_STILL_NOT_EXPLORED--;
        DropRobotLoot gameObject =
            GameObjectFactory.getGameObject(PrefabEnum.ROBOT_LOOT, true, pPos).GetComponent<DropRobotLoot>();
        return gameObject;
    }
}
