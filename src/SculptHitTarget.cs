/*
 * Tool hit target that forwards hits and availability to its Sculpt, so it stops accepting hits
 * once the sculpt is crushed.
 */
using UnityEngine;

public class SculptHitTarget : UniversalToolHitTarget
{
    [SerializeField]
    protected Sculpt m_Sculpt;

    public override void Hit(Vector3 position)
    {
        m_Sculpt.Hit(position);
    }
    public override bool IsAvailable()
    {
        return m_Sculpt.IsAvailable();
    }
}
