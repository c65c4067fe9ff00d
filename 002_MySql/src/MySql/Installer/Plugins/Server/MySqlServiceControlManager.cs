using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.ServiceProcess;

namespace MySql.Installer.Plugins.Server
{
  /// <summary>
  /// Manages Windows services through sc.exe.
  /// </summary>
  public class MySqlServiceControlManager
  {
    /// <summary>
    /// Finds the service whose binary lies in a folder.
    /// </summary>
    /// <returns>The service name, or null when none does.</returns>
    public string FindServiceName(string installDirectory)
    {
      var folder = Path.GetFullPath(installDirectory).TrimEnd('/', '\\');
      return GetServices().FirstOrDefault(service => service.PathName != null && service.PathName.Trim('"').StartsWith(folder, StringComparison.OrdinalIgnoreCase))?.Name;
    }

    /// <summary>
    /// Lists the installed services with their binary path and state.
    /// </summary>
    public static List<Service> GetServices() => Parse(RunSc("query").Output, "SERVICE_NAME").Select(name => GetService(name)).Where(service => service != null).ToList();

    /// <summary>
    /// Gets a service's record, or null when it does not exist.
    /// </summary>
    public static Service GetService(string serviceName)
    {
      var query = RunSc($"query \"{serviceName}\"");
      if (query.ExitCode != 0)
      {
        return null;
      }

      var configuration = RunSc($"qc \"{serviceName}\"").Output;
      var state = Parse(query.Output, "STATE").FirstOrDefault() ?? string.Empty;
      return new Service
      {
        Name = serviceName,
        PathName = Parse(configuration, "BINARY_PATH_NAME").FirstOrDefault(),
        DisplayName = Parse(configuration, "DISPLAY_NAME").FirstOrDefault(),
        State = state.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries).LastOrDefault(),
        Started = state.Contains("RUNNING")
      };
    }

    public static bool ServiceExists(string serviceName) => GetService(serviceName) != null;

    public static ServiceControllerStatus GetServiceStatus(string serviceName) => GetService(serviceName)?.Started == true ? ServiceControllerStatus.Running : ServiceControllerStatus.Stopped;

    public static void Start(string serviceName) => Control("start", serviceName);

    public static void Stop(string serviceName) => Control("stop", serviceName);

    private static void Control(string command, string serviceName)
    {
      var result = RunSc($"{command} \"{serviceName}\"");
      if (result.ExitCode != 0)
      {
        throw new InvalidOperationException(result.Output.Trim());
      }
    }

    /// <summary>
    /// Reads the values of the "NAME : value" lines of sc.exe's output.
    /// </summary>
    private static IEnumerable<string> Parse(string output, string name) =>
      output.Split('\n').Select(line => line.Trim()).Where(line => line.StartsWith(name + " ", StringComparison.Ordinal) || line.StartsWith(name + ":", StringComparison.Ordinal))
        .Select(line => line.Substring(line.IndexOf(':') + 1).Trim());

    private static (int ExitCode, string Output) RunSc(string arguments)
    {
      using (var process = Process.Start(new ProcessStartInfo("sc.exe", arguments) { UseShellExecute = false, RedirectStandardOutput = true, CreateNoWindow = true }))
      {
        var output = process.StandardOutput.ReadToEnd();
        process.WaitForExit();
        return (process.ExitCode, output);
      }
    }
  }
}
