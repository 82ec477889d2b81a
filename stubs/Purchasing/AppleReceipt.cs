// Stand-in for Unity IAP's AppleReceipt (UnityEngine.Purchasing.Security): the fields of a validated App Store receipt.
namespace UnityEngine.Purchasing.Security
{
  public class AppleReceipt
  {
    public string originalApplicationVersion;
  }
}
