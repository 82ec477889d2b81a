/*
 * A dragging model that tilts and mirrors a separate rotation object. Mirroring flips the sign of
 * the x scale. Tilting tweens the local z angle to the rotate direction times 40 degrees over 0.3
 * s. Destruct sets both directions back to zero before the base cleanup.
 */
using UnityEngine;

#region StandardDraggingModel

public class StandardLiquidDraggingPlacementModel : StandardDraggingPlacementModel
    
{
    protected GameObject m_RotationGameObject;
    protected int        m_RotateDirection;
    protected int        m_FlipDirection = 0;

    public void SetRotationFlipDirection(int rd, int fd, GameObject go)
    {
        // Stored before any use, because SetFlipDirection and the tween both read this field and
        // would fail on null.
        m_RotationGameObject = go;

        if (fd != m_FlipDirection)
        {
            var oldFD = m_FlipDirection;
            SetFlipDirection(fd);
            m_FlipDirection = fd;

            // The z angle is negated when going between two nonzero directions, or from -1 back to
            // 0, so the tilt agrees with the mirrored scale: 1 to -1 negates it, while 0 to 1 or 1
            // to 0 does not.
            if (oldFD != 0 && fd != 0 || oldFD == -1 && fd == 0)
            {
                var angles = m_RotationGameObject.transform.localRotation.eulerAngles;
                angles.z                                         = -angles.z;
                m_RotationGameObject.transform.localEulerAngles  = angles;
            }
        }
        
        if (rd != m_RotateDirection)
        {
            m_RotateDirection = rd;
            
            // For example, rd = -1 tweens toward -40 degrees around z; rd = 0 tweens back upright.
            TweenLocalRotation.Begin(
                m_RotationGameObject,
                0.3f,
                new Vector3(0.0f, 0.0f, rd * 40.0f)
            );
        }
    }
    
    protected
    void
    SetFlipDirection(int direction)
    {
        var transformLocalScale = m_RotationGameObject.transform.localScale;
        // Taking the absolute value first makes the result independent of the previous sign: 0
        // leaves x positive, -1 makes it negative.
        transformLocalScale.x = Mathf.Abs(transformLocalScale.x);
        
        if (direction != 0)
        {
            transformLocalScale.x *= direction;
        }
        
        m_RotationGameObject.transform.localScale = transformLocalScale;
    }

    public override void Destruct()
    {
        if (m_RotationGameObject != null)
        {
            // Reset while the field is still set, because SetRotationFlipDirection works on it;
            // nulling afterwards stops a second reset.
            SetRotationFlipDirection(0, 0, m_RotationGameObject);
            m_RotationGameObject = null;
        }

        base.Destruct();
    }
}
#endregion
