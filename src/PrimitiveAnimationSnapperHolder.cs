/*
 * A snap holder that adds nothing to the base class.
 */
using UnityEngine;

public class PrimitiveAnimationSnapperHolder : SnapperHolder
{

}
