/*
 * Tracks which floor-unlock products the player owns and wraps the Unity IAP store controller.
 * Start begins Unity Purchasing unless it is already initialized or m_Amazon is set. OnInitialized
 * then fills two static fields shared by every IAP instance, and until that happens the receipt
 * and price queries return false, empty or zero. IsFloorLocked combines four unlock sources: a
 * store receipt, a PlayerPrefs key, an ads unlock from AdsController, and a JSON record read once
 * from disk. Purchase outcomes reach callers through single-shot delegates, which are registered
 * before BuyProductID and cleared after they fire.
 */
using System;
using UnityEngine;
using UnityEngine.Purchasing;
using System.IO;

public class IAP : MonoBehaviour, IStoreListener
{
    /// <summary>
    /// Static, so the controller outlives any single IAP object. It stays null until OnInitialized
    /// runs, which is what Start tests before initializing again.
    /// </summary>
    private static UnityEngine.Purchasing.IStoreController m_StoreController;
    private static IExtensionProvider m_StoreExtensionProvider;

    /// <summary>
    /// Saved with JsonUtility as playerInfo.dat under persistentDataPath. Each flag is 0 for locked
    /// and 1 for unlocked, so the record round-trips as plain ints.
    /// </summary>
    [System.Serializable]
    private class PurchaseInfo
    {
        public int UnlockedFloor1;
        public int UnlockedFloor2;
        public int UnlockedFloor3;
        public int UnlockedFloor4;
        public int UnlockedFloorAll;

        /// <summary>
        /// Maps a product id to its flag; an id the switch does not list changes nothing.
        /// </summary>
        public void SetUnlocked( string id )
        {
            switch( id )
            {
                case "unlock_all_floors":
                    UnlockedFloorAll = 1;
                    break;
                case "unlock_1_floor":
                    UnlockedFloor1 = 1;
                    break;
                case "unlock_2_floor":
                    UnlockedFloor2 = 1;
                    break;
                case "unlock_3_floor":
                    UnlockedFloor3 = 1;
                    break;
                case "unlock_4_floor":
                    UnlockedFloor4 = 1;
                    break;
            }
        }

        /// <summary>
        /// Ids the switch does not list fall through to false, meaning this record does not unlock
        /// them.
        /// </summary>
        public bool IsUnlocked( string id )
        {
            switch( id )
            {
                case "unlock_all_floors":
                    return UnlockedFloorAll == 1;
                case "unlock_1_floor":
                    return UnlockedFloor1 == 1;
                case "unlock_2_floor":
                    return UnlockedFloor2 == 1;
                case "unlock_3_floor":
                    return UnlockedFloor3 == 1;
                case "unlock_4_floor":
                    return UnlockedFloor4 == 1;
            }
            return false;
        }
    }

    /// <summary>
    /// Null until Load runs; IsFloorLocked calls Load before it reads this record.
    /// </summary>
    private PurchaseInfo m_PurchaseInfo;
    /// <summary>
    /// Makes Load read the file at most once per instance, so later changes on disk are not picked
    /// up.
    /// </summary>
    private bool         m_Loaded = false;

    /// <summary>
    /// Set in Awake to the most recent instance; IsFloorLocked reads receipts and PlayerPrefs
    /// through it.
    /// </summary>
    public static IAP m_Instance;

    /// <summary>
    /// Each field holds one callback: AddSuccessEvent and AddFailEvent replace it rather than
    /// append to it, and the matching store callback clears it after invoking it.
    /// </summary>
    private ActionDelegate m_PurchaseSuccess;
    private ActionDelegate m_PurchaseFail;

    /// <summary>
    /// When set, InitializePurchasing never contacts the store and both IsFloorLocked overloads
    /// report every floor unlocked.
    /// </summary>
    public bool m_Amazon;

    private void Awake()
    {
        m_Instance = this;
    }

    // Start is called before the first frame update
    void Start()
    {
        // If we haven't set up the Unity Purchasing reference
        if( m_StoreController == null )
        {
            // Because the controller is static, an IAP created in a later scene finds it set and
            // skips this call.
            InitializePurchasing();
        }
    }

