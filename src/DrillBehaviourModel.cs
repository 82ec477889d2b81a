/*
 * Holds the drill's scene references and registers its placement models. A snapped character
 * drives DrillGravity and then DrillIdle, and the other models redirect to those whenever a
 * character is still snapped. Whether a character is attached, and which one, is read from the
 * snapper holder's snapped snapper.
 */
using UnityEngine;

public class DrillBehaviourModel : StandardDynamicBehaviourModel
{
    [SerializeField] protected Vector3 m_Displacement;
    [SerializeField] protected Transform m_HandLevelTransform;
    [SerializeField] protected SnapperHolder m_Snapper;
    [SerializeField] protected Transform m_ModelTransform;
    [SerializeField] protected ParticleSystem m_Particles;

    public DrillBehaviourModel()
    {
        this.Add("DrillGravity", typeof(DrillToolWorkingGravityPlacementModel));
        this.Add("DrillIdle", typeof(DrillToolWorkingIdlePlacementModel));
        this.Add("PostDrag", typeof(DrillToolStandardGravityPlacementModel));
        this.Add("IdleGround", typeof(DrillToolIdleGroundPlacementModel));
        this.Add("UnMountForced", typeof(DrillToolUnmountPlacerModel));
    }

    public Vector3 GetDisplacement()
    {
        return m_Displacement;
    }

    public Transform GetHandLevelTransform()
    {
        return m_HandLevelTransform;
    }

    public Transform GetModelTransform()
    {
        return m_ModelTransform;
    }

    public bool IsCharacterSnapped()
    {
        return m_Snapper.GetAnySnappedSnapper() != null;
    }

    /// <summary>
    /// After loading, the visual model is put back onto the drill's own origin.
    /// </summary>
    public override void PostLoad()
    {
        m_ModelTransform.localPosition = Vector3.zero;
    }

    public ObjectBase GetCharacter()
    {
        // Returns the object that owns the snapped snapper, or null when nothing is snapped.
        Snapper sn = m_Snapper.GetAnySnappedSnapper();

        if (sn != null)
        {
            return sn.GetParentObject();
        }

        return null;
    }

    public ParticleSystem GetParticles()
    {
        return m_Particles;
    }
}
