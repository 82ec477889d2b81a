/*
 * Tracks musician characters by instrument type and decides whether a character stands close
 * enough to a musician to dance. Each successful register or unregister rebuilds a per-floor map
 * of musician positions. It then asks the current behaviour model of every in-game character to
 * refresh its action animation. SyncAudio aligns the playback time of all musicians of one type.
 * InGameCharactersRegistrator must be on the same GameObject, and CameraControll.Instance must
 * exist.
 */
using System.Collections.Generic;
using UnityEngine;

public class MusicBandLogic : CharacterRegistratorBase {
  [SerializeField]
  protected float m_MinDistanceForDance;

  /// <summary>
  /// Only a character not yet registered under its DynamicObject id reaches the instrument list, so
  /// one character cannot be listed twice.
  /// </summary>
  public bool Register(CharacterBase d, InstrumentMusicType musicType) {
    if (base.Register(d)) {
      if (!m_Instruments.ContainsKey(musicType)) {
        m_Instruments[musicType] = new List<CharacterBase>();
      }
      m_Instruments[musicType].Add(d);

      // The map is rebuilt before the refresh, so any IsDancing call made during the refresh sees
      // the new musician positions.
      RebuildPositionsMap();
      RefreshDancing();

      return true;
    }
    return false;
  }

  public override bool Unregister(CharacterBase d) {
    if (base.Unregister(d)) {
      // The character is removed from every instrument list, because the instrument it joined with
      // is not recorded elsewhere.
      foreach (var list in m_Instruments.Values) {
        list.Remove(d);
      }
      RebuildPositionsMap();
      RefreshDancing();
      return true;
    }

    return false;
  }

  protected void RefreshDancing() {
    // Visits all in-game characters, not only musicians. Characters whose behaviour model has no
    // current model are skipped.
    foreach (var character in GetComponent<InGameCharactersRegistrator>().GetObjects().Values) {
      character.Run<BehaviourModelBase>((BehaviourModelBase bModel) => {
        var m = bModel.GetCurModel();
        if (m != null) {
          m.RefreshActionAnimation();
        }
      });
    }
  }

  /// <summary>
  /// Returns true when the nearest musician on the same floor is strictly closer than
  /// m_MinDistanceForDance. With no musicians on that floor the result is false. Only x and y
  /// count, because the position is converted to Vector2. Example: musicians at (0,0) and (5,0), a
  /// character at (1,0) and a threshold of 2 give a nearest distance of 1, so the result is true.
  /// </summary>
  public bool IsDancing(CharacterBase character) {
    var pos = character.transform.position;
    var floor = CameraControll.Instance.GetFloorByPosition(pos);
    if (m_PositionsMap.ContainsKey(floor)) {
      float minDistance = float.MaxValue;
      foreach (var p in m_PositionsMap[floor]) {
        var curDistance = Vector2.Distance(p, pos);
        if (minDistance > curDistance) {
          minDistance = curDistance;
        }
      }

      return minDistance < m_MinDistanceForDance;
    }

    return false;
  }

  /// <summary>
  /// Groups each registered musician's current position by floor. These are snapshots, so a
  /// musician who moves later is not reflected until the next register or unregister.
  /// </summary>
  protected void RebuildPositionsMap() {
    m_PositionsMap.Clear();
    foreach (var character in GetObjects().Values) {
      var pos = character.transform.position;
      var floor = CameraControll.Instance.GetFloorByPosition(pos);
      if (!m_PositionsMap.ContainsKey(floor)) {
        m_PositionsMap[floor] = new List<Vector2>();
      }
      m_PositionsMap[floor].Add(pos);
    }
  }

  protected Dictionary<int, List<Vector2>> m_PositionsMap = new Dictionary<int, List<Vector2>>();
  protected Dictionary<InstrumentMusicType, List<CharacterBase>> m_Instruments = new Dictionary<InstrumentMusicType, List<CharacterBase>>();

  /// <summary>
  /// Returns the first musician of the type only when at least two share it. A lone musician yields
  /// null.
  /// </summary>
  public CharacterBase GetFirstCharacter(InstrumentMusicType musicType) {
    if (m_Instruments.ContainsKey(musicType) && m_Instruments[musicType].Count > 1) {
      return m_Instruments[musicType][0];
    }
    return null;
  }

  /// <summary>
  /// Copies the playback time of the first musician's matching instrument to every musician of that
  /// type and to the given instrument. If the first musician has several matching instruments, the
  /// time of the last one visited wins. When GetFirstCharacter returns null, nothing changes.
  /// </summary>
  public void SyncAudio(InstrumentMusicType musicType, InstrumentAM include) {
    var firstCharacter = GetFirstCharacter(musicType);
    if (firstCharacter != null) {
      float time = 0f;

      firstCharacter.RunChilds((InstrumentAM iam) => {
        if (iam.GetMusicType() == musicType) {
          time = iam.GetTime();
        }
      });

      foreach (var character in m_Instruments[musicType]) {
        character.RunChilds((InstrumentAM iam) => {
          if (iam.GetMusicType() == musicType) {
            iam.SetTime(time);
          }
        });
      }

      include.SetTime(time);
    }
  }
}
