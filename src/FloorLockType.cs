/*
 * Drives one purchasable floor lock: it shows a price, blocks physics while locked, fades a
 * background, and offers buy and watch-ad buttons. GlobalLocksManager decides the state and calls
 * Lock, which switches view, blockers, background fade and dialog together. A buy or ad flow first
 * claims the global busy flag, then goes through the KidLock gate. Every exit from that flow ends
 * in UnlockResult, which releases the flag and asks the manager to refresh all locks. Update only
 * animates the background alpha that Lock and OnEnable set up.
 */
using System;
using UnityEngine;

public class FloorLockType : LockBase
{
    [SerializeField]
    protected SpriteRenderer m_Background;
    [SerializeField]
    protected float m_BackgroundAlphaRamp;
    [SerializeField]
    protected PhysicsBody[] m_Blockers;
    [SerializeField]
    protected Transform m_Dialog;
    [SerializeField]
    protected PhysicsBody[] m_DialogBodies;
    [SerializeField]
    protected Transform m_LockEffectTransform;
    [SerializeField]
    protected TextMesh m_PriceMesh;
    [SerializeField]
    protected GameObject m_PriceLabel;
    [SerializeField]
    protected GameObject[] m_NormalObjects;
    [SerializeField]
    protected GameObject m_NoPurchaseObject;
    protected FloorLockTypeView m_View;
    protected bool m_Locked = true;

    protected bool m_PriceUpdated;

    protected float m_BackgroundAlpha;
    /// <summary>
    /// Fade direction: +1 fades in, -1 fades out, 0 means no fade is running.
    /// </summary>
    protected int m_BackgroundAlphaDirection;

    public override void Start()
    {
        RefreshLabel();
        for (int i = 0; i < m_Blockers.Length; i++)
        {
            m_Blockers[i].Refresh();
        }
        SetView(FloorLockTypeView.Normal);
    }

    /// <summary>
    /// Normal shows the normal objects, NoBuy shows only the no-purchase object, and any other view
    /// hides both. The physics bodies under each object are switched under the tag "e", and scales
    /// are reset to one.
    /// </summary>
    public void SetView(FloorLockTypeView v)
    {
        foreach (GameObject l_GameObject in m_NormalObjects)
        {
            bool l_Enabled = v == FloorLockTypeView.Normal;
            l_GameObject.SetActive(l_Enabled);
            l_GameObject.transform.localScale = Vector3.one;
            StaticRunChilds<PhysicsBody>(l_GameObject.transform, b =>
            {
                b.EnableBy(l_Enabled, "e");
            }, false);
        }
        StaticRunChilds<PhysicsBody>(m_NoPurchaseObject.transform, b =>
        {
            b.EnableBy(v == FloorLockTypeView.NoBuy, "e");
        }, false);
        m_NoPurchaseObject.SetActive(v == FloorLockTypeView.NoBuy);
        m_NoPurchaseObject.transform.localScale = Vector3.one;
    }

    #region Price

    protected void RefreshLabel()
    {
        // An empty price string hides the price label entirely.
        string l_Price = PurchasingManager.Instance.GetPrice(m_MainKey);
        m_PriceLabel.SetActive(l_Price != String.Empty);
        m_PriceMesh.text = l_Price;
    }
    #endregion

    public override void PlayEffect(LockEffectType e)
    {

    }

    protected override void Update()
    {
        // The alpha moves 2 units per second, so a full fade takes about half a second. The drawn
        // alpha is the ramp times the progress, e.g. ramp 0.8 at progress 0.5 gives 0.4. The
        // renderer is switched off only once a fade-out reaches 0.
        if (m_BackgroundAlphaDirection != 0)
        {
            m_BackgroundAlpha += m_BackgroundAlphaDirection * Time.deltaTime * 2;
            m_Background.enabled = true;
            if (m_BackgroundAlphaDirection > 0 && m_BackgroundAlpha >= 1f)
            {
                m_BackgroundAlpha = 1f;
                m_BackgroundAlphaDirection = 0;
            }
            else if (m_BackgroundAlphaDirection < 0 && m_BackgroundAlpha <= 0f)
            {
                m_BackgroundAlpha = 0f;
                m_BackgroundAlphaDirection = 0;
                m_Background.enabled = false;
            }
            m_Background.color = new Color(1, 1, 1, m_BackgroundAlphaRamp * m_BackgroundAlpha);
        }
    }

    public override void Lock(bool locked)
    {
        m_Locked = locked;
        SetView(locked ? FloorLockTypeView.Normal : FloorLockTypeView.Nothing);
        RefreshLabel();
        // When the background is inactive in the hierarchy, no fade is started; its renderer is
        // simply switched on or off.
        if (m_Background.gameObject.activeInHierarchy)
        {
            m_BackgroundAlphaDirection = locked ? 1 : -1;
        }
        else
        {
            m_Background.enabled = locked;
        }
        foreach (PhysicsBody l_Blocker in m_Blockers)
        {
            // The blocker tag includes this instance's hash, so each lock switches only its own
            // claim on a shared blocker. OnEnable and OnDisable use the same tag.
            l_Blocker.EnableBy(m_Locked, "e_" + GetHashCode());
            l_Blocker.Refresh();
        }
        DialogEnable(locked);
        // Both panels are checked for null because they may not exist in the current scene.
        if (CharacterSelection.Instance != null)
        {
            CharacterSelection.Instance.ClosePanel();
        }
        if (InputProcess.Instance != null)
        {
            InputProcess.Instance.ForceAllUp();
        }
    }

