/*
 * Component that only gives its object a public Name string.
 */
using UnityEngine;

public class DepartMarker : MonoBehaviour
{
    public string Name;
}
