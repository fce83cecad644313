using UnityEngine;

/// <summary>
/// What a GameObjectFactory pool does with its objects; BasePoolerMethods implements it.
/// </summary>
public interface IPoolerMethods
{
    void setPrefabEnum(PrefabEnum pPrefabEnum);

    void setPoolerContainer(FPool<GameObject> pPool);

    void actionOnFirstHiding(GameObject pGameObject);

    void actionOnHideElement(GameObject pGameObject);

    void actionOnUseElement(GameObject pGameObject);

    GameObject actionWhenPoolIsEmpty();
}
