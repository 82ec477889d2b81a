// Stand-in for Unity's Material (UnityEngine): keeps every property the game sets (colours, floats, vectors, textures,
// offsets and scales); reading a property never set gives its default.
using System.Collections.Generic;

namespace UnityEngine
{
  public class Material : Object
  {
    private Dictionary<string, Color> m_Colors = new Dictionary<string, Color>();
    private Dictionary<string, float> m_Floats = new Dictionary<string, float>();
    private Dictionary<string, Vector4> m_Vectors = new Dictionary<string, Vector4>();
    private Dictionary<string, Texture> m_Textures = new Dictionary<string, Texture>();
    private Dictionary<string, Vector2> m_TextureOffsets = new Dictionary<string, Vector2>();
    private Dictionary<string, Vector2> m_TextureScales = new Dictionary<string, Vector2>();
    private int m_RenderQueue = -1;

    public Material(Material source)
    {
      m_Colors = new Dictionary<string, Color>(source.m_Colors);
      m_Floats = new Dictionary<string, float>(source.m_Floats);
      m_Vectors = new Dictionary<string, Vector4>(source.m_Vectors);
      m_Textures = new Dictionary<string, Texture>(source.m_Textures);
      m_TextureOffsets = new Dictionary<string, Vector2>(source.m_TextureOffsets);
      m_TextureScales = new Dictionary<string, Vector2>(source.m_TextureScales);
      m_RenderQueue = source.m_RenderQueue;
      name = source.name;
    }

    internal Material()
    {
    }

    public Color color
    {
      get { return GetColor("_Color"); }
      set { SetColor("_Color", value); }
    }

    public Texture mainTexture
    {
      get { return GetTexture("_MainTex"); }
      set { SetTexture("_MainTex", value); }
    }

    public Vector2 mainTextureOffset
    {
      get { return GetTextureOffset("_MainTex"); }
      set { SetTextureOffset("_MainTex", value); }
    }

    public Vector2 mainTextureScale
    {
      get { return GetTextureScale("_MainTex"); }
      set { SetTextureScale("_MainTex", value); }
    }

    public int renderQueue
    {
      get { return m_RenderQueue; }
      set { m_RenderQueue = value; }
    }

    public bool HasProperty(string name)
    {
      // Only colours, floats, vectors and textures set on this material count in this stub;
      // Unity's HasProperty answers from the material's shader, whatever has been set.
      return m_Colors.ContainsKey(name) || m_Floats.ContainsKey(name) || m_Vectors.ContainsKey(name) || m_Textures.ContainsKey(name);
    }

    public void SetColor(string name, Color value)
    {
      m_Colors[name] = value;
    }

    public Color GetColor(string name)
    {
      Color value;
      return m_Colors.TryGetValue(name, out value) ? value : Color.white;
    }

    public void SetFloat(string name, float value)
    {
      m_Floats[name] = value;
    }

    public void SetInt(string name, int value)
    {
      m_Floats[name] = value;
    }

    public void SetVector(string name, Vector4 value)
    {
      m_Vectors[name] = value;
    }

    public Vector4 GetVector(string name)
    {
      Vector4 value;
      return m_Vectors.TryGetValue(name, out value) ? value : new Vector4(0f, 0f, 0f, 0f);
    }

    public void SetTexture(string name, Texture value)
    {
      m_Textures[name] = value;
    }

    private Texture GetTexture(string name)
    {
      Texture value;
      return m_Textures.TryGetValue(name, out value) ? value : null;
    }

    public void SetTextureOffset(string name, Vector2 value)
    {
      m_TextureOffsets[name] = value;
    }

    private Vector2 GetTextureOffset(string name)
    {
      Vector2 value;
      return m_TextureOffsets.TryGetValue(name, out value) ? value : new Vector2(0f, 0f);
    }

    public void SetTextureScale(string name, Vector2 value)
    {
      m_TextureScales[name] = value;
    }

    private Vector2 GetTextureScale(string name)
    {
      Vector2 value;
      return m_TextureScales.TryGetValue(name, out value) ? value : new Vector2(1f, 1f);
    }
  }
}
