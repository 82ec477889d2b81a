/*
 * Serializable records of saved states: each holds an object's component index, its path under the
 * VerletSystem, and its own JSON state.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class VerletSaveEntity
{
    public int SequenceIndex;
    public string Path;
    public string State;
}

[Serializable]
public class VerletSaveData
{
    public List<VerletSaveEntity> Data;
}
