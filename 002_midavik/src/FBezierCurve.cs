using UnityEngine;

/// <summary>
/// A quadratic Bezier curve from start to end, pulled towards a control point.
/// </summary>
public class FBezierCurve
{
    public Vector3 start;
    public Vector3 control;
    public Vector3 end;

    public FBezierCurve(Vector3 pStart, Vector3 pControl, Vector3 pEnd)
    {
        start = pStart;
        control = pControl;
        end = pEnd;
    }

    /// <summary>
    /// The point at pT (0 is the start, 1 the end).
    /// </summary>
    public Vector3 GetPoint(float pT)
    {
        float lT = Mathf.Clamp01(pT);
        float lOneMinusT = 1f - lT;
        return lOneMinusT * lOneMinusT * start + 2f * lOneMinusT * lT * control + lT * lT * end;
    }
}
