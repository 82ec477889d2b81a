/*
 * Stacks sandwich layers as a chain of holders, each on an object whose SandwichS may be snapped
 * into the holder below. Only SandwichS snappers are accepted. A holder accepts snaps only if it
 * has m_SizeTransform or sits on another SandwichSH. After a snap or effects, RefreshSizeBody
 * finds the bottom holder, moves its size transform to the top layer, sets a DynamicPosition
 * distance from the layer count, and refreshes physics bodies.
 */
using UnityEngine;
using static AdvancedMonoBehaviour;

public class SandwichSH : SnapperHolder
{
    [SerializeField]
    protected Transform m_SizeTransform;

    public void SetSizeTransform(Transform t) {
        m_SizeTransform = t;
    }

    public override bool CanSnap(Snapper snapper) {
        bool can = base.CanSnap(snapper);
        if (m_SizeTransform == null && can) {
            var other = GetComponent<Snapper>().GetSnapperHolder();
            if (other == null || !(other is SandwichSH)) {
                return false;
            }
        }

        return can;
    }

    protected override bool CanSnapOnlyObjectTest(Snapper snapper) {
        return snapper is SandwichS;
    }

    protected override void SnapSilent(Snapper snapper) {
        base.SnapSilent(snapper);

        // Once something is snapped on, this holder's own SnapperHolder and Mount bodies are
        // turned off.
        Run<PhysicsBody>(b => {
            var t = b.GetBodyType();
            if (t == PhysicsBodyType.SnapperHolder || t == PhysicsBodyType.Mount) {
                b.EnableBy(false, "Sandwitch");
            }
        });

        RefreshSizeBody();
    }

    public override void PlayEffects(Snapper snapper) {
        base.PlayEffects(snapper);
        RefreshSizeBody();
    }

    public void RefreshSizeBody() {
        var root = GetRootHolder();
        SetRootBodyHeight(root);

        Run<PhysicsBody>(delegate (PhysicsBody b) {
            b.Refresh();
        });
    }

    protected SandwichSH GetRootHolder() {
        SandwichSH holder = this;
        // Climbs through each layer's own snapper until it is not held by a SandwichSH; that
        // holder is the bottom.
        while(true) {
            var root = holder.GetComponent<SandwichS>().GetSnapperHolder();
            if (root == null || !(root is SandwichSH)) {
                return holder;
            }

            holder = (SandwichSH)root;
        }
    }

    protected void SetRootBodyHeight(SandwichSH root) {
        if (root != null) {
            var sizeTransform = root.GetSizeTransform();
            if (sizeTransform != null) {
                var current = root;

                int count = 0;
                // Follows only the first snapped child at each step; count ends as the number of
                // layers above root.
                while (true) {
                    var childs = current.GetSnappedSnappers();
                    if (childs == null || childs.Count == 0 || childs[0] == null || childs[0].GetComponent<SandwichSH>() == null) {
                        Vector2 pos = root.transform.position - current.transform.position;
                        sizeTransform.localPosition = -pos;
                        root.Run<DynamicPosition>((dp) => {
                            // Example: two layers above root give count 2 and a distance of (2 +
                            // 2) * 0.002 = 0.008.
                            dp.SetDistance((count + 2) * 0.002f);
                        });
                        return;
                    }

                    current = childs[0].GetComponent<SandwichSH>();
                    count++;
                }
            }
        }
    }

    protected Transform GetSizeTransform() {
        return m_SizeTransform;
    }

    /// <summary>
    /// True when the bottom holder has any non-null snapped snapper.
    /// </summary>
    public bool IsSandwichingAtTheMoment() {
        var holder = GetRootHolder();
        var childs = holder.GetSnappedSnappers();
        foreach(var c in childs) {
            if (c != null) {
                return true;
            }
        }

        return false;
    }
}
