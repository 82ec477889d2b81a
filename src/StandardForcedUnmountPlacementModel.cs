/*
 * Gravity placement that first places the object at a given world position, then lets the base
 * gravity model work out the fall from there.
 */
using UnityEngine;

public class StandardForcedUnmountPlacementModelParams : PlacementModelBaseParams {
   public Vector3 Position;

   public StandardForcedUnmountPlacementModelParams(Vector3 position) {
      Position = position;
   }
}

public class StandardForcedUnmountPlacementModel : StandardGravityPlacementModel {
   public override void Construct() {
      StandardForcedUnmountPlacementModelParams p = (m_Parameters as StandardForcedUnmountPlacementModelParams);
      m_Parent.GetComponent<DynamicPosition>().GetGamePosition();
      GetTransform().position = p.Position;
      base.Construct();
   }
}
