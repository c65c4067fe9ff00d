namespace MySql.Installer.Core.Enums
{
  /// <summary>
  /// The status of a product's package after an operation.
  /// </summary>
  public enum PackageStatus
  {
    Installed,
    Removed
  }
}
