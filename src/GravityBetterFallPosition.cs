/*
 * Holds only inspector data (Count, Step and UseOnlyThisCollider) and has no behaviour of its own.
 */
using UnityEngine;

public class GravityBetterFallPosition : MonoBehaviour
{
    public int Count;
    public float Step;
    public bool UseOnlyThisCollider;
}
