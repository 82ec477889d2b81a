/*
 * Keeps the vibrate manager's set of sources in step with whether this component is enabled.
 */
using UnityEngine;

public class VibrateEntity : MonoBehaviour
{
    private void OnEnable()
    {
        VibrateManager.Instance.Register(this);
    }

    private void OnDisable()
	{
        VibrateManager.Instance.Unregister(this);
	}

}
