// Stand-in for Unity IAP's StandardPurchasingModule (UnityEngine.Purchasing): no store on this machine, so nothing is ever paid.
using System.Collections.Generic;
using UnityEngine.Purchasing.Extension;

namespace UnityEngine.Purchasing
{
  public class StandardPurchasingModule : IPurchasingModule, IAppleConfiguration
  {
    private static StandardPurchasingModule s_Instance;

    // For test code only: ids listed here read as bought (hasReceipt) and their purchase succeeds.
    // Empty by default, and the game never writes to it.
    public static readonly HashSet<string> TestPaidProducts = new HashSet<string>();

    public static StandardPurchasingModule Instance()
    {
      if (s_Instance == null)
      {
        s_Instance = new StandardPurchasingModule();
      }
      return s_Instance;
    }

    // No App Store receipt on this machine.
    public string appReceipt
    {
      get { return string.Empty; }
    }
  }
}
