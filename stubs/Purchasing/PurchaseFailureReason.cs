// Stand-in for Unity IAP's PurchaseFailureReason (UnityEngine.Purchasing).
namespace UnityEngine.Purchasing
{
  public enum PurchaseFailureReason
  {
    PurchasingUnavailable,
    ExistingPurchasePending,
    ProductUnavailable,
    SignatureInvalid,
    UserCancelled,
    PaymentDeclined,
    DuplicateTransaction,
    Unknown
  }
}
