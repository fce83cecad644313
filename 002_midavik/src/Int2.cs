using System;

/// <summary>
/// A tile position on the grid: x is the column, y the row (the world z).
/// int2Nulled marks an empty slot in the path arrays.
/// </summary>
public struct Int2 : IEquatable<Int2>
{
    public const int int2NullValue = int.MinValue;
    public static readonly Int2 int2Nulled = new Int2(int2NullValue, int2NullValue);

    public int x;
    public int y;

    public Int2(int pX, int pY)
    {
        x = pX;
        y = pY;
    }

    public void Set(int pX, int pY)
    {
        x = pX;
        y = pY;
    }

    public bool Equals(Int2 pOther)
    {
        return x == pOther.x && y == pOther.y;
    }

    public override bool Equals(object pOther)
    {
        return pOther is Int2 && Equals((Int2)pOther);
    }

    public override int GetHashCode()
    {
        return x * 73856093 ^ y * 19349663;
    }

    public static bool operator ==(Int2 pA, Int2 pB)
    {
        return pA.Equals(pB);
    }

    public static bool operator !=(Int2 pA, Int2 pB)
    {
        return !pA.Equals(pB);
    }

    public override string ToString()
    {
        return "(" + x + ", " + y + ")";
    }
}
