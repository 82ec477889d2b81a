/*
 * Shifts every registered dragging placement model by the same 2D offset.
 */
using UnityEngine;

public class DragObjectsRegistrator : RegisterManagerModuleBase<StandardDraggingPlacementModel> {
  public void Positioning(Vector2 displace) {
    foreach (var o in m_ObjectsDic.Values) {
      o.Displace(displace);
    }
  }
}
