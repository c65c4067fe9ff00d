using System;
using System.Collections.Generic;
using System.Linq;
using MySql.Installer.Core.Controllers;
using MySql.Installer.Core.Controllers.Products;
using MySql.Installer.Core.Enums;
using MySql.Installer.Core.Wizard;
using MySql.Installer.Plugins.Properties;
using MySql.Installer.Plugins.Server;
using MySql.Utility.Classes.Logging;

namespace MySql.Installer.Plugins.Examples
{
  /// <summary>
  /// Controls the configuration of an application installed on the local machine.
  /// </summary>
  [ProductConfiguration("examples", 1)]
  public class ExamplesConfigurationController : ProductConfigurationController
  {
    /// <summary>
    /// The 90 seconds for run database scripts step.
    /// </summary>
    private const int SECONDS_FOR_RUN_DATABASE_SCRIPTS_STEP = 90;

    /// <summary>
    /// The 5 seconds for start up local server instances step.
    /// </summary>
    private const int SECONDS_FOR_START_STOP_INSTANCES_STEP = 5;

    /// <summary>
    /// A <see cref="ConfigurationStep"/> for checking for features to configure.
    /// </summary>
    private ConfigurationStep _checkingFeaturesStep;

    /// <summary>
    /// The sample databases to be installed by this controller.
    /// </summary>
    private List<SampleDatabaseInfo> _databasesToInstall;

    /// <summary>
    /// A <see cref="ConfigurationStep"/> for running the database scripts in the selected <see cref="LocalServerInstances"/>.
    /// </summary>
    private ConfigurationStep _runDatabaseScriptsStep;

    /// <summary>
    /// A <see cref="ConfigurationStep"/> for starting the <see cref="LocalServerInstances"/> that are not running.
    /// </summary>
    private ConfigurationStep _startServerInstancesStep;

    /// <summary>
    /// A <see cref="ConfigurationStep"/> for stopping the <see cref="LocalServerInstances"/> that were not running before configuration.
    /// </summary>
    private ConfigurationStep _stopServerInstancesStep;

    /// <summary>
    /// Initializes a new instance of the <see cref="ExamplesConfigurationController"/> class.
    /// </summary>
    public ExamplesConfigurationController()
    {
      // This is set again in Init, which replaces the settings object.
      CurrentState = ConfigState.NotConfigured;
      LocalServerInstances = new List<LocalServerInstance>();
      Logger.LogInformation(Resources.ExamplesConfigurationControllerCreatedText);
      LoadConfigSteps();
    }

    /// <summary>
    /// Gets the local server instances to be configured with Examples.
    /// </summary>
    public List<LocalServerInstance> LocalServerInstances { get; }

    /// <summary>
    /// Gets the Mysql Examples related settings for the product.
    /// </summary>
    public ExamplesSettings Settings => (ExamplesSettings)settings;

    /// <summary>
    /// Initializes the controller and loads the controller settings.
    /// </summary>
    public override void Init()
    {
      CurrentState = ConfigState.NotConfigured;
      settings = new ExamplesSettings(Package);
      base.Init();
    }

    /// <summary>
    /// Sets the pages to be used by the controller.
    /// </summary>
    public override void SetPages()
    {
      Pages.Clear();

      if (ConfigurationType == ConfigurationType.Install || ConfigurationType == ConfigurationType.Upgrade)
      {
        Pages.Add(new ServerAccessPage(this));
      }
    }

    /// <summary>
    /// Updates the configuration process counts and steps based on the current settings.
    /// </summary>
    public override void UpdateConfigurationSteps()
    {
      // The start and stop steps run only when at least one instance is not running. The stop step
      // mirrors the start step so that servers started here are stopped again. An empty list skips
      // both steps.
      _startServerInstancesStep.Execute = LocalServerInstances.Any(si => !si.IsRunning);
      _stopServerInstancesStep.Execute = _startServerInstancesStep.Execute;
      base.UpdateConfigurationSteps();
    }

