/*
 * Holds scene references to world roots, UI panels, floor buttons and the ship for other code to
 * use. It passes the static Instance field by reference to InstanceStart in Awake and to
 * InstanceStop in OnDestroy.
 */
using UnityEngine;

public class DestinationManager : AdvancedMonoBehaviour
{
    #region Instance
    public static DestinationManager Instance;

    void Awake()
    {
        InstanceStart(ref Instance);
    }

    void OnDestroy()
    {
        InstanceStop(ref Instance);
    }
    #endregion

    [SerializeField]
    public Transform[] m_FloorDynamicObjects;

    [SerializeField]
    public Transform m_GameWorldRoot;

    [SerializeField]
    public Transform m_GameWorldTransform;

    [SerializeField]
    public Transform m_CharacterSelectPanel;

    [SerializeField]
    public Transform m_DraggingFolder;

    [SerializeField]
    public GameObject m_SelectionButton;

    [SerializeField]
    public GameObject m_FloorUpButton;

    [SerializeField]
    public GameObject m_FloorDownButton;

    [SerializeField]
    public ShipMoving m_Ship;
}
