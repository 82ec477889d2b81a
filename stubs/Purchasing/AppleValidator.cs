// Stand-in for Unity IAP's AppleValidator (UnityEngine.Purchasing.Security): no receipt ever validates here.
namespace UnityEngine.Purchasing.Security
{
  public class AppleValidator
  {
    private readonly byte[] m_RootCertificate;

    public AppleValidator(byte[] appleRootCertificate)
    {
      m_RootCertificate = appleRootCertificate;
    }

    public AppleReceipt Validate(byte[] receiptData)
    {
      throw new IAPSecurityException("Receipt is not valid");
    }
  }
}
