using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Creates the particle effects by type: each type has its prefab (or the path of one under Resources) in
/// the effect list; the effect is made at a world position, or at a local position under a parent, and is
/// destroyed after its lifetime (a negative lifetime keeps it until its owner destroys it).
/// </summary>
public class ParticleManager : AdvancedMonoBehaviour
{
    public static ParticleManager Instance;

    [SerializeField]
    protected List<EffectData> m_Effects = new List<EffectData>();

    protected void Awake()
    {
        InstanceStart(ref Instance);
    }

    protected void OnDestroy()
    {
        InstanceStop(ref Instance);
    }

    public static GameObject CreateEffect(ParticleType type, Vector3 position, float lifetime = -1f)
    {
        return CreateEffect(type, position, Vector3.one, null, lifetime);
    }

    public static GameObject CreateEffect(ParticleType type, Vector3 position, Transform parent, float lifetime = -1f)
    {
        return CreateEffect(type, position, Vector3.one, parent, lifetime);
    }

    public static GameObject CreateEffect(ParticleType type, Vector3 position, Vector3 scale, Transform parent, float lifetime = -1f)
    {
        GameObject prefab = Instance != null ? Instance.GetPrefab(type) : null;
        GameObject effect;
        if (prefab != null)
        {
            effect = Instantiate(prefab);
        }
        else
        {
            // An effect with no prefab in the list: a plain object holding a particle system.
            effect = new GameObject(type.ToString());
            effect.AddComponent<ParticleSystem>();
        }

        if (parent != null)
        {
            effect.transform.SetParent(parent, false);
            effect.transform.localPosition = position;
        }
        else
        {
            effect.transform.position = position;
        }
        effect.transform.localScale = scale;

        if (lifetime > 0f)
            Destroy(effect, lifetime);

        return effect;
    }

    public GameObject GetPrefab(ParticleType type)
    {
        foreach (EffectData e in m_Effects)
        {
            if (e.m_EffectType != type)
                continue;
            if (e.m_Prefab == null && !string.IsNullOrEmpty(e.m_PrefabString))
                e.m_Prefab = Resources.Load<GameObject>(e.m_PrefabString);
            return e.m_Prefab;
        }
        return null;
    }
}
