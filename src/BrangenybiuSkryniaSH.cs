/*
 * Scales every snap transform to full size over 0.3 s when the linked chest is open, or to zero
 * over 1 s when it is closed.
 */
using UnityEngine;

public class BrangenybiuSkryniaSH : SnapperHolder
{
    [SerializeField]
    protected ChestState m_ChestState;

    public void RefreshObjects()
    {
        bool isOpen = m_ChestState.IsOpen();
        float t = isOpen ? 0.3f : 1f;
        
        foreach (var snapTransform in m_SnapTransforms)
        {
            TweenLocalScale.Begin(snapTransform.gameObject, t, isOpen ? Vector3.one : Vector3.zero);
        }
    }
}
