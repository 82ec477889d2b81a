/*
 * Parents snapped objects under the inspector-chosen m_SnapParent instead of the base parent.
 */
using UnityEngine;

public class CustomParentAnimationSnapper : SnapperHolderAnimation
{
    public Transform m_SnapParent;

    protected override void SetParent(Transform snapper)
    {
        snapper.transform.SetParent(m_SnapParent);
    }
}