    public void InitializePurchasing()
    {
        if( IsInitialized() )
        {
            return;
        }
        
        // The Amazon build returns before building a configuration, so IsInitialized stays false
        // and BuyProductID only logs.
        if(m_Amazon)
        {
            return;
        }

        // Create a builder, first passing in a suite of Unity provided stores.
        var builder = ConfigurationBuilder.Instance( StandardPurchasingModule.Instance() );

        // Add a product to sell / restore by way of its identifier, associating the general identifier
        // with its store-specific identifiers.
        builder.AddProduct( "unlock_all_floors", ProductType.NonConsumable );
        builder.AddProduct( "unlock_1_floor", ProductType.NonConsumable );
        builder.AddProduct( "unlock_2_floor", ProductType.NonConsumable );
        builder.AddProduct( "unlock_3_floor", ProductType.NonConsumable );

        // Kick off the remainder of the set-up with an asynchrounous call, passing the configuration
        // and this class' instance. Expect a response either in OnInitialized or OnInitializeFailed.
        UnityPurchasing.Initialize( this, builder );
    }

    /// <summary>
    /// A floor counts as locked only when none of the four unlock sources applies; any one of them
    /// unlocks it. "unlock_2_floor" is free and returns false before any check. Example: store not
    /// ready (IsBought false), no PlayerPrefs key, no ads unlock and flag 0 gives true.
    /// </summary>
    public bool IsFloorLocked( string id )
    {
        if( id == "unlock_2_floor" )
        {
            return false;
        }

        if( m_Amazon )
        {
            return false;
        }

        // Load guarantees m_PurchaseInfo is non-null before IsUnlocked is called on it.
        Load();

        return !m_Instance.IsBought( id ) &&
               !m_Instance.HasSavedKey( id ) &&
               !AdsController.m_Instance.IsUnlockedWithAds() &&
               !m_PurchaseInfo.IsUnlocked( id );
    }

    /// <summary>
    /// True only when all three ids are locked; unlocking any one of them makes it false.
    /// </summary>
    public bool AllFloorsLocked()
    {
        return IsFloorLocked( "unlock_all_floors" ) && 
               IsFloorLocked( "unlock_1_floor" ) && 
               IsFloorLocked( "unlock_3_floor" );
    }

    /// <summary>
    /// Takes a zero-based floor index. If a FloorLocks component on this object has m_IsFree false,
    /// the floor is reported unlocked without any purchase check.
    /// </summary>
    public bool IsFloorLocked( int floor )
    {
        if( m_Amazon )
        {
            return false;
        }

        FloorLocks fL = GetComponent<FloorLocks>();
        if( fL != null && !fL.m_IsFree )
        {
            return false;
        }

        // Index to id: floor 0 becomes "unlock_1_floor" and floor 2 becomes "unlock_3_floor".
        // Floor 1 maps to the free "unlock_2_floor".
        string id = "unlock_" + ( floor + 1 ) + "_floor";
        return IsFloorLocked( id );
    }

    public bool HasInternet()
    {
        // Any reachability other than NotReachable counts as online; this reports the network type
        // and does not contact a server.
        return !( Application.internetReachability == NetworkReachability.NotReachable );
    }

    /// <summary>
    /// Writes the purchase record first, then sets the key; HasSavedKey tests only that the key
    /// exists, so the stored value does not matter.
    /// </summary>
    public void SaveKey( string key )
    {
        Save();
        PlayerPrefs.SetInt( key, 1 );
    }

    public bool HasSavedKey( string key )
    {
        return PlayerPrefs.HasKey( key );
    }

    /// <summary>
    /// OnInitialized sets both fields together, so either both are null or both are set.
    /// </summary>
    public bool IsInitialized()
    {
        return m_StoreController != null && m_StoreExtensionProvider != null;
    }

    /// <summary>
    /// Before initialization it reports not bought. After that it reads the receipt flag of the
    /// product with that id.
    /// </summary>
    public bool IsBought( string id )
    {
        if( m_StoreController == null )
        {
            return false;
        }

        return m_StoreController.products.WithID( id ).hasReceipt;
    }

    /// <summary>
    /// Returns the store's localized price text, or an empty string when the store, its product
    /// list or the product is missing, so the UI can show a blank.
    /// </summary>
    public string GetPrice( string id )
    {
        if( m_StoreController == null )
        {
            return string.Empty;
        }

        if( m_StoreController.products == null )
        {
            return string.Empty;
        }

        if( m_StoreController.products.WithID( id ) == null )
        {
            return string.Empty;
        }

        return m_StoreController.products.WithID( id ).metadata.localizedPriceString;
    }

    /// <summary>
    /// Uses the same three guards as GetPrice, with 0 as the not-available value.
    /// </summary>
    public decimal GetPriceDecimal( string id )
    {
        if( m_StoreController == null )
        {
            return 0;
        }

        if( m_StoreController.products == null )
        {
            return 0;
        }

        if( m_StoreController.products.WithID( id ) == null )
        {
            return 0;
        }

        return m_StoreController.products.WithID( id ).metadata.localizedPrice;
    }

