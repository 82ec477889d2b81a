/*
 * Shows a slide-in panel promoting other apps, built from a MoreAppsInfo description and PNG
 * images that the MoreAppsBase loading path caches on disk. OpenStore starts loading on first use
 * and slides the panel in. Once cached data is available, Setup builds the main banner and one
 * cloned button per listed app, and a coroutine then resizes the scroll content and hides the
 * preloader. Store, rate and website links open only from the delegate handed to KidLock, and
 * video buttons play through a YouTube player component added at click time.
 */
using Firebase.Analytics;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Serializable description of the promoted apps that JsonUtility fills from the cached JSON; the
/// icon loader uses the same type for IconBinary.
/// </summary>
[Serializable]
public class MoreAppsInfo
{
	public string ImageUrl;

	public string MainBannerImageUrl;

	public string MainBannerIconUrl;

	public string MainBannerClickUrl;

	public string MainBannerAppName;

	public string MainBannerAppDescriptionKey;

	/// <summary>
	/// Video id appended to a YouTube watch URL; null or empty means no video listener is added.
	/// </summary>
	public string MainBannerVideoUrl;

	public string IconBinary;

	public string RateUrl;

	public ClickBanner[] AppList;

	/// <summary>
	/// Handed to LanguageManager.Load2 before any banner text is re-translated.
	/// </summary>
	public string Languages;
}
[Serializable]
public class MoreAppsComponents
{
	public Texture2D m_Icon;

	public Texture2D m_MainBanner;

	public List<Texture2D> m_Banners = new List<Texture2D>();
}
public class MoreApps : MoreAppsBase
{
	public static MoreApps Instance;

	[SerializeField]
	protected GameObject m_Preloader;

	[SerializeField]
	protected Image m_MainBannerImage;

	[SerializeField]
	protected Image m_MainBannerIcon;

	[SerializeField]
	protected Text m_MainBannerName;

	[SerializeField]
	protected Text m_MainBannerDescription;

	[SerializeField]
	protected Button m_MainBannerButton;

	[SerializeField]
	protected Button m_MainBannerVideoButton;

	[SerializeField]
	protected GameObject m_BannerReference;

	[SerializeField]
	protected Transform m_BannerParent;

	[SerializeField]
	protected RectTransform m_Footer;

	[SerializeField]
	protected RectTransform m_ScrollContent;

	[SerializeField]
	protected InputField m_MailInput;

	[SerializeField]
	protected Button m_SubscribeButton;

	[SerializeField]
	protected Button m_RateButton;

	[SerializeField]
	protected Button m_WebsiteButton;

	[SerializeField]
	protected GameObject m_Loading;

	protected MailSubscriber m_Subscriber;

	/// <summary>
	/// Set only after Setup has built the UI; while it is false, each OpenStore call starts loading
	/// again.
	/// </summary>
	protected bool m_AppsLoaded;

	/// <summary>
	/// Found under UI/Panel in Start; carries the TweenAnchorPosition that slides the panel.
	/// </summary>
	protected RectTransform m_Dialog;

	/// <summary>
	/// Enabled while the panel is shown and disabled when the hide tween finishes.
	/// </summary>
	protected Camera m_Camera;

	protected void Awake()
	{
		InstanceStart<MoreApps>(ref Instance);
	}

	protected void OnDestroy()
	{
		InstanceStop<MoreApps>(ref Instance);
	}

	public override void Start()
	{
		// GetComponent is called on the Find result, so a missing Camera or UI/Panel child throws
		// here.
		m_Camera = base.transform.Find("Camera").GetComponent<Camera>();
		m_Dialog = base.transform.Find("UI/Panel").GetComponent<RectTransform>();
		m_Dialog.transform.Find("Back").GetComponent<Button>().onClick.AddListener(delegate
		{
			SoundManager.Instance.CreateAudio(PickSounds.Plastic, 0f, false, base.transform, false, null);
			ShowDialog(false);
		});
		m_SubscribeButton.onClick.AddListener(Subscribe);
	}

	private void Subscribe()
	{
		SoundManager.Instance.CreateAudio(PickSounds.Plastic, 0f, false, base.transform, false, null);
		// The subscriber is created on first use and then reused, tied to the subscribe button's
		// transform.
		if (m_Subscriber == null)
		{
			m_Subscriber = new MailSubscriber(m_SubscribeButton.transform);
		}
		m_Subscriber.Subscribe(m_MailInput.text, true);
	}

	private void RateApp(string url)
	{
		SoundManager.Instance.CreateAudio(PickSounds.Plastic, 0f, false, base.transform, false, null);
		// Opening the rate URL happens only inside the delegate given to KidLock, which is
		// registered before InitLock is called.
		KidLock.Instance.SetAccessGrantedDelegate(delegate
		{
			Application.OpenURL(url);
		});
		KidLock.Instance.InitLock();
	}

