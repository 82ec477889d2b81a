/*
 * Shows a cross-promotion panel of other apps' banners, with a newsletter sign-up. Awake keeps one
 * persistent instance, caches its UI parts and subscribes Init to the remote-config fetch. Init
 * compares the remote "MoreAppsVersion" with the cached version. If they match it rebuilds from
 * the JSON in PlayerPrefs and images on disk; otherwise it downloads the JSON and images and saves
 * the images in a folder for that version. The icon, main banner, up to six app buttons and the
 * scroll height are then built, and the JSON and version are cached for the next launch. Banner
 * clicks and subscribing both wait for the KidLock gate.
 */
using System.Collections;
using UnityEngine;
using System.IO;
using System.IO;
using MailChimp;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using Firebase.RemoteConfig;
using Firebase.Analytics;


public class MoreAppsIOS : MoreApps
{
    /// <summary>
    /// Singleton: a second copy destroys itself in Awake, and the first persists across scenes.
    /// </summary>
    public static    MoreAppsIOS m_Instance;
    public  MailchimpPlugin m_MailChimp;
    public bool m_IsAmazon;
    public  bool m_IsOpened = false;
    private GameObject m_BannerReference;
    private RectTransform m_Content;

    /// <summary>
    /// Layout in UI units: the main banner sits at y -420 and the app grid starts at y -780. Grid
    /// columns are at plus or minus m_ButtonX, and rows are 270 apart (see SetupButton).
    /// </summary>
    private float m_OtherButtonsYOffset = -780.0f;
    private float m_MainButtonY = -420.0f;

    private float m_ButtonX = 196.0f;

    private RectTransform m_Dialog;
    private Button m_SubscribeButton;
    private InputField m_MailInput;
    private Camera m_Camera;

    public MoreAppsComponents m_Components = new MoreAppsComponents();

    /// <summary>
    /// Raw JSON from the last download. After setup it is written to PlayerPrefs under m_PrefsKey
    /// so the local path can parse it on a later start.
    /// </summary>
    private string m_JSONData;
    /// <summary>
    /// Set when any image download fails. It stops SetCachedVersion from running, so the next Init
    /// sees a version mismatch and downloads again.
    /// </summary>
    private bool m_DownloadFailed;
    private MoreAppsInfo m_MoreAppsInfo;

    public GameObject m_ObjectToHide;
    public Button m_Button;
    public Image m_Sprite;

    private string m_DataUrl = "https://moreapps.example/MoreApps";

    void Awake()
    {
        if( m_Instance != null && m_Instance != this )
        {
            Destroy( gameObject );
            return;
        }

        m_Instance = this;
        DontDestroyOnLoad( gameObject );

        // Expects a child hierarchy of Camera and UI/Panel containing Back and Scroll
        // View/Content, with Button and NewsLetter/InputSubscribe inside Content.
        m_Camera = transform.Find( "Camera" ).GetComponent<Camera>();
        m_Dialog = transform.Find( "UI/Panel" ).GetComponent<RectTransform>();
        m_Content = m_Dialog.transform.Find( "Scroll View/Content" ).GetComponent<RectTransform>();
        // This inactive Button is the template that CreateButton clones for every banner.
        m_BannerReference = m_Content.transform.Find( "Button" ).gameObject;

        m_MailInput = m_Dialog.transform.Find( "Scroll View/Content/NewsLetter/InputSubscribe" ).GetComponent<InputField>();
        m_SubscribeButton = m_Dialog.transform.Find( "Scroll View/Content/NewsLetter" ).GetComponent<Button>();

        Button backButton = m_Dialog.transform.Find( "Back" ).GetComponent<Button>();
        backButton.onClick.AddListener( () => 
        {
            ShowDialog( false );
            SoundManager.Instance.CreateAudio( PickSounds.Plastic, 0.0f, false, GameHUD.CallGetGUI().transform );
        } );

        m_SubscribeButton.onClick.AddListener( Subscribe );

        // The Back button shrinks to 0.6 while pressed and settles at 0.5 when released.
        ApplyScaleAnimation( m_Dialog.transform.Find( "Back" ).gameObject, 0.6f, 0.5f);

        // Init runs after every remote-config fetch; its argument says whether the fetch brought
        // new values.
        InitRemoteConfig.Instance.m_OnDataFetched += Init;
    }

