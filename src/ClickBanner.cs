using System;

/// <summary>
/// One app of the more apps list as the server sends it.
/// </summary>
[Serializable]
public class ClickBanner
{
	public string Name;

	public string DescriptionKey;

	public string IconUrl;

	public string ImageUrl;

	public string ClickUrl;

	public string VideoUrl;
}
