/*
 * Serializable fireplace settings: a burn-out time and a state value that defaults to 1.
 */
using System;
using UnityEngine;

[Serializable]
public class FirePlaceValues
{
    public float m_BurnOutTime;
    public int m_StateValue = 1;
}
