// Stand-in for Unity's Behaviour (UnityEngine): a component that can be enabled or disabled;
// switching it on or off on a live, active MonoBehaviour sends OnEnable/OnDisable.
namespace UnityEngine
{
  public class Behaviour : Component
  {
    private bool m_Enabled = true;

    public bool enabled
    {
      get { return m_Enabled; }
      set
      {
        if (m_Enabled == value)
        {
          return;
        }
        m_Enabled = value;
        EngineLoop.EnabledChanged(this);
      }
    }

    public bool isActiveAndEnabled
    {
      get { return m_Enabled && m_GameObject != null && m_GameObject.activeInHierarchy; }
    }
  }
}
