/*
 * Snap holder that draws itself and its snapped object with either a cut-out (masked) material or
 * a standard one. It starts in cut mode. SnapSilent gives the new snapper the current mode's
 * material, Release sets it back to standard, and SetCutOff switches both this renderer and the
 * held snapper. If either material is unassigned, the code instead sets "_UseMask" (and "_Rect"
 * when m_UseCustomRect is on) on the snapper's material instances.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class ScrollingSH : SnapperHolder
{
    public Material m_StandardMaterial;
    public Material m_CutOutMaterial;
    public bool m_UseCustomRect;
    /// <summary>
    /// Read once in Start, then copied onto the renderers of snapped objects.
    /// </summary>
    private Vector4 m_MaskRect;

    protected bool m_Cut;
    /// <summary>
    /// The snapper currently held. SetCutOff restyles it; when it is null, nothing is restyled.
    /// </summary>
    protected Snapper m_Snapped;

    override public void Start()
    {
        if (m_UseCustomRect)
        {
            // Captured before ApplyMaterialInput below can swap in the cut-out material, so the
            // rect comes from the material set in the scene.
            m_MaskRect = gameObject.GetComponent<Renderer>().material.GetVector("_Rect");
        }

        base.Start();
        m_Cut = true;
        ApplyMaterialInput(m_CutOutMaterial);
    }

    protected override void SnapSilent(Snapper snapper)
    {
        m_Snapped = snapper;
        if (m_Cut)
        {
            ApplyMaterialSnapper(snapper, m_CutOutMaterial);
        }
        else
        {
            ApplyMaterialSnapper(snapper, m_StandardMaterial);
        }

        // Special material check
        if (m_CutOutMaterial == null || m_StandardMaterial == null)
        {
            var renderers = snapper.GetComponentsInChildren<Renderer>().ToList();
            renderers.Add(snapper.GetComponent<Renderer>());
            for (int i = 0; i < renderers.Count; i++)
            {
                // Reading .material gives each renderer its own copy, so the mask values change
                // only this snapper.
                if (renderers[i] != null && renderers[i].materials.Count() > 0)
                {
                    if (m_UseCustomRect)
                    {
                        renderers[i].material.SetVector("_Rect", m_MaskRect);
                    }
                    renderers[i].material.SetFloat("_UseMask", 1.0f);
                }
            }
        }

        base.SnapSilent(snapper);
    }

    public override void Release(Snapper snapper)
    {
        base.Release(snapper);
        m_Snapped = null;
        ApplyMaterialSnapper(snapper, m_StandardMaterial);
        // Special material check
        if (m_CutOutMaterial == null || m_StandardMaterial == null)
        {
            var renderers = snapper.GetComponentsInChildren<Renderer>().ToList();
            renderers.Add(snapper.GetComponent<Renderer>());
            for (int i = 0; i < renderers.Count; i++)
            {
                if (renderers[i] != null && renderers[i].materials.Count() > 0)
                {
                    renderers[i].material.SetFloat("_UseMask", 0.0f);
                }
            }
        }
    }

    protected void ApplyMaterialSnapper(Snapper snapper, Material material)
    {
        if (snapper != null && material != null)
        {
            var renderers = new List<Renderer>();
            renderers.AddRange(snapper.GetComponentsInChildren<Renderer>().ToArray());
            renderers.Add(snapper.GetComponent<Renderer>());
            for (int i = 0; i < renderers.Count; i++)
            {
                // Renderers on particle systems, or ones marked IgnoreMaterialChange, keep their
                // own material.
                if (renderers[i] != null && renderers[i].GetComponent<ParticleSystem>() == null &&
                    renderers[i].GetComponent<IgnoreMaterialChange>() == null)
                {
                    // sharedMaterial swaps the asset reference without copying it, so every holder
                    // uses the same material objects.
                    renderers[i].sharedMaterial = material;
                }
            }
        }
    }

    protected void ApplyMaterialInput(Material material)
    {
        if (material != null)
        {
            var r = GetComponent<Renderer>();
            if (r != null)
            {
                r.sharedMaterial = material;
            }
        }
    }

    public void SetCutOff(bool cut)
    {
        // Does nothing if the mode is unchanged. If m_Snapped is null, ApplyMaterialSnapper skips
        // it.
        if (m_Cut != cut)
        {
            m_Cut = cut;
            if (cut)
            {
                ApplyMaterialInput(m_CutOutMaterial);
                ApplyMaterialSnapper(m_Snapped, m_CutOutMaterial);
            }
            else
            {
                ApplyMaterialInput(m_StandardMaterial);
                ApplyMaterialSnapper(m_Snapped, m_StandardMaterial);
            }
        }
    }
}
