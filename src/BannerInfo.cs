using System;

/// <summary>
/// One side banner entry as the server sends it: the app, its store link, its icon and screenshots.
/// </summary>
[Serializable]
public class BannerInfo
{
    public string AppName;
    public string Link;
    public string IconURL;
    public string[] ImageURL;
}
