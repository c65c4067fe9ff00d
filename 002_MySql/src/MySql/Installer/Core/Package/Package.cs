using System;
using System.Linq;
using Microsoft.Win32;
using MySql.Installer.Core.Controllers;

namespace MySql.Installer.Core.Package
{
  /// <summary>
  /// An installed product: its version, install folder and configuration controller.
  /// </summary>
  public class Package
  {
    private ProductConfigurationController _controller;

    public Package(Product.Product product)
    {
      Product = product;
    }

    public Product.Product Product { get; }

    public Version NormalizedVersion { get; set; }

    /// <summary>
    /// Gets or sets the install folder.
    /// </summary>
    public string Location { get; set; }

    public bool IsInstalled
    {
      get
      {
        using (var key = OpenRegistryKey())
        {
          return key != null;
        }
      }
    }

    /// <summary>
    /// Gets the product's controller, created from its [ProductConfiguration] and initialized on first use.
    /// </summary>
    public ProductConfigurationController Controller
    {
      get
      {
        if (_controller == null)
        {
          var type = typeof(Package).Assembly.GetTypes().FirstOrDefault(t => ((ProductConfigurationAttribute)Attribute.GetCustomAttribute(t, typeof(ProductConfigurationAttribute)))?.Name == Product.Name);
          if (type == null)
          {
            return null;
          }

          _controller = (ProductConfigurationController)Activator.CreateInstance(type);
          _controller.Package = this;
          _controller.Init();
        }

        return _controller;
      }
    }

    /// <summary>
    /// The path of the product's key under HKEY_LOCAL_MACHINE.
    /// </summary>
    public string RegistryKeyPath => Core.Product.ProductManager.PRODUCTS_KEY + @"\" + Product.Title;

    public RegistryKey OpenRegistryKey() => Registry.LocalMachine.OpenSubKey(RegistryKeyPath);
  }
}