    /// <summary>
    /// Example: cached "3" and remote "3" with no new values loads from cache, while a remote "4"
    /// forces a download.
    /// </summary>
    private void Init( bool newRemoteConfigValues )
    {
        string val = FirebaseRemoteConfig.GetValue( "MoreAppsVersion" ).StringValue;

        bool useLocal = GetCachedVersion() == val && !newRemoteConfigValues;

        // Runs on App.Instance, but the nested StartCoroutine calls inside run on this component.
        App.Instance.StartCoroutine( StartLoadingMoreApps( useLocal ) );
    }

    private IEnumerator StartLoadingMoreApps( bool useLocal )
    {
        if( useLocal )
        {
            // Even on the local path, the data is downloaded when no JSON has been cached yet.
            if( PlayerPrefs.GetString( m_PrefsKey, string.Empty ) != string.Empty )
            {
                LoadLocalBanner();
            }
            else
            {
                yield return StartCoroutine( DownloadBanner() );

            }
        }
        else
        {
            yield return StartCoroutine( DownloadBanner() );
        }

        // Waits one frame before building buttons from the collected textures.
        yield return null;

        SetupIcon();
        SetupMainButton();

        // Textures are added in AppList order, including nulls for failed images, so index i lines
        // up with AppList[i]. SetupButton skips the nulls.
        for( int i = 0; i < m_Components.m_Banners.Count; i++)
        {
            SetupButton( i );
        }

        SetupTextAndScrollRect();

        PlayerPrefs.SetString( m_PrefsKey, m_JSONData );
        if( !m_DownloadFailed )
        {
            // The version is recorded only after a run with no failed image, so a partial cache is
            // never marked current.
            SetCachedVersion( FirebaseRemoteConfig.GetValue( "MoreAppsVersion" ).StringValue );
        }

    }

    private IEnumerator DownloadBanner()
    {
        // Reset here so only failures from this download attempt count.
        m_DownloadFailed = false;
        yield return StartCoroutine( DownloadJSON( m_DataUrl ) );

        // If the JSON request failed, m_MoreAppsInfo keeps its previous value and no images are
        // requested.
        if( m_MoreAppsInfo != null)
        {   
            yield return StartCoroutine( DownloadAndSaveImage( m_MoreAppsInfo.ImageUrl, "Icon", t =>
            {
                m_Components.m_Icon = t;
            }));

            yield return StartCoroutine( DownloadAndSaveImage( m_MoreAppsInfo.MainBannerImageUrl, "Main", t =>
            {
                m_Components.m_MainBanner = t;
            }));

            //Get more apps into app, limited to 6
            for( int i = 0; i < m_MoreAppsInfo.AppList.Length && i < 6; i++ )
            {
                // Each image is saved under the app's Name, the same name LoadLocalImage and
                // LoadLocalBanner look for.
                yield return StartCoroutine( DownloadAndSaveImage( m_MoreAppsInfo.AppList[i].ImageUrl, m_MoreAppsInfo.AppList[i].Name, t =>
                {
                    m_Components.m_Banners.Add( t );
                } ) );
            }
        }
    }

    /// <summary>
    /// POSTs m_Info as JSON in the form field "text". On success it keeps both the raw text and the
    /// parsed info; on error it only logs.
    /// </summary>
    private IEnumerator DownloadJSON( string url )
    {
        WWWForm form   = new WWWForm();
        form.AddField( "text", JsonUtility.ToJson( m_Info ) );

        WWW www = new WWW( url, form );
        yield return www;

        // check for errors
        if( !string.IsNullOrEmpty( www.error ) )
        {
            Debug.Log( www.error );
        }
        else
        {
            Debug.Log( www.text );
            m_JSONData = www.text;
            m_MoreAppsInfo = JsonUtility.FromJson<MoreAppsInfo>( www.text );

        }
    }

