/*
 * Base for save modules: subclasses override Save and BuilSaveJson and use these helpers to fill a
 * SaveData. BuildSaveDataForDynamic asks the virtual SaveDynamicObject for each object's transform
 * record, then saves states only for the objects that produced one. BuildSaveDataForStatics saves
 * only states. Both build states through BuildStatesSaveData.
 */
using System.Collections.Generic;
using UnityEngine;

public class SaveModuleBase : SaveManagerModuleBase
{
    /// <summary>
    /// By default Save does nothing and BuilSaveJson returns an empty string.
    /// </summary>
    public virtual void Save()
    { }

    public virtual string BuilSaveJson() {
        return string.Empty;
    }

    protected void BuildSaveDataForDynamic(DynamicObject[] objects, SaveData data) {
        // Lists are created only when null, so the dynamic and static helpers append to the same
        // lists of one SaveData.
        if (data.DynamicObjects == null)
        {
            data.DynamicObjects = new List<DynamicObjectSaveData>();
        }

        // States are saved in a second pass over the accepted objects only. Example: with three
        // objects where the override returns null for the second, DynamicObjects gets two entries
        // and ObjectsStates gets at most two.
        List<DynamicObject> objectsToSaveStates = new List<DynamicObject>();

        foreach (DynamicObject o in objects)
        {
            DynamicObjectSaveData d = SaveDynamicObject(o);
            if (d != null)
            {
                data.DynamicObjects.Add(d);
                objectsToSaveStates.Add(o);
            }
        }

        if(data.ObjectsStates==null)
        {
            data.ObjectsStates = new List<ObjectsStatesSaveData>();
        }


        foreach (DynamicObject o in objectsToSaveStates)
        {
            ObjectsStatesSaveData d = SaveObjectStates(o);
            if (d != null)
            {
                data.ObjectsStates.Add(d);
            }
        }

    }

    /// <summary>
    /// Stores local position, the Euler angles of local rotation and local scale, so all values are
    /// relative to the parent.
    /// </summary>
    protected virtual DynamicObjectSaveData SaveDynamicObject(DynamicObject o)
    {
        return new DynamicObjectSaveData()
        {
            Id = o.GetId(),
            Position = (float3)o.transform.localPosition,
            Rotation = (float3)o.transform.localRotation.eulerAngles,
            Scale = (float3)o.transform.localScale,
            Path = o.GetSavePath()
        };
    }

    protected virtual ObjectsStatesSaveData SaveObjectStates(ObjectBase o)
    {
        List<StateSaveData> statesData = BuildStatesSaveData(o.transform);

        // An object with no non-null state in its tree gets no ObjectsStates entry.
        if (statesData.Count > 0)
        {
            return new ObjectsStatesSaveData()
            {
                Id = o.GetId(),
                States = statesData
            };
        }

        return null;
    }

    protected void BuildSaveDataForStatics(StaticObject[] objects, SaveData data) {

        if (data.ObjectsStates == null)
        {
            data.ObjectsStates = new List<ObjectsStatesSaveData>();
        }

        foreach (StaticObject o in objects)
        {
            ObjectsStatesSaveData d = SaveObjectStates(o);
            if (d != null)
            {
                data.ObjectsStates.Add(d);
            }
        }
    }

    protected List<StateSaveData> BuildStatesSaveData(Transform t)
    {
        List<StateSaveData> states = new List<StateSaveData>();

        var array = GameObjectHelper.FindComponentsWithTreeException<InteractableObject, ObjectBase>(t);
        foreach (InteractableObject dynamicOBJ in array)
        {
            StateMicroSaveData state = dynamicOBJ.GetState();

            // Components whose state is null are skipped. A kept state records its path up to the
            // parent object, its sequence index, its runtime type name and its JsonUtility text,
            // so its type and data are stored together.
            if (state != null)
            {
                var data = new StateSaveData();
                data.Path = dynamicOBJ.GetPathToParentObjectIncludingThis(false);
                data.ComponentIndex = dynamicOBJ.GetSequenceIndex();
                data.Type = state.GetType().ToString();
                data.Json = JsonUtility.ToJson(state);
                states.Add(data);
            }
        }

        return states;
    }
}
