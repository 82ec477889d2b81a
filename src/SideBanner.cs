/*
 * Builds a panel of banners for other apps. Once remote config has fetched, it compares the remote
 * banner version with the one stored in PlayerPrefs. It then either rebuilds from the cached JSON
 * and image files, or posts to the server, downloads each app's icon and screenshots, and saves
 * them under a folder named after the version. Each entry becomes a BannerComponents record and,
 * if it has screenshots, a banner instantiated under the Layout child. ShowBanners should run only
 * after m_IsCreated is set, because sizing the grid reads the first entry's object and screenshot.
 */
using System.Collections;
using System.Collections.Generic;
using Firebase.RemoteConfig;
using UnityEngine;
using UnityEngine.UI;
public class SideBanner : MonoBehaviour
{
    /// <summary>
    /// Set once loading finishes, even when the download failed and no banners were built.
    /// </summary>
    public bool m_IsCreated;
    public List<BannerComponents> m_Components = new List<BannerComponents>();
    public AppInfo m_Info;
    private string m_SideBannerInfoURL = "https://sidebanner.example/SideAdds";
    public GameObject m_BannerReference;
    /// <summary>
    /// Looked up by name on every access; CreateBanner parents banners here and SetupGrid reads its
    /// GridLayoutGroup.
    /// </summary>
    private Transform m_Layout { get { return transform.Find("Layout"); } }

    private BannerInfo[] m_BannerInfo;
    private bool m_ImageFailed;

    /// <summary>
    /// Raw server response, kept so DownloadBanner can store it in PlayerPrefs after all images are
    /// fetched.
    /// </summary>
    public string m_JSONData;
    public virtual void ShowBanners()
    {
        SetupGrid();
        StartCoroutine(TweenImages());
    }
    public virtual void HideBanners()
    {
    }
    private void Awake()
    {
        InitRemoteConfigBase.Instance.RunAfterFetch(Init);
    }

