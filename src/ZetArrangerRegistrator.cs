/*
 * Arranges the render depth of positioned objects, grouped by their parent PositionHub. Register
 * files each object under its hub with an increasing index. For each dirty hub, PreRender
 * snapshots game positions, sorts them by z and spaces them apart. It then writes the render
 * positions and clears the hub's dirty flag. Objects without a hub are never registered.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Per-object working copy. m_GamePosition is a snapshot that Spacing adjusts, and m_Index is the
/// registration order used to break ties on equal z.
/// </summary>
public class ZetArrangerEntity {
  public PositionBase m_Object;
  public Vector3 m_GamePosition;
  public int m_Index;
}

public class ZetArrangerRegistrator : RegisterManagerModuleBase<PositionBase> {
  /// <summary>
  /// Increases with every registration and is never reset, so later objects always get larger
  /// indices.
  /// </summary>
  protected int m_Index = 0;

  public PositionHub Register(PositionBase o) {
    var hub = o.GetComponentInParent<PositionHub>();
    if (hub != null) {
      // Keyed by the text of the hash code, so Unregister must receive the same instance.
      String key = o.GetHashCode().ToString();
      if (Register(key, o)) {
        if (!m_SortedObjects.ContainsKey(hub)) {
          m_SortedObjects[hub] = new List<ZetArrangerEntity>();
        }
        List<ZetArrangerEntity> list = m_SortedObjects[hub];
        ZetArrangerEntity entity = new ZetArrangerEntity();
        entity.m_Object = o;
        entity.m_Index = m_Index;
        m_Index++;
        list.Add(entity);
      }
    }
    // Returns null without registering anything when no PositionHub is found on the object or its
    // parents.
    return hub;
  }

  /// <summary>
  /// The caller must pass the hub that Register returned, because the object's hub is not looked up
  /// again.
  /// </summary>
  public void Unregister(PositionBase o, PositionHub hub) {
    String key = o.GetHashCode().ToString();
    if (Unregister(key)) {
      if (m_SortedObjects.ContainsKey(hub)) {
        var list = m_SortedObjects[hub];

        for (int i = list.Count - 1; i >= 0; i--) {
          if (list[i].m_Object == o) {
            list.RemoveAt(i);
            break;
          }
        }
      }
    }
  }

  /// <summary>
  /// Walks from the largest z downward and caps each z at the previous object's z minus that
  /// previous object's GetDistance. Example: z 10 with distance 2, then z 9 with distance 1, then z
  /// 5. The 10 stays, the 9 becomes 8, and the 5 stays because its cap is 7. Only the snapshots
  /// change before SetRenderPosition.
  /// </summary>
  protected void Spacing(List<ZetArrangerEntity> list) {
    float curDist = float.MaxValue;
    float prevDist = 0f;

    for (int i = list.Count - 1; i >= 0; i--) {
      var curObj = list[i];
      var dist = curObj.m_Object.GetDistance();

      float needDist = curDist - prevDist;
      if (curObj.m_GamePosition.z > needDist) {
        curObj.m_GamePosition.z = needDist;
      }
      curDist = curObj.m_GamePosition.z;
      prevDist = dist;
      curObj.m_Object.SetRenderPosition(curObj.m_GamePosition);
    }
  }

  /// <summary>
  /// Only dirty hubs are processed. Positions are snapshotted first, so sorting and spacing work on
  /// one consistent copy, and the dirty flag is reset last.
  /// </summary>
  public void PreRender() {
    foreach (var h in m_SortedObjects.Keys) {
      if (h.IsDirty()) {
        var l = m_SortedObjects[h];
        for (int i = l.Count - 1; i >= 0; i--) {
          l[i].m_GamePosition = l[i].m_Object.GetGamePosition();
        }

        Sort(l);
        Spacing(l);

        h.ResetDirty();
      }
    }
  }

  /// <summary>
  /// Insertion sort into ascending z, applied in place, so the order carries over to the next call.
  /// Among equal z, the larger m_Index moves ahead: indices 3 and 7 at z 4 end up as 7, then 3.
  /// </summary>
  protected void Sort(List<ZetArrangerEntity> l) {
    var n = l.Count;
    if (n > 1) {
      for (var i = 1; i < n; i++) {
        for (var j = i; j > 0; j--) {
          var z1 = l[j - 1].m_GamePosition.z;
          var z2 = l[j].m_GamePosition.z;

          if (((z1 > z2) || ((z1 == z2) && (l[j - 1].m_Index < l[j].m_Index)))) {
            ZetArrangerEntity tmp = l[j - 1];
            l[j - 1] = l[j];
            l[j] = tmp;
          } else {
            break;
          }
        }
      }
    }
  }

  protected void Update() {

  }

  protected Dictionary<PositionHub, List<ZetArrangerEntity>> m_SortedObjects = new Dictionary<PositionHub, List<ZetArrangerEntity>>();
}
