/*
 * Appends each message as one timestamped, level-tagged line to a log file in the temporary
 * folder, with a shared lock so that threads write one at a time.
 */
using System;
using System.IO;

namespace MySql.Utility.Classes.Logging
{
  /// <summary>
  /// Writes the installer's log file, MySqlInstaller.log in the temporary folder.
  /// </summary>
  public static class Logger
  {
    private static readonly object Lock = new object();

    public static string LogFile { get; } = Path.Combine(Path.GetTempPath(), "MySqlInstaller.log");

    public static void LogInformation(string message) => Write("Info", message);

    public static void LogError(string message) => Write("Error", message);

    public static void LogException(Exception exception) => Write("Error", exception.ToString());

    private static void Write(string level, string message)
    {
      lock (Lock)
      {
        // An IOException, such as the file being held by another process, drops the message
        // instead of throwing to the caller.
        try
        {
          File.AppendAllText(LogFile, $"{DateTime.Now:yyyy-MM-dd HH:mm:ss} [{level}] {message}{Environment.NewLine}");
        }
        catch (IOException)
        {
        }
      }
    }
  }
}
