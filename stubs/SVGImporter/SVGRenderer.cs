// Stand-in for SVG Importer's SVGRenderer (SVGImporter): keeps the graphic and colour set on it and hands the layers about to be drawn to its modifiers; nothing is drawn.
using System.Collections.Generic;
using UnityEngine;

namespace SVGImporter
{
  public class SVGRenderer : MonoBehaviour, ISVGRenderer
  {
    [SerializeField]
    private SVGAsset m_VectorGraphics;
    [SerializeField]
    private Color m_Color = Color.white;

    private readonly List<SVGModifier> m_Modifiers = new List<SVGModifier>();

    public SVGAsset vectorGraphics
    {
      get { return m_VectorGraphics; }
      set { m_VectorGraphics = value; }
    }

    public Color color
    {
      get { return m_Color; }
      set { m_Color = value; }
    }

    public void AddModifier(SVGModifier modifier)
    {
      if (!m_Modifiers.Contains(modifier))
      {
        m_Modifiers.Add(modifier);
      }
    }

    public void RemoveModifier(SVGModifier modifier)
    {
      m_Modifiers.Remove(modifier);
    }

    // The layers go through every enabled modifier, in the order they were added, before drawing.
    public void PrepareForRendering(SVGLayer[] layers, bool force)
    {
      foreach (SVGModifier modifier in m_Modifiers.ToArray())
      {
        if (modifier != null && modifier.enabled)
        {
          modifier.Prepare(layers, m_VectorGraphics, force);
        }
      }
    }
  }
}
