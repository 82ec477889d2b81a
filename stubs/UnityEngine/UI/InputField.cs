// Stand-in for Unity's UI InputField (UnityEngine.UI): keeps the typed text.
namespace UnityEngine.UI
{
  public class InputField : Selectable
  {
    [SerializeField] private string m_Text = string.Empty;

    public string text
    {
      get { return m_Text; }
      set { m_Text = value ?? string.Empty; }
    }
  }
}
