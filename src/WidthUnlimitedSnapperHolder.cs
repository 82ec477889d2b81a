/*
 * Accepts only objects whose ObjectBottom width is at most m_AcceptableWidth. After a snap or a
 * restore from the stack, it scales and shifts the transform above the snapper's parent object so
 * the item fits m_Width. PostLoad puts every slotted snapper back on its offsets at unit scale.
 */
using UnityEngine;

public class WidthUnlimitedSnapperHolder : UnlimitedSnapperHolder
{
    [SerializeField]
    protected float m_Width;
    [SerializeField]
    protected float m_AcceptableWidth;

    public override bool CanSnap(Snapper snapper)
    {
        return base.CanSnap(snapper) && snapper.GetParentObject().GetComponent<ObjectBottom>().GetWidth() <= m_AcceptableWidth;
    }

    protected override void SnapSilent(Snapper snapper)
    {
        base.SnapSilent(snapper);

        SetHolderPositionAndScale(snapper);
    }

    /// <summary>
    /// The children are detached before scaling and reattached afterward, so only t itself takes
    /// the new scale and x position. Its z scale is always 0.1.
    /// </summary>
    protected void SetHolderPositionAndScale(Snapper snapper)
    {
        Transform t = snapper.GetParentObject().transform.parent;

        float scale, posx;

        GetPositionAndScale(snapper, out scale, out posx);

        var children = t.GetChildTransforms();
        
        foreach (var c in children)
        {
            c.parent = null;
        }

        t.localScale = new Vector3(scale, scale, 0.1f);
        t.SetLocalPositionX(posx);

        foreach (var c in children)
        {
            c.parent = t;
        }
    }

    /// <summary>
    /// With m_Width 1 and width 2, the scale is 0.5 and x is 0. With width 0.5, the object is
    /// placed at random within the spare 0.5, giving an x from -0.25 to 0.25. With width 0.8, dif
    /// is 0.1 and the id hash modulo 3, minus 1, gives -1, 0 or 1, so x is -0.1, 0 or 0.1.
    /// </summary>
    protected void GetPositionAndScale(Snapper s, out float scale, out float positionX)
    {
        float width = s.GetComponent<ObjectBottom>().GetWidth();
        scale = 1;

        if (width > m_Width)
        {
            scale = m_Width / width;
            width = m_Width;
        }

        positionX = 0;

        if (width < m_Width)
        {
            if (width < 0.75f)
            {
                var spare = m_Width - width;
                var add = UnityEngine.Random.Range(0, spare);

                positionX = -0.5f * spare + add;
            }
            else
            {
                float dif = 0.5f * (m_Width - width);

                int id = s.GetParentObject().GetId().GetHashCode();

                if (id < 0)
                    id = -id;

                id = id % 3 - 1;

                positionX = dif * id;
            }
        }
    }

    protected override void RestoreObjectFromStack(Transform source, Transform destination)
    {
        base.RestoreObjectFromStack(source, destination);

        SetHolderPositionAndScale(source.GetComponent<Snapper>());
    }

    public override void PostLoad()
    {
        base.PostLoad();

        // Reapplies each slotted snapper's offsets and unit scale, because the base restore may
        // have left them mid-tween values.
        foreach (var t in m_SnapTransforms)
        {
            foreach (var c in t.GetChildTransforms())
            {
                var s = c.GetComponent<Snapper>();

                c.localPosition = s.GetPositionOffset(this);
                c.localEulerAngles = s.GetRotationOffset(this);
                c.localScale = Vector3.one;
            }
        }
    }

}
