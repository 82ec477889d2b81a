// Stand-in for Unity IAP's generated AppleTangle (UnityEngine.Purchasing.Security): holds no certificate here.
namespace UnityEngine.Purchasing.Security
{
  public class AppleTangle
  {
    public static byte[] Data()
    {
      return new byte[0];
    }
  }
}
