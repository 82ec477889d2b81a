// Stand-in for Firebase Analytics' FirebaseAnalytics (Firebase.Analytics): nothing is sent; the events' names and the user properties are kept so they can be read back.
using System.Collections.Generic;

namespace Firebase.Analytics
{
  public static class FirebaseAnalytics
  {
    public static readonly Dictionary<string, string> UserProperties = new Dictionary<string, string>();

    public static readonly List<string> LoggedEvents = new List<string>();

    public static void LogEvent(string name, params Parameter[] parameters)
    {
      LoggedEvents.Add(name);
    }

    public static void SetCurrentScreen(string screenName, string screenClass)
    {
    }

    public static void SetUserProperty(string name, string property)
    {
      UserProperties[name] = property;
    }
  }
}
