using System;

/// <summary>
/// Ambience volume for one sound key.
/// </summary>
[Serializable]
public class AmbienceRecord
{
	public string Key;
	public float Volume;
}
