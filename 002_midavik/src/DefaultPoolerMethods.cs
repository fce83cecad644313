/*
 * Standard pooler callbacks for one prefab enum, layered over an optional inner set of callbacks
 * through the decorator base. Each hook briefly activates the object through GameObjectFactory so
 * the IPoolable components on it and its children can be found, then restores the previous active
 * state. First hiding stamps those components with the prefab enum, hiding parks the object and
 * calls resetState on them, and use reactivates it and calls initStart. When the pool is empty the
 * inner callbacks are asked first, and only a null answer loads and instantiates the prefab here.
 */
using UnityEngine;

public class DefaultPoolerMethods : PoolerMethodsDecorator
{
    private const float _Y_ON_HIDE = -1000f;

    protected bool _deactivateOnHide = true;

    public DefaultPoolerMethods(){}

    public DefaultPoolerMethods(IPoolerMethods pInnerPoolerMethods, bool pDeactivateOnHide = true) : base(pInnerPoolerMethods)
    {
        _deactivateOnHide = pDeactivateOnHide;
    }

    public override void actionOnFirstHiding(GameObject pGameObject)
    {
        GameObjectFactory.activateGameObjectForAWhile(pGameObject);

        Component[] lComps = pGameObject.GetComponentsInChildren(typeof(IPoolable));

        foreach(IPoolable lComp in lComps)
        {
            lComp.assignPrefabEnum(_prefabEnum);
        }
        
        GameObjectFactory.getBackLastGameObjectActivityState();
        
        base.actionOnFirstHiding(pGameObject);
    }

    public override GameObject actionWhenPoolIsEmpty()
    {
        GameObject lGO = base.actionWhenPoolIsEmpty();
        if (lGO != null)
            return lGO;
        
        // The prefab path comes from the enum that GameObjectFactory set before the pool was
        // filled.
        lGO = Resources.Load(PoolablePrefabsFactory.getPrefabPath(_prefabEnum)) as GameObject;
        lGO = GameObjectFactory.InstantiateWithDebug(lGO) as GameObject;
        return lGO;
    }

    public override void actionOnHideElement(GameObject pGameObject)
    {
        base.actionOnHideElement(pGameObject);

        // Hidden objects are parked at y = -1000 with x and z set to 0. When y is already -1000, x
        // and z are left as they are.
        if (pGameObject.transform.position.y != _Y_ON_HIDE)
            pGameObject.transform.position = new Vector3(0, _Y_ON_HIDE, 0);

        GameObjectFactory.activateGameObjectForAWhile(pGameObject);
        
        Component[] lComps = pGameObject.GetComponentsInChildren(typeof(IPoolable));
        foreach(IPoolable lComp in lComps)
        {
            lComp.resetState();
        }
        
        GameObjectFactory.getBackLastGameObjectActivityState();
        
        // Deactivation comes last, after resetState has run on the briefly active object.
        if ((_deactivateOnHide)&&(pGameObject.activeSelf == true))
            pGameObject.SetActive(false);
    }
    /// <summary>
    /// warning - game object needs to be active when initStart is called!
    /// </summary>
    /// <param name="pGameObject"></param>
    public override void actionOnUseElement(GameObject pGameObject)
    {
        if (pGameObject.activeSelf == false)
            pGameObject.SetActive(true);
        base.actionOnUseElement(pGameObject);
        GameObjectFactory.activateGameObjectForAWhile(pGameObject);
        
        Component[] lComps = pGameObject.GetComponentsInChildren(typeof(IPoolable));
        foreach(IPoolable lComp in lComps)
        {
            lComp.initStart();
        }

        GameObjectFactory.getBackLastGameObjectActivityState();
    }
}
