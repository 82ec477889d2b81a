/*
 * Exposes the GUI camera, the event system, the object pool, the services root and the GUI root
 * through a static Instance. Awake and OnDestroy pass that field by reference to InstanceStart and
 * InstanceStop.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class GlobalDestinationManager : AdvancedMonoBehaviour
{
    #region Instance
    public static GlobalDestinationManager Instance;

    protected void Awake()
    {
        InstanceStart(ref Instance);
    }

    void OnDestroy()
    {
        InstanceStop(ref Instance);
    }
    #endregion

    [SerializeField]
    public Camera m_GuiCamera;
    public EventSystem m_EventSystem;

    [SerializeField]
    public GameObject m_ObjectPool;

    [SerializeField]
    public Transform m_Services;

    // GUI
    [SerializeField]
    public Transform m_Gui;
}
