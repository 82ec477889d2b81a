// Stand-in for Unity's WWWForm (UnityEngine): form fields sent as application/x-www-form-urlencoded.
using System.Collections.Generic;
using System.Net;
using System.Text;

namespace UnityEngine
{
  public class WWWForm
  {
    private readonly List<KeyValuePair<string, string>> m_Fields = new List<KeyValuePair<string, string>>();

    public void AddField(string fieldName, string value)
    {
      m_Fields.Add(new KeyValuePair<string, string>(fieldName, value));
    }

    public Dictionary<string, string> headers
    {
      get
      {
        Dictionary<string, string> h = new Dictionary<string, string>();
        h["Content-Type"] = "application/x-www-form-urlencoded";
        return h;
      }
    }

    public byte[] data
    {
      get
      {
        StringBuilder sb = new StringBuilder();
        foreach (KeyValuePair<string, string> entry in m_Fields)
        {
          if (sb.Length > 0)
          {
            sb.Append('&');
          }
          sb.Append(WebUtility.UrlEncode(entry.Key)).Append('=').Append(WebUtility.UrlEncode(entry.Value));
        }
        return Encoding.UTF8.GetBytes(sb.ToString());
      }
    }
  }
}
