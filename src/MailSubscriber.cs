/*
 * Handles the mail subscription form. It hides old status texts, checks internet access and
 * address format, optionally asks KidLock for access, then sends the address through
 * MailchimpPlugin and shows the matching child text.
 */
using MailChimp;
using UnityEngine;

public class MailSubscriber : MonoBehaviour
{
    protected Transform m_Transform;

    public MailSubscriber(Transform t)
    {
        m_Transform = t;
    }

    public void Subscribe(string email, bool kidLock)
    {
        HideSubscribeCallbackText();
        // Each early exit shows exactly one status child, e.g. "TextNoInternet" or "TextBadEmail".
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            m_Transform.Find("TextNoInternet").gameObject.SetActive(true);
            return;
        }
        if (!MailchimpPlugin.Instance.IsEmail(email))
        {
            m_Transform.Find("TextBadEmail").gameObject.SetActive(true);
            return;
        }
        if (kidLock)
        {
            // Only the access-granted path is set here; nothing is sent unless access is granted.
            KidLock.Instance.SetAccessGrantedDelegate(() =>
            {
                MailchimpPlugin.Instance.AddEmail(email, error =>
                {
                    SubscribeCallback(error);
                });
                m_Transform.Find("TextSending").gameObject.SetActive(true);
            });
            KidLock.Instance.InitLock();
        }
        else
        {
            MailchimpPlugin.Instance.AddEmail(email, error =>
            {
                SubscribeCallback(error);
            });
            m_Transform.Find("TextSending").gameObject.SetActive(true);
        }
    }

    private void HideSubscribeCallbackText()
    {
        if (m_Transform != null)
        {
            // Walks every SubscribeState value from NoInternet through Done and hides the child
            // named "Text" plus that value's name. This relies on those values being contiguous
            // and matching the child names; missing children are skipped.
            for (SubscribeState _i = SubscribeState.NoInternet; _i <= SubscribeState.Done; _i++)
            {
                Transform l_Child = m_Transform.Find("Text" + _i);
                if (l_Child != null)
                {
                    l_Child.gameObject.SetActive(false);
                }
            }
        }
    }

    private void SubscribeCallback(bool error)
    {
        HideSubscribeCallbackText();
        // A true flag from the plugin shows "TextSubscribed"; false shows "TextDone".
        if (error)
        {
            m_Transform.Find("TextSubscribed").gameObject.SetActive(true);
        }
        else
        {
            m_Transform.Find("TextDone").gameObject.SetActive(true);
        }
    }
}