	private void OpenWebsite()
	{
		SoundManager.Instance.CreateAudio(PickSounds.Plastic, 0f, false, base.transform, false, null);
		KidLock.Instance.SetAccessGrantedDelegate(delegate
		{
			Application.OpenURL("https://www.studio.example/");
		});
		KidLock.Instance.InitLock();
	}

	public void OpenStore()
	{
		if (!m_AppsLoaded)
		{
			// Only SetupTextAndScrollRect hides the preloader, and that coroutine starts only
			// after a fully successful Setup.
			m_Preloader.SetActive(true);
			StartLoading();
		}

		// The panel slides in even while data is still loading.
		ShowDialog(true);
	}

	public void ShowDialog(bool value)
	{
		SafeRun(delegate
		{
			TweenAnchorPosition componentInChildren = m_Dialog.GetComponent<TweenAnchorPosition>();
			if (value)
			{
				componentInChildren.gameObject.SetActive(true);
				m_Camera.enabled = true;
			}
			// The offset scales with aspect ratio: on a 1920x1080 screen it is 700 × 1920 / 1080 ≈
			// 1244.4 units to the right.
			float num = 700f * (float)Screen.width / (float)Screen.height;
			// Showing tweens from that offset to zero; hiding tweens from zero back out to it.
			componentInChildren.from = ((!value) ? Vector3.zero : new Vector3(num, 0f, 0f));
			componentInChildren.to = ((!value) ? new Vector3(num, 0f, 0f) : Vector3.zero);
			// Deactivation and camera shutdown wait for the hide tween to end, while Intro is
			// disabled only when the show tween ends.
			componentInChildren.onFinished = delegate
			{
				if (!value)
				{
					componentInChildren.gameObject.SetActive(false);
					m_Camera.enabled = false;
				}
				else
				{
					Intro.Instance.Disable(true);
				}
			};
			componentInChildren.Reset();
			componentInChildren.enabled = true;
			if (!value)
			{
				// Intro is re-enabled as soon as hiding starts, not when the panel is gone.
				Intro.Instance.Enable(GameStateAnimationValue.StartInAnimation);
			}
		});
	}

	/// <summary>
	/// Called from LoadFromPersistentIfPossible after the JSON is parsed; exceptions here, such as
	/// from a null AppList, are swallowed by that caller's catch.
	/// </summary>
	protected override void Setup()
	{
		string persistentPath = GetPersistentPath();
		// File names match the names RequestPngs uses: Main, MainIcon and each app's Name.
		Texture2D texture2D = LoadPersistentImage(persistentPath + "Main.png");
		Texture2D texture2D2 = LoadPersistentImage(persistentPath + "MainIcon.png");
		Texture2D[] array = new Texture2D[m_MoreAppsInfo.AppList.Length];
		bool flag = true;
		for (int i = 0; i < m_MoreAppsInfo.AppList.Length; i++)
		{
			string path = persistentPath + m_MoreAppsInfo.AppList[i].Name + ".png";
			array[i] = LoadPersistentImage(path);
			// flag stays true only if every app icon loaded; an empty AppList leaves it true.
			flag = (flag && array[i] != null);
		}
		// If any image is missing, nothing is built and m_AppsLoaded stays false, so the next
		// OpenStore tries loading again.
		if (texture2D != null && flag && texture2D2 != null)
		{
			LanguageManager.Instance.Load2(m_MoreAppsInfo.Languages, true);
			SetupMainGame(texture2D, texture2D2);
			for (int j = 0; j < m_MoreAppsInfo.AppList.Length; j++)
			{
				SetupSecondaryGames(j, array[j]);
			}
			m_RateButton.onClick.AddListener(delegate
			{
				RateApp(m_MoreAppsInfo.RateUrl);
			});
			m_WebsiteButton.onClick.AddListener(OpenWebsite);
			// The coroutine waits until end of frame before reading banner positions.
			StartCoroutine(SetupTextAndScrollRect());
			m_AppsLoaded = true;
		}
	}

	private void SetupMainGame(Texture2D image, Texture2D icon)
	{
		// Each sprite covers the whole texture with a centred pivot.
		m_MainBannerImage.sprite = Sprite.Create(image, new Rect(0f, 0f, image.width, image.height), new Vector2(0.5f, 0.5f));
		m_MainBannerIcon.sprite = Sprite.Create(icon, new Rect(0f, 0f, icon.width, icon.height), new Vector2(0.5f, 0.5f));
		m_MainBannerName.text = m_MoreAppsInfo.MainBannerAppName;
		m_MainBannerDescription.text = m_MoreAppsInfo.MainBannerAppDescriptionKey;
		m_MainBannerDescription.GetComponent<LocalizedText>().ReTranslate();
		SetButtonEvent(m_MainBannerButton, m_MoreAppsInfo.MainBannerClickUrl, m_MoreAppsInfo.MainBannerAppName);
		// Both the banner and its icon open the same store link.
		SetButtonEvent(m_MainBannerIcon.GetComponent<Button>(), m_MoreAppsInfo.MainBannerClickUrl, m_MoreAppsInfo.MainBannerAppName);
		SetVideoButtonEvent(m_MainBannerVideoButton, m_MoreAppsInfo.MainBannerVideoUrl);
	}

