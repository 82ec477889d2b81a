/*
 * Boots the game three times in a row. It checks the first-start flag, game state and default
 * world on the first boot, that a repeat boot is neither first nor a new version, and that a
 * raised version is new.
 */
using UnityEngine;
using Xunit;

public class StartTests : GameTestBase
{
  [Fact]
  public void FirstStartEntersTheDefaultWorldAndASecondStartIsNotTheFirst()
  {
    BootScene.Build(app => app.Intro = false);
    EngineLoop.Step(10);

    Assert.True(StartManager.Instance.IsFirstTime());
    Assert.IsType<GamePlayState>(StateManager.Instance.GetState());
    Assert.Equal(App.Instance.DefaultWorld, World.Instance.GetWorld());
    Assert.True(EngineLoop.Errors.Count == 0, string.Join("\n", EngineLoop.Errors));

    Restart();
    BootScene.Build();
    EngineLoop.Step(10);
    Assert.False(StartManager.Instance.IsFirstTime());
    Assert.False(StartManager.Instance.IsNewVersion());

    Restart();
    EngineLoop.Version = "2.0";
    try
    {
      BootScene.Build();
      EngineLoop.Step(10);
      Assert.True(StartManager.Instance.IsNewVersion());
      Assert.Empty(EngineLoop.Errors);
    }
    finally
    {
      // The version is put back so later tests boot under 1.0.
      EngineLoop.Version = "1.0";
    }
  }
}
