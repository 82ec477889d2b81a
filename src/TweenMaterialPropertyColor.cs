/*
 * Fades named colour properties of the renderer's material, property i going from m_From[i] to
 * m_To[i] as the factor runs from 0 to 1. The renderer is looked up on each update until one is
 * found and then kept. While the object has no Renderer, updates do nothing.
 */
using UnityEngine;

/// <summary>
/// Tweens colour properties of the renderer's material, each from its m_From to its m_To colour.
/// </summary>
public class TweenMaterialPropertyColor : UITweener
{
    public string[] m_Properties = new string[0];
    public Color32[] m_From = new Color32[0];
    public Color32[] m_To = new Color32[0];

    protected Renderer m_Renderer;

    protected override void OnUpdate(float factor, bool isFinished)
    {
        if (m_Renderer == null)
            m_Renderer = GetComponent<Renderer>();
        if (m_Renderer == null)
            return;
        // Renderer.material gives this renderer its own copy of the material, so other objects
        // that share it keep their colours.
        Material material = m_Renderer.material;
        // The arrays are matched by index, so m_From and m_To need at least as many entries as
        // m_Properties.
        for (int i = 0; i < m_Properties.Length; i++)
            material.SetColor(m_Properties[i], Color.Lerp(m_From[i], m_To[i], factor));
    }

    public static TweenMaterialPropertyColor Begin(GameObject go, string[] properties, float duration, Color32[] from, Color32[] to, float delay)
    {
        TweenMaterialPropertyColor comp = UITweener.Begin<TweenMaterialPropertyColor>(go, duration);
        // The arrays are kept as given, not copied, so later changes by the caller show in the
        // tween.
        comp.m_Properties = properties;
        comp.m_From = from;
        comp.m_To = to;
        comp.delay = delay;
        if (duration <= 0f)
        {
            comp.Sample(1f, true);
            comp.enabled = false;
        }
        return comp;
    }
}
