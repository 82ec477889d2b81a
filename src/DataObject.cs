/*
 * Base parameter asset type, carrying an order flag, that InteractableObjectWithParameters holds
 * and casts.
 */
using Sirenix.OdinInspector;
using UnityEngine;

public class DataObject : SerializedScriptableObject
{
    public bool m_CanOrder;
}
