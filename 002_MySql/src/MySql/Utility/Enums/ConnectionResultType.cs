using System.ComponentModel;

namespace MySql.Utility.Enums
{
  /// <summary>
  /// The result of a connection attempt to a server.
  /// </summary>
  public enum ConnectionResultType
  {
    [Description("Connection succeeded.")]
    Success,

    [Description("Connection succeeded.")]
    ConnectionSuccess = Success,

    [Description("Access denied: the user name or password is wrong.")]
    WrongPassword,

    [Description("Could not connect: the server is not running or cannot be reached.")]
    HostNotRunning,

    [Description("Could not connect to the server.")]
    ConnectionError
  }
}
