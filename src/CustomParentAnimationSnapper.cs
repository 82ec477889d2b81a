/*
 * Parents snapped objects under the inspector-chosen m_SnapParent instead of the base parent.
 */
using System.Collections.Generic;
using UnityEngine;

public class CustomParentAnimationSnapper : SnapperHolderAnimation
{
    public Transform m_SnapParent;

    protected override void Init()
    {
        base.Init();
        SetSnapTransforms(new List<Transform> { m_SnapParent });
    }
}
