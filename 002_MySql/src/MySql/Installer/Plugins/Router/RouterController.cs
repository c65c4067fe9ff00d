using MySql.Installer.Core.Controllers;
using MySql.Installer.Core.Enums;
using MySql.Installer.Plugins.Properties;
using MySql.Installer.Plugins.Server;
using MySql.Utility.Classes;
using MySql.Utility.Classes.Logging;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Threading;

namespace MySql.Installer.Plugins.Router
{
  /// <summary>
  /// A product configuration controller for the Router product.
  /// </summary>
  [ProductConfiguration("mysql-router", 1)]
  public class RouterController : ProductConfigurationController
  {
    #region Fields

    /// <summary>
    /// The last error code given by running the Router internal bootstrap method.
    /// </summary>
    private int _lastErrorCode = 0;

    /// <summary>
    /// The result of the last command. The text is set by the STD/ERR output from the mysqlrouter.exe
    /// </summary>
    private string _resultMessage;

    /// <summary>
    /// The step for configuring the Router.
    /// </summary>
    private ConfigurationStep _configureRouterStep;

    /// <summary>
    /// The step for installing the Router windows service.
    /// </summary>
    private ConfigurationStep _installServiceStep;

    /// <summary>
    /// The step that will remove the Windows Service for the Router.
    /// </summary>
    private ConfigurationStep _removeOldServiceStep;

    /// <summary>
    /// The step that will remove the old Router configuration in the product data directory.
    /// </summary>
    private RemoveStep _removeOldRouterConfigurationStep;

    /// <summary>
    /// The step that will remove the Windows Service for the Router.
    /// </summary>
    private RemoveStep _removeOldServiceRemoveStep;
    #endregion Fields

    public RouterController()
    {
      // Steps are created here and again in Init, so the step fields are never null before Init
      // runs.
      CurrentState = ConfigState.RetrieveVersion;
      Logger.LogInformation(@"Router configuration controller created.");

      LoadConfigurationSteps();
    }

    #region Properties

    /// <summary>
    /// Gets the instance of the <see cref="CancellationToken" /> that accompanies the cancellation signal requesting the execution to be aborted.
    /// </summary>
    public CancellationToken CancellationToken => CancellationTokenSource.Token;

    public bool ConfigureRouter
    {
      get
      {
        // False when settings are not yet created, so steps do not execute before Init.
        return Settings != null && Settings.ConfigureRouter;
      }
    }

    public string FullRouterExePath
    {
      get
      {
        return Path.Combine(InstallDirectory, @"bin\mysqlrouter.exe");
      }
    }

    public RouterSettings Settings
    {
      get
      {
        // Null until Init assigns a RouterSettings instance.
        return settings as RouterSettings;
      }
    }

    public RouterSettings OldSettings
    {
      get
      {
        return Settings.OldSettings as RouterSettings;
      }
    }

    /// <summary>
    /// Gets a flag indicating whether the MySQL product has a Windows Service installed.
    /// </summary>
    public bool WindowsServiceExists
    {
      get
      {
        string serviceName = WindowsServiceName;
        return !string.IsNullOrEmpty(serviceName) && MySqlServiceControlManager.ServiceExists(serviceName);
      }
    }

    /// <summary>
    /// Gets the name of the Windows Service for the Product managed by this configuration controller.
    /// </summary>
    public string WindowsServiceName
    {
      get
      {
        // The service is looked up by install directory, so without an installed package and a
        // directory there is nothing to match.
        if (!Package.IsInstalled || string.IsNullOrEmpty(InstallDirectory))
        {
          return null;
        }

        var serviceManager = new MySqlServiceControlManager();
        return serviceManager.FindServiceName(InstallDirectory);
      }
    }

    #endregion

    #region Base Overrides
    /// <summary>
    /// Initializes the settings and configuration steps of this controller.
    /// </summary>
    public override void Init()
    {
      // Settings must exist before base.Init, which may read them.
      settings = new RouterSettings(Package);
      base.Init();
      CurrentState = ConfigState.RetrieveVersion;
      LoadConfigurationSteps();
    }

    /// <summary>
    /// Restores step variables and creates steps for configuring a product.
    /// </summary>
    public void LoadConfigurationSteps()
    {
      _configureRouterStep = new ConfigurationStep(Resources.RouterConfigureRouter,
            10,
            ConfigureRouterStep,
            executeStep: true);

      _installServiceStep = new ConfigurationStep(Resources.RouterInstallService,
            20,
            InstallServiceStep,
            executeStep: true);

      _removeOldServiceStep = new ConfigurationStep(Resources.RemoveOldService,
            20,
            RemoveOldServiceStep,
            executeStep: true);

      // List order is execution order: an existing service is removed before bootstrapping, and
      // the service is installed only after the configuration file exists.
      ConfigurationSteps = new List<ConfigurationStep>
            {
                _removeOldServiceStep,
                _configureRouterStep,
                _installServiceStep,
            };
    }
    #endregion