    #region Behaviour

    protected void OnEnable()
    {
        RefreshLabel();
        foreach (PhysicsBody l_Blocker in m_Blockers)
        {
            l_Blocker.EnableBy(m_Locked, "e_" + GetHashCode());
            l_Blocker.Refresh();
        }
        // On enable, any fade is skipped: the background snaps straight to its final state, fully
        // drawn if locked or transparent if not.
        m_BackgroundAlphaDirection = 0;
        m_BackgroundAlpha = 1f;
        m_Background.color = new Color(1, 1, 1, m_Locked ? m_BackgroundAlphaRamp * m_BackgroundAlpha : 0);
        m_Background.enabled = m_Locked;
        DialogEnable(m_Locked);
    }

    protected void OnDisable()
    {
        SetView(FloorLockTypeView.Nothing);
        foreach (PhysicsBody l_Blocker in m_Blockers)
        {
            l_Blocker.EnableBy(false, "e_" + GetHashCode());
            l_Blocker.Refresh();
        }
    }

    /// <summary>
    /// The view is cleared before the dialog is toggled, then Normal is restored only when the
    /// dialog is being shown.
    /// </summary>
    protected void DialogEnable(bool e)
    {
        SetView(FloorLockTypeView.Nothing);
        m_Dialog.gameObject.SetActive(e);
        if (e)
        {
            SetView(FloorLockTypeView.Normal);
        }
    }
    #endregion

    #region MainButtons

    protected void DoNoBuy()
    {
        SetView(FloorLockTypeView.Normal);
    }

    protected void DoBuy()
    {
        // SetBusy(true) fails while another flow holds the flag, so a second tap is ignored until
        // UnlockResult releases it.
        if (!GlobalLocksManager.Instance.SetBusy(true))
        {
            return;
        }
        if (PurchasingManager.Instance.IsInitialized())
        {
            DialogEnable(false);
            // The event system stays on while the KidLock gate is open and is turned off once
            // access is granted, before the purchase starts.
            GlobalDestinationManager.Instance.m_EventSystem.enabled = true;
            new SaveLoadRoutineBase().FreeUpMemory();
            KidLock.Instance.SetAccessGrantedDelegate(() =>
            {
                new SaveLoadRoutineBase().FreeUpMemory();
                GlobalDestinationManager.Instance.m_EventSystem.enabled = false;
                // The purchase result arrives in UnlockResult, which releases the busy flag taken
                // above.
                PurchasingManager.Instance.Buy(m_MainKey, UnlockResult);
            });
            KidLock.Instance.SetAccessDeniedDelegate(() =>
            {
                UnlockResult(LockEffectType.UnlockUnsucc);

            });
            KidLock.Instance.InitLock();
        }
        else
        {
            // If purchasing is not initialized, the busy flag is released at once and the
            // no-purchase view is shown.
            UnlockResult(LockEffectType.UnlockUnsucc);
            SetView(FloorLockTypeView.NoBuy);
        }
    }

    protected void DoWatch()
    {
        // The ads check runs first, so the busy flag is claimed only when an ad can actually be
        // shown.
        if (!AdsInitialize.CanWatchAds() || !GlobalLocksManager.Instance.SetBusy(true))
        {
            return;
        }
        DialogEnable(false);
        GlobalDestinationManager.Instance.m_EventSystem.enabled = true;
        new SaveLoadRoutineBase().FreeUpMemory();
        AdsInitialize.Instance.PreloadAd();
        KidLock.Instance.SetAccessGrantedDelegate(() =>
        {
            new SaveLoadRoutineBase().FreeUpMemory();
            AdsInitialize.Instance.WatchAd(UnlockResult);
        });
        KidLock.Instance.SetAccessDeniedDelegate(() =>
        {
            UnlockResult(LockEffectType.UnlockUnsucc);

        });
        KidLock.Instance.InitLock();
    }

    public override void OnCommand(string command)
    {
        // Commands not listed here are ignored.
        switch (command)
        {
            case "BuyLocal":
                DoBuy();
                break;
            case "NoBuyLocal":
                DoNoBuy();
                break;
            case "WatchAds":
                DoWatch();
                break;
        }
    }
    #endregion

    /// <summary>
    /// The result value is not read here. The lock state is recomputed through Refresh, which calls
    /// Lock on every registered lock.
    /// </summary>
    protected void UnlockResult(LockEffectType result)
    {
        GlobalDestinationManager.Instance.m_EventSystem.enabled = false;
        GlobalLocksManager.Instance.SetBusy(false);
        GlobalLocksManager.Instance.Refresh();
    }

    public override bool IsLocked()
    {
        return m_Locked;
    }
}
