using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A side banner built from a BannerInfo: its textures, its object and the tweens that slide its
/// screenshots.
/// </summary>
public class BannerComponents
{
    public string m_AppName;
    public string m_Applink;
    public Texture2D m_Icon;
    public List<Texture2D> m_ScreenShots = new List<Texture2D>();
    public GameObject m_Object;
    public List<TweenAnchorPosition> m_Tweens = new List<TweenAnchorPosition>();
    public int m_TweenIndex;

    public BannerComponents(string appName, string appLink)
    {
        m_AppName = appName;
        m_Applink = appLink;
    }
}
