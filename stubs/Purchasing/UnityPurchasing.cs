// Stand-in for Unity IAP's UnityPurchasing (UnityEngine.Purchasing): starts purchasing; the products are listed at once, none of them bought.
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
  public static class UnityPurchasing
  {
    public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
    {
      List<Product> products = new List<Product>();
      foreach (ProductDefinition definition in builder.products)
      {
        products.Add(new Product(definition));
      }
      StoreController controller = new StoreController(listener, new ProductCollection(products));
      listener.OnInitialized(controller, controller);
    }

    private class StoreController : IStoreController, IExtensionProvider
    {
      private readonly IStoreListener m_Listener;

      public StoreController(IStoreListener listener, ProductCollection products)
      {
        m_Listener = listener;
        this.products = products;
      }

      public ProductCollection products { get; private set; }

      // There is no store to pay at: a purchase fails, unless test code has marked the product paid.
      public void InitiatePurchase(Product product)
      {
        if (product == null || products.WithID(product.definition.id) == null)
        {
          m_Listener.OnPurchaseFailed(product, PurchaseFailureReason.ProductUnavailable);
        }
        else if (product.hasReceipt)
        {
          m_Listener.ProcessPurchase(new PurchaseEventArgs(product));
        }
        else
        {
          m_Listener.OnPurchaseFailed(product, PurchaseFailureReason.PurchasingUnavailable);
        }
      }
    }
  }
}
