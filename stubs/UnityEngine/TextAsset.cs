// Stand-in for Unity's TextAsset (UnityEngine): a text file from src/Resources (any extension), as text or bytes.
using System.Text;

namespace UnityEngine
{
  /// <summary>
  /// Keeps the raw bytes; text decodes them as UTF-8, skipping a leading byte-order mark.
  /// </summary>
  public class TextAsset : Object
  {
    private byte[] m_Bytes;

    public TextAsset() : this(string.Empty)
    {
    }

    public TextAsset(string text)
    {
      m_Bytes = Encoding.UTF8.GetBytes(text ?? string.Empty);
    }

    internal TextAsset(string name, byte[] bytes)
    {
      this.name = name;
      m_Bytes = bytes;
    }

    public string text
    {
      get
      {
        int skip = m_Bytes.Length >= 3 && m_Bytes[0] == 0xEF && m_Bytes[1] == 0xBB && m_Bytes[2] == 0xBF ? 3 : 0;
        return Encoding.UTF8.GetString(m_Bytes, skip, m_Bytes.Length - skip);
      }
    }

    public byte[] bytes
    {
      get { return m_Bytes; }
    }

    public override string ToString()
    {
      return text;
    }
  }
}
