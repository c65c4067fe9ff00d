namespace MySql.Installer.Core.Enums
{
  /// <summary>
  /// The status of a configuration or remove step.
  /// </summary>
  public enum ConfigurationStepStatus
  {
    NotStarted,
    Started,
    Complete,
    Failed
  }
}
