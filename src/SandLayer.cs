/*
 * Sand layer type that adds nothing to GroundSubLayer.
 */
using UnityEngine;

public class SandLayer : GroundSubLayer
{
}