    private IEnumerator DownloadAndSaveImage( string url, string imageName, UnityAction<Texture2D> action )
    {
        WWW www = new WWW( url );
        yield return www;

        if( string.IsNullOrEmpty( www.error ) )
        {
            // save the image
            SaveFile( Application.persistentDataPath + "/MoreApps/" + FirebaseRemoteConfig.GetValue( "MoreAppsVersion" ).StringValue + "/", www.bytes, imageName + ".png" );
            // The raw downloaded bytes are saved before decoding, under the folder for the current
            // remote version. The 2x2 texture is only a placeholder that LoadLocalImage resizes to
            // the real image.
            Texture2D tex = new Texture2D( 2, 2, TextureFormat.RGB24, false );
            www.LoadImageIntoTexture( tex );
            byte[] imgBytes = tex.EncodeToPNG();
            // Bilinear filtering and Clamp wrapping are set before Apply so the sprite's edges do
            // not sample the opposite side.
            tex.filterMode = FilterMode.Bilinear;
            tex.wrapMode   = TextureWrapMode.Clamp;
            tex.Apply();
            action( tex );
        }
        else
        {
            // Passing null still appends an entry, which keeps banner indexes aligned with
            // AppList.
            m_DownloadFailed = true;
            Debug.Log( www.error );
            action( null );
        }
    }

    /// <summary>
    /// Synchronous cache read from the folder named by GetCachedVersion, which matches the remote
    /// version whenever the local path was chosen. A missing file destroys the placeholder and
    /// passes null.
    /// </summary>
    private void LoadLocalImage( string imageName, UnityAction<Texture2D> action )
    {
        Texture2D tex = new Texture2D( 2, 2, TextureFormat.RGB24, false );

        string path = Application.persistentDataPath + "/MoreApps/" + GetCachedVersion() + "/" + imageName + ".png";
        if( File.Exists( path ) )
        {
            tex.LoadImage( File.ReadAllBytes( path ) );
            byte[] imgBytes = tex.EncodeToPNG();
            tex.filterMode = FilterMode.Bilinear;
            tex.wrapMode = TextureWrapMode.Clamp;
            tex.Apply();
            action( tex );
        }
        else
        {
            Destroy( tex );
            action( null );
        }
    }

    private void LoadLocalBanner()
    {
        // Parses the JSON cached by an earlier run. Unlike the download path, it loads an image
        // for every AppList entry rather than the first six.
        m_MoreAppsInfo = JsonUtility.FromJson<MoreAppsInfo>( PlayerPrefs.GetString( m_PrefsKey, string.Empty ) );

        LoadLocalImage( "Icon", t =>
        {
            m_Components.m_Icon = t;
        } );

        LoadLocalImage( "Main", t =>
        {
            m_Components.m_MainBanner = t;
        } );

        for( int i = 0; i < m_MoreAppsInfo.AppList.Length; i++ )
        {
            LoadLocalImage( m_MoreAppsInfo.AppList[i].Name, t =>
            {
                m_Components.m_Banners.Add( t );
            } ) ;
        }
    }

    public void OpenStore()
    {
        AnalyticsManager.Instance.comLogEvent( "More_apps_open_store" );
        SoundManager.Instance.CreateAudio( PickSounds.Plastic, 0.0f, false, GameHUD.CallGetGUI().transform );
        // Hides any subscribe status text left over from the last time the panel was open.
        ShowDialog( true );
        HideSubscribeCallbackText();
    }

    void Update()
    {
        // Escape closes the panel only while it is open and the KidLock prompt is not showing.
        if( m_IsOpened && !KidLock.Instance.m_Opened && Input.GetKeyDown(KeyCode.Escape))
        {
            ShowDialog( false );
        }
    }

    /// <summary>
    /// Slides the panel along x between scalor and 0; for example, 1920x1080 gives scalor = 700 *
    /// 1920 / 1080 ≈ 1244. Opening enables the panel and camera first and hides m_ObjectToHide
    /// after the slide; closing shows that object first and disables the panel and camera after it.
    /// </summary>
    public void ShowDialog( bool value )
    {
        m_IsOpened = value;
        TweenAnchorPosition tap = m_Dialog.GetComponent<TweenAnchorPosition>();

        if( value )
        {
            tap.gameObject.SetActive( true );
            m_Camera.enabled = true;
        }
        else
        {
            m_ObjectToHide.SetActive( true );
        }

        float scalor              =  700.0f * Screen.width / Screen.height;
        tap.from         = value ? new Vector3( scalor, 0.0f, 0.0f ) : new Vector3( 0.0f, 0.0f, 0.0f );
        tap.to           = value ? new Vector3( 0.0f, 0.0f, 0.0f ) : new Vector3( scalor, 0.0f, 0.0f );

        // Each call replaces onFinished, so only the most recent open or close runs its end step.
        tap.onFinished = () => 
        {
            if( !value )
            {
                tap.gameObject.SetActive( false );
                m_Camera.enabled = false;
            }
            else
            {
                m_ObjectToHide.SetActive( false );
            }
        };

        // Reset restarts the tween from the new from value before it is enabled.
        tap.Reset();
        tap.enabled = true;
    }

