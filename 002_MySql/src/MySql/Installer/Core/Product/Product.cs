namespace MySql.Installer.Core.Product
{
  /// <summary>
  /// A product of the catalog: its configuration name, its title and its architecture.
  /// </summary>
  public class Product
  {
    public string Name { get; set; }

    public string Title { get; set; }

    public string Architecture { get; set; }

    public bool IsServer => Name == "mysql-server";
  }
}
