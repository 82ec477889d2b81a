// Stand-in for Unity IAP's ProductMetadata (UnityEngine.Purchasing): no store answers here, so price and currency are empty.
namespace UnityEngine.Purchasing
{
  public class ProductMetadata
  {
    public string localizedPriceString { get; private set; }
    public decimal localizedPrice { get; private set; }
    public string isoCurrencyCode { get; private set; }

    public ProductMetadata()
    {
      localizedPriceString = string.Empty;
      localizedPrice = 0;
      isoCurrencyCode = string.Empty;
    }
  }
}
