/*
 * Holds the examples plugin's settings: the sample database location read from the installed
 * product's registry key, plus the administrative account used to install the sample data.
 */
using System;
using System.ComponentModel;
using MySql.Installer.Core.Classes;
using MySql.Installer.Core.Controllers;
using MySql.Installer.Core.Package;

namespace MySql.Installer.Plugins.Examples
{
  [Serializable]
  public class ExamplesSettings : ControllerSettings
  {
    /// <summary>
    /// The examples configuration controller reads this to find which sample databases to install.
    /// </summary>
    public string SampleDbLocation;

    public ExamplesSettings(Package p) : base(p)
    {
    }

    protected override void LoadInstalled(Microsoft.Win32.RegistryKey key)
    {
      // With a null key this yields null instead of throwing.
      SampleDbLocation = key?.GetValue<string>("Sample Databases");
      base.LoadInstalled(key);
    }

    [ControllerSetting("A user name for an account that has administrative privileges.", "user,username", null, false)]
    [DefaultValue("root")]
    public string Username { get; set; }

    [ControllerSetting("The password of the provided user name.", "password,pwd", null, false)]
    public string Password { get; set; }
  }
}
