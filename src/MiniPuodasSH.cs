/*
 * Food holder that rejects items without FoodParameters and spice items. It shrinks items wider
 * than m_Width and keeps each item's horizontal extent inside the holder's own span. Init copies
 * the starting slot positions into m_OrentPositions and maps each snap transform to its slot
 * index. SnapSilent starts every snap from that original position and writes the adjusted result
 * back into m_Positions. ResetState restores both position and scale.
 */
using System.Collections.Generic;
using UnityEngine;

public class MiniPuodasSH : WaterSnapperHolder
{
    [SerializeField]
    protected float m_Width;

    protected Vector3[] m_OrentPositions;

    protected override void Init() {
        base.Init();
        m_OrentPositions = new Vector3[m_SnapTransforms.Count];
        for (int i = 0; i < m_Positions.Length; i++) {
            m_Indexes[m_SnapTransforms[i]] = i;
            m_OrentPositions[i] = m_Positions[i];
        }
    }

    /// <summary>
    /// Keyed by slot transform, so SnapSilent can find the slot from the snapped object's parent;
    /// it is filled in Init.
    /// </summary>
    protected Dictionary<Transform, int> m_Indexes = new Dictionary<Transform, int>();

    protected override bool CanSnapOnlyObjectTest(Snapper snapper) {
        FoodParameters param = snapper.GetComponent<FoodParameters>();
        if (param == null) {
            return false;
        }

        if (param.m_IsSpices) {
            return false;
        }

        return base.CanSnapOnlyObjectTest(snapper);
    }

    protected override void SnapSilent(Snapper snapper) {
        base.SnapSilent(snapper);
        Transform transformToSnap = snapper.GetParentObject().transform.parent;
        int index = m_Indexes[transformToSnap];

        float currentWidth = snapper.GetComponent<ObjectBottom>().GetWidth();

        float newScale = 1;

        // Example: m_Width 2 and item width 4 give scale 0.5 and an effective width of 2; narrower
        // items keep scale 1.
        if (currentWidth > m_Width) {
            newScale = m_Width / currentWidth;
            currentWidth = m_Width;
        }

        transformToSnap.localScale = new Vector3(newScale, newScale, 1);
        transformToSnap.localPosition = m_OrentPositions[index];

        Vector3 newPosition = transformToSnap.position;

        //offset
        float offset = snapper.GetComponent<ObjectBottom>().GetOffset().x;
        newPosition.x += offset;

        Vector3 holderPos = transform.position;
        // A positive delta is how far the item's right edge passes the holder's right edge. For
        // example, a holder at x 0 with width 2 and an item at 0.8 with width 1 give 1.3 - 1 =
        // 0.3, which moves the item to 0.5.
        float delta = newPosition.x + 0.5f * currentWidth - (holderPos.x + 0.5f * m_Width);
        if (delta > 0) {
            newPosition.x -= delta;
            transformToSnap.position = newPosition;
        }
        else {
            // Same check against the left edges; because the width was capped at m_Width, at most
            // one side can overflow.
            delta = holderPos.x - 0.5f * m_Width - (newPosition.x - 0.5f * currentWidth);
            if (delta > 0) {
                newPosition.x += delta;
                transformToSnap.position = newPosition;
            }
        }

        m_Positions[index] = transformToSnap.localPosition;
    }

    public override void ResetState() {
        base.ResetState();

        for (int i = 0; i < m_OrentPositions.Length; i++) {
            m_SnapTransforms[i].localPosition = m_Positions[i] = m_OrentPositions[i];
            m_SnapTransforms[i].localScale = Vector3.one;
        }
    }

    protected override GameObject PlayDefaultParticles(Transform snapper) {
        GameObject res = base.PlayDefaultParticles(snapper);

        GetParentObject().Run<LiquidContainer>((LiquidContainer lq) => {
            StaticRunChilds<ParticleSystem>(res.transform, (ParticleSystem s) => {
                ParticleSystem.MainModule main = s.main;
                main.startColor = lq.GetColor();
            }, false);
        });

        return res;
    }
}
