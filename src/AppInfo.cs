using System;

/// <summary>
/// What the game tells the advert server about itself; sent as JSON with every request.
/// </summary>
[Serializable]
public class AppInfo
{
    public string AppName;
    public string Platform;
    public string Version;
}
