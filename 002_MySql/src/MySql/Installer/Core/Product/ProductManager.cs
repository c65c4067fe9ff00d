using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using MySql.Installer.Core.Classes;

namespace MySql.Installer.Core.Product
{
  /// <summary>
  /// Knows the products of the catalog and which of them are installed on this machine.
  /// </summary>
  public static class ProductManager
  {
    /// <summary>
    /// The registry key under HKEY_LOCAL_MACHINE that holds a key for each installed product.
    /// </summary>
    public const string PRODUCTS_KEY = @"SOFTWARE\MySQL AB";

    /// <summary>
    /// The catalog file shipped beside the installer.
    /// </summary>
    public static string CatalogFile => Path.Combine(Path.GetDirectoryName(typeof(ProductManager).Assembly.Location), "products.txt");

    /// <summary>
    /// Gets the installed packages, as found by the last <see cref="Load"/>.
    /// </summary>
    public static List<Package.Package> InstalledPackages { get; } = new List<Package.Package>();

    /// <summary>
    /// Reads the catalog (lines of name, title and architecture separated by tabs) and finds the installed products.
    /// </summary>
    public static void Load()
    {
      InstalledPackages.Clear();
      foreach (var fields in File.ReadAllLines(CatalogFile).Where(line => line.Trim().Length > 0 && !line.StartsWith("#")).Select(line => line.Split('\t')))
      {
        var product = new Product { Name = fields[0].Trim(), Title = fields[1].Trim(), Architecture = fields.Length > 2 ? fields[2].Trim() : "x64" };
        var package = new Package.Package(product);
        using (var key = package.OpenRegistryKey())
        {
          if (key == null)
          {
            continue;
          }

          package.NormalizedVersion = Version.Parse(key.GetValue<string>("Version"));
          package.Location = key.GetValue<string>("Location");
        }

        InstalledPackages.Add(package);
      }
    }
  }
}
