/*
 * Adds nothing to the base enemy behaviour; its constructor only forwards the robot, type and
 * settings.
 */
using static GamePlay.Enemy;
using UnityEngine;

public class PathFindingShotersAndMelee : IPathFindingEnemyBehaviours
{
    public PathFindingShotersAndMelee(GameObject pRobot, TypeOfEnemy pTypeOfEnemy,
        EnemyInternalSettings pEnemyInternalStatistic)
        : base(pRobot, pTypeOfEnemy, pEnemyInternalStatistic)
    {
    }
}