	private void SetupSecondaryGames(int i, Texture2D icon)
	{
		MoreAppsButton component = CreateButton(m_MoreAppsInfo.AppList[i].Name).GetComponent<MoreAppsButton>();
		component.m_Icon.sprite = Sprite.Create(icon, new Rect(0f, 0f, icon.width, icon.height), new Vector2(0.5f, 0.5f));
		component.m_AppName.text = m_MoreAppsInfo.AppList[i].Name;
		component.m_Description.text = m_MoreAppsInfo.AppList[i].DescriptionKey;
		component.m_Description.GetComponent<LocalizedText>().ReTranslate();
		// The watch-video button is shown only when the app has a non-empty VideoUrl, matching the
		// check in SetVideoButtonEvent.
		component.m_WatchVideo.gameObject.SetActive(m_MoreAppsInfo.AppList[i].VideoUrl != null && m_MoreAppsInfo.AppList[i].VideoUrl != "");
		SetButtonEvent(component.m_Open, m_MoreAppsInfo.AppList[i].ClickUrl, m_MoreAppsInfo.AppList[i].Name);
		SetButtonEvent(component.m_Icon.GetComponent<Button>(), m_MoreAppsInfo.AppList[i].ClickUrl, m_MoreAppsInfo.AppList[i].Name);
		SetVideoButtonEvent(component.m_WatchVideo, m_MoreAppsInfo.AppList[i].VideoUrl);
	}

	private IEnumerator SetupTextAndScrollRect()
	{
		yield return new WaitForEndOfFrame();
		// Height runs from the top to below the last child: if its anchored y is -500, the height
		// is 500 + 165 + 40 = 705. GetChild needs at least one child under m_BannerParent.
		float num = m_BannerParent.GetChild(m_BannerParent.childCount - 1).GetComponent<RectTransform>().anchoredPosition.y * -1f + 165f + 40f;
		RectTransform component = m_BannerParent.GetComponent<RectTransform>();
		component.sizeDelta = new Vector2(component.sizeDelta.x, num);
		// Places the footer directly below the resized banner area.
		m_Footer.anchoredPosition = new Vector2(0f, component.anchoredPosition.y - num);
		// Continuing the example with the banner area anchored at y = -300, the content height is
		// 300 + 705 + 215 + 200 = 1420.
		m_ScrollContent.sizeDelta = new Vector2(m_ScrollContent.sizeDelta.x, component.anchoredPosition.y * -1f + num + 215f + 200f);
		m_Preloader.SetActive(false);
	}

	private GameObject CreateButton(string pname)
	{
		// Clones the template under the banner parent and activates the clone.
		GameObject gameObject = Instantiate(m_BannerReference, m_BannerParent.transform);
		gameObject.name = pname;
		gameObject.SetActive(true);
		return gameObject;
	}

	private void SetButtonEvent(Button b, string ClickUrl, string AppName)
	{
		// AppName is logged under the ClickURL parameter, and the event is logged, with the URL
		// opened, only inside the KidLock grant delegate.
		b.onClick.AddListener(delegate
		{
			SoundManager.Instance.CreateAudio(PickSounds.Plastic, 0f, false, base.transform, false, null);
			KidLock.Instance.SetAccessGrantedDelegate(delegate
			{
				FirebaseAnalytics.LogEvent("MoreApps_Click", new Parameter("ClickURL", AppName));
				Application.OpenURL(ClickUrl);
			});
			KidLock.Instance.InitLock();
		});
	}

	private void SetVideoButtonEvent(Button b, string ClickUrl)
	{
		// Without a video id no listener is added, so the button does nothing.
		if (!string.IsNullOrEmpty(ClickUrl))
		{
			b.onClick.AddListener(delegate
			{
				// Only one player component may exist on this object; taps while one is attached
				// are ignored.
				if (gameObject.GetComponent<PlayYoutubeFromDeviceMediaPlayer>() == null)
				{
					gameObject.AddComponent<PlayYoutubeFromDeviceMediaPlayer>().PlayVideo("https://youtube.com/watch?v=" + ClickUrl, OnEvent);
				}
			});
		}
	}

	/// <summary>
	/// Player events are received and ignored.
	/// </summary>
	protected void OnEvent(PlayYoutubeEvent e)
	{
	}
}
