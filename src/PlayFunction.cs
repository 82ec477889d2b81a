/*
 * Sends the named method call to m_Target through SendMessage; a target without that method is
 * ignored without error.
 */
using UnityEngine;
using UnityEngine.Events;

public class PlayFunction : MonoBehaviour
{
    [SerializeField]
    protected GameObject m_Target;

    public void CallFunction(string functionName) {
        m_Target.SendMessage(functionName, SendMessageOptions.DontRequireReceiver);
    }
}
