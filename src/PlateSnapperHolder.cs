using UnityEngine;

/// <summary>
/// Refuses a snap while this plate's food holder sits in a PickNickBoxSnapperHolder or holds
/// anything. In every other case the base check decides.
/// </summary>
public class PlateSnapperHolder : SnapperHolder {
    [SerializeField] protected SnapperHolder m_FoodSnapper;
    public override bool CanSnap(Snapper snapper) {
        Snapper food = m_FoodSnapper.GetComponent<Snapper>();
        if(food.GetSnapperHolder() != null && food.GetSnapperHolder() is PickNickBoxSnapperHolder) {
            return false;
        }
        if(m_FoodSnapper.GetAnySnappedSnapper() != null) {
            return false;
        }
        return base.CanSnap(snapper);
    }
}