    private void Init(bool newRemoteConfigValues)
    {
        // GetCachedVersion returns "0" when nothing was ever stored, so a first launch downloads
        // unless the remote version is also "0".
        string cachedVersion = GetCachedVersion();
        string newVersion = FirebaseRemoteConfig.GetValue("SideBanerVersion").StringValue;
        // Cache is reused only when versions match and the fetch brought no new values, e.g.
        // cached "3", remote "3", newRemoteConfigValues false gives useLocal true.
        bool useLocal = cachedVersion == newVersion && newRemoteConfigValues==false;
        StartCoroutine(StartLoadingBanners(useLocal));
    }
    IEnumerator StartLoadingBanners(bool useLocal)
    {
        // A missing cached JSON forces a download even when the versions match.
        if (useLocal && GetJSON() != "")
        {
            LoadLocalBanner();
        }
        else
        {
            yield return StartCoroutine(DownloadBanner());
        }
        yield return null;
        m_IsCreated = true;
    }
    IEnumerator DownloadBanner()
    {
        yield return StartCoroutine (DownloadJSON (m_SideBannerInfoURL));
        // Stays null when DownloadJSON logged an error; then nothing is saved and the version is
        // not updated, so the next launch tries again.
        if(m_BannerInfo!=null)
        {
            for (int i = 0; i < m_BannerInfo.Length; i++)
            {
                BannerComponents bc = new BannerComponents(m_BannerInfo[i].AppName, m_BannerInfo[i].Link);
                m_Components.Add(bc);

                // Icon and screenshots are fetched one after another because each screenshot's
                // file name is taken from the current screenshot count, giving names like
                // AppName0, AppName1 in order.
                yield return StartCoroutine (DownloadAndSaveImage (m_BannerInfo[i].IconURL, bc, true));
                for (int appImage = 0; appImage < m_BannerInfo[i].ImageURL.Length; appImage++)
                {
                    yield return StartCoroutine (DownloadAndSaveImage (m_BannerInfo[i].ImageURL[appImage], bc, false));
                }
                CreateBanner(bc);
            }
            SaveJSON(m_JSONData);
            // The version is stored only after the JSON and all images are saved, so an
            // interrupted download is never treated as a valid cache.
            if (!m_ImageFailed)
                SetCachedVersion(FirebaseRemoteConfig.GetValue("SideBanerVersion").StringValue);
        }

    }
    private void LoadLocalBanner()
    {
        m_BannerInfo = JsonHelper.getJsonArray<BannerInfo>(GetJSON());
        for (int i = 0; i < m_BannerInfo.Length; i++)
        {
            BannerComponents bc = new BannerComponents(m_BannerInfo[i].AppName, m_BannerInfo[i].Link);
            m_Components.Add(bc);

            LoadLocalImage(bc, true);
            for (int appImage = 0; appImage < m_BannerInfo[i].ImageURL.Length; appImage++)
            {
                // The index is unused; LoadLocalImage derives the file name from the screenshots
                // already added.
                LoadLocalImage(bc, false);
            }
            CreateBanner(bc);
        }
    }
    private void CreateBanner(BannerComponents bc)
    {
        // Entries without screenshots get no banner object.
        if(bc.m_ScreenShots.Count == 0)
            return;
        Vector2 size = new Vector2(bc.m_ScreenShots[0].width, bc.m_ScreenShots[0].height);
        bc.m_Object = Instantiate(m_BannerReference, m_Layout);

        RectTransform outline = bc.m_Object.transform.Find("Outline").GetComponent<RectTransform>();
        // Example: a 400x300 screenshot gives a 434x482 outline.
        outline.sizeDelta = size + new Vector2(34f, 182f); // padding

        for (int i = 0; i < bc.m_ScreenShots.Count; i++)
        {
            GameObject o = new GameObject();
            o.transform.SetParent(bc.m_Object.transform.Find("Mask"));
            o.transform.localPosition = Vector3.zero;
            o.transform.localScale = Vector3.one;
            o.AddComponent<RectTransform>().sizeDelta = size;
            Image i1 = o.AddComponent<Image>();
            // Every sprite uses the first screenshot's size, clamped to each screenshot's own size
            // so the rect stays inside the texture.
            i1.sprite = Sprite.Create(bc.m_ScreenShots[i], new Rect(0f, 0f, Mathf.Min(size.x, bc.m_ScreenShots[i].width), Mathf.Min(size.y, bc.m_ScreenShots[i].height)), new Vector2(0.5f, 0.5f));
            i1.SetNativeSize();
            TweenAnchorPosition ta = o.AddComponent<TweenAnchorPosition>();
            ta.duration = 0.7f;
            ta.method = UITweener.Method.EaseOut;
            bc.m_Tweens.Add(ta);
        }

        bc.m_Object.transform.Find("Outline/AppName").GetComponent<Text>().text = bc.m_AppName;
        Image icon = bc.m_Object.transform.Find("Outline/Icon").GetComponent<Image>();
        if (bc.m_Icon != null)
        {
            icon.sprite = Sprite.Create(bc.m_Icon, new Rect(0f, 0f, bc.m_Icon.width, bc.m_Icon.height), new Vector2(0.5f, 0.5f));
            icon.SetNativeSize();
        }

        // The closure captures bc, so each button opens its own app's link.
        bc.m_Object.transform.Find("Outline/Button").GetComponent<Button>().onClick.AddListener(delegate { OpenStore(bc.m_AppName, bc.m_Applink); });
    }

    private void OpenStore(string appName, string url)
    {
        // The delegate is registered before InitLock so the store URL is opened only through the
        // access-granted callback.
        KidLock.Instance.SetAccessGrantedDelegate(delegate
        {
            Application.OpenURL(url);
        });
        KidLock.Instance.InitLock();        
    }

