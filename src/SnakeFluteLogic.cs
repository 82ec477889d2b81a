/*
 * Moves snakes out toward nearby flute players and back in otherwise. Players are registered as
 * characters and snakes are held in a separate set. Any change to either set rebuilds a per-floor
 * map of player transforms and re-evaluates every snake. The floor grouping is only recomputed on
 * these changes, so a player who later changes floor stays listed under the old one.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class SnakeFluteLogic : CharacterRegistratorBase {
  [SerializeField]
  protected float m_MinDistanceForFlute;

  public void Register(SnakeGO d) {
    // HashSet.Add returns false for a snake that is already present, so a duplicate triggers no
    // refresh.
    if (m_Snakes.Add(d)) {
      RefreshSnake();
    }
  }

  public void Unregister(SnakeGO d) {
    if (m_Snakes.Remove(d)) {
      RefreshSnake();
    }
  }

  public override bool Register(CharacterBase d) {
    if (base.Register(d)) {
      RefreshSnake();
      return true;
    }
    return false;
  }

  public override bool Unregister(CharacterBase d) {
    if (base.Unregister(d)) {
      RefreshSnake();
      return true;
    }

    return false;
  }

  protected void RefreshSnake() {
    RebuildPositionsMap();

    // Each snake looks for the nearest player on its floor, comparing only x and y. Example: with
    // the nearest player 1.5 away and m_MinDistanceForFlute at 2, the snake calls MoveOut with
    // that player's transform; otherwise it calls MoveIn.
    foreach (var s in m_Snakes) {
      var pos = s.transform.position;
      var floor = CameraControll.Instance.GetFloorByPosition(pos);

      Boolean result = false;
      // tr stays null only when no player is on the snake's floor; result is then false and MoveIn
      // runs.
      Transform tr = null;

      if (m_PositionsMap.ContainsKey(floor)) {
        float minDistance = float.MaxValue;
        foreach (var p in m_PositionsMap[floor]) {
          var curDistance = Vector2.Distance(p.position, pos);
          if (minDistance > curDistance) {
            minDistance = curDistance;
            tr = p;
          }
        }

        result = minDistance < m_MinDistanceForFlute;
      }

      if (result) {
        s.MoveOut(tr);
      } else {
        s.MoveIn();
      }
    }
  }

  protected void RebuildPositionsMap() {
    m_PositionsMap.Clear();
    foreach (var character in GetObjects().Values) {
      var pos = character.transform.position;
      var floor = CameraControll.Instance.GetFloorByPosition(pos);
      if (!m_PositionsMap.ContainsKey(floor)) {
        m_PositionsMap[floor] = new List<Transform>();
      }
      m_PositionsMap[floor].Add(character.transform);
    }
  }

  protected Dictionary<int, List<Transform>> m_PositionsMap = new Dictionary<int, List<Transform>>();
  protected HashSet<SnakeGO> m_Snakes = new HashSet<SnakeGO>();
}
