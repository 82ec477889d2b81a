/*
 * Adds FairyClockLeavePlacementModel under the key "ClockLeave" to the inherited character
 * placement models.
 */
using UnityEngine;

public class FairyBehaviourModel : LeviathandCharacterBehaviourModel {
	public FairyBehaviourModel() : base() {
		Add("ClockLeave", typeof(FairyClockLeavePlacementModel));
	}

}