    /// <summary>
    /// The ISO currency code is taken from the "unlock_all_floors" product, so it is empty whenever
    /// that product cannot be found.
    /// </summary>
    public string GetCurrency()
    {
        if( m_StoreController == null )
        {
            return string.Empty;
        }

        if( m_StoreController.products == null )
        {
            return string.Empty;
        }

        if( m_StoreController.products.WithID( "unlock_all_floors" ) == null )
        {
            return string.Empty;
        }

        return m_StoreController.products.WithID( "unlock_all_floors" ).metadata.isoCurrencyCode;
    }

    public void AddSuccessEvent( ActionDelegate ad )
    {
        m_PurchaseSuccess = ad;
    }

    public void AddFailEvent( ActionDelegate ad )
    {
        m_PurchaseFail = ad;
    }

    /// <summary>
    /// The result arrives later in ProcessPurchase or OnPurchaseFailed. If the store is not ready
    /// or the product cannot be bought, this only logs, neither callback runs, and any registered
    /// delegates stay pending.
    /// </summary>
    public void BuyProductID( string productId )
    {
        if( IsInitialized() )
        {
            Product product = m_StoreController.products.WithID( productId );

            if( product != null && product.availableToPurchase )
            {
                Debug.Log( string.Format( "Purchasing product asychronously: '{0}'", product.definition.id ) );
                // ... buy the product. Expect a response either through ProcessPurchase or OnPurchaseFailed asynchronously.
                m_StoreController.InitiatePurchase( product );
            }
            else
            {
                Debug.Log( "BuyProductID: FAIL. Not purchasing product, either is not found or is not available for purchase" );
            }
        }
        else
        {
            Debug.Log( "BuyProductID FAIL. Not initialized." );
        }
    }

    public void OnInitialized( IStoreController controller, IExtensionProvider extensions )
    {
        // Purchasing has succeeded initializing. Collect our Purchasing references.
        m_StoreController = controller;
        // These two references are what IsInitialized and all the price and receipt queries depend
        // on.
        m_StoreExtensionProvider = extensions;
    }

    public void OnInitializeFailed( InitializationFailureReason error )
    {
        // Purchasing set-up has not succeeded. Check error for reason. Consider sharing this reason with the user.
        Debug.Log( "OnInitializeFailed InitializationFailureReason:" + error );
    }

    /// <summary>
    /// Runs the success delegate for any product without reading args. It returns Complete so the
    /// store finishes the transaction, and it does not write PurchaseInfo, so ownership comes from
    /// the receipt.
    /// </summary>
    public PurchaseProcessingResult ProcessPurchase( PurchaseEventArgs args )
    {
        if( m_PurchaseSuccess != null )
        {
            m_PurchaseSuccess();
            // Cleared so a later purchase cannot reuse this caller's callback.
            m_PurchaseSuccess = null;
        }

        return PurchaseProcessingResult.Complete;
    }

    public void OnPurchaseFailed( Product product, PurchaseFailureReason failureReason )
    {
        // A product purchase attempt did not succeed. Check failureReason for more detail. Consider sharing 
        // this reason with the user to guide their troubleshooting actions.

        Debug.Log( failureReason );

        if( m_PurchaseFail != null )
        {
            m_PurchaseFail();
            // Cleared after the call, so the failure callback also fires at most once per
            // registration.
            m_PurchaseFail = null;
        }
    }

    public void Save()
    {
        // Overwrites the whole file with the current record.
        string json = JsonUtility.ToJson( m_PurchaseInfo );
        File.WriteAllText( Application.persistentDataPath + "/playerInfo.dat", json );
    }

    public void Load()
    {
        if( m_Loaded )
        {
            return;
        }
        m_Loaded = true;

        // A missing file, invalid JSON or a null result each leave a fresh record with every flag
        // 0.
        if( File.Exists( Application.persistentDataPath + "/playerInfo.dat" ) )
        {
            try
            {
                m_PurchaseInfo = JsonUtility.FromJson<PurchaseInfo>( File.ReadAllText( Application.persistentDataPath + "/playerInfo.dat" ) );
            }
            catch( ArgumentException )
            {
                // JsonUtility.FromJson throws ArgumentException on malformed JSON; nulling here
                // sends that case to the fresh-record branch below.
                m_PurchaseInfo = null;
            }

            if( m_PurchaseInfo == null )
            {
                m_PurchaseInfo = new PurchaseInfo();
            }
        }
        else
        {
            m_PurchaseInfo = new PurchaseInfo();
        }
    }
}
