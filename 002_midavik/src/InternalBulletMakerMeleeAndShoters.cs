/*
 * Concrete bullet maker for melee and shooting enemies. The base constructor gathers components,
 * then initAsyncController binds the path-finding function with the given line-of-sight update, or
 * with the default one when none is passed.
 */
using UnityEngine;

public class InternalBulletMakerMeleeAndShoters : IInternalBulletMaker
{

    public InternalBulletMakerMeleeAndShoters(GameObject pGameObject, AsyncEnemyCallsController.EnemyPathFindingFunc pPathFindingFunc, AsyncEnemyCallsController.EnemyLosFunc pCustomLosUpdate) : base(pGameObject)
    {
        initAsyncController(pPathFindingFunc, pCustomLosUpdate);
    }

    public InternalBulletMakerMeleeAndShoters(GameObject pGameObject, AsyncEnemyCallsController.EnemyPathFindingFunc pPathFindingFunc) : base(pGameObject)
    {
        initAsyncController(pPathFindingFunc, null);
    }
}
