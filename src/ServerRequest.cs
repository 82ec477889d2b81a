/*
 * Defines request objects that UniversalServerNegotiator drives. The negotiator calls Reset, then
 * Run, and when Run returns true it waits on Www and feeds the result through SetData and
 * Completed, retrying according to Tries and RetryWait. JsonRequest serves a copy cached in
 * PlayerPrefs when one exists and caches each result it parses. PngRequest turns downloaded bytes
 * into a texture.
 */
using System.Text;
 
using UnityEngine;
using Firebase.RemoteConfig;

public class ServerRequestConstant
{
    public const int DefaultTries = 4;
    public const int defaultRetryWait = 3;
}

public class ServerRequest
{
    public WWW Www;
    public byte[] Data;

    public ServerRequestState State;

    public int Tries = ServerRequestConstant.DefaultTries;
    public int RetryWait = ServerRequestConstant.defaultRetryWait;

    /// <summary>
    /// Tries comes from the RequestRetryTimes remote value, clamped to 0..5, so the DefaultTries
    /// initializer is always overwritten. For example, 9 becomes 5 and -2 becomes 0. With Tries =
    /// 1, a failing request is attempted twice in total.
    /// </summary>
    public ServerRequest()
    { 
        Tries = (int)FirebaseRemoteConfig.GetValue(InitRemoteConfigBase.REQUEST_RETRY_TIMES).LongValue;

        if (Tries < 0)
            Tries = 0;

        if (Tries > 5)
            Tries = 5;
    }

    public virtual bool HandleError()
    {
        // Returning false makes the negotiator treat a WWW error as a failure. An override
        // returning true lets the response bytes go on to SetData.
        return false;
    }

    public virtual void SetData(byte[] data)
    {
        // Throwing here marks the request as Error in the negotiator, which leads to a retry while
        // Tries remain.
        if (data == null || data.Length==0)
            throw new System.Exception("Empty data received");

        Data = data;
    }

    public byte[] GetData()
    {
        return Data;
    }

    public virtual void Completed()
    {

    }

    public virtual bool Run()
    {
        return true;
    }

    public virtual void Reset()
    {
        Data = null;
        State = ServerRequestState.Initial;
    }

}

public class JsonRequest<T> : ServerRequest
{
    protected string m_Url;
    protected string m_IniJson;
    protected string m_Version;
    protected string m_Json = string.Empty;
    protected T m_T;

    public JsonRequest(string url, string json, string version)
    {
        m_Url = url;
        m_IniJson = json;
        m_Version = version;
    }

    protected void SaveCache(string json)
    {
        // The key combines T's type name and the version, so a new version value misses the cache
        // and forces a download. For example, version "3" gives "Json_<type name>_3".
        PlayerPrefs.SetString("Json_" + typeof(T)+"_"+m_Version, json);
        PlayerPrefs.Save();
    }

    protected string GetCached()
    {
        return PlayerPrefs.GetString("Json_" + typeof(T) + "_" + m_Version, string.Empty);
    }

    public override bool Run()
    {
        string json = GetCached();
        // A cache hit completes synchronously and returns false, so the negotiator starts no
        // coroutine and CompletionSuccessfull is not called for it. Completed still runs and
        // rewrites the same cache entry.
        if (json != string.Empty)
        {
            Data = Encoding.UTF8.GetBytes(json);
            State = ServerRequestState.Completed;
            Completed();
            return false;
        }

        WWWForm form = new WWWForm();
        form.AddField("text", m_IniJson);
        Www = new WWW(m_Url, form);

        return true;
    }

    public override void Completed()
    {
        string txt = Encoding.UTF8.GetString(Data);
        m_T = JsonUtility.FromJson<T>(txt);
        m_Json = txt;
        SaveCache(txt);
    }

    public T GetObject()
    {
        return m_T;
    }

    public string GetJson()
    {
        return m_Json;
    }

    public override void Reset()
    {
        base.Reset();
        m_T = default(T);
        m_Json = string.Empty;
    }
}

public class PngRequest : ServerRequest
{
    protected string m_Url;
    protected string m_Name;
    protected Texture2D m_Texture;

    public PngRequest(string url, string name)
    {
        m_Url = url;
        m_Name = name;
    }

    public override bool Run()
    {
        Www = new WWW(m_Url);
        return true;
    }

    public string GetName()
    {
        return m_Name;
    }

    public override void Completed()
    {
        Texture2D texture = new Texture2D(1, 1, TextureFormat.RGB24, false);
        Www.LoadImageIntoTexture(texture);
        Www.Dispose();
        texture.EncodeToPNG();
        texture.filterMode = FilterMode.Bilinear;
        texture.wrapMode = TextureWrapMode.Clamp;
        texture.Apply();
        m_Texture = texture;
    }

    public Texture2D GetTexture()
    {
        return m_Texture;
    }

    public override void Reset()
    {
        base.Reset();
        m_Texture = null;
    }

    public override string ToString()
    {
        return "Png file " + m_Url + " " + m_Name;
    }

}
