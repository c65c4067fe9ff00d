using MySql.Utility.Enums;

namespace MySql.Installer.Core.Models.DataModels
{
  /// <summary>
  /// A server account: its name, password, authentication plug-in and the host it connects from.
  /// </summary>
  public class ServerUser
  {
    public ServerUser()
    {
    }

    public ServerUser(string username, string password, MySqlAuthenticationPluginType authenticationPlugin, string host, string roleId)
    {
      Username = username;
      Password = password;
      AuthenticationPlugin = authenticationPlugin;
      Host = host;
      RoleId = roleId;
    }

    public string Username { get; set; }

    public string Password { get; set; }

    public MySqlAuthenticationPluginType AuthenticationPlugin { get; set; }

    public string Host { get; set; }

    public string RoleId { get; set; }
  }
}
