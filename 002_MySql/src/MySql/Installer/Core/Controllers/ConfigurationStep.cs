using System;
using MySql.Installer.Core.Enums;

namespace MySql.Installer.Core.Controllers
{
  /// <summary>
  /// A step of a configuration: its description, the seconds it normally takes and the method that runs it.
  /// </summary>
  public class ConfigurationStep
  {
    public ConfigurationStep(string description, int normalTime, Action stepMethod, bool executeStep = true)
    {
      Description = description;
      NormalTime = normalTime;
      StepMethod = stepMethod;
      Execute = executeStep;
    }

    public string Description { get; }

    public int NormalTime { get; set; }

    public Action StepMethod { get; }

    /// <summary>
    /// Gets or sets a value indicating whether the step runs.
    /// </summary>
    public bool Execute { get; set; }

    public ConfigurationStepStatus Status { get; set; }
  }

  /// <summary>
  /// A step of a product's removal.
  /// </summary>
  public class RemoveStep : ConfigurationStep
  {
    public RemoveStep(string description, int normalTime, Action stepMethod, bool executeStep = true) : base(description, normalTime, stepMethod, executeStep)
    {
    }
  }
}
