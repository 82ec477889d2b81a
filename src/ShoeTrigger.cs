using UnityEngine;

/// <summary>
/// The leg bones of a character trigger that worn shoes are put on, and the shoes worn now.
/// </summary>
public class ShoeTrigger : MonoBehaviour
{
    public Transform m_LeftLeg;
    public Transform m_RightLeg;
    public ShoeMount m_CurrentShoe;
}
