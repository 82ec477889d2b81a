// Stand-in for the Simple CCD asset's SimpleCCD (global namespace): a small 2D cyclic-coordinate-descent solver that turns
// the joints above `effector` about z so that the effector reaches `target`.
using UnityEngine;

public class SimpleCCD : MonoBehaviour
{
  public Transform target;
  public Transform effector;
  public int chainLength = 2;
  public int iterations = 10;
  public float tolerance = 0.001f;

  public void Process()
  {
    if (target == null || effector == null)
    {
      return;
    }
    for (int i = 0; i < iterations; i++)
    {
      Transform joint = effector.parent;
      for (int k = 0; k < chainLength && joint != null; k++)
      {
        if ((effector.position - target.position).sqrMagnitude <= tolerance * tolerance)
        {
          return;
        }
        Vector3 toEffector = effector.position - joint.position;
        Vector3 toTarget = target.position - joint.position;
        float from = Mathf.Atan2(toEffector.y, toEffector.x) * Mathf.Rad2Deg;
        float to = Mathf.Atan2(toTarget.y, toTarget.x) * Mathf.Rad2Deg;
        joint.rotation = Quaternion.AngleAxis(Mathf.DeltaAngle(from, to), Vector3.forward) * joint.rotation;
        joint = joint.parent;
      }
    }
  }
}
