/*
 * Serializable holder for one int, zero unless given a value.
 */
using UnityEngine;

[System.Serializable]
public class IntVariable
{
    public int m_IntValue;

    public IntVariable()
    {
        m_IntValue = 0;
    }

    public IntVariable(int value)
    {
        m_IntValue = value;
    }
}
