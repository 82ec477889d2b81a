/*
 * A SnapperHolder whose overridable IsHot answer comes from a serialized flag.
 */
using UnityEngine;

public class Kaitlente : SnapperHolder
{
    [SerializeField] protected bool m_Hot;

    public virtual bool IsHot()
    {
        return m_Hot;
    }
}
