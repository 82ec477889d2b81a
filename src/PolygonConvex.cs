/*
 * Holds the points of one convex polygon as a Vector2 array.
 */
using UnityEngine;

public struct PolygonConvex
{
    public Vector2[] Points;
}
