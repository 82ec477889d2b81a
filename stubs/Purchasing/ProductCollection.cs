// Stand-in for Unity IAP's ProductCollection (UnityEngine.Purchasing): the products the store knows, looked up by id.
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
  public class ProductCollection
  {
    private readonly Product[] m_Products;

    public ProductCollection(IEnumerable<Product> products)
    {
      m_Products = new List<Product>(products).ToArray();
    }

    public Product[] all
    {
      get { return m_Products; }
    }

    public Product WithID(string id)
    {
      foreach (Product p in m_Products)
      {
        if (p.definition.id == id)
        {
          return p;
        }
      }
      return null;
    }
  }
}
