/*
 * Owns the in-app purchasing object and forwards Buy, GetPrice and IsInitialized to the
 * UnityPurchasingModule on it. Start creates that object as a child only when
 * App.Instance.Services is set. The forwarding methods read m_Object, so they rely on Start having
 * created it.
 */
using UnityEngine;

public class PurchasingManager : AdvancedMonoBehaviour
{

    public static PurchasingManager Instance;

    [SerializeField]
    protected GameObject m_AndroidPurchaser;

    [SerializeField]
    protected GameObject m_IosPurchaser;

    protected GameObject m_Object;
    protected void Awake()
    {
        InstanceStart(ref Instance);
    }

    protected void OnDestroy()
    {
        InstanceStop(ref Instance);
    }

    public override void Start()
    {
        if (!App.Instance.Services)
        {
            return;
        }
        // Instantiates the Android purchaser prefab and parents it under this manager.
        m_Object = Instantiate(m_AndroidPurchaser);
        m_Object.transform.parent = this.transform;

    }

    public UnityPurchasingModule GetModule()
    {
        return m_Object.GetComponent<UnityPurchasingModule>();
    }

    public void Buy(string key, UnlockResultDelegate d)
    {
        UnityPurchasingModule module = m_Object.GetComponent<UnityPurchasingModule>();
        // Without a module, the callback still receives UnlockUnsucc if one was given.
        if (module != null)
        {
            module.Buy(key, d);
        }
        else if (d != null)
        {
            d(LockEffectType.UnlockUnsucc);
        }
    }

    public string GetPrice(string key)
    {
        UnityPurchasingModule module = m_Object.GetComponent<UnityPurchasingModule>();
        if (module != null)
        {
            return module.GetPrice(key);
        }
        // Without a module, the price is an empty string.
        return string.Empty;
    }
    public bool IsInitialized()
    {
        UnityPurchasingModule module = m_Object.GetComponent<UnityPurchasingModule>();
        if (module != null)
        {
            return module.IsInitialized();
        }
        return false;
    }
}
