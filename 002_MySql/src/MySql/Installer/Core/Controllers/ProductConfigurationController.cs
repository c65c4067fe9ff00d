using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using Microsoft.Win32;
using MySql.Installer.Core.Enums;
using MySql.Installer.Core.Wizard;
using MySql.Utility.Classes.Logging;

namespace MySql.Installer.Core.Controllers
{
  /// <summary>
  /// Configures or removes one installed product through its pages and steps.
  /// </summary>
  public abstract class ProductConfigurationController
  {
    /// <summary>
    /// The settings of this configuration; each controller creates its own kind in <see cref="Init"/>.
    /// </summary>
    protected ControllerSettings settings;

    public Package.Package Package { get; set; }

    public string InstallDirectory => Package?.Location;

    public ConfigurationType ConfigurationType { get; set; }

    public ConfigState CurrentState { get; set; }

    public List<ConfigWizardPage> Pages { get; } = new List<ConfigWizardPage>();

    public List<ConfigurationStep> ConfigurationSteps { get; protected set; } = new List<ConfigurationStep>();

    public List<RemoveStep> RemoveSteps { get; protected set; } = new List<RemoveStep>();

    public RemoveStep UninstallStep { get; protected set; }

    /// <summary>
    /// Gets the step that is running.
    /// </summary>
    public ConfigurationStep CurrentStep { get; private set; }

    public CancellationTokenSource CancellationTokenSource { get; } = new CancellationTokenSource();

    /// <summary>
    /// Raised with each status text; the flag tells an error.
    /// </summary>
    public event Action<string, bool> StatusReported;

    /// <summary>
    /// Raised when a step starts and when it ends.
    /// </summary>
    public event Action<ConfigurationStep> StepChanged;

    /// <summary>
    /// Loads the settings.
    /// </summary>
    public virtual void Init()
    {
      settings?.Load();
    }

    public abstract void SetPages();

    public virtual void UpdateConfigurationSteps()
    {
    }

    public virtual void UpdateRemoveSteps()
    {
    }

    public virtual void PostRemove(PackageStatus status)
    {
    }

    public bool HasConfigurationChanges() => settings != null && settings.HasChanges;

    /// <summary>
    /// Runs the configuration steps that are set to execute, as <see cref="UpdateConfigurationSteps"/> left them.
    /// </summary>
    /// <returns>True when every step completed.</returns>
    public bool Configure()
    {
      var result = RunSteps(ConfigurationSteps);
      CurrentState = result ? ConfigState.ConfigurationComplete : ConfigState.ConfigurationError;
      return result;
    }

    /// <summary>
    /// Runs the remove steps that are set to execute, as <see cref="UpdateRemoveSteps"/> left them.
    /// </summary>
    /// <returns>True when every step completed.</returns>
    public bool Remove()
    {
      var result = RunSteps(RemoveSteps);
      PostRemove(result && !Package.IsInstalled ? PackageStatus.Removed : PackageStatus.Installed);
      return result;
    }

    public void ReportStatus(string text)
    {
      Logger.LogInformation(text);
      StatusReported?.Invoke(text, false);
    }

    public void ReportError(string text)
    {
      Logger.LogError(text);
      StatusReported?.Invoke(text, true);
    }

    /// <summary>
    /// Removes the product's install folder and its registry key.
    /// </summary>
    protected void UninstallProductStep()
    {
      ReportStatus("Removing " + Package.Product.Title);
      if (!string.IsNullOrEmpty(InstallDirectory) && Directory.Exists(InstallDirectory))
      {
        Directory.Delete(InstallDirectory, true);
      }

      Registry.LocalMachine.DeleteSubKeyTree(Package.RegistryKeyPath, false);
    }

    private bool RunSteps(IEnumerable<ConfigurationStep> steps)
    {
      CurrentState = ConfigState.ConfigurationInProgress;
      foreach (var step in steps.Where(step => step.Execute).ToList())
      {
        CurrentStep = step;
        step.Status = ConfigurationStepStatus.Started;
        StepChanged?.Invoke(step);
        try
        {
          step.StepMethod();
          if (step.Status == ConfigurationStepStatus.Started)
          {
            step.Status = ConfigurationStepStatus.Complete;
          }
        }
        catch (Exception ex)
        {
          Logger.LogException(ex);
          ReportError(ex.Message);
          step.Status = ConfigurationStepStatus.Failed;
        }

        StepChanged?.Invoke(step);
        if (step.Status == ConfigurationStepStatus.Failed)
        {
          return false;
        }
      }

      return true;
    }
  }
}
