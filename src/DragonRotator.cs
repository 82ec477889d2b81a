/*
 * Eases a target transform's Euler angles toward a configured rotation at 60 degrees per second on
 * each axis, in edit mode as well as in play. Enable(false) sends the z target to zero. SetFlip
 * negates the z target and mirrors the current z at once, so the easing carries on from the
 * mirrored pose.
 */
using UnityEngine;
using UnityEngine.Events;

[ExecuteInEditMode]  
public class DragonRotator : MonoBehaviour
{
    [SerializeField]
    protected Transform m_Transform;
    [SerializeField]
    public Vector3 m_Rotation;

    protected bool m_Flip;
    protected bool m_Enabled = true;

    public void SetFlip(bool f)
    {
        // The current z is mirrored only when the state actually changes, so calling it twice with
        // the same value does nothing.
        if (m_Flip != f)
        {
            Vector3 r = m_Transform.localEulerAngles;
            r.z = -r.z;
            m_Transform.localEulerAngles = r;
            m_Flip = f;
        }
    }
    public void Enable(bool e)
    {
        m_Enabled = e;
    }

    void Update()
    {
        // MoveTowardsAngle takes the shorter way around. A step of deltaTime*60 limits the turn to
        // 60 degrees per second.
        Vector3 curr = m_Transform.localEulerAngles;
        Vector3 targ = m_Rotation;
        if(!m_Enabled)
        {
            targ.z = 0;
        }

        if (m_Flip)
        {
            targ.z = -targ.z;
        }

        targ.x = Mathf.MoveTowardsAngle(curr.x, targ.x, Time.deltaTime * 60);
        targ.y = Mathf.MoveTowardsAngle(curr.y, targ.y, Time.deltaTime * 60);
        targ.z = Mathf.MoveTowardsAngle(curr.z, targ.z, Time.deltaTime * 60);

        m_Transform.localEulerAngles = targ;
    }
}
