using UnityEngine;

/// <summary>
/// Helpers on transforms and their children.
/// </summary>
public static class TransformExtension
{
    /// <summary>
    /// The first transform named pName in the hierarchy under pRoot (pRoot itself included),
    /// searched depth first; null when there is none.
    /// </summary>
    public static Transform FindInHierarchyByName(this Transform pRoot, string pName)
    {
        if (pRoot.name == pName)
            return pRoot;

        foreach (Transform lChild in pRoot)
        {
            Transform lFound = FindInHierarchyByName(lChild, pName);
            if (lFound != null)
                return lFound;
        }

        return null;
    }

    /// <summary>
    /// Moves the transform under pParent keeping its local position, rotation and scale, so it
    /// sits at the same place relative to its new parent as it did to the old one.
    /// </summary>
    public static void SetParentWithoutLoosingLocalTransforms(this Transform pTransform, Transform pParent)
    {
        Vector3 lLocalPosition = pTransform.localPosition;
        Quaternion lLocalRotation = pTransform.localRotation;
        Vector3 lLocalScale = pTransform.localScale;

        pTransform.parent = pParent;

        pTransform.localPosition = lLocalPosition;
        pTransform.localRotation = lLocalRotation;
        pTransform.localScale = lLocalScale;
    }

    public static void DestroyAllChilds(this Transform pTransform)
    {
        foreach (Transform lChild in pTransform)
            Object.Destroy(lChild.gameObject);
    }

    /// <summary>
    /// Rounds each coordinate of the local position to the nearest multiple of pStep.
    /// </summary>
    public static void RoundLocalPositionTo(this Transform pTransform, float pStep)
    {
        pTransform.localPosition = Garravel.MathUtils.RoundTo(pTransform.localPosition, pStep);
    }
}
