// Stand-in for Unity's Gizmos (UnityEngine): editor drawing; keeps the colour, draws nothing.
namespace UnityEngine
{
  public static class Gizmos
  {
    public static Color color = Color.white;

    public static void DrawLine(Vector3 from, Vector3 to)
    {
    }
  }
}
