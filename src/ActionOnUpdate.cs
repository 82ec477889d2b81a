/*
 * Polls a delegate once per frame and disables the component once it returns true; SetAction
 * installs a new delegate and re-enables polling.
 */
using UnityEngine;

public class ActionOnUpdate : MonoBehaviour 
{
    public UpdateActionDelegate m_Action;

    public void SetAction(UpdateActionDelegate del)
    {
        m_Action = del;
        enabled = true;
    }

    void Update()
    {
        if (m_Action != null && m_Action())
            enabled = false;
    }
}
