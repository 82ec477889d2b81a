// Stand-in for Unity IAP's IStoreController (UnityEngine.Purchasing).
namespace UnityEngine.Purchasing
{
  public interface IStoreController
  {
    ProductCollection products { get; }
    void InitiatePurchase(Product product);
  }
}
