/*
 * Before each render of this object, re-syncs position components under m_Transform from their
 * local positions and turns every child Collider2D off and on again.
 */
using UnityEngine.SceneManagement;
using UnityEngine;

public class MovingColliderRefresh : AdvancedMonoBehaviour
{
    [SerializeField]
    protected Transform m_Transform;

    public void OnWillRenderObject()
    {
        Refresh();
    }

    public void Refresh()
    {
        StaticRunChilds<BehaviourModelBase>(m_Transform, b =>
        {
            PlacementModelBase p = b.GetCurModel();

            // Only idle placement models are refreshed; other model types are left untouched.
            if (p is StandardIdlePlacementModel)
            {
                ((StandardIdlePlacementModel)p).RefreshByLocalPosition();
            }
        });
        StaticRunChilds<StaticPosition>(m_Transform, sp =>
        {
            sp.RefreshByLocalPosition();
        });
        StaticRunChilds<Collider2D>(m_Transform, c =>
        {
            // Turning each collider off and on makes Unity re-register it with the 2D physics
            // world at its current pose.
            c.enabled = false;
            c.enabled = true;
        });
    }
}
