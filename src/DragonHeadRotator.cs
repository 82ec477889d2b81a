/*
 * Each frame, turns and mirrors this transform so it points along the line from a centre transform
 * to a direction transform. The x scale is set to -1 whenever that direction points left, which
 * mirrors the sprite, and an extra z offset is added in that case. SetFlip negates the direction's
 * x before any of this is worked out.
 */
using UnityEngine;
using UnityEngine.Events;

public class DragonHeadRotator : MonoBehaviour
{
    [SerializeField]
    protected Transform m_DirAtom;
    [SerializeField]
    protected Transform m_CenAtom;

    [SerializeField]
    protected float m_ZRotationStart;
    [SerializeField]
    protected float m_ZRotationMul;
    [SerializeField]
    protected float m_ZRotationOnFlip;

    /// <summary>
    /// Set only through SetFlip. Update reads it every frame.
    /// </summary>
    protected bool m_Flip;

    public void SetFlip(bool f)
    {
        m_Flip = f;
    }

    void Update()
    {
        Vector3 dir = m_DirAtom.position - m_CenAtom.position;

        if (m_Flip)
        {
            // Mirroring the direction here means the scale and the flip offset below both follow
            // the flipped value.
            dir.x = -dir.x;
        }

        float x = 1;
        if (dir.x < 0) x = -1;
        Vector3 scale = new Vector3(x, 1, 1);


        // Angle measures from the +y axis toward +x. For dir (1,0) it gives 90, so zrot is -90
        // times m_ZRotationMul.
        float zrot = -Angle(dir) * m_ZRotationMul;

        Vector3 rotation = new Vector3(0, 0, zrot + m_ZRotationStart + (dir.x < 0 ? m_ZRotationOnFlip : 0));

        transform.localScale = scale;
        transform.localEulerAngles = rotation;
    }
    /// <summary>
    /// Wraps negative angles and angles above 360 into 0..360. For example, -90 becomes -90 % 360 +
    /// 360 = 270, and 450 becomes 90.
    /// </summary>
    public static float ValidateAngle(float angle)
    {
        if (angle < 0)
        {
            angle = angle % 360;
            angle += 360;
        }
        else if (angle > 360)
        {
            angle = angle % 360;
        }
        return angle;
    }
    public static float Angle(Vector2 p_vector2)
    {
        float angle;
        if (p_vector2.x < 0.0f)
        {
            // Atan2 is given (x, y) rather than (y, x), so 0 points up. (-1,0) gives -90, which
            // ValidateAngle turns into 270.
            angle = Mathf.Atan2(p_vector2.x, p_vector2.y) * Mathf.Rad2Deg;
        }
        else
        {
            angle = Mathf.Atan2(p_vector2.x, p_vector2.y) * Mathf.Rad2Deg;
        }

        angle = ValidateAngle(angle);

        return angle;
    }
}
