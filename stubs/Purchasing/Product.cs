// Stand-in for Unity IAP's Product (UnityEngine.Purchasing): listed by the store but never bought (no receipt), unless test code has marked it paid.
namespace UnityEngine.Purchasing
{
  public class Product
  {
    public ProductDefinition definition { get; private set; }
    public ProductMetadata metadata { get; private set; }

    public bool availableToPurchase
    {
      get { return true; }
    }

    public bool hasReceipt
    {
      get { return StandardPurchasingModule.TestPaidProducts.Contains(definition.id); }
    }

    public Product(ProductDefinition definition)
    {
      this.definition = definition;
      metadata = new ProductMetadata();
    }
  }
}
