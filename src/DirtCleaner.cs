using UnityEngine;

/// <summary>
/// Class <c>DirtCleaner</c> Designated for cleaning up dirt on the scenes
/// </summary>
public class DirtCleaner : InteractableObject
{
}
