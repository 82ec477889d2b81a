// Stand-in for Unity's Rigidbody2D (UnityEngine): the body's position is its object's world position in x and y.
namespace UnityEngine
{
  public sealed class Rigidbody2D : Component
  {
    public Vector2 position
    {
      get { return transform.position; }
      set { transform.position = new Vector3(value.x, value.y, transform.position.z); }
    }
  }
}
