/*
 * Rewinds and re-enables every tweener on this object when disabled, so they replay on next
 * activation.
 */
using UnityEngine;

public class ResetTween : MonoBehaviour
{
    private void OnDisable()
    {
        UITweener[] components = this.GetComponents<UITweener>();
        for (int i = 0; i < components.Length; i++)
        {
            components[i].Reset();
            components[i].enabled = true;
        }
    }
}