    private void SetupGrid()
    {
        float baseHeight = GetComponent<RectTransform>().sizeDelta.y;
        // Width follows the screen aspect, clamped to 0–1920; for example, height 300 on a
        // 1920x1080 screen gives 300*1920/1080 = 533.3. Multiplying by 1f keeps the division in
        // floating point.
        GetComponent<RectTransform>().sizeDelta = new Vector2(Mathf.Clamp(baseHeight * 1f * Screen.width / Screen.height,0,1920), baseHeight);
        Debug.Log("change size to " + Mathf.Clamp(baseHeight * 1f * Screen.width / Screen.height, 0, 1920));
        for (int i = 0; i < m_Components.Count; i++)
        {
            if (m_Components[i].m_Object != null)
                m_Components[i].m_Object.SetActive(true);
        }
        if (m_Components.Count > 0 && m_Components[0].m_ScreenShots.Count > 0)
        {
            Vector2 size = new Vector2(m_Components[0].m_ScreenShots[0].width, m_Components[0].m_ScreenShots[0].height);
            // Uses the same padding as the outline in CreateBanner so each grid cell fits one banner.
            m_Layout.GetComponent<GridLayoutGroup>().cellSize = size + new Vector2(34f, 182f);
        }
    }

    IEnumerator TweenImages()
    {
        while (true)
        {
            for (int i = 0; i < m_Components.Count; i++)
            {
                if (m_Components[i].m_ScreenShots.Count >= 2)
                {
                    // The visible screenshot slides from 0 to minus one width, moving out to the
                    // left.
                    m_Components[i].m_Tweens[m_Components[i].m_TweenIndex].from = Vector3.zero;
                    m_Components[i].m_Tweens[m_Components[i].m_TweenIndex].to = new Vector3((float)-(m_Components[i].m_ScreenShots[0].width), 0, 0);
                    m_Components[i].m_Tweens[m_Components[i].m_TweenIndex].Reset();
                    m_Components[i].m_Tweens[m_Components[i].m_TweenIndex].Play(true);
                    // Wraps around; with three screenshots the shown index goes 0, 1, 2, 0.
                    m_Components[i].m_TweenIndex = (m_Components[i].m_TweenIndex + 1) % m_Components[i].m_Tweens.Count;

                    // The next screenshot enters from plus one width to 0, so the two tweens move
                    // side by side.
                    m_Components[i].m_Tweens[m_Components[i].m_TweenIndex].from = new Vector3((float)m_Components[i].m_ScreenShots[0].width, 0, 0);
                    m_Components[i].m_Tweens[m_Components[i].m_TweenIndex].to = Vector3.zero;
                    m_Components[i].m_Tweens[m_Components[i].m_TweenIndex].Reset();
                    m_Components[i].m_Tweens[m_Components[i].m_TweenIndex].Play(true);
                }
            }
            yield return new WaitForSeconds(5f);
        }
    }
    IEnumerator DownloadJSON(string url)
    {
        WWWForm form = new WWWForm();
        // The request is a POST whose text field holds m_Info serialized to JSON.
        form.AddField("text", JsonUtility.ToJson(m_Info));
        WWW www = new WWW(url, form);
        yield return www;
        if (!string.IsNullOrEmpty(www.error))
        {
            // On error m_BannerInfo keeps its previous value.
            Debug.Log(www.error);
        }
        else
        {
            Debug.Log(www.text);
            m_JSONData = www.text;
            m_BannerInfo = JsonHelper.getJsonArray<BannerInfo>(www.text);
        }
        www.Dispose();
    }

