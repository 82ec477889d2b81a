// Stand-in for Unity IAP's IExtensionProvider (UnityEngine.Purchasing): no store extensions are offered here.
namespace UnityEngine.Purchasing
{
  public interface IExtensionProvider
  {
  }
}
