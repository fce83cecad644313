/// <summary>
/// Where the prefabs of the pooled objects are kept: Resources/Poolable/&lt;PrefabEnum name&gt;.
/// </summary>
public static class PoolablePrefabsFactory
{
    public const string POOLABLE_PREFABS_PATH = "Poolable/";

    public static string getPrefabPath(PrefabEnum pPrefabEnum)
    {
        return POOLABLE_PREFABS_PATH + pPrefabEnum.ToString();
    }
}
