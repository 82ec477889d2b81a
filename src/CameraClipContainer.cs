/*
 * Keeps a world rectangle built from two corner transforms and enables each CameraClipEntity child
 * only while its rect overlaps that rectangle. Children are collected once in Init. SetTransforms
 * can swap the corners at runtime, and it recomputes the rectangle before refreshing.
 */
using System.Collections.Generic;
using UnityEngine;

public class CameraClipContainer : InteractableObject
{
    [SerializeField]
    protected Transform m_LeftBottom;
    [SerializeField]
    protected Transform m_RightTop;

    protected List<CameraClipEntity> m_Entities = new List<CameraClipEntity>();
    protected Rect m_Rect;

    public void SetTransforms(Transform l, Transform r)
    {
        m_LeftBottom = l;
        m_RightTop = r;

        CalcRect();
        Refresh();
    }

    protected override void Init()
    {
        base.Init();

        m_Entities.AddRange(this.GetComponentsInChildren<CameraClipEntity>());
        CalcRect();
        Refresh();
    }

    protected void CalcRect()
    {
        Vector3 size = m_RightTop.position - m_LeftBottom.position;
        // The size is the corner difference, so the left-bottom corner is the rect origin.
        m_Rect = new Rect(m_LeftBottom.position, size);
    }

    public void Refresh()
    {
        // Both corners set to the same transform turn clipping off, and every entity is disabled.
        bool clipping = m_LeftBottom != m_RightTop;

        foreach(CameraClipEntity e in m_Entities)
        {
            e.SetEnabled(clipping && m_Rect.Overlaps(e.GetRect()));
        }
    }

    public override void PostLoad()
    {
        // Reapplies the overlap test with the stored rectangle without recomputing it.
        Refresh();
    }
}
