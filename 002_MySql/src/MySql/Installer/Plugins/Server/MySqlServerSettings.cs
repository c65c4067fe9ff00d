using System;
using System.IO;
using System.Linq;
using Microsoft.Win32;
using MySql.Installer.Core.Classes;
using MySql.Installer.Core.Controllers;
using MySql.Installer.Core.Enums;
using MySql.Installer.Core.IniFile;

namespace MySql.Installer.Plugins.Server
{
  /// <summary>
  /// Settings of an installed server: its data folder, port, topology and root passwords.
  /// </summary>
  [Serializable]
  public class MySqlServerSettings : ControllerSettings
  {
    public MySqlServerSettings(Core.Package.Package package) : base(package)
    {
    }

    /// <summary>
    /// Gets or sets the folder that holds my.ini and the Data folder.
    /// </summary>
    public string DataLocation { get; set; }

    public uint Port { get; set; } = 3306;

    public ServerConfigurationType InnoDbClusterType { get; set; }

    /// <summary>
    /// Gets or sets the root password set by this configuration.
    /// </summary>
    public string RootPassword { get; set; }

    public string ExistingRootPassword { get; set; }

    public string InnoDBClusterPassword { get; set; }

    public string IniFile => DataLocation == null ? null : Path.Combine(DataLocation, "my.ini");

    protected override void LoadInstalled(RegistryKey key)
    {
      DataLocation = key.GetValue<string>("DataLocation");
      InnoDbClusterType = Enum.TryParse(key.GetValue<string>("Topology"), true, out ServerConfigurationType type) ? type : ServerConfigurationType.Standalone;
      if (IniFile != null && File.Exists(IniFile))
      {
        var port = new IniFileEngine(IniFile).Load().Sections.Where(section => section.Section == "mysqld")
          .SelectMany(section => section.Keys).FirstOrDefault(kvp => kvp.Key == "port").Value;
        if (uint.TryParse(port, out var value))
        {
          Port = value;
        }
      }
    }
  }
}
