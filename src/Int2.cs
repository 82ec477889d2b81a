/*
 * Equals compares both fields, and == and != call it, so all three agree; the hash is x times 397
 * xor y, so (1, 0) and (0, 397) both hash to 397, and Equals still tells them apart.
 */
using System;

/// <summary>
/// A pair of integers (such as a screen size), compared by value.
/// </summary>
[Serializable]
public struct Int2 : IEquatable<Int2>
{
    public int x;
    public int y;

    public static readonly Int2 zero = new Int2(0, 0);

    public Int2(int x, int y)
    {
        this.x = x;
        this.y = y;
    }

    public bool Equals(Int2 other)
    {
        return x == other.x && y == other.y;
    }

    public override bool Equals(object obj)
    {
        return obj is Int2 && Equals((Int2)obj);
    }

    public override int GetHashCode()
    {
        return x * 397 ^ y;
    }

    public static bool operator ==(Int2 a, Int2 b)
    {
        return a.Equals(b);
    }

    public static bool operator !=(Int2 a, Int2 b)
    {
        return !a.Equals(b);
    }

    public override string ToString()
    {
        return "(" + x + ", " + y + ")";
    }
}
