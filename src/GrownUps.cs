/*
 * Drives the parents' panel. Open hands KidLock a callback and starts the lock, so the panel
 * slides in only once the question has been answered. ShowDialog moves the panel horizontally with
 * a tween, switches its camera, updates the Intro state and resizes the scroll content at the end
 * of the frame. Each button handler wired in Awake plays a click sound; the link buttons then log
 * an analytics event and open a URL, while Subscribe passes the typed address to a MailSubscriber.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections;

public class GrownUps : AdvancedMonoBehaviour
{
    public static GrownUps Instance;

    protected MailSubscriber m_Subscriber;
    string m_FaceBookLink { get { return "http://links.example/facebook"; } }

    private string m_WebsiteLink = "https://www.kidsgames.example";
    string m_InstagramLink { get { return "http://links.example/instagram"; } }

    private Camera m_Camera;
    private RectTransform m_Panel;
    private RectTransform m_SlideContent;
    private Button m_SubscribeButton;
    private InputField m_MailInput;


    protected void Awake()
    {
        InstanceStart(ref Instance);

        // Children are found by fixed hierarchy paths, so renaming or moving any of these objects
        // makes Awake throw when it dereferences the missing result.
        m_Camera = transform.Find("Camera").GetComponent<Camera>();
        m_Panel = transform.Find("UI/Panel").GetComponent<RectTransform>();
        m_SlideContent = m_Panel.Find("Scroll View/SlideContent").GetComponent<RectTransform>();

        m_Panel.Find("Back").GetComponent<Button>().onClick.AddListener(Close);
        m_SlideContent.Find("Facebook/ButtonFacebook").GetComponent<Button>().onClick.AddListener(FacebookLike);
        m_SlideContent.Find("Instagram/ButtonInstagram").GetComponent<Button>().onClick.AddListener(InstagramLike);
        m_SlideContent.Find("Footer/Footer").GetComponent<Button>().onClick.AddListener(WebsiteOpen);

        m_MailInput = m_SlideContent.Find("Subscribe/InputSubscribe").GetComponent<InputField>();
        m_SubscribeButton = m_SlideContent.Find("Subscribe/ButtonSubscribe").GetComponent<Button>();
        m_SubscribeButton.onClick.AddListener(Subscribe);
    }

    protected void Subscribe()
    {
        SoundManager.Instance.CreateAudio(PickSounds.Plastic, 0, false, transform);

        // Created on the first press and reused afterwards, so every later subscription goes
        // through the same MailSubscriber, which is tied to the subscribe button's transform.
        if (m_Subscriber == null)
        {
            m_Subscriber = new MailSubscriber(m_SubscribeButton.transform);
        }

        m_Subscriber.Subscribe(m_MailInput.text, false);
    }

    public void Close()
    {
		SoundManager.Instance.CreateAudio(PickSounds.Plastic, 0, false, transform);

        ShowDialog(false);
    }

    public void Open()
    {
        // Replaces any earlier unlock callback; KidLock clears it after one use, so each Open
        // allows at most one showing of the panel.
        KidLock.Instance.SetAccessGrantedDelegate(() =>
        {
            AnalyticsManager.Instance.comLogEvent("Grown_ups_reading_opened", null);

            ShowDialog(true);
        });

        KidLock.Instance.InitLock();
    }

    protected void ShowDialog(bool value)
    {
        // Does nothing until Awake has found the panel.
        if (m_Panel == null) return;

        TweenAnchorPosition tap = m_Panel.GetComponent<TweenAnchorPosition>();

        if (value)
        {
            // The camera and panel are switched on before the slide-in starts; when closing they
            // stay on until the slide-out finishes.
            m_Camera.enabled = true;
            tap.gameObject.SetActive(true);
        }
        
		// The off-screen offset grows with the aspect ratio, e.g. 1920x1080 gives 700 * 1920 /
		// 1080 ≈ 1244.4.
		float width = (700f*Screen.width/Screen.height);

        tap.from = value ? new Vector3(width, 0, 0) : Vector3.zero;
        tap.to = value ? Vector3.zero : new Vector3(width, 0, 0);
        // The closure captures value: after closing it hides the camera and panel, and after
        // opening it disables Intro once the panel is fully in place.
        tap.onFinished = delegate ()
        {
			if (value == false)
			{
				m_Camera.enabled = false;
				tap.gameObject.SetActive(false);
				return;
			}

			Intro.Instance.Disable(true);
        };

        tap.Reset();
        tap.enabled = true;

        // Runs for both opening and closing.
        StartCoroutine(RescaleMethod());

        // Intro is re-enabled as soon as closing starts, while the panel is still sliding out.
        if (value == false)
            Intro.Instance.Enable(GameStateAnimationValue.StartInAnimation);
    }

    protected IEnumerator RescaleMethod()
    {
        // Waits for the end of the frame so the heights it measures include this frame's
        // activation.
        yield return new  WaitForEndOfFrame();
        ResizeScroll();
    }

    void ResizeScroll()
    {
        // Adds up the heights of the direct children only, e.g. children of 300, 200 and 150 give
        // 650; every child must have a RectTransform, and the width is kept.
        float height = 0;
        foreach (Transform trans in m_SlideContent.transform)
        {
            height += trans.GetComponent<RectTransform>().rect.height;
        }

        m_SlideContent.sizeDelta = new Vector2(m_SlideContent.sizeDelta.x, height);
    }

    /// <summary>
    /// This handler and the two below follow the same order: click sound, analytics event, then
    /// URL.
    /// </summary>
    void FacebookLike()
    {
        SoundManager.Instance.CreateAudio(PickSounds.Plastic, 0, false, transform);

        AnalyticsManager.Instance.comLogEvent("Grown_ups_facebook_liked", null);

        Application.OpenURL(m_FaceBookLink);
    }

    void WebsiteOpen()
    {
        SoundManager.Instance.CreateAudio(PickSounds.Plastic, 0, false, transform);

        AnalyticsManager.Instance.comLogEvent("Grown_ups_web_page_opened", null);

        Application.OpenURL(m_WebsiteLink);
    }

    void InstagramLike()
    {
        SoundManager.Instance.CreateAudio(PickSounds.Plastic, 0, false, transform);

        AnalyticsManager.Instance.comLogEvent("Grown_ups_instagram_pressed", null);

        Application.OpenURL(m_InstagramLink);
    }
}
