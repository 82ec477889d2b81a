/*
 * Stores per-horse clothing placements as a list keyed by horse name, each with head, neck and
 * body transform data. Save captures three live transforms into a new entry and passes it to
 * SetParameter. SetParameter overwrites the first entry with the same name or appends a new one.
 * GetParameter reads entries back and falls back to a neutral entry when the name is absent.
 */
using System.Collections.Generic;
using Sirenix.OdinInspector;
using UnityEngine;

[CreateAssetMenu(fileName = "Horse Clothes Data", menuName = "GamePlay/Horse Clothes", order = 1)]
public class DataHorseClothes : DataSnapper
{
    public List<HorseClothesParameters> m_ClothesData;

    public HorseClothesParameters GetParameter(string name)
    {
        // This is a linear search. With duplicate names the first match wins, which is also the
        // entry SetParameter overwrites.
        foreach (var p in m_ClothesData)
        {
            if (p.m_HorseName == name)
                return p;
        }

        var prm = new HorseClothesParameters();
        prm.m_HeadTransform = new TransformStruct(false, false);
        prm.m_BodyTransform = new TransformStruct(false, false);
        prm.m_NeckTransform = new TransformStruct(false, false);


        // Scale is forced to one, so a horse with no entry leaves the clothes at their natural
        // size.
        prm.m_HeadTransform.m_Scale = Vector3.one;
        prm.m_BodyTransform.m_Scale = Vector3.one;
        prm.m_NeckTransform.m_Scale = Vector3.one;
        
        return prm;
    }

    public void SetParameter(HorseClothesParameters prm)
    {
        for (int i = 0; i < m_ClothesData.Count; i++)
        {
            if (m_ClothesData[i].m_HorseName == prm.m_HorseName)
            {
                Debug.Log("set " + prm.m_HorseName);
                m_ClothesData[i] = prm;
                return;
            }
        }
        
        Debug.Log("add " + prm.m_HorseName);
        m_ClothesData.Add(prm);
    }

    public void Save(string name, Transform head, Transform neck, Transform body)
    {
        var prm = new HorseClothesParameters();

        prm.m_HorseName = name;
        prm.m_HeadTransform = new TransformStruct(head);
        prm.m_NeckTransform = new TransformStruct(neck);
        prm.m_BodyTransform = new TransformStruct(body);

        SetParameter(prm);
    }
}
