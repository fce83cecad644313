using System;
using UnityEngine;

/// <summary>
/// Rays through the world: from the main camera through a screen point, and between two points.
/// The int arguments are layers whose colliders the ray passes through.
/// </summary>
public static class ScreenWorldTools
{
    /// <summary>
    /// Where a ray from the main camera through the screen point first meets a collider; without
    /// a collider, where it meets the ground plane (y = 0).
    /// </summary>
    public static Vector3 getWorldPointOnMeshFromScreenEveryLayer(Vector2 pScreenPosition)
    {
        Ray lRay = CameraSelection.getMainCamera().ScreenPointToRay(pScreenPosition);
        RaycastHit lHit;
        if (Physics.Raycast(lRay, out lHit))
            return lHit.point;

        float lDistance;
        Plane lGround = new Plane(Vector3.up, Vector3.zero);
        if (lGround.Raycast(lRay, out lDistance))
            return lRay.GetPoint(lDistance);

        return Vector3.zero;
    }

    /// <summary>
    /// The (root) object a ray from the main camera through the screen point hits first, or null.
    /// </summary>
    public static GameObject getOfObjectFromScreen(Vector2 pScreenPosition)
    {
        Ray lRay = CameraSelection.getMainCamera().ScreenPointToRay(pScreenPosition);
        RaycastHit lHit;
        if (!Physics.Raycast(lRay, out lHit))
            return null;

        return lHit.collider.transform.root.gameObject;
    }

    /// <summary>
    /// The first object within pMaxDistance on the ray from pFrom towards pTo, or null.
    /// </summary>
    public static GameObject getObjectOnPath(Vector3 pFrom, Vector3 pTo, float pMaxDistance, params int[] pIgnoredLayers)
    {
        RaycastHit lHit;
        if (!findFirstHit(pFrom, pTo - pFrom, pMaxDistance, null, null, pIgnoredLayers, out lHit))
            return null;

        return lHit.collider.gameObject;
    }

    /// <summary>
    /// Vector3.zero when nothing stands between pFrom and pTo, otherwise where the first obstacle
    /// is hit.
    /// </summary>
    public static Vector3 isPathBetweenObjectsClear(Vector3 pFrom, Vector3 pTo, params int[] pIgnoredLayers)
    {
        return isPathBetweenObjectsClear(pFrom, pTo, null, pIgnoredLayers);
    }

    /// <summary>
    /// As above; with pObstacleTags only objects with one of these tags count as obstacles.
    /// </summary>
    public static Vector3 isPathBetweenObjectsClear(Vector3 pFrom, Vector3 pTo, string[] pObstacleTags, params int[] pIgnoredLayers)
    {
        RaycastHit lHit;
        if (!findFirstHit(pFrom, pTo - pFrom, Vector3.Distance(pFrom, pTo), pObstacleTags, null, pIgnoredLayers, out lHit))
            return Vector3.zero;

        return lHit.point;
    }

    /// <summary>
    /// As above, towards the target object; the target's own colliders are no obstacles.
    /// </summary>
    public static Vector3 isPathBetweenObjectsClear(Vector3 pFrom, Transform pTarget, string[] pObstacleTags, params int[] pIgnoredLayers)
    {
        RaycastHit lHit;
        if (!findFirstHit(pFrom, pTarget.position - pFrom, Vector3.Distance(pFrom, pTarget.position), pObstacleTags, pTarget.root, pIgnoredLayers, out lHit))
            return Vector3.zero;

        return lHit.point;
    }

    private static bool findFirstHit(Vector3 pFrom, Vector3 pDirection, float pMaxDistance, string[] pObstacleTags, Transform pIgnoredRoot, int[] pIgnoredLayers, out RaycastHit outHit)
    {
        outHit = new RaycastHit();
        bool lFound = false;
        float lClosest = float.MaxValue;

        foreach (RaycastHit lHit in Physics.RaycastAll(pFrom, pDirection.normalized, pMaxDistance))
        {
            GameObject lObject = lHit.collider.gameObject;
            if (pIgnoredLayers != null && Array.IndexOf(pIgnoredLayers, lObject.layer) != -1)
                continue;
            if (pIgnoredRoot != null && lObject.transform.root == pIgnoredRoot)
                continue;
            if (pObstacleTags != null && Array.IndexOf(pObstacleTags, lObject.tag) == -1)
                continue;

            if (lHit.distance < lClosest)
            {
                lClosest = lHit.distance;
                outHit = lHit;
                lFound = true;
            }
        }

        return lFound;
    }
}
