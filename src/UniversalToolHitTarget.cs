/*
 * Default hit target for UniversalHitTool: a hit does nothing, and it always reports itself
 * available.
 */
using UnityEngine;

public class UniversalToolHitTarget : MonoBehaviour
{
    public virtual void Hit(Vector3 position)
    {

    }

    public virtual bool IsAvailable()
    {
        return true;
    }
}
