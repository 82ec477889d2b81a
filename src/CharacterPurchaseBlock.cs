/*
 * Holds layout settings and a width that CharacterSelection adds to its row width. Start and
 * SetLocalPosition do nothing here, and nothing in this class assigns m_Width, so GetWidth returns
 * zero.
 */
using System.Collections.Generic;
using UnityEngine;

public class CharacterPurchaseBlock : AdvancedMonoBehaviour
{
    [SerializeField]
    protected string[] m_LockedCharacters;
    [SerializeField]
    protected float m_InWidth;
    [SerializeField]
    protected float m_OutWidth;
    [SerializeField]
    protected float m_Scale;
    [SerializeField]
    protected float m_Step;
    protected List<GameObject> m_Objects = new List<GameObject>();
    protected GameObject m_Root;
    protected float m_Width;

    public override void Start()
    {
    }

    public float GetWidth()
    {
        return m_Width;
    }

    public void SetLocalPosition(Vector3 position)
    {
    }
}
