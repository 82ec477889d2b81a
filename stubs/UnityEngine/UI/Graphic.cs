// Stand-in for Unity's Graphic and MaskableGraphic (UnityEngine.UI): a UI element's colour, material and whether it
// takes pointer hits; nothing is drawn.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
  public abstract class Graphic : UIBehaviour
  {
    [SerializeField] private Color m_Color = Color.white;
    [SerializeField] private Material m_Material;
    [SerializeField] private bool m_RaycastTarget = true;

    public virtual Color color
    {
      get { return m_Color; }
      set { m_Color = value; }
    }

    public virtual Material material
    {
      get { return m_Material; }
      set { m_Material = value; }
    }

    public virtual bool raycastTarget
    {
      get { return m_RaycastTarget; }
      set { m_RaycastTarget = value; }
    }

    public RectTransform rectTransform
    {
      get { return transform as RectTransform; }
    }

    // Unity marks layout, vertices and material for rebuilding; with nothing drawn there is nothing to rebuild.
    public virtual void SetAllDirty()
    {
    }

    public virtual void SetNativeSize()
    {
    }
  }

  public abstract class MaskableGraphic : Graphic
  {
  }
}
