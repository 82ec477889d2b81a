/*
 * Holds one Verlet point. The point moves by its damped velocity and gravity in fixed steps. Its
 * drawn position is blended between the previous and current positions. A pinned (Stable) point
 * instead takes its position from the transform or holds it. The transform's local z is kept at
 * its saved value throughout, and the point's state is saved to and loaded from JSON.
 */
using System;
using UnityEngine;

[Serializable]
public class VerletAtom : VerletObject
{
    [SerializeField]
    public bool Stable;

    [SerializeField]
    public bool TransformPositioning;

    [SerializeField]
    public bool Controllable;

    [SerializeField]
    public float m_Inertion = 0.0f;

    [NonSerialized]
    public Vector2 Position;

    [NonSerialized]
    public Vector2 PrevPosition;

    [SerializeField]
    private Vector3 SavePosition;

    /// <summary>
    /// The local position is saved so its z can be restored after each 2D write.
    /// </summary>
    public void Awake()
    {
        SavePosition = transform.localPosition;
        Position = PrevPosition = transform.position;
    }

    public void PositionCompensation(Vector2 dif)
    {
        if (!Stable)
        {
            PrevPosition += dif;
            Position += dif;
        }
    }

    /// <summary>
    /// With m_Inertion 0.85, a point that moved 0.2 last step moves 0.17 this step, plus gravity.
    /// </summary>
    public void FixedProcess(Vector2 gravity)
    {
        if (!Stable)
        {
            Vector2 velocity = Position - PrevPosition;
            velocity = velocity * m_Inertion;
            PrevPosition = Position;
            Position += velocity;
            Position += gravity;
        }
    }

    public void Process()
    {
        Transform tf = transform;
        Vector2 pos;

        if (!Stable)
        {
            // The weights come from AdvancedTime, which lets the drawn position fall between two
            // fixed steps.
            pos = PrevPosition * AdvancedTime.Instance.GetPrev() + Position * AdvancedTime.Instance.GetCur();
        }
        else
        {
            // A pinned point with TransformPositioning follows whatever moves its transform.
            // Without it, the point holds its simulated position.
            if (TransformPositioning)
            {
                pos = tf.position;
                PrevPosition = Position = pos;
            }
            else
            {
                pos = PrevPosition = Position;
            }
        }

        tf.position = new Vector3(pos.x, pos.y, 0);
        // Setting the world position drops z to 0, so the saved local z is put back.
        tf.localPosition = GameObjectHelper.SetZ(tf.localPosition, SavePosition.z);
    }

    public void ResetMotionFromTransform()
    {
        transform.position = PrevPosition = Position;
        transform.localPosition = GameObjectHelper.SetZ(transform.localPosition, SavePosition.z);
    }

    /// <summary>
    /// Position and PrevPosition are not serialized, so the saved local position is what records
    /// the point's place.
    /// </summary>
    public override string Save()
    {
        SavePosition = transform.localPosition;

        return JsonUtility.ToJson(this);
    }

    public override void Load(string state)
    {
        JsonUtility.FromJsonOverwrite(state, this);

        transform.localPosition = SavePosition;
        // Clearing PrevPosition to the loaded position removes any velocity.
        PrevPosition = Position = transform.position;
    }
}
