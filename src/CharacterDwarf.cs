/*
 * Pins four limb bones to serialized x/y offsets every LateUpdate, keeping their z, and rescales
 * preserved transforms on the first two frames.
 */
using UnityEngine;

public class CharacterDwarf: Character
{
    [SerializeField] protected Vector2 m_ArmRightPos;
    [SerializeField] protected Vector2 m_ArmLeftPos;
    [SerializeField] protected Vector2 m_LegRightPos;
    [SerializeField] protected Vector2 m_LegLeftPos;
    [SerializeField] protected CharacterScelet m_Scelet;

    protected int m_Refreshed = 2;

    private void LateUpdate()
    {
        // m_Refreshed starts at 2, so DynamicScaler rescaling runs on only the first two
        // LateUpdate calls.
        if (m_Refreshed > 0) {
            m_Refreshed--;
            Run<DynamicScaler>(s => { s.RescalePreservedTransforms(); });
        }

        // LateUpdate runs after animation has been applied, so these fixed x/y positions override
        // the animated ones each frame.
        m_Scelet.m_ArmL1_Bone.localPosition = new Vector3(m_ArmLeftPos.x, m_ArmLeftPos.y, m_Scelet.m_ArmL1_Bone.localPosition.z);
        m_Scelet.m_ArmR1_Bone.localPosition = new Vector3(m_ArmRightPos.x, m_ArmRightPos.y, m_Scelet.m_ArmR1_Bone.localPosition.z);
        m_Scelet.m_LegL1_Bone.localPosition = new Vector3(m_LegLeftPos.x, m_LegLeftPos.y, m_Scelet.m_LegL1_Bone.localPosition.z);
        m_Scelet.m_LegR1_Bone.localPosition = new Vector3(m_LegRightPos.x, m_LegRightPos.y, m_Scelet.m_LegR1_Bone.localPosition.z);
    }
}
