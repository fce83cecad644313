using UnityEngine;

/// <summary>
/// Helpers on game objects.
/// </summary>
public static class GameObjectExtension
{
    /// <summary>
    /// The first T on the object or its children, inactive ones included.
    /// </summary>
    public static T FindComponentInHierarchy<T>(this GameObject pGameObject) where T : Component
    {
        T[] lComponents = pGameObject.GetComponentsInChildren<T>(true);
        return lComponents.Length > 0 ? lComponents[0] : null;
    }

    /// <summary>
    /// The object's path from its root, e.g. "Level/Robots/Robot01".
    /// </summary>
    public static string GetNameInHierarchy(this GameObject pGameObject)
    {
        return Garravel.DebugUtils.GetNameInHierarchy(pGameObject);
    }

    /// <summary>
    /// Sets the alpha of every NGUI widget of the object and its children.
    /// </summary>
    public static void SetUIAlpha(this GameObject pGameObject, float pAlpha)
    {
        Garravel.NGUI.UIUtils.SetUIAlpha(pGameObject, pAlpha);
    }
}
