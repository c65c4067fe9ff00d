using System;

namespace MySql.Installer.Core.Enums
{
  /// <summary>
  /// The kinds of configuration a controller runs; pages name the ones they take as flags.
  /// </summary>
  [Flags]
  public enum ConfigurationType
  {
    None = 0,
    Install = 1,
    Upgrade = 2,
    Change = 4,
    Remove = 8,
    New = 16,
    Reconfigure = 32
  }
}
