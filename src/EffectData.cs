/*
 * Serializable inspector row pairing a ParticleType with a prefab object and a prefab string,
 * shown side by side without labels.
 */
using UnityEngine;
using Sirenix.OdinInspector;
using System;

[System.Serializable]	
public class EffectData
{
	[VerticalGroup("Split/Left"), HorizontalGroup("Split"), HideLabel]
	public ParticleType m_EffectType;
	[VerticalGroup("Split/Middle"), HideLabel]
	public GameObject m_Prefab;
	[VerticalGroup("Split/Right"), HideLabel]
	public string m_PrefabString;
}