    private void SetupTextAndScrollRect()
    {
        // Calculate the scroll rect acording to the ammount of buttons
        if ( m_MoreAppsInfo == null )
        {
            Debug.Log( "Cant get more apps info" );
            return;
        }

        // Height = 430 + 170 + rows * 270 + 100, with rows = (apps + 1) / 2 in integer division.
        // For example, 5 or 6 apps give 3 rows and 1510; 0 apps gives 700.
        int apps = Mathf.Min( m_MoreAppsInfo.AppList.Length, 6 );
        int count = ( apps % 2 == 0 ? apps : apps + 1 );
        m_Content.sizeDelta  = new Vector2( m_Content.sizeDelta.x, 430 + 170 + ( apps + 1 ) / 2 * 270 + 100 );
    }

    private GameObject CreateButton( string ClickUrl, string name )
    {
        // The clone keeps the template's parent, so it lands inside the scroll Content.
        GameObject g    = Instantiate( m_BannerReference, m_BannerReference.transform.parent );
        Button button   = g.GetComponent<Button>();
        button.onClick.AddListener( () =>
        {
            // The delegate is set before InitLock, so logging and OpenURL run only after the lock
            // grants access.
            KidLock.Instance.SetAccessGrantedDelegate( () =>
            {
                AnalyticsManager.Instance.comLogEvent( "More_apps_click",
                new Parameter[]
                {
                    new Parameter("ClickURL", name )
                } );
                Application.OpenURL( ClickUrl ); 
            } );
            KidLock.Instance.InitLock();
        } );
        g.SetActive( true );
        return g;
    }

    /// <summary>
    /// Slides the entry button at x -120 between y -90 and y 135; true moves it up to 135 and false
    /// moves it back down.
    /// </summary>
    public void EnableButton( bool value )
    {
        TweenAnchorPosition tap = m_Button.GetComponent<TweenAnchorPosition>();
        tap.from     = value ? new Vector3( -120.0f, -90.0f, 0.0f ) : new Vector3( -120.0f, 135.0f, 0.0f );
        tap.to       = value ? new Vector3( -120.0f, 135.0f, 0.0f ) : new Vector3( -120.0f, -90.0f, 0.0f );
        tap.Reset();
        tap.Play( true );
    }

    private void SetupIcon()
    {
        // Without an icon the entry button is never activated or wired to OpenStore, so the panel
        // cannot be opened from it.
        if ( m_Components.m_Icon == null )
        {
            return;
        }

        m_Sprite.sprite = Sprite.Create( m_Components.m_Icon, new Rect( 0.0f, 0.0f, m_Components.m_Icon.width, m_Components.m_Icon.height ), new Vector2( 0.5f, 0.5f ) );
        m_Sprite.SetNativeSize();

        m_Button.onClick.AddListener( OpenStore );
        m_Button.gameObject.SetActive( true );
    }

    private void SetupMainButton()
    {
        // A missing main banner skips its button; the app buttons are set up independently.
        if ( m_Components.m_MainBanner == null )
        {
            return;
        }

        Image buttonStore             = CreateButton( m_MoreAppsInfo.MainBannerClickUrl, m_MoreAppsInfo.MainBannerAppName).GetComponent<Image>();
        buttonStore.sprite            = Sprite.Create( m_Components.m_MainBanner, new Rect( 0.0f, 0.0f, m_Components.m_MainBanner.width, m_Components.m_MainBanner.height ), new Vector2( 0.5f, 0.5f ) );
        buttonStore.SetNativeSize();
        RectTransform buttonRectTransform      = buttonStore.GetComponent<RectTransform>();
        buttonRectTransform.anchoredPosition   = new Vector2( 0.0f, m_MainButtonY );
    }

