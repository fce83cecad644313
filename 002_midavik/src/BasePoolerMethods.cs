/*
 * No-op base for pooler callbacks: it keeps the prefab enum and pool handed in by
 * GameObjectFactory for subclasses, does nothing on first hide, hide or use, and supplies null
 * when the pool runs empty.
 */
using UnityEngine;


public class BasePoolerMethods : IPoolerMethods
{
    protected PrefabEnum _prefabEnum;

    protected FPool<GameObject> _pool;
    
    public virtual void setPrefabEnum(PrefabEnum pPrefabEnum)
    {
        _prefabEnum = pPrefabEnum;
    }
    
    public virtual void setPoolerContainer(FPool<GameObject> pPool)
    {
        _pool = pPool;
    }
    
    public virtual void actionOnFirstHiding(GameObject pGameObject){}
    
    public virtual void actionOnHideElement(GameObject pGameObject){}
    
    public virtual void actionOnUseElement(GameObject pGameObject){}

    public virtual GameObject actionWhenPoolIsEmpty(){return null;}
}
