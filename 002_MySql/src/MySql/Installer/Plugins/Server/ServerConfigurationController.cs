using System.IO;
using System.Linq;
using MySql.Installer.Core.Controllers;
using MySql.Utility.Classes.Logging;

namespace MySql.Installer.Plugins.Server
{
  /// <summary>
  /// Controls the configuration and removal of an installed server.
  /// </summary>
  [ProductConfiguration("mysql-server", 1)]
  public class ServerConfigurationController : ProductConfigurationController
  {
    public ServerConfigurationController()
    {
      Logger.LogInformation("Server configuration controller created.");
    }

    public MySqlServerSettings Settings => settings as MySqlServerSettings;

    public MySqlServerSettings OldSettings => Settings?.OldSettings as MySqlServerSettings;

    /// <summary>
    /// Gets the folder of the server's data files.
    /// </summary>
    public string DataDirectory => Settings?.DataLocation == null ? null : Path.Combine(Settings.DataLocation, "Data");

    /// <summary>
    /// Gets a value indicating whether the server's data folder holds files.
    /// </summary>
    public bool IsThereServerDataFiles => DataDirectory != null && Directory.Exists(DataDirectory) && Directory.EnumerateFileSystemEntries(DataDirectory).Any();

    public override void Init()
    {
      settings = new MySqlServerSettings(Package);
      base.Init();
    }

    public override void SetPages()
    {
      Pages.Clear();
    }

    /// <summary>
    /// Gets the local instance of this installed server.
    /// </summary>
    public LocalServerInstance GetInstalledLocalServerInstance() => new LocalServerInstance(this);
  }
}
