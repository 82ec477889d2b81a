/*
 * Brush that, while dragged, updates each HorseBrushEffect it is interacting with. The first
 * update for a target in a drag plays a delayed laugh on its parent object. After that, values
 * above 0.05 move the hair effect to the brush, and lower values stop it. m_Effect records which
 * targets were touched in the current drag and is cleared on release or reset.
 */
using System.Collections.Generic;
using UnityEngine;

public class HorseBrush : LoopSoundWhileDraggingWithInteractionTargets<HorseBrushEffect>
{
    protected HashSet<HorseBrushEffect> m_Effect = new HashSet<HorseBrushEffect>();

    protected override bool InteractionMustBeFinished(HorseBrushEffect t, InteractionTimeEntity e)
    {
        // Interactions are never ended by this check; they end only when they are removed.
        return false;
    }

    protected override void InteractionUpdate(HorseBrushEffect t, InteractionTimeEntity e, float val)
    {
        if (!m_Effect.Contains(t))
        {
            m_Effect.Add(t);
            t.GetParentObject().Run<CharacterEmotions>(delegate (CharacterEmotions em)
            {
                em.PlayExpressionDelayed(ExpressionType.Laugh, 1, false, false);
            });
        }

        if (t != null)
        {
            if (val > 0.05f)
            {
                t.DoEffect(transform.position);
            }
            else
            {
                t.FinalizeEffect();
            }
        }        
    }

    protected override void InteractionRemoved(HorseBrushEffect t)
    {
        if (t != null)
        {
            // Only targets that were updated during this drag are finalized.
            if (m_Effect.Contains(t))
            {
                t.FinalizeEffect();
            }
        }
    }

    public override void ActionUp(Vector3 mousePosition)
    {
        base.ActionUp(mousePosition);
        m_Effect.Clear();
    }

    public override void ResetState()
    {
        base.ResetState();
        m_Effect.Clear();
    }
}
