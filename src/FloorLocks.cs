/*
 * Manages floor lock overlays in the free build, where each m_LockContent entry is hidden once its
 * floor is unlocked. Start does this work only when m_IsFree is set. It registers product keys,
 * shows or hides ad buttons from remote config or the Amazon flag, and wires the buttons. It then
 * waits for IAP to initialise before applying purchased unlocks. Every button press passes through
 * KidLock first. A rewarded video unlocks all floors, and Update polls AdsController so that, when
 * the unlock ends, the lock animation replays InitLocks.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using Firebase.Analytics;
using Firebase.RemoteConfig;
using UnityEngine.Events;

public class FloorLocks : MonoBehaviour {

	public GameObject[] m_LockContent;

	public InteractableObject[] m_FloorButtons;
	public InteractableObject[] m_UnlockAllButtons;
	public InteractableObject[] m_AdsButtons;
	public InteractableObject[] m_IOSButtons;

	public TweenAnchorPosition m_AdsTimerTween;
	public Text m_AdsTimer;

	public string m_StoreLinkIOS;

	/// <summary>
	/// Maps each UnlockType to its store product id; filled by InitKeys before any button or price
	/// lookup uses it.
	/// </summary>
	Dictionary<UnlockType, string> m_PurchaseKeys = new Dictionary<UnlockType, string>();

	/// <summary>
	/// Accumulates frame time so Update does its checks about once a second instead of every frame.
	/// </summary>
	float m_SecondsTimer;
	public bool m_CurrentlyUnlockedWithAds;

	Transform m_LockAnimation;
	Transform m_UnlockAnimation;

	public bool m_IsAmazon;
	public bool m_IsFree;

	public List<string> m_CountriesWithoutAds = new List<string>();

	void Start()
	{
		InitKeys();

		if(m_IsFree)
		{
			m_LockAnimation = transform.Find("LockAnimation");
			m_UnlockAnimation = transform.Find("UnlockAnimation");

			if(m_IsAmazon)
			{
				DisableAds();
			}
			else
			{
				// If remote config is not fetched yet, CheckCountryForAds is chained onto the
				// fetch callback with Delegate.Combine, so existing handlers keep running.
				if(InitRemoteConfig.Instance.m_DataFetched)
				{
					CheckCountryForAds(true);
				}
				else
					InitRemoteConfig.Instance.m_OnDataFetched = (UnityAction<bool>)System.Delegate.
					Combine(InitRemoteConfig.Instance.m_OnDataFetched, new UnityAction<bool>(CheckCountryForAds));
			}

			InitButtons();
			StartCoroutine(InitLocks());
			InitAds();

			// An ad unlock still running when this starts shows the countdown timer immediately.
			if(AdsController.m_Instance.IsUnlockedWithAds())
			{
				m_CurrentlyUnlockedWithAds = true;
				EnableAdsTimer(true);
			}

			// A finished cross-promotion video grants the same reward as an IronSource rewarded
			// video.
			CrossPromoteVideo.m_Instance.SetFinishAction(UnlockWithAds);
		}
	}

	public void CheckCountryForAds(bool newData)
	{
		// The remote CanWatchAds flag decides ad button visibility and is also recorded as an
		// analytics user property.
		bool can = FirebaseRemoteConfig.GetValue("CanWatchAds").BooleanValue;

		Debug.LogWarning("Can watch ads: " + can);

		if(can)
		{
			FirebaseAnalytics.SetUserProperty("CanSeeAds", "True");
			EnableAds();
		}
		else
		{
			FirebaseAnalytics.SetUserProperty("CanSeeAds", "False");
			DisableAds();
		}
	}

	void DisableAds()
	{
		for(int i = 0; i < m_AdsButtons.Length; i ++)
		{
			m_AdsButtons[i].gameObject.SetActive(false);
		}
	}

	void EnableAds()
	{
		for(int i = 0; i < 3; i ++)
		{
			m_AdsButtons[i].gameObject.SetActive(true);
		}
	}

	void Update()
	{
		if(m_SecondsTimer > 1f)
		{
			if(m_CurrentlyUnlockedWithAds)
			{
				m_AdsTimer.text = AdsController.m_Instance.GetTimeleftString();
			}

			// Catches the moment the ad unlock expires; clearing the flag first makes the lock
			// animation play only once.
			if(!AdsController.m_Instance.IsUnlockedWithAds() && m_CurrentlyUnlockedWithAds)
			{
				m_CurrentlyUnlockedWithAds = false;
				PlayLockAnimation();
			}

			m_SecondsTimer = 0f;
		}
		else
			m_SecondsTimer += Time.deltaTime;
	}

	void InitKeys()
	{
		m_PurchaseKeys.Add(UnlockType.Unlock_floor1, "unlock_1_floor");
		m_PurchaseKeys.Add(UnlockType.Unlock_floor2, "unlock_2_floor");
		m_PurchaseKeys.Add(UnlockType.Unlock_floor3, "unlock_3_floor");
		m_PurchaseKeys.Add(UnlockType.Unlock_all, "unlock_all_floors");
	}

	void InitButtons()
	{
		for(int i = 0; i < m_IOSButtons.Length; i ++)
		{
			m_IOSButtons[i].gameObject.SetActive(false);
		}

		// Each iteration copies i into tempI so every click lambda keeps its own index instead of
		// the shared loop variable; floor button i is priced and bought as UnlockType i.
		for(int i = 0; i < m_FloorButtons.Length; i ++)
		{
			//normal floor buttons
			int tempI = i;

			SetupButtonTweens(m_FloorButtons[tempI], 74f, 70f);
			SetupButtonAvailability(m_FloorButtons[tempI], false);
			ApplyButtonPrice(m_FloorButtons[i].gameObject, (UnlockType)i);
			ApplyButtonClickAction(()=> {
				Debug.Log("button");
				BuyFloor(tempI);	
			}
			, m_FloorButtons[tempI]);
		}

		// Every unlock-all button buys id 4, which casts to Unlock_all.
		for(int i = 0; i < m_UnlockAllButtons.Length; i ++)
		{
			//unlock all buttons
			int tempI = i;

			SetupButtonTweens(m_UnlockAllButtons[tempI], 74f, 70f);
			SetupButtonAvailability(m_UnlockAllButtons[tempI], false);
			ApplyButtonPrice(m_UnlockAllButtons[i].gameObject, UnlockType.Unlock_all);
			ApplyButtonClickAction(()=> {
				Debug.Log("button");
				BuyFloor(4);	
			}
			, m_UnlockAllButtons[tempI]);
		}

		for(int i = 0; i < m_AdsButtons.Length; i ++)
		{
			//ads buttons
			int tempI = i;

			SetupButtonTweens(m_AdsButtons[tempI], 74f, 70f);
			SetupButtonAvailability(m_AdsButtons[tempI], true);
			// Ad buttons pass an empty actionBefore, so a press only disables buttons and opens
			// KidLock before ShowAd runs.
			ApplyButtonClickAction(()=> {
				ShowAd();
			}, m_AdsButtons[tempI], ()=> {
			});
		}
	}

	IEnumerator InitLocks()
	{
		// Lock state is known only after IAP initialises, so the coroutine polls once per frame.
		while(!IAP.m_Instance.IsInitialized())
		{
			yield return null;
		}

		string productName = "unlock_all_floors";

		// Owning the all-floors product unlocks everything; otherwise each product unlock_1_floor
		// to unlock_3_floor decides its own overlay.
		if(!IAP.m_Instance.IsFloorLocked(productName))
		{
			UnlockFloor(4);	
		}
		else
			for (int i = 0; i < 3; i ++)
			{
				string k = "unlock_" + (i + 1) + "_floor";
				if(!IAP.m_Instance.IsFloorLocked(k))
				{
					UnlockFloor(i);	
				}
				else
				{
					LockFloor(i);
				}
			}

		// Floor index 1 is then unlocked whatever the purchase state.
		UnlockFloor(1);
	}

	void InitAds()
	{
		IronSourceEvents.onRewardedVideoAdRewardedEvent += RewardedVideoAdRewardedEvent;	
	}

	void RewardedVideoAdRewardedEvent(IronSourcePlacement placement)
	{
		UnlockWithAds();
	}

	public void UnlockWithAds()
	{
		// Reached from the IronSource reward event and the cross-promotion finish action; unlocks
		// all floors and records the watch time through AdsController.
		m_CurrentlyUnlockedWithAds = true;

		PlayUnlockAnimation();
		UnlockFloor(4);
		AdsController.m_Instance.SetTimeWatched();
	}

	void PlayLockAnimation()
	{
		// When the lock animation finishes, InitLocks reruns to re-lock every floor that was not
		// bought.
		m_LockAnimation.Find("Scale").GetComponent<TweenScale>().onFinished = 
			()=>
		{
			StartCoroutine(InitLocks());
		};

		m_LockAnimation.gameObject.SetActive(true);
		EnableAdsTimer(false);
	}

	void PlayUnlockAnimation()
	{
		EnableAdsTimer(true);
		m_UnlockAnimation.gameObject.SetActive(true);
	}

	void EnableAdsTimer(bool value)
	{
		if(value)
			m_AdsTimerTween.gameObject.SetActive(true);

		// Showing slides the timer from y 30 to -25 and hiding reverses it; the object is
		// activated only when showing.
		m_AdsTimerTween.from = new Vector3(-270f, value ? 30 : -25, 0);
		m_AdsTimerTween.to = new Vector3(-270f, value ? -25 : 30, 0);

		m_AdsTimerTween.Reset();
		m_AdsTimerTween.Play(true);
	}

	bool CanWatchAdd()
	{
		// Needs internet plus either an IronSource rewarded video or a ready cross-promotion
		// video.
		return IAP.m_Instance.HasInternet() && (IronSource.Agent.isRewardedVideoAvailable() || CrossPromoteVideo.m_Instance.IsReady());
	}

	public void ShowAd()
	{
		// Cross-promotion is preferred while CanShowAdToday allows it, then IronSource; a ready
		// cross-promotion video is still the last fallback when CanShowAdToday returns false.
		if(CrossPromoteVideo.m_Instance.IsReady() && CrossPromoteVideo.m_Instance.CanShowAdToday())
		{
			CrossPromoteVideo.m_Instance.Play();
		}
		else if(IronSource.Agent.isRewardedVideoAvailable())
		{
			IronSource.Agent.showRewardedVideo("DefaultRewardedVideo");		
		}
		else if(CrossPromoteVideo.m_Instance.IsReady())
		{
			CrossPromoteVideo.m_Instance.Play();		
		}
	}

	void BuyFloor(int id)
	{
		// The success callback is registered before the purchase starts; it hides the overlay and
		// saves the product key. Ids 0 to 2 and 4 have keys, and any other id throws
		// KeyNotFoundException.
		IAP.m_Instance.AddSuccessEvent(()=> {
			UnlockFloor(id);
			IAP.m_Instance.SaveKey(m_PurchaseKeys[(UnlockType)id]);
		});

		IAP.m_Instance.BuyProductID(m_PurchaseKeys[(UnlockType)id]);
	}

	void UnlockFloor(int id)
	{
		// Id 4 hides every overlay; any other id must be a valid m_LockContent index.
		if(id == 4)
		{
			//unlock all
			for(int i = 0; i < m_LockContent.Length; i ++)
			{
				m_LockContent[i].SetActive(false);
			}
		}
		else
			m_LockContent[id].SetActive(false);
	}

	void LockFloor(int id)
	{
		m_LockContent[id].SetActive(true);
	}

	/// <summary>
	/// Disables the buttons when pinpad is ON so player won't unlock floors 
	/// bypassing pinpad by waiting.
	/// </summary>
	void EnableButtons(bool value)
	{
		for (int i = 0; i < m_FloorButtons.Length; i++) 
		{
			m_FloorButtons[i].RunChilds<PhysicsBody>(b => { b.EnableBy(value, "FloorLocks"); b.Refresh(); });
		}

		for (int i = 0; i < m_UnlockAllButtons.Length; i++) 
		{
			m_UnlockAllButtons[i].RunChilds<PhysicsBody>(b => { b.EnableBy(value, "FloorLocks"); b.Refresh(); });
		}

		for (int i = 0; i < m_AdsButtons.Length; i++) 
		{
			m_AdsButtons[i].RunChilds<PhysicsBody>(b => { b.EnableBy(value, "FloorLocks"); b.Refresh(); });
		}

		for(int i = 0; i < m_IOSButtons.Length; i ++)
		{
			m_IOSButtons[i].RunChilds<PhysicsBody>(b => { b.EnableBy(value, "FloorLocks"); b.Refresh(); });
		}
	}

	void ApplyButtonClickAction(ActionDelegate action, InteractableObject obj, ActionDelegate actionBefore = null)
	{
		// On press, the optional actionBefore runs, all buttons are disabled and KidLock opens;
		// granted access re-enables the buttons and runs the action, denied access only re-enables
		// them.
		obj.GetComponent<MovingObject>().AddEvent(ActionType.Down, obj.gameObject, ()=> {
			if (actionBefore != null)
				actionBefore();

			EnableButtons(false);

			KidLock.Instance.SetAccessGrantedDelegate(()=> {
				EnableButtons(true);

				if(action != null)
					action();
			});

			KidLock.Instance.SetAccessDeniedDelegate(()=> {
				EnableButtons(true);
			});

			KidLock.Instance.InitLock();
		}, 1);
	}

	void SetupButtonTweens(InteractableObject g, float pressed = 1.1f, float idle = 1f)
	{	
	}

	void SetupButtonAvailability(InteractableObject g, bool adsButton)
	{
		if(adsButton)
		{
			// Whenever no video can be watched, the check greys the sprite, shows TextNotAvailable
			// and disables the button's physics bodies.
			g.GetComponent<ActionOnUpdate>().SetAction(()=> {
				bool canWatchVideo = CanWatchAdd();

				g.transform.Find("TextNotAvailable").gameObject.SetActive(!canWatchVideo);

				g.RunChilds<PhysicsBody>(b => { b.EnableBy(canWatchVideo, "FloorLocks"); b.Refresh(); });
				g.GetComponent<SpriteRenderer>().color = canWatchVideo ? Color.white : Color.grey;

				return canWatchVideo;
			});
		}
	}

	void ApplyButtonPrice(GameObject g, UnlockType type)
	{	
		// Prices are requested only if internet is present at setup; otherwise the price text is
		// left as it is.
		if(IAP.m_Instance.HasInternet())
			StartCoroutine(PriceCoroutine(g, type));
	}

	IEnumerator PriceCoroutine(GameObject g, UnlockType type)
	{
		while(!IAP.m_Instance.IsInitialized())
		{
			yield return null;
		}
		g.transform.Find("TextPrice").GetComponent<TextMesh>().text = IAP.m_Instance.GetPrice(m_PurchaseKeys[type]);
	}

	void ScaleUp(GameObject g, float target)
	{
		TweenScale[] scales = g.GetComponents<TweenScale>();

		// Tweens from the current scale to a uniform target using the last TweenScale on the
		// object; with no TweenScale, the indexing throws.
		scales[scales.Length - 1].from = g.transform.localScale;
		scales[scales.Length - 1].to = Vector3.one * target;
		scales[scales.Length - 1].Reset();
		scales[scales.Length - 1].Play(true);
	}
}

public enum UnlockType
{
	Unlock_floor1,
	Unlock_floor2,
	Unlock_floor3,
	Unlock_all = 4,
}
