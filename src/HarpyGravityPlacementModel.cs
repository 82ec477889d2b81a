/*
 * Uses the standard gravity placement unchanged as the harpy's non-flying post-drag model.
 */
using UnityEngine;

public class HarpyGravityPlacementModel : StandardGravityPlacementModel
{
}
