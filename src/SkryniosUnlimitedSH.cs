/*
 * Tweens the holder to full scale in 0.3 s when the chest is open, or to zero over 1 s otherwise.
 */
using UnityEngine;

public class SkryniosUnlimitedSH : UnlimitedAnySnapperHolder
{
    [SerializeField]
    protected ChestState m_ChestState;

    public void RefreshObjects()
    {
        bool isOpen = m_ChestState.IsOpen();
        float time = isOpen ? 0.3f : 1f;

        TweenLocalScale.Begin(gameObject, time, isOpen ? Vector3.one : Vector3.zero);
    }
}
