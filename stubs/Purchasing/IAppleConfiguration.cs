// Stand-in for Unity IAP's IAppleConfiguration (UnityEngine.Purchasing): the App Store receipt of this install.
using UnityEngine.Purchasing.Extension;

namespace UnityEngine.Purchasing
{
  public interface IAppleConfiguration : IStoreConfiguration
  {
    string appReceipt { get; }
  }
}
