/*
 * Serializable name and count pairs, plus a wrapper holding a list of them so the whole list can
 * be serialized as one object.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class AdsPriority
{
    public string m_Name;
    public int m_Count;


    public AdsPriority(string name, int count)
    {
        m_Name = name;
        m_Count = count;
    }
}

[Serializable]
public class AdsPriorityData
{
    public List<AdsPriority> m_Data = new List<AdsPriority>();
}
