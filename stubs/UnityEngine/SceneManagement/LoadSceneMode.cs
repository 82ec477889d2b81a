// Stand-in for Unity's LoadSceneMode (UnityEngine.SceneManagement): replace the open scenes or add to them.
namespace UnityEngine.SceneManagement
{
  public enum LoadSceneMode
  {
    Single = 0,
    Additive = 1
  }
}
