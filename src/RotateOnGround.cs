/*
 * Object that turns to m_Rotation when its GravityObject reports landing. When grabbed, it turns
 * back to m_InitRotation if m_RotateBack is set. Smooth mode tweens; otherwise the angles are set
 * at once. m_DontRotate skips only the next rotate-back.
 */
using UnityEngine;

public class RotateOnGround : InteractableObject
{
    public Vector3 m_InitRotation;
    public bool m_RotateBack;
    public bool m_SmoothRotation;
    public Vector3 m_Rotation;
    [HideInInspector]public bool m_DontRotate;

	// Use this for initialization
    public  override void Start()
    {
        base.Start();
        GravityObject gravity = GetComponent<GravityObject>();
        // Needs a GravityObject; the assignment replaces any delegate already set.
        gravity.m_HitGroundDelegate = () => { Rotate(); };
    }
    public override void ActionDown(Vector3 mousePosition, int index)
    {
        base.ActionDown(mousePosition, index);
        RotateBack();
        // Cleared after use, so m_DontRotate suppresses just one grab.
        m_DontRotate = false;
    }

    public override void ActionUp(Vector3 mousePosition)
    {
        base.ActionUp(mousePosition);
    }

    protected virtual void Rotate()
    {
        if (m_SmoothRotation)
        {
            // Landing turns in 0.1s, while returning takes 0.25s.
            TweenRotation.Begin(gameObject, 0.1f, m_Rotation);
        }
        else
        {
            transform.eulerAngles = m_Rotation;
        }
    }
    protected virtual void RotateBack()
    {
        if (m_DontRotate)
            return;

        if (m_RotateBack)
        {
            if (m_SmoothRotation)
            {
                TweenRotation.Begin(gameObject, 0.25f, m_InitRotation);
            }
            else
            {
                // Rotate sets world angles, but the instant return sets local angles.
                transform.localEulerAngles = m_InitRotation;
            }
        }
    }

    /// <summary>
    /// Applies the landed rotation instantly, ignoring smooth mode.
    /// </summary>
    public void PreRotate()
    {
        transform.eulerAngles = m_Rotation;
    }
}
