using System;
using System.IO;
using System.Runtime.CompilerServices;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts from an empty engine with its own folder for PlayerPrefs and saves.
public abstract class GameTestBase : IDisposable
{
  protected readonly string m_DataPath;

  protected GameTestBase()
  {
    EngineLoop.Reset();
    EngineLoop.Errors.Clear();
    m_DataPath = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));
    EngineLoop.DataPath = m_DataPath;
    EngineLoop.ResourcesPath = ResourcesFolder();
  }

  static string ResourcesFolder([CallerFilePath] string here = "")
  {
    return Path.GetFullPath(Path.Combine(Path.GetDirectoryName(here), "..", "..", "src", "Resources"));
  }

  // Quits the running game and starts the engine again on the same data, as a second start does.
  protected void Restart()
  {
    EngineLoop.ApplicationQuit();
    EngineLoop.Reset();
    EngineLoop.DataPath = m_DataPath;
  }

  public virtual void Dispose()
  {
    EngineLoop.Reset();
    if (Directory.Exists(m_DataPath))
      Directory.Delete(m_DataPath, true);
  }
}
