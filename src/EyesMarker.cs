/*
 * Marks a game object as a left, right or single eye.
 */
using UnityEngine;

public class EyesMarker : MonoBehaviour
{
    public EyesMarkerType Name;
}
