/*
 * Builds a whole-scene save. It takes the save version, the camera's local position and floor,
 * then each registered dynamic object with its states, then the states of registered static
 * objects. JsonUtility serializes the result.
 */
using UnityEngine;

public class FullSaveModule : SaveModuleBase
{
    public override string BuilSaveJson()
    {
        var data = new SaveData();
        data.Version = App.Instance.SaveFileVersion;
        data.CameraPosition = (float3)CameraControll.Instance.GetCamera().transform.localPosition;
        data.Floor = CameraControll.Instance.GetCurrentFloor();
        // Both calls work on array copies from the registrators. Dynamic objects' states are
        // appended to ObjectsStates before the static ones.
        BuildSaveDataForDynamic(RegisterManager.Instance.GetComponent<DynamicObjectsRegistrator>().GetObjectsArrayCopy(), data);
        BuildSaveDataForStatics(RegisterManager.Instance.GetComponent<StaticObjectsRegistrator>().GetObjectsArrayCopy(), data);
        return JsonUtility.ToJson(data);
    }
}
