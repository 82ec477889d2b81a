/*
 * Invokes an assignable delegate each time this component is enabled, and also on demand through
 * ManualCall; a null delegate is skipped.
 */
using UnityEngine;

public class ActionOnEnable : MonoBehaviour 
{
    public ActionDelegate m_Action;

    void OnEnable()
    {
        if (m_Action != null)
            m_Action();
    }

    public void ManualCall()
    {
        if (m_Action != null)
            m_Action();
    }
}
