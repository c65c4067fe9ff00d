using System;
using Microsoft.Win32;

namespace MySql.Installer.Core.Classes
{
  public static class RegistryKeyExtensions
  {
    /// <summary>
    /// Reads a value converted to <typeparamref name="T"/>, or its default when the value is absent.
    /// </summary>
    public static T GetValue<T>(this RegistryKey key, string name)
    {
      var value = key.GetValue(name);
      return value == null ? default(T) : (T)Convert.ChangeType(value, typeof(T));
    }
  }
}
