using System.ComponentModel;

namespace MySql.Installer.Core.Enums
{
  /// <summary>
  /// The topology a server instance takes part in.
  /// </summary>
  public enum ServerConfigurationType
  {
    [Description("Standalone Server")]
    Standalone,

    [Description("InnoDB Cluster Sandbox")]
    InnoDbSandbox,

    [Description("InnoDB Cluster Source")]
    InnoDbSource,

    [Description("InnoDB Cluster Replica")]
    InnoDbReplica
  }
}
