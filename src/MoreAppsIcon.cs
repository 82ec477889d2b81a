/*
 * Shows a button with a downloaded icon that opens the MoreApps panel. The base loader calls Setup
 * once cached data exists; Setup turns Icon.png into the button sprite and reveals the button with
 * its show animation.
 */
using Firebase.Analytics;
using UnityEngine;
using UnityEngine.UI;

public class MoreAppsIcon : MoreAppsIconBase
{
	public static MoreAppsIcon m_Instance;

	public Button m_Button;

	public Image m_Sprite;

	public OptiTwoStateAnimationController m_Animation;

	protected void Awake()
	{
		InstanceStart(ref m_Instance);
	}

	protected void OnDestroy()
	{
		InstanceStop(ref m_Instance);
	}

	public override void OpenStore()
	{
		// Does nothing if no MoreApps panel is registered; the sound plays only if a SoundManager
		// exists.
		if (MoreApps.Instance != null)
		{
			if (SoundManager.Instance != null)
			{
				SoundManager.Instance.CreateAudio(PickSounds.Plastic, 0f, false, base.transform, false, null);
			}

			FirebaseAnalytics.LogEvent("MoreApps_OpenStore");
			MoreApps.Instance.OpenStore();
		}
	}

	public override void ShowButton(bool value)
	{
		m_Animation.Play(value, false);
	}

	protected override void Setup()
	{
		string persistentPath = GetPersistentPath();
		Texture2D texture2D = LoadPersistentImage(persistentPath + "Icon.png");
		// If the icon file is missing, the button is left untouched.
		if (texture2D != null)
		{
			m_Sprite.sprite = Sprite.Create(texture2D, new Rect(0f, 0f, (float)texture2D.width, (float)texture2D.height), new Vector2(0.5f, 0.5f));
			m_Sprite.SetNativeSize();
			m_Button.onClick.AddListener(OpenStore);
			m_Button.gameObject.SetActive(true);
			ShowButton(true);
		}
	}
}
