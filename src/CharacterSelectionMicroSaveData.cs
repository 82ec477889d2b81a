/*
 * Saved selector state: the ordered character ids and the window's scroll offset.
 */
using System.Collections.Generic;

public sealed class CharacterSelectionMicroSaveData : StateMicroSaveData
{
    public List<string> Characters;
    public float WindowPosition;
}
