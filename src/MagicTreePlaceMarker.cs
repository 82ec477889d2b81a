/*
 * An empty marker. Magic trees below one in the hierarchy get the warp head after mounting or
 * snapping.
 */
using UnityEngine;

public class MagicTreePlaceMarker : MonoBehaviour {
}
