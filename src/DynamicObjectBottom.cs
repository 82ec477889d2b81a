/*
 * An ObjectBottom whose width and horizontal centre come from the x spread of m_Transforms
 * relative to this object's position, padded by m_Border on each side. The y of the offset stays
 * the serialized m_Center.y.
 */
using UnityEngine;

public class DynamicObjectBottom : ObjectBottom
{
    [SerializeField]
    protected Transform[] m_Transforms;
    [SerializeField]
    protected float m_Border;

    //-----------------------------------

    public override Vector3 GetOffset()
    {
        float minX, maxX;
        GetMinMax(out minX, out maxX);
        // The Vector2 converts to a Vector3 with z 0, so m_Center.z is not used here.
        return new Vector2(0.5f * (minX + maxX), m_Center.y);
    }

    //-----------------------------------

    public override float GetWidth()
    {
        float minX, maxX;
        GetMinMax(out minX, out maxX);
        return maxX - minX;
    }

    protected void GetMinMax(out float min, out float max)
    {
        Vector3 center = this.transform.position;
        // Starting at 0 keeps the object's own x inside the range: offsets of 1 and 3 give min 0
        // and max 3, and an empty array gives a width of twice m_Border.
        min = 0.0f;
        max = 0.0f;
        foreach(Transform t in m_Transforms)
        {
            float x = t.position.x - center.x;
            if(min > x)
            {
                min = x;
            }
            if(max < x)
            {
                max = x;
            }
        }

        // Example: offsets -1 and 3 with a border of 0.5 give -1.5 to 3.5, so the width is 5 and
        // the offset x is 1.
        min = min - m_Border;
        max = max + m_Border;
    }

    //-----------------------------------
}
