/*
 * Creates one growing flower on demand and snaps it into m_SnapperHolder. A flower exists while
 * m_FlowerParent has any child, and CreateFlower does nothing then.
 */
using UnityEngine;

public class PlantHouseIC : ObjectInstanceCreator
{
    [SerializeField]
    protected ParticleType m_ParticleType;
    [SerializeField]
    protected SoundType m_Type;

    [SerializeField]
    protected Transform m_FlowerParent;
    [SerializeField]
    protected SnapperHolder m_SnapperHolder;

    /// <summary>
    /// Pointer presses create nothing here; flowers come only through CreateFlower.
    /// </summary>
    public override void ActionDown(Vector3 mousePosition, int index) { }

    public void CreateFlower()
    {
        if (HasFlower())
            return;

        GameObject go = CreateObject();
        Snapper snapper = go.GetComponent<Snapper>();
        m_SnapperHolder.Snap(snapper);
        go.GetComponent<GardenFlower>().FlowerGrow();
    }
    private bool HasFlower()
    {
        return m_FlowerParent.childCount > 0;
    }
}
