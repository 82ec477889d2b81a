// Stand-in for Unity's UIBehaviour (UnityEngine.EventSystems): the base of the UI components; IsActive as in Unity.
namespace UnityEngine.EventSystems
{
  public abstract class UIBehaviour : MonoBehaviour
  {
    public virtual bool IsActive()
    {
      return isActiveAndEnabled;
    }
  }
}
