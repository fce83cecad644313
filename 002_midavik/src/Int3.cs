using System;
using UnityEngine;

/// <summary>
/// Three whole numbers: a grid field with its level, or a relative offset of an area.
/// </summary>
public struct Int3 : IEquatable<Int3>
{
    public int x;
    public int y;
    public int z;

    public Int3(int pX, int pY, int pZ = 0)
    {
        x = pX;
        y = pY;
        z = pZ;
    }

    /// <summary>
    /// Each coordinate rounded to the nearest whole number.
    /// </summary>
    public Int3(Vector3 pVector)
    {
        x = Mathf.RoundToInt(pVector.x);
        y = Mathf.RoundToInt(pVector.y);
        z = Mathf.RoundToInt(pVector.z);
    }

    public static Int3 operator +(Int3 pA, Int3 pB)
    {
        return new Int3(pA.x + pB.x, pA.y + pB.y, pA.z + pB.z);
    }

    public bool Equals(Int3 pOther)
    {
        return x == pOther.x && y == pOther.y && z == pOther.z;
    }

    public override bool Equals(object pOther)
    {
        return pOther is Int3 && Equals((Int3)pOther);
    }

    public override int GetHashCode()
    {
        return x * 73856093 ^ y * 19349663 ^ z * 83492791;
    }

    public static bool operator ==(Int3 pA, Int3 pB)
    {
        return pA.Equals(pB);
    }

    public static bool operator !=(Int3 pA, Int3 pB)
    {
        return !pA.Equals(pB);
    }

    public override string ToString()
    {
        return "(" + x + ", " + y + ", " + z + ")";
    }
}
