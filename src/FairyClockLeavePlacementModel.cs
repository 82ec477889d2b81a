/*
 * Writes a debug log line on construction and otherwise builds like the standard dynamic placement
 * model.
 */
using UnityEngine;

public class FairyClockLeavePlacementModel : StandardDynamicPlacementModel {
	public override void Construct() {
		Debug.Log("placement model");
		base.Construct();
	}
}
