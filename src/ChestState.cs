/*
 * Opens and closes a chest on click. Toggling flips m_IsOpen, shows or hides the contents object
 * by scale, enables its physics bodies under the "chest" key, plays a sound and drives the
 * two-state animator. Silent mode, used by ApplyState, changes scale at once and skips the sound.
 */
using UnityEngine;

public class ChestState : InteractableObject
{
    [SerializeField]
    protected GameObject m_ObjectsSH;

    [SerializeField]
    protected OptiTwoStateAnimationController m_Animator;

    protected bool m_IsOpen = true;

    public override void ActionDown(Vector3 mousePosition, int index)
    {
        base.ActionDown(mousePosition, index);
        m_IsOpen = !m_IsOpen;
        
        ToggleChestSilent(m_IsOpen, false);
    }

    protected virtual void ToggleChestSilent(bool o, bool silent)
    {
        if (silent)
        {
            if (o)
            {
                m_ObjectsSH.transform.localScale = Vector3.one;
            }
            else
            {
                m_ObjectsSH.transform.localScale = Vector3.zero;
            }
        }
        else
        {
            if (o)
            {
                // Open and close hand DelayedMethod different waits, 0.2 s and 0.3 s, before the
                // scale changes.
                StartCoroutine(DelayedMethod(() => m_ObjectsSH.transform.localScale = Vector3.one, 0.2f));
            }
            else
            {
                StartCoroutine(DelayedMethod(() => m_ObjectsSH.transform.localScale = Vector3.zero, 0.3f));
            }
        }
        

        CalcColliders(o);

        if (!silent)
        {
            SoundManager.Instance.CreateAudio(o ? CastleSounds.ChestOpen : CastleSounds.ChestClose, parent: transform);
        }
        
        // The animator is passed true when the chest closes.
        m_Animator.Play(!o, silent);
    }

    protected void CalcColliders(bool o)
    {
        m_ObjectsSH.transform.StaticRunChilds((PhysicsBody b) =>
        {
            b.EnableBy(o, "chest");
        }, false);
    }

    public override StateMicroSaveData GetState()
    {
        return new BoolMicroSaveData() { ValueB = m_IsOpen };
    }

    public override void ResetState()
    {
        // Stops any pending scale change started by a non-silent toggle.
        StopAllCoroutines();
    }

    public override void ApplyState(StateMicroSaveData data)
    {
        // Any other data type is ignored and leaves the chest as it is.
        if (data is BoolMicroSaveData)
        {
            var newData = (BoolMicroSaveData)data;
            m_IsOpen = newData.ValueB;
            ToggleChestSilent(m_IsOpen, true);
        }
    }

    public bool IsOpen()
    {
        return m_IsOpen;
    }
}
