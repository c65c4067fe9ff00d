using System.Collections.Generic;
using System.IO;
using System.Linq;
using MySql.Installer.Core.Controllers;
using MySql.Installer.Core.Enums;
using MySql.Installer.Plugins.Properties;
using MySql.Utility.Classes;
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

    /// <summary>
    /// Gets or sets a value indicating whether the removal also deletes the data folder.
    /// </summary>
    public bool RemoveDataDirectory { get; set; }

    public override void SetPages()
    {
      Pages.Clear();
      var removePage = new ServerRemovePage(this, Package.NormalizedVersion?.ToString());
      if ((removePage.ValidConfigureTypes & ConfigurationType) != 0)
      {
        Pages.Add(removePage);
      }
    }

    public override void UpdateRemoveSteps()
    {
      UninstallStep = new RemoveStep(Resources.UninstallProductStep, 300, UninstallProductStep);
      RemoveSteps = new List<RemoveStep>
      {
        UninstallStep,
        new RemoveStep("Removing the data directory", 60, RemoveDataDirectoryStep, RemoveDataDirectory)
      };
      base.UpdateRemoveSteps();
    }

    /// <summary>
    /// Deletes the server's data folder with its my.ini.
    /// </summary>
    private void RemoveDataDirectoryStep()
    {
      ReportStatus("Removing " + Settings.DataLocation);
      Utilities.DeleteDirectory(Settings.DataLocation, 5, 200, 300, out var errorMessage);
      if (!string.IsNullOrEmpty(errorMessage))
      {
        ReportError(errorMessage);
        CurrentStep.Status = ConfigurationStepStatus.Failed;
      }
    }

    /// <summary>
    /// Gets the local instance of this installed server.
    /// </summary>
    public LocalServerInstance GetInstalledLocalServerInstance() => new LocalServerInstance(this);
  }
}