    /// <summary>
    /// Performs actions after the product package has been removed.
    /// </summary>
    public override void PostRemove(PackageStatus status)
    {
      // Skips the base post-remove work when the package was fully removed.
      if (status == PackageStatus.Removed)
        return;
      base.PostRemove(status);
    }

    /// <summary>
    /// Sets the pages used in the product configuration.
    /// </summary>
    public override void SetPages()
    {
      Pages.Clear();
      // Only new and reconfigure runs show the page; other configuration types get no pages.
      if (ConfigurationType == ConfigurationType.New || ConfigurationType == ConfigurationType.Reconfigure)
      {
        Pages.Add(new RouterConfigurationPage(this));
      }
    }

    /// <summary>
    /// Mark this configuration as skipped.
    /// </summary>
    public void SkipConfiguration()
    {
      CurrentState = ConfigState.ConfigurationSkipped;
    }

    /// <summary>
    /// Adds or configures steps required to carry out the configuration tasks of a product.
    /// </summary>
    public override void UpdateConfigurationSteps()
    {
      _configureRouterStep.Execute = ConfigureRouter;
      _installServiceStep.Execute = ConfigureRouter;
      // Old service removal runs only when configuring and a service for this install directory
      // exists.
      _removeOldServiceStep.Execute = ConfigureRouter && WindowsServiceExists;
      base.UpdateConfigurationSteps();
    }

    /// <summary>
    /// Bootstraps the Router configuration against the cluster.
    /// </summary>
    private void ConfigureRouterStep()
    {
      try
      {
        // The password is not placed on the command line; RunCmd writes it to standard input. Base
        // port is the classic read-write port, and --force overwrites an existing configuration.
        string args = $" --bootstrap {Settings.Username}@{Settings.Uri}:{Settings.Port} --directory \"{Settings.ConfigDirectory}\" --conf-base-port {Settings.ClassicRwPort} --force";
        _resultMessage = RunCmd(args, password: Settings.Password);
        // A failing step is reported and marked Failed instead of throwing further.
        if (_lastErrorCode != 0)
        {
          throw new Exception("An Error occurred: " + _resultMessage);
        }

        ReportStatus(_resultMessage);
        CurrentStep.Status = ConfigurationStepStatus.Complete;
      }
      catch (Exception ex)
      {
        ReportError(ex.Message);
        CurrentStep.Status = ConfigurationStepStatus.Failed;
      }
    }

    /// <summary>
    /// Installs the Router Windows service and starts it.
    /// </summary>
    private void InstallServiceStep()
    {
      try
      {
        string args = $" --install-service -c \"{Settings.ConfigFile}\"";
        _resultMessage = RunCmd(args);
        if (_lastErrorCode != 0)
        {
          throw new Exception("An Error occurred: " + _resultMessage);
        }

        ReportStatus(_resultMessage);
        ReportStatus("Starting MySQL Router Windows service...");
        StartServiceIfFound();
        CurrentStep.Status = ConfigurationStepStatus.Complete;
      }
      catch (Exception ex)
      {
        ReportError(ex.Message);
        CurrentStep.Status = ConfigurationStepStatus.Failed;
      }
    }

    /// <summary>
    /// Removes the old router configurations.
    /// </summary>
    /// <returns>True if the configuration was removed, false otherwise.</returns>
    private bool RemoveOldRouterConfiguration()
    {
      CancellationToken.ThrowIfCancellationRequested();
      // Retries the directory delete; any returned message counts as failure and is logged.
      Utilities.DeleteDirectory(Settings.ConfigDirectory, 5, 200, 300, out string errorMessage);
      if (!string.IsNullOrEmpty(errorMessage))
      {
        Logger.LogError(errorMessage);
        return false;
      }

      return true;
    }

    /// <summary>
    /// Executes the Remove Old Router Configuration <see cref="RemoveStep"/>.
    /// </summary>
    private void RemoveOldRouterConfigurationStep()
    {
      CancellationToken.ThrowIfCancellationRequested();
      ReportStatus(Resources.RemovingOldRouterConfigurationText);
      CurrentStep.Status = RemoveOldRouterConfiguration() ? ConfigurationStepStatus.Complete : ConfigurationStepStatus.Failed;
    }

