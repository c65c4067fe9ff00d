using System;
using System.Linq;
using Microsoft.Win32;

namespace MySql.Installer.Core.Controllers
{
  /// <summary>
  /// The settings of a product's configuration, loaded from the installed product or from defaults.
  /// </summary>
  [Serializable]
  public class ControllerSettings
  {
    public ControllerSettings(Package.Package package)
    {
      Package = package;
    }

    public Package.Package Package { get; }

    /// <summary>
    /// Gets a copy of the settings taken right after they were loaded.
    /// </summary>
    public ControllerSettings OldSettings { get; private set; }

    /// <summary>
    /// Loads the settings from the product's registry key when it exists, else the defaults for an install.
    /// </summary>
    public void Load()
    {
      using (var key = Package.OpenRegistryKey())
      {
        if (key != null)
        {
          LoadInstalled(key);
        }
        else
        {
          LoadDefaultsForInstall();
        }
      }

      OldSettings = (ControllerSettings)MemberwiseClone();
    }

    /// <summary>
    /// Gets a value indicating whether any setting differs from the copy taken after loading.
    /// </summary>
    public bool HasChanges => OldSettings != null && GetType().GetProperties()
      .Where(property => property.CanRead && property.GetIndexParameters().Length == 0 && property.Name != nameof(OldSettings))
      .Any(property => !Equals(property.GetValue(this), property.GetValue(OldSettings)));

    protected virtual void LoadInstalled(RegistryKey key)
    {
    }

    protected virtual void LoadDefaultsForInstall()
    {
    }
  }
}
