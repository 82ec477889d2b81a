/*
 * A plain snapper holder that adds nothing to SnapperHolder.
 */
using UnityEngine;

public class PriekalasSH : SnapperHolder {
}
