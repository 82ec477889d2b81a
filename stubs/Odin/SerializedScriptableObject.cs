// Stand-in for Odin's SerializedScriptableObject (Sirenix.OdinInspector): a ScriptableObject; the extra editor serialization is not needed here.
namespace Sirenix.OdinInspector
{
  public class SerializedScriptableObject : UnityEngine.ScriptableObject
  {
  }
}
