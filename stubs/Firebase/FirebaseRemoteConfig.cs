// Stand-in for Firebase Remote Config's FirebaseRemoteConfig (Firebase.RemoteConfig): no server; every value answers the default the game set.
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

    public static ConfigValue GetValue(string key)
    {
      object value;
      s_Defaults.TryGetValue(key, out value);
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
