/*
 * Stores the outfit list whose indices serve as clothes ids, along with a list of objects searched
 * by name. OnValidate refills m_Index with 0..Count-1, so 3 outfits give [0,1,2].
 */
using Sirenix.OdinInspector;
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(fileName = "Clothes Manager Data", menuName = "Core/Clothes Manager Data", order = 1)]
public class DataClothesManager : ScriptableObject
{
    [HorizontalGroup()]
    public List<DataClothes> m_Clothes = new List<DataClothes>();
    [HorizontalGroup()]
    public List<GameObject> m_ClothesList = new List<GameObject>();
    [HorizontalGroup()]
    public List<int> m_Index;

    private void OnValidate()
    {
        m_Index.Clear();
        for (int i = 0; i < m_Clothes.Count; i++)
            m_Index.Add(i);
    }
}
