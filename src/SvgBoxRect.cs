/*
 * Sends m_LimitBox to the "_Rect" vector of the MeshRenderer material given to Run's callback, and
 * keeps that material so OnDestroy can destroy it.
 */
using UnityEngine;

public class SvgBoxRect : AdvancedMonoBehaviour {
    [SerializeField]
    protected Vector4 m_LimitBox;

    protected Material m_Material;

    public override void Start()
    {
        Run((MeshRenderer r) =>
       {
           // Renderer.material returns a per-renderer copy, so the rect affects only this
           // renderer.
           m_Material = r.material;
           m_Material.SetVector("_Rect", m_LimitBox);
       });
    }

    protected void OnDestroy()
    {
        if (m_Material != null)
        {
            DestroyImmediate(m_Material);
            m_Material = null;
        }
    }
}
