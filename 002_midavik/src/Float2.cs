using System;
using UnityEngine;

/// <summary>
/// A point on the ground plane: x is the world x, y the world z.
/// float2Nulled marks an empty slot in the path arrays.
/// </summary>
public struct Float2 : IEquatable<Float2>
{
    public const float float2NullValue = float.MinValue;
    public static readonly Float2 float2Nulled = new Float2(float2NullValue, float2NullValue);

    public float x;
    public float y;

    /// <summary>
    /// A Float2 made without coordinates is the empty one (float2Nulled), so its x is negative.
    /// </summary>
    public Float2()
    {
        x = float2NullValue;
        y = float2NullValue;
    }

    public Float2(float pX, float pY)
    {
        x = pX;
        y = pY;
    }

    /// <summary>
    /// Takes the ground-plane part of a world position (x and z).
    /// </summary>
    public Float2(Vector3 pPosition)
    {
        x = pPosition.x;
        y = pPosition.z;
    }

    public void Set(float pX, float pY)
    {
        x = pX;
        y = pY;
    }

    public Vector2 toVector2()
    {
        return new Vector2(x, y);
    }

    public static Float2 operator +(Float2 pA, Float2 pB)
    {
        return new Float2(pA.x + pB.x, pA.y + pB.y);
    }

    public static Float2 operator -(Float2 pA, Float2 pB)
    {
        return new Float2(pA.x - pB.x, pA.y - pB.y);
    }

    public bool Equals(Float2 pOther)
    {
        return x == pOther.x && y == pOther.y;
    }

    public override bool Equals(object pOther)
    {
        return pOther is Float2 && Equals((Float2)pOther);
    }

    public override int GetHashCode()
    {
        return x.GetHashCode() * 397 ^ y.GetHashCode();
    }

    public static bool operator ==(Float2 pA, Float2 pB)
    {
        return pA.Equals(pB);
    }

    public static bool operator !=(Float2 pA, Float2 pB)
    {
        return !pA.Equals(pB);
    }

    public override string ToString()
    {
        return "(" + x + ", " + y + ")";
    }
}
