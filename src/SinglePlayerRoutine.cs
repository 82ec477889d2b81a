using UnityEngine;

/// <summary>
/// The player's save of a world: kept in the registry under "Save_" + world; a world without it
/// loads its default save.
/// </summary>
public class SinglePlayerRoutine : SaveLoadRoutineBase
{
  protected string m_World;

  public SinglePlayerRoutine(string world)
  {
    m_World = world;
  }

  public override void Load()
  {
    PreLoad();
    LoadResult result = new ReleaseLoadModule(m_World).Load();
    if (result != LoadResult.JsonLoaded)
    {
      result = new DefaultLoadModule(m_World).Load();
    }
    Loger.Log("Game", () => { return "world load " + m_World + ": " + result; });
    PostLoad();
  }

  public override void Save()
  {
    PreSave();
    new ReleaseSaveModule(m_World).Save();
    Loger.Log("Game", () => { return "world save " + m_World; });
    PostSave();
  }
}
