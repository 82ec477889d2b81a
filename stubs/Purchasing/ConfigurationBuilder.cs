// Stand-in for Unity IAP's ConfigurationBuilder (UnityEngine.Purchasing): collects the products and store modules to start purchasing with.
using System;
using System.Collections.Generic;
using UnityEngine.Purchasing.Extension;

namespace UnityEngine.Purchasing
{
  public class ConfigurationBuilder
  {
    private readonly List<IPurchasingModule> m_Modules = new List<IPurchasingModule>();
    private readonly List<ProductDefinition> m_Products = new List<ProductDefinition>();

    private ConfigurationBuilder()
    {
    }

    internal List<ProductDefinition> products
    {
      get { return m_Products; }
    }

    public static ConfigurationBuilder Instance(IPurchasingModule first, params IPurchasingModule[] rest)
    {
      ConfigurationBuilder builder = new ConfigurationBuilder();
      builder.m_Modules.Add(first);
      builder.m_Modules.AddRange(rest);
      return builder;
    }

    public ConfigurationBuilder AddProduct(string id, ProductType type)
    {
      m_Products.RemoveAll(p => p.id == id);
      m_Products.Add(new ProductDefinition(id, type));
      return this;
    }

    public T Configure<T>() where T : IStoreConfiguration
    {
      foreach (IPurchasingModule module in m_Modules)
      {
        // Here the module object itself must implement T; Unity IAP instead returns the
        // configuration a module has bound for T.
        if (module is T)
        {
          return (T)(object)module;
        }
      }
      throw new ArgumentException("No store module offers " + typeof(T).Name);
    }
  }
}
