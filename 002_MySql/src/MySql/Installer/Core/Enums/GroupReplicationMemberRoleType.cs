namespace MySql.Installer.Core.Enums
{
  /// <summary>
  /// The role of a server in a group replication group; None when it is in no group.
  /// </summary>
  public enum GroupReplicationMemberRoleType
  {
    None,
    Primary,
    Secondary
  }
}
