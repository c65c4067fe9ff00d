using System;
using System.ComponentModel;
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
    /// Sets each property to its [DefaultValue], then loads the settings from the product's registry key when it exists, else the defaults for an install.
    /// </summary>
    public void Load()
    {
      foreach (var property in GetType().GetProperties().Where(property => property.CanWrite))
      {
        if (Attribute.GetCustomAttribute(property, typeof(DefaultValueAttribute)) is DefaultValueAttribute defaultValue)
        {
          property.SetValue(this, Convert.ChangeType(defaultValue.Value, property.PropertyType));
        }
      }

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
      .Where(property => property.DeclaringType != typeof(ControllerSettings) && property.GetIndexParameters().Length == 0)
      .Any(property => !Equals(property.GetValue(this), property.GetValue(OldSettings)));

    protected virtual void LoadInstalled(RegistryKey key)
    {
    }

    protected virtual void LoadDefaultsForInstall()
    {
    }
  }
}
