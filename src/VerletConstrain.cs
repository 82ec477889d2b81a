/*
 * Base for constraints; VerletSystem calls FixedProcess with the current scale ratio.
 */
using UnityEngine;

public class VerletConstrain : VerletObject
{
    public virtual void Awake()
    {
    }

    public virtual void FixedProcess(float scale)
    {
    }
}
