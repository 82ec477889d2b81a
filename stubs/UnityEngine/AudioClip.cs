// Stand-in for Unity's AudioClip (UnityEngine): a named sound with its length; the sound itself is art and is not here,
// so a clip from a prefab is a blank placeholder.
namespace UnityEngine
{
  public sealed class AudioClip : Object
  {
    public int m_Samples;
    public int m_Frequency = 44100;

    public float length
    {
      get { return m_Frequency > 0 ? (float)m_Samples / m_Frequency : 0f; }
    }

  }
}
