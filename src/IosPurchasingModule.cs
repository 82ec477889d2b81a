/*
 * Extends the Unity purchasing module so that, once the store is initialized, players whose App
 * Store receipt shows an original app version from a fixed list get every floor unlocked.
 * Separately, a PlayerPrefs flag under FirstProjectStatus lets UserIdFound unlock the same lock
 * unless NewUserId has already marked the player as not eligible.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.Purchasing.Extension;
using UnityEngine.Purchasing.Security;

public class IosPurchasingModule : UnityPurchasingModule
{
    /// <summary>
    /// Exact strings compared against the receipt's original application version.
    /// </summary>
    private List<string> m_BoughtVersionCodes;

    public override void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        base.OnInitialized(controller, extensions);
        // Runs after base initialization; any exception from decoding or validating the receipt is
        // not caught here and leaves OnInitialized without unlocking.
        if (IsOldVersionBought())
        {
            GlobalLocksManager.Instance.Unlock("unlock_all_floors");
            this.Refresh();
        }
    }

    public bool IsOldVersionBought()
    {
        // Reads the base64 app receipt through a freshly built configuration and decodes it to
        // bytes.
        byte[] data = Convert.FromBase64String(ConfigurationBuilder.Instance(StandardPurchasingModule.Instance(), new IPurchasingModule[0]).Configure<IAppleConfiguration>().appReceipt);
        AppleReceipt receipt = new AppleValidator(AppleTangle.Data()).Validate(data);
        return this.m_BoughtVersionCodes.Contains(receipt.originalApplicationVersion);
    }

    public void UserIdFound()
    {
        string text = PlayerPrefs.GetString("FirstProjectStatus", string.Empty);
        // An absent key reads as the empty default, so a fresh install unlocks; only another
        // stored value, such as NotUnlock from NewUserId, skips the unlock.
        if (text == string.Empty || text == "Unlock")
        {
            if (GlobalLocksManager.Instance != null)
            {
                GlobalLocksManager.Instance.Unlock("unlock_all_floors");
            }
            PlayerPrefs.SetString("FirstProjectStatus", "Unlock");
            PlayerPrefs.Save();
            return;
        }
    }


    public void NewUserId()
    {
        PlayerPrefs.SetString("FirstProjectStatus", "NotUnlock");
        PlayerPrefs.Save();
    }

    public IosPurchasingModule()
    {
        List<string> list = new List<string>();
        list.Add("0");
        list.Add("1");
        list.Add("2");
        list.Add("11");
        list.Add("12");
        list.Add("13");
        list.Add("1.0.4");
        list.Add("22");
        list.Add("24");
        list.Add("25");
        list.Add("27");
        list.Add("28");
        list.Add("29");
        list.Add("30");
        list.Add("33");
        this.m_BoughtVersionCodes = list;
    }
}
