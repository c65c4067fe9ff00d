using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using MySql.Installer.Core.Enums;

namespace MySql.Installer.Core.Wizard
{
  /// <summary>
  /// A page of the configuration wizard, with a caption, a sub-caption and the validation of its fields.
  /// </summary>
  public class ConfigWizardPage : UserControl
  {
    protected Label captionLabel;
    protected Label subCaptionLabel;

    /// <summary>
    /// The error of each validated control.
    /// </summary>
    private readonly Dictionary<Control, string> _errors = new Dictionary<Control, string>();

    public ConfigWizardPage()
    {
      captionLabel = new Label { Name = "captionLabel", AutoSize = true, Location = new Point(24, 20), Font = new Font("Segoe UI", 14F) };
      subCaptionLabel = new Label { Name = "subCaptionLabel", AutoSize = true, Location = new Point(25, 50) };
      ValidationsErrorProvider = new ErrorProvider { BlinkStyle = ErrorBlinkStyle.NeverBlink };
      Size = new Size(580, 500);
      Controls.Add(captionLabel);
      Controls.Add(subCaptionLabel);
    }

    public string Caption
    {
      get => captionLabel.Text;
      set => captionLabel.Text = value;
    }

    public string SubCaption
    {
      get => subCaptionLabel.Text;
      set => subCaptionLabel.Text = value;
    }

    public ErrorProvider ValidationsErrorProvider { get; }

    public ToolTip ToolTip { get; } = new ToolTip();

    /// <summary>
    /// Gets or sets the wizard that shows this page.
    /// </summary>
    public ConfigWizard Wizard { get; set; }

    /// <summary>
    /// Gets or sets the configuration types the page is shown for.
    /// </summary>
    public ConfigurationType ValidConfigureTypes { get; set; } = (ConfigurationType)~0;

    public bool PageVisible { get; set; } = true;

    /// <summary>
    /// Gets or sets a value indicating whether text changes are not validated, while the page sets its fields.
    /// </summary>
    public bool SkipValidations { get; set; }

    /// <summary>
    /// Gets the control being validated by <see cref="ValidateFields"/>.
    /// </summary>
    protected Control ErrorProviderControl { get; private set; }

    /// <summary>
    /// Gets or sets the label that <see cref="ValidateFields"/> picks to show the error of <see cref="ErrorProviderControl"/>.
    /// </summary>
    protected Label ErrorLabel { get; set; }

    /// <summary>
    /// Gets a value indicating whether no validated field holds an error.
    /// </summary>
    public virtual bool NextOk => _errors.Values.All(string.IsNullOrEmpty);

    public virtual void Activate()
    {
      UpdateButtons();
    }

    public virtual bool Next() => true;

    public virtual bool Finish() => true;

    protected virtual void UpdateButtons()
    {
      Wizard?.UpdateButtons();
    }

    protected virtual void TextChangedHandler(object sender, EventArgs e)
    {
      ValidatedHandler(sender, e);
    }

    /// <summary>
    /// Validates the sender through <see cref="ValidateFields"/> and shows its error.
    /// </summary>
    protected virtual void ValidatedHandler(object sender, EventArgs e)
    {
      if (SkipValidations || !(sender is Control control))
      {
        return;
      }

      ErrorProviderControl = control;
      ErrorLabel = null;
      var error = ValidateFields();
      _errors[control] = error;
      ValidationsErrorProvider.SetError(control, error ?? string.Empty);
      if (ErrorLabel != null)
      {
        ErrorLabel.Text = error;
        ErrorLabel.Visible = !string.IsNullOrEmpty(error);
      }

      UpdateButtons();
    }

    /// <summary>
    /// Validates <see cref="ErrorProviderControl"/>.
    /// </summary>
    /// <returns>The error, or null.</returns>
    protected virtual string ValidateFields() => null;

    /// <summary>
    /// Validates every text box of the page.
    /// </summary>
    /// <param name="skipEmptyFields">Whether empty text boxes are left alone.</param>
    /// <param name="skipDisabledFields">Whether disabled text boxes are left alone.</param>
    protected void FireAllValidations(bool skipEmptyFields, bool skipDisabledFields)
    {
      foreach (var textBox in AllControls(this).OfType<TextBox>().Where(textBox => (!skipEmptyFields || textBox.Text.Length > 0) && (!skipDisabledFields || textBox.Enabled)))
      {
        ValidatedHandler(textBox, EventArgs.Empty);
      }
    }

    private static IEnumerable<Control> AllControls(Control parent) => parent.Controls.Cast<Control>().SelectMany(control => new[] { control }.Concat(AllControls(control)));
  }
}
