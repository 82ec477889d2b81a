// Stand-in for Unity's Assert (UnityEngine.Assertions): the game imports the namespace and calls no member of it.
namespace UnityEngine.Assertions
{
  public static class Assert
  {
  }
}
