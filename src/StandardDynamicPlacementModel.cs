/*
 * Base placement model that stops any running tween on its transform when destructed;
 * AllTweensFinished is an empty hook.
 */
using UnityEngine;

public class StandardDynamicPlacementModel : PlacementModelBase {
   public override void Destruct() {
      base.Destruct();
      if (GetTransform() != null) {
         TweenAdaptive.Begin(GetTransform()).Stop();
      }
   }

   protected virtual void AllTweensFinished() {
      
   }
}
