/*
 * Plays a sequence of tip entities one after another. Load collects and loads the entities and
 * starts the first one. Update advances when the current entity finishes, stopping the previous
 * one and applying the stored speed to the next.
 */
using System.Collections.Generic;
using UnityEngine;

public class MagicTipsContainer : AdvancedMonoBehaviour
{
    protected List<MagicTipsContainerEntity> m_Entities = new List<MagicTipsContainerEntity>();

    protected int m_Index;
    protected float m_Time;
    protected float m_Speed = 1f;

    public void Load(Transform parent)
    {
        Run<MagicTipsContainerEntity>(
            e =>
            {
                m_Entities.Add(e);
                e.Load(parent);
            });

        m_Index = 0;
        // At least one entity must be found here.
        m_Entities[m_Index].Play();
    }

    public void SetSpeed(float speed)
    {
        m_Speed = speed;
        m_Entities[m_Index].SetSpeed(speed);
    }

    public float GetLength()
    {
        float sum = 0f;
        foreach (MagicTipsContainerEntity e in m_Entities)
            sum += e.GetLength();
        return sum;
    }

    public void Destruct()
    {
        foreach (MagicTipsContainerEntity e in m_Entities)
            e.Destruct();
        m_Entities.Clear();
    }

    protected void Update()
    {
        if (m_Index < m_Entities.Count && m_Entities[m_Index].IsFinished())
        {
            // After the last entity finishes, the index equals Count and nothing further plays.
            // With three entities the index goes 0, 1, 2, then 3.
            m_Index++;
            if (m_Entities.Count > m_Index)
            {
                m_Entities[m_Index - 1].Stop();
                m_Entities[m_Index].Play();
                m_Entities[m_Index].SetSpeed(m_Speed);
            }
        }
    }
}
