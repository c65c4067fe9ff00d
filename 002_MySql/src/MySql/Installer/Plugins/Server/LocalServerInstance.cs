using System;
using System.Diagnostics;
using System.IO;
using System.Net.Sockets;
using System.Threading;
using MySql.Installer.Core.Models.DataModels;
using MySql.Utility.Classes;
using MySql.Utility.Classes.MySql;
using MySql.Utility.Enums;

namespace MySql.Installer.Plugins.Server
{
  /// <summary>
  /// A server installed on this machine, started as a process from its install folder.
  /// </summary>
  public class LocalServerInstance : MySqlServerInstance
  {
    /// <summary>
    /// The seconds a started server has to accept connections.
    /// </summary>
    private const int START_TIMEOUT_SECONDS = 60;

    private readonly ServerConfigurationController _controller;

    /// <summary>
    /// The server process started by this instance.
    /// </summary>
    private Process _process;

    public LocalServerInstance(ServerConfigurationController controller) : base(controller.Settings.Port, new ServerUser { Username = "root" })
    {
      _controller = controller;
      ConfigurationRootPassword = controller.Settings.RootPassword;
    }

    public ServerConfigurationController Controller => _controller;

    public string Architecture => _controller.Package.Product.Architecture;

    /// <summary>
    /// Gets the root password set by the server's configuration, if any.
    /// </summary>
    public string ConfigurationRootPassword { get; }

    /// <summary>
    /// Gets a value indicating whether the server accepts connections on its port.
    /// </summary>
    public bool IsRunning
    {
      get
      {
        try
        {
          using (var client = new TcpClient())
          {
            return client.ConnectAsync("127.0.0.1", (int)Port).Wait(1000) && client.Connected;
          }
        }
        catch (Exception)
        {
          return false;
        }
      }
    }

    public string NameWithVersion => $"MySQL Server {_controller.Package.NormalizedVersion}";

    /// <summary>
    /// Gets or sets a value indicating whether the configuration started the server and must stop it again.
    /// </summary>
    public bool NeedsToBeStopped { get; set; }

    public string TypeDescription => _controller.Settings.InnoDbClusterType.GetDescription();

    /// <summary>
    /// Connects with the user account; a server that is not running is started for the test and stopped again.
    /// </summary>
    public override ConnectionResultType CanConnect(bool retrieveGroupReplicationRole = false) => WhileRunning(() => base.CanConnect(retrieveGroupReplicationRole));

    /// <summary>
    /// Tells whether the server is read-only; a server that is not running is started for the query and stopped again.
    /// </summary>
    public override bool? IsReadOnly() => WhileRunning(() => base.IsReadOnly());

    /// <summary>
    /// Checks the root password of a controller's server.
    /// </summary>
    /// <param name="controller">The server's controller.</param>
    /// <param name="password">The root password to test.</param>
    /// <param name="startIfNotRunning">Whether to start the server when it is not running.</param>
    /// <param name="testPassword">Whether to connect with the password; otherwise only reaching the server counts.</param>
    /// <param name="stopAfterwards">Whether to stop the server again when this call started it.</param>
    public static ConnectionResultType CanConnect(ServerConfigurationController controller, string password, bool startIfNotRunning, bool testPassword, bool stopAfterwards)
    {
      var instance = controller.GetInstalledLocalServerInstance();
      instance.UserAccount.Password = password;
      try
      {
        if (startIfNotRunning)
        {
          instance.StartInstanceAsProcess();
        }

        if (!instance.IsRunning)
        {
          return ConnectionResultType.HostNotRunning;
        }

        return testPassword ? instance.CanConnect() : ConnectionResultType.Success;
      }
      catch (InvalidOperationException ex)
      {
        Utility.Classes.Logging.Logger.LogException(ex);
        return ConnectionResultType.HostNotRunning;
      }
      finally
      {
        if (stopAfterwards)
        {
          instance.KillInstanceProcess();
        }
      }
    }

    /// <summary>
    /// Starts bin\mysqld.exe with the data folder's my.ini when the server is not running, and waits until it accepts connections.
    /// </summary>
    public void StartInstanceAsProcess()
    {
      if (IsRunning)
      {
        return;
      }

      _process = Process.Start(new ProcessStartInfo(Path.Combine(_controller.InstallDirectory, @"bin\mysqld.exe"), $"--defaults-file=\"{_controller.Settings.IniFile}\"")
      {
        UseShellExecute = false,
        CreateNoWindow = true
      });
      var deadline = DateTime.Now.AddSeconds(START_TIMEOUT_SECONDS);
      while (!IsRunning)
      {
        if (_process.HasExited || DateTime.Now > deadline)
        {
          throw new InvalidOperationException($"{NameWithVersion} did not start on port {Port}.");
        }

        Thread.Sleep(250);
      }
    }

    private T WhileRunning<T>(Func<T> call)
    {
      if (IsRunning)
      {
        return call();
      }

      StartInstanceAsProcess();
      try
      {
        return call();
      }
      finally
      {
        KillInstanceProcess();
      }
    }

    /// <summary>
    /// Ends the server process that this instance started.
    /// </summary>
    public void KillInstanceProcess()
    {
      if (_process == null)
      {
        return;
      }

      if (!_process.HasExited)
      {
        _process.Kill();
        _process.WaitForExit();
      }

      _process.Dispose();
      _process = null;
    }
  }
}
