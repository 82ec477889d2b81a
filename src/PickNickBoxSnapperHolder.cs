using UnityEngine;


/// <summary>
/// Refuses a plate if the plate itself or its alternate holder already holds anything. Only empty
/// plates can go into the box, and other objects fall through to the base test.
/// </summary>
public class PickNickBoxSnapperHolder : SnapperHolder  {    
    protected override bool CanSnapOnlyObjectTest(Snapper snapper) {
        var potentialPlate = snapper.GetComponent<PlateFoodSnapperHolder>();
        if(potentialPlate != null) {
            if(potentialPlate.GetAnySnappedSnapper() != null) {
                return false;
            }
            if(potentialPlate.GetAlternateSnapperHolder().GetAnySnappedSnapper() != null) {
                return false;
            }
        }
        return base.CanSnapOnlyObjectTest(snapper);
    }
}
