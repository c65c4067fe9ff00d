using System;
using MySql.Data.MySqlClient;
using MySql.Installer.Core.Enums;
using MySql.Installer.Core.Models.DataModels;
using MySql.Utility.Classes.Logging;
using MySql.Utility.Enums;

namespace MySql.Utility.Classes.MySql
{
  /// <summary>
  /// A server reached over TCP/IP with a user account.
  /// </summary>
  public class MySqlServerInstance
  {
    /// <summary>
    /// The server error code for a refused user name or password.
    /// </summary>
    private const int ACCESS_DENIED_ERROR = 1045;

    /// <summary>
    /// The client error code for a host that cannot be reached.
    /// </summary>
    private const int UNABLE_TO_CONNECT_ERROR = 1042;

    public MySqlServerInstance(uint port, ServerUser userAccount)
    {
      Port = port;
      UserAccount = userAccount;
    }

    public uint Port { get; set; }

    public ServerUser UserAccount { get; set; }

    /// <summary>
    /// Gets the group replication role found by the last <see cref="CanConnect"/> that asked for it.
    /// </summary>
    public GroupReplicationMemberRoleType GroupReplicationMemberRole { get; private set; }

    /// <summary>
    /// Tries to connect with the user account.
    /// </summary>
    /// <param name="retrieveGroupReplicationRole">Whether to read the server's group replication role.</param>
    public virtual ConnectionResultType CanConnect(bool retrieveGroupReplicationRole = false)
    {
      try
      {
        using (var connection = new MySqlConnection(GetConnectionString()))
        {
          connection.Open();
          if (retrieveGroupReplicationRole)
          {
            GroupReplicationMemberRole = GetGroupReplicationMemberRole(connection);
          }
        }

        return ConnectionResultType.Success;
      }
      catch (MySqlException ex) when (ex.Number == ACCESS_DENIED_ERROR)
      {
        return ConnectionResultType.WrongPassword;
      }
      catch (MySqlException ex)
      {
        Logger.LogException(ex);
        return ex.Number == UNABLE_TO_CONNECT_ERROR ? ConnectionResultType.HostNotRunning : ConnectionResultType.ConnectionError;
      }
    }

    /// <summary>
    /// Tells whether the server is read-only.
    /// </summary>
    /// <returns>Null when it cannot be read.</returns>
    public virtual bool? IsReadOnly()
    {
      try
      {
        using (var connection = new MySqlConnection(GetConnectionString()))
        {
          connection.Open();
          return Convert.ToInt32(new MySqlCommand("SELECT @@GLOBAL.read_only", connection).ExecuteScalar()) != 0;
        }
      }
      catch (Exception ex)
      {
        Logger.LogException(ex);
        return null;
      }
    }

    /// <summary>
    /// Validates a host name or IP address.
    /// </summary>
    /// <returns>The error, or null when it is valid.</returns>
    public static string ValidateHostNameOrIpAddress(string hostName, ValidHostNameType validType)
    {
      if (string.IsNullOrWhiteSpace(hostName))
      {
        return "A host name or IP address is required.";
      }

      var kind = Uri.CheckHostName(hostName.Trim());
      return kind == UriHostNameType.Dns || kind == UriHostNameType.IPv4 || kind == UriHostNameType.IPv6 ? null : "The host name or IP address is not valid.";
    }

    /// <summary>
    /// Validates a TCP/IP port number.
    /// </summary>
    /// <param name="port">The port's text.</param>
    /// <param name="isLocalPort">Whether the port is opened on this machine, so it must be free.</param>
    /// <param name="portInUseAllowed">A port that may be in use, such as the one a product already listens on.</param>
    /// <param name="isRequired">Whether an empty text is an error.</param>
    /// <returns>The error, or null when it is valid.</returns>
    public static string ValidatePortNumber(string port, bool isLocalPort, string portInUseAllowed, bool isRequired)
    {
      if (string.IsNullOrWhiteSpace(port))
      {
        return isRequired ? "A port number is required." : null;
      }

      if (!uint.TryParse(port.Trim(), out var number) || number < 1 || number > 65535)
      {
        return "The port number must be a number between 1 and 65535.";
      }

      if (!isLocalPort || port.Trim() == portInUseAllowed)
      {
        return null;
      }

      try
      {
        var listener = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Any, (int)number);
        listener.Start();
        listener.Stop();
        return null;
      }
      catch (System.Net.Sockets.SocketException)
      {
        return $"The port {number} is already in use.";
      }
    }

    /// <summary>
    /// Validates a user name: at most 32 characters, without quotes.
    /// </summary>
    /// <returns>The error, or null when it is valid.</returns>
    public static string ValidateUserName(string userName, bool isRequired)
    {
      if (string.IsNullOrWhiteSpace(userName))
      {
        return isRequired ? "A user name is required." : null;
      }

      if (userName.Length > 32)
      {
        return "A user name can have at most 32 characters.";
      }

      return userName.IndexOfAny(new[] { '\'', '"', '`' }) >= 0 ? "A user name cannot hold quotes." : null;
    }

    protected string GetConnectionString()
    {
      var builder = new MySqlConnectionStringBuilder
      {
        Server = string.IsNullOrEmpty(UserAccount.Host) ? "localhost" : UserAccount.Host,
        Port = Port,
        UserID = UserAccount.Username,
        Password = UserAccount.Password,
        Pooling = false,
        ConnectionTimeout = 10
      };
      return builder.ConnectionString;
    }

    private static GroupReplicationMemberRoleType GetGroupReplicationMemberRole(MySqlConnection connection)
    {
      try
      {
        var role = new MySqlCommand("SELECT MEMBER_ROLE FROM performance_schema.replication_group_members WHERE MEMBER_ID = @@server_uuid", connection).ExecuteScalar() as string;
        return Enum.TryParse(role, true, out GroupReplicationMemberRoleType result) ? result : GroupReplicationMemberRoleType.None;
      }
      catch (MySqlException ex)
      {
        Logger.LogException(ex);
        return GroupReplicationMemberRoleType.None;
      }
    }
  }
}
