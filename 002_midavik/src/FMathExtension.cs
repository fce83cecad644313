using UnityEngine;

/// <summary>
/// Math on Unity types: angles on the ground plane (in degrees from the world X axis towards the
/// world Z axis), and vector and bounds helpers.
/// </summary>
public static class FMathExtension
{
    /// <summary>
    /// The angle of the direction from pFrom to pTo on the ground plane; with pTo360 it lies in
    /// 0..360, otherwise in -180..180.
    /// </summary>
    public static float determineLookAtAngleTo360AccordingToXWorldAxis(this Vector3 pFrom, Vector3 pTo, bool pTo360 = false)
    {
        float lAngle = Mathf.Atan2(pTo.z - pFrom.z, pTo.x - pFrom.x) * Mathf.Rad2Deg;
        if (pTo360 && lAngle < 0f)
            lAngle += 360f;

        return lAngle;
    }

    /// <summary>
    /// The angle of the direction the transform faces (its forward).
    /// </summary>
    public static float determineLookAtAngleTo360AccordingToXWorldAxis(Transform pTransform, bool pTo360 = false)
    {
        return determineLookAtAngleTo360AccordingToXWorldAxis(pTransform.position, pTransform.position + pTransform.forward, pTo360);
    }

    public static Vector3 normalizeV3(this Vector3 pVector)
    {
        return pVector.normalized;
    }

    /// <summary>
    /// The vector with every component made positive.
    /// </summary>
    public static Vector2 Abs(this Vector2 pVector)
    {
        return new Vector2(Mathf.Abs(pVector.x), Mathf.Abs(pVector.y));
    }

    /// <summary>
    /// The point moved (on x and y) to the nearest place inside the bounds.
    /// </summary>
    public static Vector2 KeepPointInsideBounds(this Bounds pBounds, Vector2 pPoint)
    {
        return new Vector2(Mathf.Clamp(pPoint.x, pBounds.min.x, pBounds.max.x),
                           Mathf.Clamp(pPoint.y, pBounds.min.y, pBounds.max.y));
    }
}
