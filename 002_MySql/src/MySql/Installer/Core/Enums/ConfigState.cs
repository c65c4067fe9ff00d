namespace MySql.Installer.Core.Enums
{
  /// <summary>
  /// The state of a product's configuration.
  /// </summary>
  public enum ConfigState
  {
    NotConfigured,
    RetrieveVersion,
    ConfigurationInProgress,
    ConfigurationComplete,
    ConfigurationError,
    ConfigurationSkipped
  }
}
