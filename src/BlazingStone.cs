using UnityEngine;

/// <summary>
/// Catapult stone: when the catapult throws it, it leaves the catapult and its BallisticMotion
/// carries it along the parabola until it hits the ground.
/// </summary>
public class BlazingStone : MonoBehaviour
{
    public void SetBallistic()
    {
        // The stone leaves the catapult's arm and flies on its own.
        transform.SetParent(null, true);
        BallisticMotion motion = GetComponent<BallisticMotion>();
        if (motion == null)
        {
            motion = gameObject.AddComponent<BallisticMotion>();
        }
        motion.enabled = true;
    }
}
