using UnityEngine;

/// <summary>
/// Packs a colour into one number for saving (8 bits each of red, green, blue and alpha, red highest)
/// and unpacks it again.
/// </summary>
public static class ColorConverter
{
    public static uint Convert(Color color)
    {
        Color32 c = color;
        return ((uint)c.r << 24) | ((uint)c.g << 16) | ((uint)c.b << 8) | c.a;
    }

    public static Color Convert(uint value)
    {
        return new Color32((byte)(value >> 24), (byte)(value >> 16), (byte)(value >> 8), (byte)value);
    }
}
