/*
 * Saves the held prefab by name and restores it through PrefabsManager. ResetState clears it, and
 * GetState returns null when no prefab is held, so nothing is saved.
 */
using System;
using UnityEngine;

[Serializable]
public class HammerHitMicroSaveData : StateMicroSaveData {
	public string Prefab;
}

public class HammerHit : InteractableObject {
	[SerializeField]
	protected GameObject m_Prefab;

	public GameObject GetPrefab() {
		return m_Prefab;
	}

	public override void ResetState() {
		base.ResetState();
		m_Prefab = null;
	}

	public override StateMicroSaveData GetState() {
		if (m_Prefab != null) {
			return new HammerHitMicroSaveData() {
				Prefab = m_Prefab.name,
			};
		}
		return null;
	}

	public override void ApplyState(StateMicroSaveData data) {
		// The cast expects the data type that GetState writes.
		var d = (HammerHitMicroSaveData)data;
		m_Prefab = PrefabsManager.Instance.GetPrefab(d.Prefab);
	}
}
