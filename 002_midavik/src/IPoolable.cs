/// <summary>
/// A component of a pooled object: it knows its prefab and is reset and restarted on each use.
/// </summary>
public interface IPoolable
{
    void assignPrefabEnum(PrefabEnum pPrefabEnum);

    void initStart();

    void resetState();
}