    private void SetupButton( int i )
    {
        if( m_Components.m_Banners[i] == null )
        {
            return;
        }
        Image button             = CreateButton( m_MoreAppsInfo.AppList[i].ClickUrl, m_MoreAppsInfo.AppList[i].Name ).GetComponent<Image> ();
        button.sprite            = Sprite.Create( m_Components.m_Banners[i], new Rect( 0.0f, 0.0f, m_Components.m_Banners[i].width, m_Components.m_Banners[i].height ), new Vector2( 0.5f, 0.5f ) );
        button.SetNativeSize();
        RectTransform buttonRectTransform    = button.GetComponent<RectTransform>();
        // Two-column grid: even indexes go left at -196 and odd ones right at 196, each row 270
        // lower. Example: i = 3 gives x 196, y -780 - 270 = -1050.
        buttonRectTransform.anchoredPosition = new Vector2( i % 2 == 0 ? -m_ButtonX : m_ButtonX, m_OtherButtonsYOffset - ( i / 2 ) * 270.0f );
    }

    private void ApplyScaleAnimation( GameObject button, float sizeClicked = 1.2f, float sizeNormal = 1.0f )
    {
        EventTrigger et = button.GetComponent<EventTrigger>();
        AddEventTrigger( et, () => { ScaleUp( et.gameObject, sizeClicked ); }, EventTriggerType.PointerDown );
        AddEventTrigger( et, () => { ScaleUp( et.gameObject, sizeNormal ); }, EventTriggerType.PointerUp );
    }

    /// <summary>
    /// Drives the last TweenScale on the object and starts it from the current scale, so a quick
    /// press and release continues smoothly. The object needs at least one TweenScale.
    /// </summary>
    private void ScaleUp( GameObject g, float target )
    {
        TweenScale[] t = g.GetComponents< TweenScale>();
        t[t.Length - 1].from    = g.transform.localScale;
        t[t.Length - 1].to      = Vector3.one * target;
        t[t.Length - 1].Reset();
        t[t.Length - 1].Play(true);
    }

    private void AddEventTrigger( EventTrigger et, UnityAction action, EventTriggerType triggerType )
    {
        EventTrigger.TriggerEvent o = new EventTrigger.TriggerEvent();
        // The event data is dropped so plain parameterless actions can be used as triggers.
        o.AddListener( ( eventData ) => { action(); } );
        EventTrigger.Entry entry    = new EventTrigger.Entry
        {
            callback    = o,
            eventID     = triggerType
        };

        et.triggers.Add( entry );
    }

    /// <summary>
    /// After KidLock grants access, the checks run in order. No connection shows TextNoInternet,
    /// and an address IsEmail rejects shows TextBadEmail. Otherwise the request is sent and
    /// TextSending shows until SubscribeCallback replaces it.
    /// </summary>
    private void Subscribe()
    {
        KidLock.Instance.SetAccessGrantedDelegate( () => 
        {
            HideSubscribeCallbackText();

            if( Application.internetReachability == NetworkReachability.NotReachable )
            {
                m_SubscribeButton.transform.Find( "TextNoInternet" ).gameObject.SetActive( true );
                return;
            }

            if( !m_MailChimp.IsEmail( m_MailInput.text ) )
            {
                m_SubscribeButton.transform.Find( "TextBadEmail" ).gameObject.SetActive( true );
                return;
            }

            m_MailChimp.SubscribeEmail( m_MailInput.text, (error) =>
            {
                SubscribeCallback( error );
            } );

            m_SubscribeButton.transform.Find( "TextSending" ).gameObject.SetActive( true );
        } );

        KidLock.Instance.InitLock();
    }

    private void SubscribeCallback( bool error )
    {
        // Clears TextSending and any earlier status before showing the result.
        HideSubscribeCallbackText();

        if( error )
        {
            // An error value of true shows TextSubscribed; false logs the analytics event and
            // shows TextDone.
            m_SubscribeButton.transform.Find( "TextSubscribed" ).gameObject.SetActive( true );
        }
        else
        {
            AnalyticsManager.Instance.comLogEvent( "More_apps_subscribe_successfull" );
            m_SubscribeButton.transform.Find( "TextDone" ).gameObject.SetActive( true );
        }
    }

    private void HideSubscribeCallbackText()
    {
        // Steps through every SubscribeState value from NoInternet to Done inclusive. Each value
        // in that range needs a child named "Text" plus the enum name, or Find returns null.
        for( SubscribeState state = SubscribeState.NoInternet; state <= SubscribeState.Done; state++)
        {
            Debug.Log( "Text" + state.ToString() );
            m_SubscribeButton.transform.Find( "Text" + state.ToString() ).gameObject.SetActive( false );
        }
    }
}
