/*
 * Creates objects from m_PossibleObjectsToCreate in the order held by m_Indexes. Each CreateObject
 * call steps m_Index once, and at the end of the list the index wraps to 0 and Randomize is
 * called. The position in that order is saved and restored through
 * SculptInstanceCreatorMicroSaveData.
 */
using System.Collections.Generic;
using UnityEngine;

public class SculptInstanceCreatorMicroSaveData : StateMicroSaveData
{
    public int[] Indexes;
    public int Index;
}

public class SculptInstanceCreator : ObjectInstanceCreator
{
    protected List<int> m_Indexes = new List<int>();

    protected override void Init()
    {
        for (int i = 0; i < m_PossibleObjectsToCreate.Count; i++)
            m_Indexes.Add(i);

        Randomize();
    }
    protected void Randomize()
    {
    }

    public override GameObject CreateObject()
    {
        // With three options, successive calls use m_Indexes[0], [1] and [2], and then m_Index
        // wraps back to 0.
        GameObject o = CreateObject(m_Indexes[m_Index]);
        m_Index++;
        if (m_Index >= m_Indexes.Count)
        {
            m_Index = 0;
            Randomize();
        }

        return o;
    }

    public override StateMicroSaveData GetState()
    {
        var data = new SculptInstanceCreatorMicroSaveData
        {
            Indexes = m_Indexes.ToArray(),
            Index = m_Index
        };
        return data;
    }
    public override void ApplyState(StateMicroSaveData data)
    {
        // Data of any other type leaves the state unchanged.
        if (data is SculptInstanceCreatorMicroSaveData)
        {
            var d = (SculptInstanceCreatorMicroSaveData)data;

            // The list is rebuilt in ascending order from the current option count. Only the saved
            // position is restored, and it wraps to 0 if it no longer fits.
            m_Indexes.Clear();
            for (int i = 0; i < m_PossibleObjectsToCreate.Count; i++)
                m_Indexes.Add(i);

            m_Index = d.Index;
            if (m_Index >= m_Indexes.Count)
            {
                m_Index = 0;
                Randomize();
            }
        }
    }
}
