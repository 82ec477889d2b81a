// Stand-in for MiniJSON's Json (MiniJSON): hands the parsing on to Newtonsoft.Json and answers MiniJSON's shapes
// (Dictionary<string, object>, List<object>, long, double, string, bool, null).
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace MiniJSON
{
  public static class Json
  {
    // Text that is not JSON gives null.
    public static object Deserialize(string json)
    {
      if (json == null)
      {
        return null;
      }
      try
      {
        using (JsonTextReader reader = new JsonTextReader(new StringReader(json)))
        {
          reader.DateParseHandling = DateParseHandling.None;
          return ToPlain(JToken.ReadFrom(reader));
        }
      }
      catch (JsonException)
      {
        return null;
      }
    }

    private static object ToPlain(JToken token)
    {
      switch (token.Type)
      {
        case JTokenType.Object:
          Dictionary<string, object> dictionary = new Dictionary<string, object>();
          foreach (JProperty property in ((JObject)token).Properties())
          {
            dictionary[property.Name] = ToPlain(property.Value);
          }
          return dictionary;
        case JTokenType.Array:
          List<object> list = new List<object>();
          foreach (JToken item in (JArray)token)
          {
            list.Add(ToPlain(item));
          }
          return list;
        case JTokenType.Integer:
          // An integer too large for long throws here, past the catch, where MiniJSON gives 0.
          return token.Value<long>();
        case JTokenType.Float:
          return token.Value<double>();
        case JTokenType.Boolean:
          return token.Value<bool>();
        case JTokenType.Null:
        case JTokenType.Undefined:
          return null;
        default:
          return token.Value<string>();
      }
    }
  }
}
