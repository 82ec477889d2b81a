// Stand-in for Unity IAP's IStoreConfiguration (UnityEngine.Purchasing.Extension): a store-specific setting read through ConfigurationBuilder.Configure.
namespace UnityEngine.Purchasing.Extension
{
  public interface IStoreConfiguration
  {
  }
}
