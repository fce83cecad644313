using UnityEngine;

/// <summary>
/// The straight line through two points, as a * x + b * y = c (so vertical lines work too).
/// </summary>
public class FLinearFunc
{
    private float _a;
    private float _b;
    private float _c;

    public FLinearFunc(Vector2 pPointA, Vector2 pPointB)
    {
        _a = pPointB.y - pPointA.y;
        _b = pPointA.x - pPointB.x;
        _c = _a * pPointA.x + _b * pPointA.y;
    }

    /// <summary>
    /// Where the two lines cross; parallel lines have no crossing and give positive infinity.
    /// </summary>
    public Vector2 getCrossPoint(FLinearFunc pOther)
    {
        float lDeterminant = _a * pOther._b - pOther._a * _b;
        if (Mathf.Approximately(lDeterminant, 0f))
            return new Vector2(float.PositiveInfinity, float.PositiveInfinity);

        return new Vector2((pOther._b * _c - _b * pOther._c) / lDeterminant,
                           (_a * pOther._c - pOther._a * _c) / lDeterminant);
    }

    /// <summary>
    /// True when pOther crosses this line at an x inside pDomain (min x, max x) and no farther
    /// than pRadius from pOrigin.
    /// </summary>
    public bool vectorIntersectFunc(FLinearFunc pOther, Vector2 pDomain, Vector2 pOrigin, float pRadius)
    {
        Vector2 lCrossPoint = getCrossPoint(pOther);
        if (float.IsInfinity(lCrossPoint.x))
            return false;

        if (lCrossPoint.x < pDomain.x || lCrossPoint.x > pDomain.y)
            return false;

        return Vector2.Distance(pOrigin, lCrossPoint) <= pRadius;
    }
}
