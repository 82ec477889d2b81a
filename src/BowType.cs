/*
 * Exposes a serialized arrow element for a bow through a read-only getter.
 */
using UnityEngine;

public class BowType : MonoBehaviour
{
    [SerializeField] private ArrowElementType m_BowElement;

    public ArrowElementType GetBowType()
    {
        return m_BowElement;
    }
}
