/*
 * Keeps the holder's slots filled from the front and hides the overflow in a stack. Init clones
 * the last slot backward in z until there are m_VisibleCount slots. When a snap finds no free
 * slot, the front slot's children are wrapped in a temporary "ScaleOut" object under
 * m_StackTranform, have their physics disabled and are tweened to zero scale, after which
 * ScaleOutFinished moves them into the stack. RestoreQueue packs occupied slots toward index 0,
 * then pulls stacked snappers back into slot 0 and grows them to full scale, and ScaleInFinished
 * turns their physics back on. FinishScalers jumps every running tween to its end, so saving,
 * resetting or disabling never leaves an object half-scaled.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class UnlimitedSnapperHolder : SnapperHolder
{
    [SerializeField]
    protected int m_VisibleCount;
    [SerializeField]
    protected float m_Step;
    [SerializeField]
    protected Transform m_StackTranform;

    protected List<GameObject> m_ScaleOuts = new List<GameObject>();
    protected List<GameObject> m_ScaleIns = new List<GameObject>();

    protected override void Init()
    {
        base.Init();

        // Runs only while there are fewer slots than m_VisibleCount. Each clone copies the current
        // last slot, which may be the clone just added, and sits m_Step further back in z. For
        // example, with the last slot at z 0 and a step of 0.2, two clones land at -0.2 and -0.4.
        for (int i = m_SnapTransforms.Count; i < m_VisibleCount; i++)
        {
            Transform clone = Instantiate(m_SnapTransforms[m_SnapTransforms.Count - 1]);
            clone.name = m_SnapTransforms[0].name + "_" + i;

            if (m_SnapTransforms[m_SnapTransforms.Count - 1].parent != null)
            {
                clone.parent = m_SnapTransforms[m_SnapTransforms.Count - 1].parent;
            }

            Vector3 pos = m_SnapTransforms[m_SnapTransforms.Count - 1].localPosition;
            pos.z -= m_Step;

            clone.localPosition = pos;
            m_SnapTransforms.Add(clone);
        }
    }

    protected override void SnapSilent(Snapper snapper)
    {
        base.SnapSilent(snapper);

        // The base snap has already run, so -1 here means this snap filled the last free slot and
        // the front slot must be pushed into the stack.
        int freeSpot = GetFreeSpotIndex();

        if (freeSpot == -1)
        {
            GameObject newscale = new GameObject();
            newscale.name = "ScaleOut";

            newscale.transform.parent = m_StackTranform;

            // Takes slot 0's pose and children, which leaves slot 0 empty for RestoreQueue to
            // refill.
            MoveChildTransforms(newscale.transform, m_SnapTransforms[0]);

            newscale.transform.SetLocalPositionZet(0);

            // The key is this holder's hash code. ScaleInFinished re-enables physics with the same
            // key, so both calls must keep building it the same way.
            StaticRunChilds<PhysicsBody>(m_StackTranform, o => o.EnableBy(false, GetHashCode().ToString()));

            // Shrinks the wrapper to the stack origin and zero scale over 0.5 s, then calls
            // ScaleOutFinished.
            TweenAdaptive.Begin(newscale).Stop().
                LocalPosition(Vector3.zero, 0.5f).
                LocalScale(Vector3.zero, 0.5f, true).
                FinishMethod(ScaleOutFinished).
                Go();

            m_ScaleOuts.Add(newscale);

            RestoreQueue();
        }
    }

    public override void Release(Snapper snapper)
    {
        base.Release(snapper);

        RestoreQueue();
    }

    /// <summary>
    /// One callback checks every pending wrapper because several tweens can finish close together.
    /// Any wrapper below 0.05 in scale magnitude is treated as done. The loop runs backward so that
    /// RemoveAt does not skip entries.
    /// </summary>
    protected void ScaleOutFinished()
    {
        for (int i = m_ScaleOuts.Count - 1; i >= 0; i--)
        {
            if (m_ScaleOuts[i].transform.localScale.magnitude < 0.05f)
            {
                foreach (var t in m_ScaleOuts[i].transform.GetChildTransforms())
                {
                    // The children keep zero scale while they sit directly under the stack.
                    // RestoreObjectFromStack later tweens them back to one.
                    t.localScale = Vector3.zero;
                    t.parent = m_StackTranform;
                }
                DestroyImmediate(m_ScaleOuts[i]);
                m_ScaleOuts.RemoveAt(i);
            }
        }
    }

    /// <summary>
    /// The destination keeps its own z but takes the source's x, y, rotation and scale. All of the
    /// source's children are reparented to it.
    /// </summary>
    protected void MoveChildTransforms(Transform destination, Transform source)
    {
        float pos = destination.localPosition.z;
        destination.localPosition = source.localPosition;
        destination.localRotation = source.localRotation;
        destination.localScale = source.localScale;

        foreach (var t in source.GetChildTransforms())
        {
            t.parent = destination;
        }

        destination.SetLocalPositionZet(pos);
    }

    protected void OnDisable()
    {
        FinishScalers();
    }

    /// <summary>
    /// Sets the end scales by hand so the threshold checks pass: zero is below 0.05, and
    /// Vector3.one has magnitude of about 1.73, which is above 0.95.
    /// </summary>
    protected void FinishScalers()
    {
        foreach (var i in m_ScaleOuts)
        {
            TweenAdaptive.Begin(i).Stop();
            i.transform.localScale = Vector3.zero;
        }

        ScaleOutFinished();

        foreach (var i in m_ScaleIns)
        {
            TweenAdaptive.Begin(i).Stop();
            i.transform.localScale = Vector3.one;
        }

        ScaleInFinished();
    }

    public override void PreSave()
    {
        base.PreSave();

        FinishScalers();
    }

    public override void ResetState()
    {
        base.ResetState();

        FinishScalers();
    }

    /// <summary>
    /// Loaded stack children are registered again as silently snapped to this holder. The queue is
    /// then refilled, and physics stays off for whatever is left in the stack.
    /// </summary>
    public override void PostLoad()
    {
        base.PostLoad();

        //snap silent childrens
        foreach (var t in m_StackTranform.GetChildTransforms())
        {
            t.GetComponent<Snapper>().OnSnappedSilent(this);
        }

        RestoreQueue();

        StaticRunChilds<PhysicsBody>(m_StackTranform, o => o.EnableBy(false, this.GetHashCode().ToString()));
    }

    /// <summary>
    /// For example, with 4 slots where slots 1 and 3 are occupied, the first loop moves them to 0
    /// and 1 and freeSpot becomes 2. The second loop runs once: it shifts slot 1 to 2 and slot 0 to
    /// 1, then restores a stacked snapper into slot 0. It stops at freeSpot 3, so the last slot
    /// stays free.
    /// </summary>
    protected void RestoreQueue()
    {
        int freeSpot = 0;

        for (int i = 0; i < m_SnapTransforms.Count; i++)
        {
            bool hasChild = m_SnapTransforms[i].GetChildTransforms().Length != 0;

            if (hasChild)
            {
                if (freeSpot != i)
                {
                    MoveChildTransforms(m_SnapTransforms[freeSpot], m_SnapTransforms[i]);
                }
            }

            if (hasChild)
            {
                freeSpot++;
            }
        }

        // Fills slots until only one remains free, or until the stack runs out.
        for (int i = m_SnapTransforms.Count; freeSpot < i - 1; freeSpot++)
        {
            // Re-read on every pass because the previous restore took a child out of the stack.
            // Entries without a Snapper, such as a ScaleOut wrapper still shrinking, are dropped.
            List<Transform> children = m_StackTranform.GetChildTransforms().ToList();

            for (int j = children.Count - 1; j >= 0; j--)
            {
                if (children[j].GetComponent<Snapper>() == null)
                {
                    Debug.Log(children[j].name);
                    children.RemoveAt(j);
                }
            }

            if (children.Count == 0)
                break;

            // The last Snapper child in sibling order is restored first.
            Transform source = children[children.Count - 1];

            // Shifts each occupied slot back by one, starting from the end, so that slot 0 becomes
            // free.
            for (int j = freeSpot; j > 0; j--)
            {
                MoveChildTransforms(m_SnapTransforms[j], m_SnapTransforms[j - 1]);
            }

            RestoreObjectFromStack(source, m_SnapTransforms[0]);
        }
    }

    /// <summary>
    /// Parents the snapper to the slot and tweens it over 0.5 s to the offsets it reports for this
    /// holder, at scale one. ScaleInFinished runs when the tween ends.
    /// </summary>
    protected virtual void RestoreObjectFromStack(Transform source, Transform destination)
    {
        source.parent = destination;

        Snapper s = source.GetComponent<Snapper>();

        Vector3 pos = s.GetPositionOffset(this);
        Vector3 rot = s.GetRotationOffset(this);

        TweenAdaptive.Begin(source.gameObject).Stop().
            LocalRotation(rot, 0.5f).
            LocalPosition(pos, 0.5f).
            LocalScale(Vector3.one, 0.5f, true).
            FinishMethod(ScaleInFinished).
            Go();

        m_ScaleIns.Add(source.gameObject);
    }

    protected void ScaleInFinished()
    {
        for (int i = m_ScaleIns.Count - 1; i >= 0; i--)
        {
            // The check compares magnitude, so a uniform scale of about 0.55 (0.55 × 1.73 ≈ 0.95)
            // already passes. The pose is then set to its final values directly.
            if (m_ScaleIns[i].transform.localScale.magnitude > 0.95f)
            {
                Snapper s = m_ScaleIns[i].GetComponent<Snapper>();

                m_ScaleIns[i].transform.localPosition = s.GetPositionOffset(this);
                m_ScaleIns[i].transform.localEulerAngles = s.GetRotationOffset(this);
                m_ScaleIns[i].transform.localScale = Vector3.one;

                StaticRunChilds<PhysicsBody>(m_ScaleIns[i].transform, o => o.EnableBy(true, this.GetHashCode().ToString()));

                m_ScaleIns.RemoveAt(i);
            }
        }
    }
}
