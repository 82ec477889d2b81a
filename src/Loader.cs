/*
 * Shows or hides a loading root object and turns GlobalDestinationManager's GUI camera on or off
 * with it. Open and Close need both that manager's Instance and m_Root to be assigned.
 */
using UnityEngine;

public class Loader : AdvancedMonoBehaviour
{
    public static Loader Instance;
    [SerializeField]
    protected GameObject m_Root;

    void Awake()
    {
        InstanceStart<Loader>(ref Instance);
    }

    void OnDestroy()
    {
        InstanceStop<Loader>(ref Instance);
    }    

    public void Open()
    {
        GlobalDestinationManager.Instance.m_GuiCamera.enabled = true;
        m_Root.SetActive(true);
    }

    public void Close()
    {
        GlobalDestinationManager.Instance.m_GuiCamera.enabled = false;
        m_Root.SetActive(false);
    }
}
