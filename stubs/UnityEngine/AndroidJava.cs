// Stand-in for Unity's AndroidJavaObject and AndroidJavaClass (UnityEngine): there is no Java machine here, so every
// call gives the default of the asked type (null for objects and strings).
namespace UnityEngine
{
  public class AndroidJavaObject
  {
    public AndroidJavaObject(string className, params object[] args)
    {
    }

    public ReturnType Call<ReturnType>(string methodName, params object[] args)
    {
      return default(ReturnType);
    }

    public ReturnType CallStatic<ReturnType>(string methodName, params object[] args)
    {
      return default(ReturnType);
    }
  }

  public class AndroidJavaClass : AndroidJavaObject
  {
    public AndroidJavaClass(string className) : base(className)
    {
    }
  }
}
