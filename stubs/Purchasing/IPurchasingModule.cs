// Stand-in for Unity IAP's IPurchasingModule (UnityEngine.Purchasing.Extension): a store module handed to the ConfigurationBuilder.
namespace UnityEngine.Purchasing.Extension
{
  public interface IPurchasingModule
  {
  }
}
