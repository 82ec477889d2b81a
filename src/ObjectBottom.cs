/*
 * Describes an object's bottom as an offset from its transform plus a width. The getters are
 * virtual, so subclasses such as DynamicObjectBottom can compute both values.
 */
using UnityEngine;

public class ObjectBottom : AdvancedMonoBehaviour
{
    [SerializeField]
    protected Vector3 m_Center;
    [SerializeField]
    protected float m_Width = 0.5f;

    //-----------------------------------

    public Vector3 GetCenterPoint()
    {
        // Uses the virtual GetOffset, so subclasses change the centre too; the offset is added in
        // world space, with no rotation or scale applied.
        return this.transform.position + GetOffset();
    }

    //-----------------------------------

    public virtual Vector3 GetOffset()
    {
        return m_Center;
    }

    //-----------------------------------

    public virtual void SetOffset(Vector3 o)
    {
        m_Center = o;
    }

    //-----------------------------------

    public virtual float GetWidth()
    {
        return m_Width;
    }

    //-----------------------------------
}
