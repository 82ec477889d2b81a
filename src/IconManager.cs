using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Label icons that mark objects (such as polygon points) in the scene view. Icons only show in the
/// editor; here the icon set on each object is kept so that it can be read back.
/// </summary>
public static class IconManager
{
    public enum LabelIcon
    {
        Gray,
        Blue,
        Teal,
        Green,
        Yellow,
        Orange,
        Red,
        Purple
    }

    private static Dictionary<GameObject, LabelIcon> m_Icons = new Dictionary<GameObject, LabelIcon>();

    public static void SetIcon(GameObject gObj, LabelIcon icon)
    {
        m_Icons[gObj] = icon;
    }

    public static void RemoveIcon(GameObject gObj)
    {
        m_Icons.Remove(gObj);
    }
}
