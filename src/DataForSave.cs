/*
 * Serializable classes form the JSON tree that the save modules fill and JsonUtility writes.
 * SaveData holds the version, camera position, floor, a record per dynamic object and a list of
 * component states per object. Each state keeps its path, component index, type name and its own
 * JSON string. The micro classes each carry one value of a concrete state.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class SaveVersionData
{
    /// <summary>
    /// Uses the same field name as SaveData.Version, so the same JSON text can be read into this
    /// class.
    /// </summary>
    public string Version;
}

[Serializable]
public class SaveData
{
    public string Version;

    public float3 CameraPosition;
    public int Floor;
    public List<DynamicObjectSaveData> DynamicObjects;
    public List<ObjectsStatesSaveData> ObjectsStates;
}

[Serializable]
public class DynamicObjectSaveData
{
    public string Id;
    public float3 Position;
    public float3 Rotation;
    public float3 Scale;
    public string Path;
}

[Serializable]
public class ObjectsStatesSaveData
{
    public string Id;
    public List<StateSaveData> States;
}

[Serializable]
public class StateSaveData
{
    public string Path;
    public int ComponentIndex;
    /// <summary>
    /// Filled from state.GetType().ToString(), which gives the full name of the concrete
    /// StateMicroSaveData subclass.
    /// </summary>
    public string Type;
    /// <summary>
    /// Holds the state serialized on its own, because JsonUtility does not keep subclass fields in
    /// a field typed as the base class.
    /// </summary>
    public string Json;
}

[Serializable]
public class StateMicroSaveData
{
}

public class FloatMicroSaveData : StateMicroSaveData
{
    public float ValueF;
}

public class BoolMicroSaveData : StateMicroSaveData
{
    public bool ValueB;
}

public class IntMicroSaveData : StateMicroSaveData
{
    public int ValueI;
}

public class Vector3MicroSaveData : StateMicroSaveData
{
    public Vector3 ValueV;

    public Vector3MicroSaveData(Vector3 v)
    {
        ValueV = v;
    }
}