    /// <summary>
    /// Updates the maximum time values of <see cref="ConfigurationStep" /> instances related to steps that depend on <see cref="LocalServerInstances" />.
    /// </summary>
    public void UpdateConfigStepsTimeouts()
    {
      // The indexes below rely on the step order built in LoadConfigSteps. With fewer than four
      // steps or no instances, the per-step defaults from the constructor remain.
      if (ConfigurationSteps == null || ConfigurationSteps.Count < 4 || LocalServerInstances == null || LocalServerInstances.Count == 0)
      {
        return;
      }

      //Update second step start server instances maximum time
      int startupShutdownInstancesTimeRequired = LocalServerInstances.Count * SECONDS_FOR_START_STOP_INSTANCES_STEP;
      // Times scale with the instance count. For example, 3 instances give 15 seconds each for
      // starting and stopping, and 270 seconds for the scripts.
      ConfigurationSteps[1].NormalTime = startupShutdownInstancesTimeRequired;

      //Update the run database scripts maximum time
      ConfigurationSteps[2].NormalTime = LocalServerInstances.Count * SECONDS_FOR_RUN_DATABASE_SCRIPTS_STEP;

      //Update fourth step stop server instances maximum time
      ConfigurationSteps[3].NormalTime = startupShutdownInstancesTimeRequired;
    }

    /// <summary>
    /// Checks if any sample databases can be installed if MySQL Server or the selected features were installed correctly.
    /// </summary>
    private void CheckForFeaturesToConfigure()
    {
      ReportStatus(Resources.ConfigInfoCheckingFeaturesToConfigure);

      //Base sample db location on selected
      _databasesToInstall = SampleDatabaseInfo.GetSampleDatabasesInfo(Settings.SampleDbLocation);
      // Null means no sample databases were found at the configured location.
      if (_databasesToInstall == null)
      {
        ReportStatus(Resources.ConfigInfoNoSampleDbsToConfigure);
      }
    }

    /// <summary>
    /// Loads the configuration steps for this <see cref="ProductConfigurationController" />.
    /// </summary>
    private void LoadConfigSteps()
    {
      _checkingFeaturesStep = new ConfigurationStep(Resources.ConfigInfoCheckingFeaturesToConfigure, 10, CheckForFeaturesToConfigure);
      _startServerInstancesStep = new ConfigurationStep(Resources.ConfigInfoStartServers, SECONDS_FOR_START_STOP_INSTANCES_STEP, StartServerInstances);
      _runDatabaseScriptsStep = new ConfigurationStep(Resources.ConfigInfoRunScripts, SECONDS_FOR_RUN_DATABASE_SCRIPTS_STEP, RunDatabaseScripts);
      _stopServerInstancesStep = new ConfigurationStep(Resources.ConfigInfoStopServers, SECONDS_FOR_START_STOP_INSTANCES_STEP, StopServerInstances);
      // The list order is fixed: check, start, run scripts, stop. UpdateConfigStepsTimeouts
      // addresses steps 1 to 3 by index.
      ConfigurationSteps = new List<ConfigurationStep> { _checkingFeaturesStep, _startServerInstancesStep, _runDatabaseScriptsStep, _stopServerInstancesStep };
    }

    /// <summary>
    /// Runs the database scripts in the selected <see cref="LocalServerInstances"/>.
    /// </summary>
    private void RunDatabaseScripts()
    {
      // Nothing is run when the check step found no sample databases.
      if (_databasesToInstall == null)
      {
        return;
      }

      // Every selected sample database is installed into every instance, one instance at a time.
      foreach (var instance in LocalServerInstances)
      {
        ReportStatus(string.Format(Resources.ConfigInfoCreatingExamplesData, instance.NameWithVersion, instance.Port));
        foreach (var dbInfo in _databasesToInstall)
        {
          dbInfo.Install(instance);
        }
      }
    }

    /// <summary>
    /// Starts the <see cref="LocalServerInstances" /> if they are not running.
    /// </summary>
    private void StartServerInstances()
    {
      foreach (var currentInstance in LocalServerInstances)
      {
        // The flag is captured before starting, so only instances that were stopped beforehand are
        // flagged for stopping later. StartInstanceAsProcess is still called on every instance.
        currentInstance.NeedsToBeStopped = !currentInstance.IsRunning;
        currentInstance.StartInstanceAsProcess();
      }
    }

    /// <summary>
    /// Stops the server instances to be configured.
    /// </summary>
    private void StopServerInstances()
    {
      // Only instances this controller started are killed, and each flag is cleared so a later run
      // starts fresh.
      foreach (var serverInstance in LocalServerInstances.Where(instance => instance.NeedsToBeStopped))
      {
        serverInstance.KillInstanceProcess();
        serverInstance.NeedsToBeStopped = false;
      }

      // The list is emptied, so the next configuration must repopulate it. Until then, the start
      // and stop steps and the timeout updates are skipped.
      LocalServerInstances.Clear();
    }
  }
}
