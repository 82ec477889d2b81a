/*
 * Supplies a hat's mount offset as the parent character's m_HatOffset. It returns zero and logs an
 * exception when the parent or its parameters are missing.
 */
using System;

public class HatTrigger : CharacterTrigger
{
    public override UnityEngine.Vector3 GetMountPositionOffset()
    {
        if (m_ParentCharacter == null)
        {
            AnalyticsManager.LogException(new Exception("Hat trigger.GetMountPositionOffset parent character == null"));
        }
        if (m_ParentCharacter != null && m_ParentCharacter.Parameters() == null)
        {
            AnalyticsManager.LogException(new Exception("Hat trigger.GetMountPositionOffset parent character parameters == null"), m_ParentCharacter.name);
        }
        return m_ParentCharacter != null && m_ParentCharacter.Parameters() != null ?
            (UnityEngine.Vector3)m_ParentCharacter.Parameters().m_HatOffset : UnityEngine.Vector3.zero;
    }
}
