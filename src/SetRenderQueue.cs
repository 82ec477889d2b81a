/*
 * On enable, sets the render queue on the material of each renderer on this object and its
 * children. SetQueue does the same for a given array.
 */
using UnityEngine;


public class SetRenderQueue : MonoBehaviour
{
    public int queue = 2002;

	void OnEnable ()
    {
        Renderer[] rs = GetComponentsInChildren<Renderer>();
        foreach (Renderer r in rs)
        {
            // Renderer.material returns a per-renderer instance, so the shared material asset is
            // left as it is.
            r.material.renderQueue = queue;
        }
    }

    public static void SetQueue(Renderer[] r, int queue)
    {
        foreach (Renderer renderer in r)
        {
            renderer.material.renderQueue = queue;
        }
    }
}
