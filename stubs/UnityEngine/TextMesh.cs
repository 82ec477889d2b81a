// Stand-in for Unity's TextMesh (UnityEngine): keeps its string and character size; no glyphs are laid out (the font
// is art), so its renderer's bounds stay empty.
namespace UnityEngine
{
  public sealed class TextMesh : Component
  {
    public string m_Text = string.Empty;
    public float m_CharacterSize = 1f;

    public string text
    {
      get { return m_Text; }
      set { m_Text = value; }
    }

    public float characterSize
    {
      get { return m_CharacterSize; }
      set { m_CharacterSize = value; }
    }
  }
}
