// Stand-in for Unity IAP's IStoreListener (UnityEngine.Purchasing): what the store reports back to the game.
namespace UnityEngine.Purchasing
{
  public interface IStoreListener
  {
    void OnInitialized(IStoreController controller, IExtensionProvider extensions);
    void OnInitializeFailed(InitializationFailureReason error);
    PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args);
    void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason);
  }
}
