using UnityEngine;
using Xunit;

public class StartTests : GameTestBase
{
  [Fact]
  public void FirstStartEntersTheDefaultWorldAndASecondStartIsNotTheFirst()
  {
    BootScene.Build();
    EngineLoop.Step(10);

    Assert.True(StartManager.Instance.IsFirstTime());
    Assert.IsType<GamePlayState>(StateManager.Instance.GetState());
    Assert.Equal(App.Instance.DefaultWorld, World.Instance.GetWorld());
    Assert.Empty(EngineLoop.Errors);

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
    }
    finally
    {
      EngineLoop.Version = "1.0";
    }
  }
}
