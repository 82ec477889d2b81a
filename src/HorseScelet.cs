/*
 * Caches the Scaler/Model child on Awake; the field is null when that path is absent.
 */
using UnityEngine;

public class HorseScelet : AdvancedMonoBehaviour
{
    [HideInInspector] public Transform m_Model;

    protected void Awake()
    {
        m_Model = transform.Find("Scaler/Model");
    }
}
