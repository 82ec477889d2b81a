// Stand-in for Unity's WWW (UnityEngine): fetches a URL when created. file:// URLs are read from disk; a web URL is
// sent only to the machine that BaseUrlOverride names (its scheme and host replace the URL's own); with no override
// set, no request leaves and the download ends with an error, as with no network.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Text;

namespace UnityEngine
{
  public class WWW : CustomYieldInstruction, IDisposable
  {
    // e.g. "http://127.0.0.1:8080": every web request goes there, keeping the path and query of the game's URL.
    public static string BaseUrlOverride;

    private readonly string m_Url;
    private byte[] m_Bytes = new byte[0];
    private string m_Error;
    private Texture2D m_Texture;

    public WWW(string url) : this(url, null, null)
    {
    }

    public WWW(string url, WWWForm form) : this(url, form.data, form.headers)
    {
    }

    public WWW(string url, byte[] postData) : this(url, postData, null)
    {
    }

    public WWW(string url, byte[] postData, Dictionary<string, string> headers)
    {
      m_Url = url;
      Fetch(postData, headers);
    }

    public string error { get { return m_Error; } }
    public byte[] bytes { get { return m_Bytes; } }
    public string text { get { return Encoding.UTF8.GetString(m_Bytes); } }
    // The download is done when the constructor returns.
    public override bool keepWaiting { get { return false; } }

    public Texture2D texture
    {
      get
      {
        if (m_Texture == null)
        {
          m_Texture = new Texture2D(2, 2);
          LoadImageIntoTexture(m_Texture);
        }
        return m_Texture;
      }
    }

    public void LoadImageIntoTexture(Texture2D tex)
    {
      tex.LoadImage(m_Bytes);
    }

    public void Dispose()
    {
    }

    public static string UnEscapeURL(string s)
    {
      return WebUtility.UrlDecode(s);
    }

    private void Fetch(byte[] postData, Dictionary<string, string> headers)
    {
      try
      {
        Uri uri = new Uri(m_Url);
        if (uri.IsFile)
        {
          m_Bytes = File.ReadAllBytes(uri.LocalPath);
          return;
        }
        if (string.IsNullOrEmpty(BaseUrlOverride))
        {
          m_Error = "Cannot resolve destination host";
          return;
        }
        Uri target = new Uri(new Uri(BaseUrlOverride), uri.PathAndQuery);
        using (HttpClient client = new HttpClient())
        using (HttpRequestMessage request = new HttpRequestMessage(postData != null ? HttpMethod.Post : HttpMethod.Get, target))
        {
          string contentType = null;
          if (headers != null)
          {
            foreach (KeyValuePair<string, string> h in headers)
            {
              if (string.Equals(h.Key, "Content-Type", StringComparison.OrdinalIgnoreCase))
              {
                contentType = h.Value;
              }
              else
              {
                request.Headers.TryAddWithoutValidation(h.Key, h.Value);
              }
            }
          }
          if (postData != null)
          {
            request.Content = new ByteArrayContent(postData);
            request.Content.Headers.TryAddWithoutValidation("Content-Type", contentType ?? "application/x-www-form-urlencoded");
          }
          using (HttpResponseMessage response = client.Send(request))
          {
            m_Bytes = response.Content.ReadAsByteArrayAsync().GetAwaiter().GetResult();
            if (!response.IsSuccessStatusCode)
            {
              m_Error = (int)response.StatusCode + " " + response.ReasonPhrase;
            }
          }
        }
      }
      catch (Exception e)
      {
        m_Error = e.Message;
      }
    }
  }
}
