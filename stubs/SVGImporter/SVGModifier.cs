// Stand-in for SVG Importer's SVGModifier (SVGImporter): a component that changes the layers of the renderer on its object before they are drawn.
using UnityEngine;

namespace SVGImporter
{
  public abstract class SVGModifier : MonoBehaviour
  {
    protected ISVGRenderer svgRenderer;

    protected virtual void OnEnable()
    {
      svgRenderer = GetComponent<SVGRenderer>();
      if (svgRenderer != null)
      {
        svgRenderer.AddModifier(this);
      }
    }

    protected virtual void OnDisable()
    {
      if (svgRenderer != null)
      {
        svgRenderer.RemoveModifier(this);
      }
    }

    internal void Prepare(SVGLayer[] layers, SVGAsset svgAsset, bool force)
    {
      PrepareForRendering(layers, svgAsset, force);
    }

    protected abstract void PrepareForRendering(SVGLayer[] layers, SVGAsset svgAsset, bool force);
  }
}