    /// <summary>
    /// Removes an old windows service for the router.
    /// </summary>
    private string RemoveOldService()
    {
      // Cancellation is checked before and after stopping the service so it does not start removal
      // after a cancel.
      CancellationToken.ThrowIfCancellationRequested();
      try
      {
        // if the mysqlrouter service is running we need to stop it. Execute the uninstall-service
        // only identifies the service and attempts to remove the service in the service manager.
        if (StopServiceIfFound())
        {          
          CancellationToken.ThrowIfCancellationRequested();
          string args = " --remove-service";
          _resultMessage = RunCmd(args);
        }
        else
        {
          // A missing service counts as success with an informational message, not as a failure.
          _lastErrorCode = 0;
          _resultMessage = Resources.RouterWindowsServiceNotFound;
        }
      }
      catch (Exception ex)
      {
        // Exception text is returned instead of thrown; null means no exception occurred.
        return ex.Message;
      }

      return null;
    }

    private void RemoveOldServiceStep()
    {
      CancellationToken.ThrowIfCancellationRequested();
      ReportStatus(Resources.RemovingOldRouterServiceText);

      string processMessages = RemoveOldService();
      if (string.IsNullOrEmpty(processMessages))
      {
        // No exception but a nonzero exit code still fails the step, using the tool's output.
        if (_lastErrorCode == 0)
        {
          ReportStatus(_resultMessage);
          CurrentStep.Status = ConfigurationStepStatus.Complete;
          return;
        }
        processMessages = _resultMessage;
      }
      ReportError(processMessages);
      CurrentStep.Status = ConfigurationStepStatus.Failed;
    }

    private string RunCmd(string args, string password = null)
    {
      // Output is redirected so the caller can report it; shell execute must be off for
      // redirection.
      using (Process process = Process.Start(new ProcessStartInfo(FullRouterExePath)
      {
        RedirectStandardInput = true,
        RedirectStandardOutput = true,
        RedirectStandardError = true,
        UseShellExecute = false,
        Arguments = args,
        CreateNoWindow = true,
      }))
      {
        // Reset before the null check so a failed start does not keep the previous exit code.
        _lastErrorCode = 0;

        if(process == null)
        {
          throw new Exception("Router exe cannot run.");
        }

        if (password != null)
        {
          process.StandardInput.WriteLine(password);        
        }
        // Closing stdin ensures the tool never waits for more input.
        process.StandardInput.Close();

        // Stderr is read while stdout is read, so a large stderr output cannot block the process
        // before stdout ends.
        var stdErrReader = process.StandardError.ReadToEndAsync();
        string result = process.StandardOutput.ReadToEnd();
        string stdErr = stdErrReader.Result;
        process.WaitForExit();

        _lastErrorCode = process.ExitCode;

        // On failure the error stream replaces stdout only when it has text.
        if (_lastErrorCode != 0 && !string.IsNullOrEmpty(stdErr))
        {
          result = stdErr;
        }

        return result;
      }
    }

    /// <summary>
    /// Starts the service if it exists and is stopped.
    /// </summary>
    private void StartServiceIfFound()
    {
      if (!Package.IsInstalled || string.IsNullOrEmpty(InstallDirectory))
      {
        return;
      }

      var serviceManager = new MySqlServiceControlManager();
      string serviceName = serviceManager.FindServiceName(InstallDirectory);
      // Only a stopped service is started; other states are left as they are.
      if (!string.IsNullOrEmpty(serviceName)
          && MySqlServiceControlManager.ServiceExists(serviceName)
          && MySqlServiceControlManager.GetServiceStatus(serviceName) == System.ServiceProcess.ServiceControllerStatus.Stopped)
      {
        MySqlServiceControlManager.Start(serviceName);
      }
    }

    /// <summary>
    /// Stops the service if it is running.
    /// </summary>
    /// <returns>True if the mysqlrouter service exists, false otherwise.</returns>
    private bool StopServiceIfFound()
    {
      if (!Package.IsInstalled || string.IsNullOrEmpty(InstallDirectory))
      {
        return false;
      }

      // True means the service exists, whether or not it was running.
      if (!WindowsServiceExists)
        return false;

      string serviceName = WindowsServiceName;
      if (MySqlServiceControlManager.GetServiceStatus(serviceName) == System.ServiceProcess.ServiceControllerStatus.Running)
      {
        MySqlServiceControlManager.Stop(serviceName);
      }

      return true;
    }

    public override void UpdateRemoveSteps()
    {
      _removeOldServiceRemoveStep = new RemoveStep(Resources.RemoveOldService,
            20,
            RemoveOldServiceStep,
            executeStep: false);

      _removeOldRouterConfigurationStep = new RemoveStep(Resources.RemoveOldRouterConfigurationStep,
            20,
            RemoveOldRouterConfigurationStep,
            executeStep: false);

      UninstallStep = new RemoveStep(Resources.UninstallProductStep,
            300,
            UninstallProductStep);

      // The service is removed before uninstalling and the configuration directory afterwards;
      // both extra steps default to not executing.
      RemoveSteps = new List<RemoveStep>
        {
          _removeOldServiceRemoveStep, UninstallStep, _removeOldRouterConfigurationStep
        };
      base.UpdateRemoveSteps();
    }
  }

}
