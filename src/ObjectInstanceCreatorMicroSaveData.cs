/*
 * Serializable record of ObjectInstanceCreator's next-prefab index for micro-state saving.
 */
using System;

[Serializable]
public sealed class ObjectInstanceCreatorMicroSaveData : StateMicroSaveData
{
    public int Index;
}
