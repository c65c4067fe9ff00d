using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using MySql.Installer.Plugins.Server;
using WexInstaller.Plugins.Examples;

namespace MySql.Installer.Core.Controllers.Products
{
  /// <summary>
  /// A sample database: the folder with its schema and data scripts.
  /// </summary>
  public class SampleDatabaseInfo : SampleDatabase
  {
    /// <summary>
    /// Finds the sample databases in the subfolders of a folder: each holds a *schema*.sql script and maybe a *data*.sql one.
    /// </summary>
    /// <returns>The samples found, or null when there are none.</returns>
    public static List<SampleDatabaseInfo> GetSampleDatabasesInfo(string folder)
    {
      if (string.IsNullOrEmpty(folder) || !Directory.Exists(folder))
      {
        return null;
      }

      var samples = Directory.GetDirectories(folder).OrderBy(path => path, StringComparer.Ordinal)
        .Select(path => new SampleDatabaseInfo
        {
          Path = path,
          SchemaFile = FindScript(path, "schema"),
          DataFile = FindScript(path, "data")
        })
        .Where(sample => sample.SchemaFile != null)
        .ToList();
      return samples.Count > 0 ? samples : null;
    }

    /// <summary>
    /// Runs the schema and data scripts in a server with the server's own command-line client, as the instance's user.
    /// </summary>
    public void Install(LocalServerInstance instance)
    {
      foreach (var script in new[] { SchemaFile, DataFile }.Where(script => script != null))
      {
        RunScript(instance, script);
      }

      Installed = true;
    }

    private static string FindScript(string folder, string kind) =>
      Directory.GetFiles(folder, "*.sql").OrderBy(path => path, StringComparer.Ordinal).FirstOrDefault(path => System.IO.Path.GetFileName(path).IndexOf(kind, StringComparison.OrdinalIgnoreCase) >= 0);

    private static void RunScript(LocalServerInstance instance, string script)
    {
      var startInfo = new ProcessStartInfo(System.IO.Path.Combine(instance.Controller.InstallDirectory, @"bin\mysql.exe"),
                                           $"--protocol=TCP --host=localhost --port={instance.Port} --user=\"{instance.UserAccount.Username}\"")
      {
        UseShellExecute = false,
        RedirectStandardInput = true,
        RedirectStandardError = true,
        RedirectStandardOutput = true,
        CreateNoWindow = true
      };
      startInfo.EnvironmentVariables["MYSQL_PWD"] = instance.UserAccount.Password;
      using (var process = Process.Start(startInfo))
      {
        var error = process.StandardError.ReadToEndAsync();
        var output = process.StandardOutput.ReadToEndAsync();
        using (var reader = File.OpenText(script))
        {
          process.StandardInput.Write(reader.ReadToEnd());
        }

        process.StandardInput.Close();
        process.WaitForExit();
        output.Wait();
        if (process.ExitCode != 0)
        {
          throw new InvalidOperationException($"{System.IO.Path.GetFileName(script)} failed: {error.Result.Trim()}");
        }
      }
    }
  }
}
