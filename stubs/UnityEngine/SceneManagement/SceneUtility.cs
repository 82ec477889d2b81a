// Stand-in for Unity's SceneUtility (UnityEngine.SceneManagement): the path of a scene of the build
// (EngineLoop.BuildScenes), as "Assets/Scenes/<name>.unity".
namespace UnityEngine.SceneManagement
{
  public static class SceneUtility
  {
    public static string GetScenePathByBuildIndex(int buildIndex)
    {
      if (buildIndex < 0 || buildIndex >= EngineLoop.BuildScenes.Count)
      {
        return string.Empty;
      }
      return "Assets/Scenes/" + EngineLoop.BuildScenes[buildIndex] + ".unity";
    }
  }
}
