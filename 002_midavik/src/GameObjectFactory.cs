/*
 * Static registry that creates game objects from prefab enums. It draws from per-enum pools once
 * they are preloaded, and otherwise loads and instantiates the prefab from Resources on every
 * request. preloadGameObjectWithPooler registers a pool with its callbacks and fills it.
 * getGameObject takes an object, places it, optionally adds components and an auto-remove timer,
 * then runs the use callback, and putOffGameObject puts objects back. A single shared slot lets
 * callers activate an object briefly and later restore its earlier active state.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public static class GameObjectFactory
{
    /// <summary>
    /// For each prefab enum, an inner map holds the IPoolerMethods under typeof(IPoolerMethods) and
    /// the FPool under typeof(FPool&lt;GameObject&gt;).
    /// </summary>
    private static Dictionary<PrefabEnum, Dictionary<Type, object>> _poolsAndMethods = new Dictionary<PrefabEnum, Dictionary<Type, object>>();

    /// <summary>
    /// First prefab loaded for each pooled enum, used as the default source of position and
    /// rotation.
    /// </summary>
    private static Dictionary<PrefabEnum, GameObject> _refToResource = new Dictionary<PrefabEnum, GameObject>();

    /// <summary>
    /// Only one object is remembered here, so activateGameObjectForAWhile and
    /// getBackLastGameObjectActivityState must be called in pairs and not nested. An inner pair
    /// would clear the slot before the outer restore.
    /// </summary>
    private static GameObject _lastActivatedGO = null;
    private static bool _lastActivationState = false;

    #region Preload section (Preloading gameobjects with pooler)
    public static void preloadGameObjectWithPooler(PrefabEnum pPrefabEnum, int pMinObjects, int pMaxObjects, IPoolerMethods pPoolerMethods = null, bool pActivate = false, bool pAttachDefaultPoolerMethods = true)
    {
        // A minimum of zero registers no pool, so later requests for that enum load and
        // instantiate fresh objects.
        if (pMinObjects == 0)
            return;


        // Supplied callbacks, or null, are wrapped in DefaultPoolerMethods unless they already are
        // one, which adds the stock hide and use behaviour.
        if ((pAttachDefaultPoolerMethods == true) && !(pPoolerMethods is DefaultPoolerMethods))
        {
            pPoolerMethods = new DefaultPoolerMethods(pPoolerMethods, true);
        }

        addPooler(pPrefabEnum, pMinObjects, pMaxObjects, pPoolerMethods, pActivate);
    }
    #endregion

    #region Dictionaly and pooler setup
    private static void addPooler(PrefabEnum pPrefabEnum, int pMinObjectsCount, int pMaxObjectsCount, IPoolerMethods pPoolerMethodsObject = null, bool pActivate = false)
    {
        if (pPoolerMethodsObject == null)
            pPoolerMethodsObject = new DefaultPoolerMethods();

        FPool<GameObject> lNewPool = new FPool<GameObject>(pPoolerMethodsObject.actionWhenPoolIsEmpty, pPoolerMethodsObject.actionOnHideElement, null, pMaxObjectsCount);

        // Dictionary.Add throws if the enum is already registered, so each enum can be preloaded
        // only once until cleanAllPools clears the registry.
        _poolsAndMethods.Add(pPrefabEnum, new Dictionary<Type, object>(){{typeof(IPoolerMethods),pPoolerMethodsObject},{typeof(FPool<GameObject>),lNewPool}});
 

        // Pool and enum are set before filling because the default actionOnFirstHiding stamps each
        // new instance's IPoolable components with that enum.
        pPoolerMethodsObject.setPoolerContainer(lNewPool);
        pPoolerMethodsObject.setPrefabEnum(pPrefabEnum);
        
        fillUpPoolerWithInstantiatedGameObject(pPrefabEnum, pMinObjectsCount, pMaxObjectsCount, pActivate, pPoolerMethodsObject);
    }

    private static void fillUpPoolerWithInstantiatedGameObject(PrefabEnum pPrefabEnum, int pMinObjectsCount, int pMaxObjectsCount, bool pActivate = false, IPoolerMethods lPoolerMethods = null)
    {
        // Requires min <= max. For example, min 5 and max 10 create five inactive instances now,
        // each passed through the first-hide callback before it enters the pool.
        FAssert.Assert.isTrue(pMinObjectsCount <= pMaxObjectsCount);
        GameObject lPrefabGO = loadGameObjectFromResource(PoolablePrefabsFactory.getPrefabPath(pPrefabEnum));

        if (!_refToResource.ContainsKey(pPrefabEnum))
            _refToResource.Add(pPrefabEnum, lPrefabGO);
            
        {
            GameObject lInstatiatedHelper;
            for(int i = 0 ; i < pMinObjectsCount; i ++)
            {
                lInstatiatedHelper = createInstantiatedGameObject(lPrefabGO);
                if (lInstatiatedHelper == null)
                {
                    Debug.LogError("Loading object to pooler failed, prefab enum: " + pPrefabEnum);
                }
                lPoolerMethods.actionOnFirstHiding(lInstatiatedHelper);
                ((FPool<GameObject>)_poolsAndMethods[pPrefabEnum][typeof(FPool<GameObject>)]).addElement(lInstatiatedHelper);
            }
        }
    }

    /// <summary>
    /// Adds a SelfPreloaderWithAutoDestroy with a 10 second delay and stamps every FMonoBehaviour
    /// under the object with the enum. It then runs the hide and use callbacks, in that order.
    /// </summary>
    private static void prepareSelfPreloadActivator(GameObject pGO, PrefabEnum pPrefabEnum, IPoolerMethods pPoolerMethods)
    {
        SelfPreloaderWithAutoDestroy lSPWAD = pGO.AddComponent<SelfPreloaderWithAutoDestroy>();
        lSPWAD.destroyDelay = 10f;

        FMonoBehaviour[] lComps = pGO.GetComponentsInChildren<FMonoBehaviour>();
        foreach(FMonoBehaviour lComp in lComps)
        {
            lComp.assignPrefabEnum(pPrefabEnum);
        }
        pPoolerMethods.actionOnHideElement(pGO);
        pPoolerMethods.actionOnUseElement(pGO);
    }
    #endregion

    #region Suppliers e.g. creation

    private static GameObject loadGameObjectFromResource(string pPath)
    {
        return Resources.Load(pPath) as GameObject;
    }

    private static GameObject createInstantiatedGameObject(GameObject pGO, bool pActivate = false)
    {
        if (pGO == null)
            return null;

        GameObject lGO = GameObject.Instantiate(pGO) as GameObject;

        lGO.SetActive(pActivate);
        return lGO;
    }

    #endregion

    #region getGameObject(with params section)

    public static GameObject getGameObject(
        PrefabEnum pPrefabEnum, 
        bool pActivate = true, 
        Vector3? pPosition = null, 
        Quaternion? pRotation = null, 
        float? pAutoRemoveAfter = null, 
        Type[] pComponents = null)
    {
        if (pPrefabEnum == PrefabEnum.NONE)
            return null;

        GameObject lResultGO = null;

        GameObject lGO = null;
        FPool<GameObject> lPool = null;
        bool lIsPooled = false;

        // lIsPooled is true only when the pool held elements before getElement. An object from an
        // empty pool is treated like a fresh one: added components get no enum, the auto-remove
        // timer gets no enum, and actionOnUseElement is not run.
        if (_poolsAndMethods.ContainsKey(pPrefabEnum) && _poolsAndMethods[pPrefabEnum] != null)
        {
            lPool = (FPool<GameObject>)_poolsAndMethods[pPrefabEnum][typeof(FPool<GameObject>)];
            if (lPool.CountElements() > 0)
                lIsPooled = true;
            lResultGO = lPool.getElement();
        }
        else
        {
            // Unregistered enums load the prefab and instantiate a new copy on every call.
            lGO = Resources.Load(PoolablePrefabsFactory.getPrefabPath(pPrefabEnum)) as GameObject;
            lResultGO = InstantiateWithDebug(lGO) as GameObject;
        }

        if (lResultGO == null)
            return null;

        // Explicit position and rotation win. Otherwise they come from the cached prefab, or, for
        // unregistered enums, from the prefab just loaded.
        setGameObjectParams(lResultGO, pPosition, pRotation, _refToResource.ContainsKey(pPrefabEnum) ? _refToResource[pPrefabEnum] : lGO);



        lResultGO.SetActive(pActivate);

        // The object is held active while each type is fetched or added, then set back to the
        // pActivate state. For pooled objects every listed type must implement IPoolable, or the
        // cast throws.
        if (pComponents != null)
        {
            activateGameObjectForAWhile(lResultGO);

            foreach(Type lType in pComponents)
            {
                Component lComponent = lResultGO.GetComponent(lType);

                if (lComponent == null)
                    lComponent = lResultGO.AddComponent(lType);

                if ((lIsPooled == true))
                    ((IPoolable)lComponent).assignPrefabEnum(pPrefabEnum);


            }

            getBackLastGameObjectActivityState();
        }

        if (pAutoRemoveAfter != null)
        {
            setAutoDestroyAfter(lResultGO, (float)pAutoRemoveAfter, pActivate, (lIsPooled == true ? pPrefabEnum : ((PrefabEnum?)null))); 
        }

        // The use callback runs last, after placement and components. With the default callbacks
        // it reactivates the object even when pActivate is false.
        if (lIsPooled == true && lPool != null)
            ((IPoolerMethods)_poolsAndMethods[pPrefabEnum][typeof(IPoolerMethods)]).actionOnUseElement(lResultGO);


        return lResultGO;
    }

    /// <summary>
    /// Turns the object on while SelfDestroy is fetched or added and initialised, then returns it
    /// to pActivate. An existing SelfDestroy is reused and given the new delay.
    /// </summary>
    private static void setAutoDestroyAfter(GameObject pGO, float pAutoRemoveAfter, bool pActivate, PrefabEnum? pPrefabEnum = null)
    {
        if (pGO.activeSelf == false)
            pGO.SetActive(true);

        SelfDestroy lSelfDestroyer = pGO.GetComponent<SelfDestroy>();
        lSelfDestroyer = (lSelfDestroyer != null ? lSelfDestroyer : pGO.AddComponent<SelfDestroy>());
        if (pPrefabEnum != null)
            lSelfDestroyer.assignPrefabEnum((PrefabEnum)pPrefabEnum);
        lSelfDestroyer.destoryAfterSeconds = pAutoRemoveAfter;
        lSelfDestroyer.initSelfDestroy();

        if (pGO.activeSelf != pActivate)
            pGO.SetActive(pActivate);
    }
    #endregion

    #region Other suppliers
    /// <summary>
    /// The copy takes the source's position and rotation unless pPos or pRot are given. Objects
    /// that are not GameObjects are returned without placement.
    /// </summary>
    public static UnityEngine.Object InstantiateWithDebug(UnityEngine.Object lGO, Vector3? pPos = null, Quaternion? pRot = null)
    {
        UnityEngine.Object lReturnObject = GameObject.Instantiate(lGO);
        if (lReturnObject is GameObject)
        {
            setGameObjectParams((GameObject)lReturnObject, pPos, pRot, (GameObject)lGO);
        }
        return lReturnObject;
    }

    /// <summary>
    /// Position and rotation are chosen independently. Each logs an error when it has neither an
    /// explicit value nor a source object.
    /// </summary>
    private static void setGameObjectParams(GameObject pGO, Vector3? pPos = null, Quaternion? pRot = null, GameObject pGOForOptionalParams = null)
    {
        if (pPos != null)
        {
            pGO.transform.position = (Vector3)pPos;
        }
        else if (pGOForOptionalParams != null)
        {
            pGO.transform.position = pGOForOptionalParams.transform.position;
        }
        else
            Debug.LogError("setGameObjectParams -> pGOForOptionalParams is null");

        if (pRot != null)
        {
            pGO.transform.rotation = (Quaternion)pRot;
        }
        else if (pGOForOptionalParams != null)
        {
            pGO.transform.rotation = pGOForOptionalParams.transform.rotation;
        }
        else
            Debug.LogError("setGameObjectParams -> pGOForOptionalParams is null");


    }
    #endregion

    #region Pooler operations

    public static void putOffGameObject(PrefabEnum pPrefabEnum, GameObject pGameObject)
    {
        if (!_poolsAndMethods.ContainsKey(pPrefabEnum))
            return;

        FPool<GameObject> lPool = (FPool<GameObject>)_poolsAndMethods[pPrefabEnum][typeof(FPool<GameObject>)];

        // Unregistered enums are ignored, and an object already in the pool is not added again, so
        // repeated removeSelf calls do not store it twice.
        if (lPool.contain(pGameObject))
            return;

        lPool.addElement(pGameObject);
    }

    public static void activateGameObjectForAWhile(GameObject pGO)
    {
        _lastActivatedGO = pGO;
        _lastActivationState = pGO.activeSelf;
        
        if (_lastActivatedGO.activeSelf == false)
            _lastActivatedGO.SetActive(true);
    }
    
    public static void getBackLastGameObjectActivityState()
    {
        if (_lastActivatedGO == null)
            Debug.LogError("Object you want to reactivate is null!");

        if (_lastActivatedGO.activeSelf != _lastActivationState)
            _lastActivatedGO.SetActive(_lastActivationState);
        
        _lastActivatedGO = null;
    }
    #endregion

    #region Cleaning section
    public static void cleanPool(PrefabEnum pPrefabEnum)
    {
        if (_poolsAndMethods.ContainsKey(pPrefabEnum))
        {
            FPool<GameObject> lPool = (FPool<GameObject>)_poolsAndMethods[pPrefabEnum][typeof(FPool<GameObject>)];

            // Erases the pool but keeps the registration and callbacks, so the enum stays pooled.
            lPool.erase(true);
        }
    }

    public static void cleanAllPools()
    {
        foreach(Dictionary<Type, object> lPoolMethodDict in _poolsAndMethods.Values)
        {
            FPool<GameObject> lPool = (FPool<GameObject>)lPoolMethodDict[typeof(FPool<GameObject>)];
            if (lPool != null)
                lPool.erase(true);
            lPoolMethodDict.Clear();
        }

        // Emptying the registry, prefab cache and shared slot lets enums be preloaded again
        // afterwards.
        _poolsAndMethods.Clear();
        _refToResource.Clear();
        _lastActivatedGO = null;
    }
    #endregion
}
