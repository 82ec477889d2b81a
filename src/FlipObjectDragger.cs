/*
 * Mirrors the dragged model horizontally so it faces the way it is being moved. Each drag step
 * compares the object's x with the previous step and calls SetFlip once the movement passes a
 * threshold. SetFlip mirrors the model, and an optional snapper holder, through the sign of their
 * x scale. The flip flag is saved and restored through HorseDraggerMSD.
 */
using UnityEngine;
using UnityEngine.Serialization;

public class FlipObjectDragger : ObjectDragger
{
    [SerializeField] protected Transform m_CharacterSnapperHolderTransform;
    [SerializeField] protected Transform m_Model;
    [SerializeField] protected float m_DirrectionChangeThreshold = 0.6f;

    Vector2 m_LastPosition;
    protected bool m_Flip;

    public override void ActionDown(Vector3 mousePosition, int index)
    {
        // The position is seeded at press time, so the first ActionStay measures movement from
        // where the drag began.
        m_LastPosition = transform.position;
        base.ActionDown(mousePosition, index);
    }

    public override void ActionStay(Vector3 mousePosition)
    {
        var v = transform.position;
        float dx = (v.x - m_LastPosition.x)*4f;
        m_LastPosition = v;

        bool f = m_Flip;

        // This works as hysteresis: the model turns to flipped only on a clear rightward step and
        // turns back only on a clear leftward one. With the default 0.6, moving 0.2 units right in
        // one step gives dx 0.8 and flips it.
        if (!m_Flip && dx > m_DirrectionChangeThreshold)
            f = true;
        else if(m_Flip && dx < -m_DirrectionChangeThreshold)
            f = false;
        
        SetFlip(f);
   
        base.ActionStay(mousePosition);
    }

    public bool GetFlip()
    {
        return m_Flip;
    }

    public virtual void SetFlip(bool flip)
    {
        if (flip != m_Flip)
        {
            m_Flip = flip;

            float v = m_Flip ? -1f : 1f;
        
            var s = m_Model.localScale;
            // Taking Abs before applying the sign gives the right result whatever sign the scale
            // had before.
            s.x = Mathf.Abs(s.x) * v;
            m_Model.localScale = s;
            
            if (m_CharacterSnapperHolderTransform != null)
            {
                s = m_CharacterSnapperHolderTransform.localScale;
                s.x = Mathf.Abs(s.x) * v;
                m_CharacterSnapperHolderTransform.localScale = s;
            }
        }
    }

    public override void ResetState()
    {
        SetFlip(false);
        m_LastPosition = Vector2.zero;
        SetFlip(m_Flip);
    }

    public override StateMicroSaveData GetState()
    {
        return new HorseDraggerMSD(){Flip = m_Flip};
    }

    public override void ApplyState(StateMicroSaveData data)
    {
        if (data is HorseDraggerMSD)
        {
            HorseDraggerMSD d = (HorseDraggerMSD)data;
            SetFlip(d.Flip);
        }
    }
}
