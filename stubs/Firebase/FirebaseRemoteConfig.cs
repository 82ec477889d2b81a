// Stand-in for Firebase Remote Config's FirebaseRemoteConfig (Firebase.RemoteConfig): no server; every value answers the default the game set,
// unless test code has published a value for its key in TestValues.
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Firebase.RemoteConfig
{
  public static class FirebaseRemoteConfig
  {
    private static readonly Dictionary<string, object> s_Defaults = new Dictionary<string, object>();

    public static void SetDefaults(IDictionary<string, object> defaults)
    {
      s_Defaults.Clear();
      foreach (KeyValuePair<string, object> pair in defaults)
      {
        s_Defaults[pair.Key] = pair.Value;
      }
    }

    // For test code only: values published on the console; empty by default, and the game never writes to it.
    public static readonly Dictionary<string, object> TestValues = new Dictionary<string, object>();

    public static ConfigValue GetValue(string key)
    {
      object value;
      if (!TestValues.TryGetValue(key, out value))
      {
        s_Defaults.TryGetValue(key, out value);
      }
      return new ConfigValue(value);
    }

    // No server to fetch from: the fetch completes at once with nothing new.
    public static Task FetchAsync()
    {
      return Task.CompletedTask;
    }

    // Nothing was fetched, so there is nothing to activate.
    public static bool ActivateFetched()
    {
      return false;
    }
  }
}
