/*
 * Forwards a key-frame name to AnimationKeyFrame on each InteractableObject that StaticRunChilds
 * visits under m_Root, which defaults to this transform.
 */
using UnityEngine;

public class AnimationKeyFramePass: AdvancedMonoBehaviour
{
    [SerializeField] protected Transform m_Root;

    public void KeyFrame(string key)
    {
        if (m_Root == null) {
            m_Root = transform;
        }

        StaticRunChilds <InteractableObject>(m_Root, i => { i.AnimationKeyFrame(key); });
    }
}
