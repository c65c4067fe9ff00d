/*
 * Reads one property value from a Windows Installer package. It opens the package database, runs a
 * query with a parameter against the Property table, and copies the value out of the first row it
 * fetches. Every msi.dll handle it opens is closed in the finally block, whichever way the method
 * leaves, and any failed call makes it return null.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;

namespace MySql.Installer.Core.MSI
{
  /// <summary>
  /// Reads Windows Installer packages through msi.dll.
  /// </summary>
  public static class MsiInterop
  {
    private const uint ERROR_SUCCESS = 0;
    /// <summary>
    /// MsiRecordGetString returns this when the buffer is too small; size then holds the length
    /// needed, not counting the terminating null.
    /// </summary>
    private const uint ERROR_MORE_DATA = 234;

    /// <summary>
    /// Gets the value of a property from the package's Property table.
    /// </summary>
    /// <param name="msiFile">The package file.</param>
    /// <param name="property">The property name.</param>
    /// <returns>The value, or null when the package cannot be read or has no such property.</returns>
    public static string GetPropertyInfo(string msiFile, string property)
    {
      IntPtr database = IntPtr.Zero, view = IntPtr.Zero, parameters = IntPtr.Zero, record = IntPtr.Zero;
      try
      {
        if (string.IsNullOrEmpty(msiFile) || MsiOpenDatabase(msiFile, IntPtr.Zero, out database) != ERROR_SUCCESS
            || MsiDatabaseOpenView(database, "SELECT `Value` FROM `Property` WHERE `Property` = ?", out view) != ERROR_SUCCESS)
        {
          return null;
        }

        // The query's ? placeholder is filled from field 1 of this record, so the property name
        // never becomes part of the SQL text.
        parameters = MsiCreateRecord(1);
        MsiRecordSetString(parameters, 1, property);
        if (MsiViewExecute(view, parameters) != ERROR_SUCCESS || MsiViewFetch(view, out record) != ERROR_SUCCESS)
        {
          return null;
        }

        // On entry size is the buffer's capacity in characters, and on return it is the value's
        // length.
        uint size = 256;
        var value = new StringBuilder((int)size);
        var result = MsiRecordGetString(record, 1, value, ref size);
        if (result == ERROR_MORE_DATA)
        {
          // The increment leaves room for the terminating null and also raises size: a
          // 300-character value comes back as size 300, so the second call passes 301.
          value.Capacity = (int)++size;
          result = MsiRecordGetString(record, 1, value, ref size);
        }

        return result == ERROR_SUCCESS ? value.ToString() : null;
      }
      finally
      {
        // Handles are closed in the reverse order of opening, and any that were never opened are
        // still zero and are skipped.
        foreach (var handle in new[] { record, parameters, view, database })
        {
          if (handle != IntPtr.Zero)
          {
            MsiCloseHandle(handle);
          }
        }
      }
    }

    [DllImport("msi.dll", CharSet = CharSet.Unicode)]
    private static extern uint MsiOpenDatabase(string databasePath, IntPtr persist, out IntPtr database);

    [DllImport("msi.dll", CharSet = CharSet.Unicode)]
    private static extern uint MsiDatabaseOpenView(IntPtr database, string query, out IntPtr view);

    [DllImport("msi.dll")]
    private static extern uint MsiViewExecute(IntPtr view, IntPtr parameters);

    [DllImport("msi.dll")]
    private static extern uint MsiViewFetch(IntPtr view, out IntPtr record);

    [DllImport("msi.dll")]
    private static extern IntPtr MsiCreateRecord(uint count);

    [DllImport("msi.dll", CharSet = CharSet.Unicode)]
    private static extern uint MsiRecordSetString(IntPtr record, uint field, string value);

    [DllImport("msi.dll", CharSet = CharSet.Unicode)]
    private static extern uint MsiRecordGetString(IntPtr record, uint field, StringBuilder value, ref uint size);

    [DllImport("msi.dll")]
    private static extern uint MsiCloseHandle(IntPtr handle);
  }
}
