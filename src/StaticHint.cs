/*
 * Hint that starts on press when m_ActionDownCatch is set and stops itself after a time. StartHint
 * runs only while no hint is active, and the timer clears the hint so it can start again.
 */
using System.Collections;
using UnityEngine;

public class StaticHint : DynamicHint
{
    [SerializeField] 
    protected bool m_ActionDownCatch;

    protected Coroutine m_TimeCoroutine;

    // -----------------------------------------------------------------------------------------------------------------
    #region interaction handlers

    public override void ActionDown(Vector3 mousePosition, int index)
    {
        // Sets the pressed flag directly instead of calling base.
        m_Pressed = true;
        if (m_ActionDownCatch)
            StartHint();
    }

    public override void ActionUp(Vector3 mousePosition)
    {
        m_Pressed = false;
    }

    public virtual void StartHint()
    {
        if (m_Hint == null)
        {
            Transform center = m_Center;
            if (center == null)
                center = GetParentObject().transform;

            m_Hint = HintsManager.Instance.StartHint(m_Destination, center, m_HintPrefab, m_HintKey, 0f, m_Scale);

            if (m_Hint != null)
            {
                var length = m_Hint.GetLength();
                // The hint stops after twice its length, so a 1.5-second hint ends after 3
                // seconds.
                StartCoroutine(TimeMethod(2f*length));
            }
        }
    }

    protected IEnumerator TimeMethod(float time)
    {
        yield return new WaitForSeconds(time);

        if (m_Hint != null)
        {
            m_Hint.Stop();
            m_Hint = null;
        }
    }
    #endregion
}
