/*
 * Pairs a time with a particle count, and is serializable so Unity can hold it in fields.
 */
using System;

[Serializable]
public struct ParticleTimeAndCount
{
    public float  m_Time;
    public int    m_Count;
}
