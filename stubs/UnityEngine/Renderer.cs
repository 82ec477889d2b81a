// Stand-in for Unity's Renderer (UnityEngine): keeps its materials, sorting and render settings; nothing is drawn.
using UnityEngine.Rendering;

namespace UnityEngine
{
  public class Renderer : Component
  {
    private bool m_Enabled = true;
    // A renderer from a prefab whose art is missing holds one blank material.
    private Material[] m_Materials = new Material[] { new Material { name = "Default-Material" } };
    private bool m_MaterialsInstanced;
    private ShadowCastingMode m_ShadowCastingMode = ShadowCastingMode.On;
    private bool m_ReceiveShadows = true;
    private LightProbeUsage m_LightProbeUsage = LightProbeUsage.BlendProbes;
    private ReflectionProbeUsage m_ReflectionProbeUsage = ReflectionProbeUsage.BlendProbes;
    private MotionVectorGenerationMode m_MotionVectorGenerationMode = MotionVectorGenerationMode.Object;
    private bool m_AllowOcclusionWhenDynamic = true;

    public bool enabled
    {
      get { return m_Enabled; }
      set { m_Enabled = value; }
    }

    public Material sharedMaterial
    {
      get { return m_Materials.Length > 0 ? m_Materials[0] : null; }
      set
      {
        if (m_Materials.Length == 0)
        {
          m_Materials = new Material[1];
        }
        m_Materials[0] = value;
        m_MaterialsInstanced = false;
      }
    }

    // Reading material(s) gives this renderer its own copies, made once.
    public Material material
    {
      get
      {
        InstanceMaterials();
        return m_Materials.Length > 0 ? m_Materials[0] : null;
      }
      set { sharedMaterial = value; }
    }

    /// <summary>
    /// Unity's Renderer also has a materials setter and sharedMaterials, and this stub offers
    /// neither, so only slot 0 can be replaced, through sharedMaterial or material.
    /// </summary>
    public Material[] materials
    {
      get
      {
        InstanceMaterials();
        return (Material[])m_Materials.Clone();
      }
    }

    public ShadowCastingMode shadowCastingMode
    {
      get { return m_ShadowCastingMode; }
      set { m_ShadowCastingMode = value; }
    }

    public bool receiveShadows
    {
      get { return m_ReceiveShadows; }
      set { m_ReceiveShadows = value; }
    }

    public LightProbeUsage lightProbeUsage
    {
      get { return m_LightProbeUsage; }
      set { m_LightProbeUsage = value; }
    }

    public ReflectionProbeUsage reflectionProbeUsage
    {
      get { return m_ReflectionProbeUsage; }
      set { m_ReflectionProbeUsage = value; }
    }

    public MotionVectorGenerationMode motionVectorGenerationMode
    {
      get { return m_MotionVectorGenerationMode; }
      set { m_MotionVectorGenerationMode = value; }
    }

    public bool allowOcclusionWhenDynamic
    {
      get { return m_AllowOcclusionWhenDynamic; }
      set { m_AllowOcclusionWhenDynamic = value; }
    }

    // World-space box of what this renderer shows: the local box of its shape through the transform.
    public Bounds bounds
    {
      get
      {
        Bounds local = GetLocalBounds();
        Vector3 min = local.min;
        Vector3 max = local.max;
        bool first = true;
        Bounds result = new Bounds(transform.position, Vector3.zero);
        for (int i = 0; i < 8; i++)
        {
          Vector3 corner = new Vector3((i & 1) == 0 ? min.x : max.x, (i & 2) == 0 ? min.y : max.y, (i & 4) == 0 ? min.z : max.z);
          Vector3 world = transform.TransformPoint(corner);
          if (first)
          {
            result = new Bounds(world, Vector3.zero);
            first = false;
          }
          else
          {
            result.Encapsulate(world);
          }
        }
        return result;
      }
    }

    /// <summary>
    /// This base method gives a zero-size box at the local origin, so a renderer type that does not
    /// override it reports bounds as a zero-size box at its transform's world position, where Unity
    /// measures the real mesh or sprite.
    /// </summary>
    internal virtual Bounds GetLocalBounds()
    {
      return new Bounds(Vector3.zero, Vector3.zero);
    }

    private void InstanceMaterials()
    {
      if (m_MaterialsInstanced)
      {
        return;
      }
      for (int i = 0; i < m_Materials.Length; i++)
      {
        if (m_Materials[i] != null)
        {
          Material copy = new Material(m_Materials[i]);
          copy.name = m_Materials[i].name + " (Instance)";
          m_Materials[i] = copy;
        }
      }
      m_MaterialsInstanced = true;
    }
  }
}
