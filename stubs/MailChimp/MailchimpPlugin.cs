// Stand-in for the MailChimp plugin's MailchimpPlugin (MailChimp): no mailing-list server here; addresses are kept for this run only.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine;

namespace MailChimp
{
  public class MailchimpPlugin : MonoBehaviour
  {
    private static MailchimpPlugin s_Instance;
    private static readonly HashSet<string> s_Subscribed = new HashSet<string>(StringComparer.OrdinalIgnoreCase);

    public static MailchimpPlugin Instance
    {
      get
      {
        if (s_Instance == null)
        {
          s_Instance = new GameObject("MailchimpPlugin").AddComponent<MailchimpPlugin>();
        }
        return s_Instance;
      }
    }

    protected void Awake()
    {
      if (s_Instance == null)
      {
        s_Instance = this;
      }
    }

    public bool IsEmail(string email)
    {
      return !string.IsNullOrEmpty(email) && Regex.IsMatch(email.Trim(), @"^[^@\s]+@[^@\s]+\.[^@\s]+$");
    }

    // The callback gets true for an error: here, an address that is already on the list. The list answers a
    // frame later, as the server's answer comes after the request.
    public void AddEmail(string email, Action<bool> callback)
    {
      StartCoroutine(Answer(email, callback));
    }

    private IEnumerator Answer(string email, Action<bool> callback)
    {
      yield return null;
      bool error = !s_Subscribed.Add(email.Trim());
      if (callback != null)
      {
        callback(error);
      }
    }

    public void SubscribeEmail(string email, Action<bool> callback)
    {
      AddEmail(email, callback);
    }
  }
}