    IEnumerator DownloadAndSaveImage(string url, BannerComponents bc, bool icon)
    {
        WWW www = new WWW(url);
        yield return www;
        if (string.IsNullOrEmpty(www.error))
        {
            string name = icon ? bc.m_AppName : bc.m_AppName + bc.m_ScreenShots.Count;
            // Files go under the remote version's folder, the same folder LoadLocalImage reads
            // once that version is cached.
            string folder = Application.persistentDataPath + "/SideBanner/" + FirebaseRemoteConfig.GetValue("SideBanerVersion").StringValue + "/";
            // The file name comes from the app name, so the write happens only if the resolved
            // path stays under the SideBanner root; the texture is still used either way.
            if (IsInsideFolder(Application.persistentDataPath + "/SideBanner/", folder + name + ".png"))
                SaveFile(folder, www.bytes, name + ".png");
            // The 2x2 size is replaced by the image's real size when it loads.
            Texture2D texture = new Texture2D(2, 2, TextureFormat.RGB24, false);
            www.LoadImageIntoTexture(texture);
            byte[] data = texture.EncodeToPNG();
            texture.filterMode = FilterMode.Bilinear;
            texture.wrapMode = TextureWrapMode.Clamp;
            texture.Apply();
            if(icon)
                bc.m_Icon = texture;

            else
                bc.m_ScreenShots.Add(texture);
            
        }
        else
        {
            Debug.Log(www.error);
            m_ImageFailed = true;
        }
        www.Dispose();
    }
    private void LoadLocalImage(BannerComponents bc, bool icon)
    {
        string name = icon ? bc.m_AppName : bc.m_AppName + bc.m_ScreenShots.Count;
        // The 2x2 size is replaced by the image's real size when LoadImage succeeds.
        Texture2D texture = new Texture2D(2, 2, TextureFormat.RGB24, false);
        string folderPath = Application.persistentDataPath + "/SideBanner/" + GetCachedVersion() + "/" + name + ".png";
        // A missing file adds nothing, so the entry may end up with no icon or fewer screenshots.
        if (IsInsideFolder(Application.persistentDataPath + "/SideBanner/", folderPath) && System.IO.File.Exists(folderPath))
        {
            texture.LoadImage(System.IO.File.ReadAllBytes(folderPath));
            byte[] data = texture.EncodeToPNG();
            texture.filterMode = FilterMode.Bilinear;
            texture.wrapMode = TextureWrapMode.Clamp;
            texture.Apply();
            if(icon)
                bc.m_Icon = texture;

            else
                bc.m_ScreenShots.Add(texture);
        }
        else
            Object.Destroy(texture);
    }

    private static bool IsInsideFolder(string baseFolder, string path)
    {
        try
        {
            char sep = System.IO.Path.DirectorySeparatorChar;
            char altSep = System.IO.Path.AltDirectorySeparatorChar;
            // The trailing separator keeps a sibling such as SideBanner2 from matching the root by
            // prefix.
            string root = System.IO.Path.GetFullPath(baseFolder).TrimEnd(sep, altSep) + sep;
            string full = System.IO.Path.GetFullPath(path);
            return full.StartsWith(root, System.StringComparison.Ordinal);
        }
        catch (System.Exception)
        {
            // Any path that cannot be resolved counts as outside.
            return false;
        }
    }

    protected virtual void SaveFile(string path, byte[] bytes, string name)
    {
        if( !System.IO.Directory.Exists(path) )
        {
            System.IO.Directory.CreateDirectory(path);
        }

        // Plain concatenation, so path must already end with a separator.
        System.IO.File.WriteAllBytes(path + name, bytes);
    }


    private void SaveJSON(string value)
    {
        PlayerPrefs.SetString("SideBannerInfo", value);
    }

    private string GetJSON()
    {
        if (PlayerPrefs.HasKey("SideBannerInfo"))
        {
            return PlayerPrefs.GetString("SideBannerInfo");
        }

        return "";
    }
    private string GetCachedVersion()
    {
        if (PlayerPrefs.HasKey("SideBannerVersion"))
        {
            return PlayerPrefs.GetString("SideBannerVersion");
        }

        return "0";
    }
    private void SetCachedVersion(string version)
    {
        PlayerPrefs.SetString("SideBannerVersion", version);
    }
}
