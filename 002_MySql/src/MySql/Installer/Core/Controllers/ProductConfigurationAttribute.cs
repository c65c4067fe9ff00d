using System;

namespace MySql.Installer.Core.Controllers
{
  /// <summary>
  /// Names the product a controller configures, as the catalog names it.
  /// </summary>
  [AttributeUsage(AttributeTargets.Class)]
  public class ProductConfigurationAttribute : Attribute
  {
    public ProductConfigurationAttribute(string name, int version)
    {
      Name = name;
      Version = version;
    }

    public string Name { get; }

    public int Version { get; }
  }
}
