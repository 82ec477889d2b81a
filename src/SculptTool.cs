/*
 * Hit tool whose targets are SculptHitTarget components, with all its behaviour from
 * UniversalHitTool.
 */
using UnityEngine;

public class SculptTool : UniversalHitTool<SculptHitTarget>
{

}
