/*
 * Gives each sculpt its own copies of two layer materials, so instances can be masked separately
 * and show different texture offsets. Init clones the first renderer's material in each layer,
 * shares the clone across that layer, stamps a stencil reference from a static counter and picks a
 * random offset for layer 2. The offset is the saved state, and OnDestroy destroys the clones.
 */
using UnityEngine;

public class SculptTexture : InteractableObject
{
    [SerializeField]
    protected Transform[] m_Layer1;
    [SerializeField]
    protected Transform[] m_Layer2;

    /// <summary>
    /// A static counter shared by all instances; each Init advances it, cycling from 0 to 999.
    /// </summary>
    protected static int m_MaterialRef;

    protected Vector2 m_Value;
    protected Material[] m_Materials = new Material[2];

    protected override void Init()
    {
        foreach (Transform layer in m_Layer1) {
            layer.StaticRunChilds((MeshRenderer r) =>
            {
                if (m_Materials[0] == null)
                {
                    m_Materials[0] = Instantiate(r.sharedMaterial);
                    // Both layers of one instance get the same reference. With the counter at 5 it
                    // is 1005, the next instance gets 1006, and after 999 (1999) it returns to
                    // 1000.
                    m_Materials[0].SetInt("_StencilRef", 1000 + m_MaterialRef);
                }

                r.sharedMaterial = m_Materials[0];
            });
        }

        foreach (Transform layer in m_Layer2)
            layer.StaticRunChilds((MeshRenderer r) =>
            {
                if (m_Materials[1] == null)
                {
                    m_Materials[1] = Instantiate(r.sharedMaterial);
                    m_Materials[1].SetInt("_StencilRef", 1000 + m_MaterialRef);
                    // Tiling is combined with the world scale of the layer transform whose
                    // renderer was cloned.
                    m_Materials[1].mainTextureScale = GameObjectHelper.MulVector(m_Materials[1].mainTextureScale, layer.lossyScale);
                }

                r.sharedMaterial = m_Materials[1];
            });

        // Each component is random in 0..1; only layer 2 uses the value.
        SetValues(new Vector2(Random.Range(0.0f, 1.0f), Random.Range(0.0f, 1.0f)));

        m_MaterialRef = (m_MaterialRef + 1) % 1000;
    }

    protected void SetValues(Vector2 value)
    {
        m_Value = value;

        // Until the layer 2 material is cloned, the value is only stored.
        if(m_Materials[1] != null)
            m_Materials[1].mainTextureOffset = value;
    }

    public override StateMicroSaveData GetState()
    {
        var data = new Vector3MicroSaveData(m_Value);
        return data;
    }
    public override void ApplyState(StateMicroSaveData data)
    {
        Vector3MicroSaveData d = (Vector3MicroSaveData)data;

        SetValues(d.ValueV);
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();

        // Only the clones made in Init are destroyed; the renderers' original materials are left
        // alone.
        foreach(Material m in m_Materials)
            if(m != null)
                Destroy(m);
    }
}
