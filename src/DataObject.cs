using Sirenix.OdinInspector;
using UnityEngine;

public class DataObject : SerializedScriptableObject
{
}
