// Stand-in for Unity IAP's PurchaseProcessingResult (UnityEngine.Purchasing).
namespace UnityEngine.Purchasing
{
  public enum PurchaseProcessingResult
  {
    Complete,
    Pending
  }
}
