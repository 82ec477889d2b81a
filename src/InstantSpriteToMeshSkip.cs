/*
 * Marker component: its presence keeps InstantSpriteToMeshOptimization from converting that sprite
 * renderer.
 */
using UnityEngine;

public class InstantSpriteToMeshSkip : MonoBehaviour
{
}
