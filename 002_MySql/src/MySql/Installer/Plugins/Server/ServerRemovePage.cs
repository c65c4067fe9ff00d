using MySql.Installer.Core.Classes;
using MySql.Installer.Core.Enums;
using MySql.Installer.Core.Wizard;
using MySql.Installer.Plugins.Properties;
using MySql.Utility.Classes;
using MySql.Utility.Enums;
using System;
using System.ComponentModel;
using System.Windows.Forms;
// ReSharper disable InconsistentNaming
// ReSharper disable LocalizableElement

namespace MySql.Installer.Plugins.Server
{
  /// <summary>
  /// Represents the page shown to the user that removal settings such as deletion of the data folder.
  /// </summary>
  public partial class ServerRemovePage : ConfigWizardPage
  {
    #region Fields

    /// <summary>
    /// Defines if the password matches the target instance's root user credentials.
    /// </summary>
    private bool _credsOk;

    /// <summary>
    /// The password in the password box that was validated.
    /// </summary>
    private string _validatedPassword;

    /// <summary>
    /// Reference to ServerConfigurationController object.
    /// </summary>
    private readonly ServerConfigurationController _controller;

    /// <summary>
    /// Contains the shared settings for server products.
    /// </summary>
    private MySqlServerSettings _settings;

    /// <summary>
    /// Root level <see cref="IContainer"/> required to cleanup resources for the form.
    /// </summary>
    private IContainer components;

    /// <summary>
    /// Panel containing the remove data directory checkbox.
    /// </summary>
    private FlowLayoutPanel ServerRemovalFlowLayoutPanel;

    /// <summary>
    /// Displays the panel containing the remove data directory checkbox.
    /// </summary>
    private Panel RemoveDataDirectoryPanel;

    /// <summary>
    /// Displays more information on deleting the data directory
    /// </summary>
    private Label RemoveDataDirectoryLabel;

    /// <summary>
    /// Displays the credential requirement.
    /// </summary>
    private Label CredentialRequirementLabel;

    /// <summary>
    /// Displays the user name value.
    /// </summary>
    private Label UpgradeUserNameValueLabel;

    /// <summary>
    /// Displays the user name caption.
    /// </summary>
    private Label UpgradeUserNameLabel;

    /// <summary>
    /// Receives the existing root password.
    /// </summary>
    private TextBox ExistingRootPasswordTextBox;

    /// <summary>
    /// Displays the password caption.
    /// </summary>
    private Label UpgradePasswordLabel;

    /// <summary>
    /// Performs the credentials check.
    /// </summary>
    private Button CheckButton;

    /// <summary>
    /// Displays the result of the credentials check.
    /// </summary>
    private Label ResultLabel;

    /// <summary>
    /// The remove data directory checkbox.
    /// </summary>
    private CheckBox RemoveDataDirectoryCheckBox;

    /// <summary>
    /// Displays the panel containing the content disclaimer
    /// </summary>
    private Panel SandboxDisclaimerPanel;

    /// <summary>
    /// Displays content disclaimer.
    /// </summary>
    private Label SandboxDisclaimerLabel;

    /// <summary>
    /// Displays the panel containing the content disclaimer
    /// </summary>
    private Panel SourceInstanceDisclaimerPanel;

    /// <summary>
    /// Displays the panel containing the content disclaimer
    /// </summary>
    private Panel ReplicaInstanceDisclaimerPanel;

    /// <summary>
    /// Displays content disclaimer.
    /// </summary>
    private Label ReplicaInstanceDisclaimerLabel;

    /// <summary>
    /// Displays content disclaimer.
    /// </summary>
    private Label ReplicaInstanceComplimentaryDisclaimerLabel;

    /// <summary>
    /// Displays content disclaimer.
    /// </summary>
    private LinkLabel RemoveInstanceLinkLabel;

    /// <summary>
    /// Displays the checkbox to indicate that the Replica instance should be set as a writable instance
    /// </summary>
    private CheckBox SetInstanceAsWritableCheckBox;

    /// <summary>
    /// Displays content disclaimer.
    /// </summary>
    private Label SourceInstanceDisclaimerLabel;

    /// <summary>
    /// Displays content disclaimer.
    /// </summary>
    private LinkLabel DissolveInnoDbClusterLinkLabel;

    /// <summary>
    /// Displays content disclaimer.
    /// </summary>
    private LinkLabel ReconfigureInnoDbClusterLinkLabel;

    /// <summary>
    /// Displays content disclaimer.
    /// </summary>
    private Label SourceInstanceComplimentaryDisclaimerLabel;

    /// <summary>
    /// Displays content disclaimer.
    /// </summary>
    private LinkLabel SandboxDeploymentLinkLabel;

    /// <summary>
    /// Displays content disclaimer.
    /// </summary>
    private Label SandboxComplimentaryDisclaimerLabel;

    /// <summary>
    /// The error provider linked to the connection check button.
    /// </summary>
    private ErrorProvider ConnectionErrorProvider;

    /// <summary>
    /// Displays the panel containing the root password box and check button.
    /// </summary>
    private Panel ReplicaInstanceCheckPasswordPanel;
    #endregion Fields

    /// <summary>
    /// Initializes a new instance of the <see cref="ServerRemovePage"/> class.
    /// </summary>
    public ServerRemovePage(ServerConfigurationController controller, string packageVersion = null)
    {
      ValidConfigureTypes = ConfigurationType.Install | ConfigurationType.Upgrade | ConfigurationType.Change | ConfigurationType.Remove;
      InitializeComponent();

      _controller = controller;
      _credsOk = false;
      _validatedPassword = null;
      if (_controller.ConfigurationType != ConfigurationType.Remove)
        captionLabel.Text = Resources.ServerRemovePageReconfigurationTitle;
      else
        captionLabel.Text = string.Format(Resources.ServerRemovePageRemoveTitle, (packageVersion != null ? " " + packageVersion : string.Empty));
      // Picks which settings describe the instance. Remove and Install use the current settings.
      // Upgrade falls back to the current settings only when no old settings exist. Every other
      // type, such as Change, uses the old settings.
      _settings = _controller.ConfigurationType == ConfigurationType.Remove || _controller.ConfigurationType == ConfigurationType.Install
                    ? _controller.Settings : _controller.ConfigurationType == ConfigurationType.Upgrade && _controller.OldSettings == null
                                               ? _controller.Settings : _controller.OldSettings;
      // With no settings there is nothing to show, and the page keeps its designer defaults.
      // NextOk dereferences _settings, so it would throw if queried in that state.
      if (_settings == null)
        return;
      UpdatePageVisibility();
    }

    #region Properties

    /// <summary>
    /// NEXT stays enabled for every non-replica topology. For a replica it needs the
    /// set-as-writable box checked and the base checks to pass, and during an upgrade also a
    /// successful credentials check. Because &amp;&amp; binds tighter than ||, _credsOk is only
    /// required when the operation is an upgrade.
    /// </summary>
    public override bool NextOk
    {
      get
      {
        // Disable NEXT button when replica instance has been chosen but the set as writable checkbox has not been checked.
        return _settings.InnoDbClusterType != ServerConfigurationType.InnoDbReplica
               || (_controller.ConfigurationType != ConfigurationType.Upgrade || _credsOk) &&
                  SetInstanceAsWritableCheckBox.Checked &&
                  base.NextOk;
      }
    }

    #endregion

    #region Methods

    /// <summary>
    /// Performs finishing page logic before setting control directives.
    /// </summary>
    /// <returns>True if the value was set, otherwise false.</returns>
    public override bool Next()
    {
      if (_controller.ConfigurationType == ConfigurationType.Remove)
      {
        // The checkbox is ignored unless its panel was shown, so a hidden but checked box never
        // deletes the data directory.
        _controller.RemoveDataDirectory = RemoveDataDirectoryPanel.Visible && RemoveDataDirectoryCheckBox.Checked;
      }
      // Only an upgrading replica has gone through the credentials check. Both the existing and
      // new root passwords are set to the validated value, which can only be non-null if
      // CanConnect returned Success.
      if (_controller.ConfigurationType == ConfigurationType.Upgrade && _settings.InnoDbClusterType == ServerConfigurationType.InnoDbReplica)
      {
        // Use the validated password as access information in controller settings for the replica instance.
        _controller.Settings.ExistingRootPassword = _controller.Settings.RootPassword = _validatedPassword;
      }
      return base.Next();
    }

    /// <summary>
    /// Resets some state variables and controls back upon a credentials check failure.
    /// </summary>
    private void ResetCheckCredentialsState()
    {
      // Also called when the password text no longer matches the validated value, so any stale
      // success indicator is cleared along with the flag.
      _credsOk = false;
      ResultLabel.Text = string.Empty;
      ConnectionErrorProvider.Clear();
      UpdateButtons();
    }

    /// <summary>
    /// Enables or disables NEXT button.
    /// </summary>
    protected override void UpdateButtons()
    {
      // Set the button directly from NextOk before the base update runs.
      Wizard.NextButton.Enabled = NextOk;
      base.UpdateButtons();
    }

    /// <summary>
    /// Updates the page visibility
    /// </summary>
    public void UpdatePageVisibility()
    {
      // Reset every panel to hidden first, so repeated calls never leave a panel visible from an
      // earlier topology or operation type.
      PageVisible = false;
      RemoveDataDirectoryPanel.Visible = false;
      SandboxDisclaimerPanel.Visible = false;
      SourceInstanceDisclaimerPanel.Visible = false;
      ReplicaInstanceDisclaimerPanel.Visible = false;
      ReplicaInstanceCheckPasswordPanel.Visible = false;
      if (_controller == null || _settings == null)
        return;
      // Display the data directory clean up option if we are removing a local server instance.
      if (_controller.ConfigurationType == ConfigurationType.Remove && _controller.IsThereServerDataFiles)
      {
        RemoveDataDirectoryPanel.Visible = true;
        PageVisible = true;
        return;
      }
      // Don't display this page during an install operation unless a sandbox instance is involved
      if (_controller.ConfigurationType == ConfigurationType.Install && _settings.InnoDbClusterType != ServerConfigurationType.InnoDbSandbox)
      {
        return;
      }
      // Here on we're dealing with an InnoDB Cluster topology
      if (_settings.InnoDbClusterType == ServerConfigurationType.Standalone)
        return;
      switch (_settings.InnoDbClusterType)
      {
        case ServerConfigurationType.InnoDbSandbox:
          SandboxDisclaimerPanel.Visible = true;
          break;
        case ServerConfigurationType.InnoDbSource:
          SourceInstanceDisclaimerPanel.Visible = true;
          break;
        case ServerConfigurationType.InnoDbReplica:
          ReplicaInstanceDisclaimerPanel.Visible = true;
          // Display the credentials check only during upgrade
          ReplicaInstanceCheckPasswordPanel.Visible = _controller.ConfigurationType == ConfigurationType.Upgrade;
          break;
      }
      // Reached only for a cluster type handled above or an unlisted non-standalone type. In the
      // latter case the page is shown with every panel hidden.
      PageVisible = true;
    }

    /// <summary>
    /// Validates the fields on the page to continue or not to the next wizard page.
    /// </summary>
    /// <returns>A string with an error message if something is wrong.</returns>
    protected override string ValidateFields()
    {
      string error = base.ValidateFields();
      // Once the user edits the password after a check, the earlier result no longer matches the
      // text. Clearing _credsOk here forces a new check before NEXT can be enabled again.
      if (ErrorProviderControl.Name == ExistingRootPasswordTextBox.Name &&
          ExistingRootPasswordTextBox.Text.Sanitize() != _validatedPassword)
      {
        // Reset
        ResetCheckCredentialsState();
      }

      return error;
    }

    #region Events

    /// <summary>
    /// Performs the credentials check.
    /// </summary>
    /// <param name="sender">Sender of the event.</param>
    /// <param name="e">Event arguments.</param>
    private void CheckButton_Click(object sender, EventArgs e)
    {
      // The connection test runs on the UI thread, so the wait cursor is the only feedback until
      // it returns. Cursor is restored at the end only if nothing throws.
      Cursor = Cursors.WaitCursor;
      _credsOk = false;
      // Show the in-progress state in both the label and the error provider before the blocking
      // call. Both are overwritten with the result description afterwards.
      ResultLabel.Text = Resources.StartingServerAndTestingConnection;
      var errorProviderProperties = new ErrorProviderProperties(
        Resources.StartingServerAndTestingConnection, Resources.MySQLInstallerConfig_InProgress, true);
      ConnectionErrorProvider.SetProperties(CheckButton, errorProviderProperties);
      // Store the sanitized text before testing, so that ValidateFields can later compare the box
      // contents against exactly what was checked.
      _validatedPassword = ExistingRootPasswordTextBox.Text.Sanitize();
      // The three true flags are passed as given to LocalServerInstance.CanConnect. Only a Success
      // result counts as valid credentials; every other result blocks NEXT for an upgrading
      // replica.
      var result = LocalServerInstance.CanConnect(_controller, _validatedPassword, true, true, true);
      _credsOk = result == ConnectionResultType.Success;
      // A failed check clears the stored password. This keeps Next from copying an unverified
      // password into the controller settings.
      if (!_credsOk)
        _validatedPassword = null;
      errorProviderProperties.ErrorMessage = result.GetDescription();
      errorProviderProperties.ErrorIcon = _credsOk ? Resources.MySQLInstallerConfig_DoneIcon : Resources.MySQLInstallerConfig_ErrorIcon;
      ConnectionErrorProvider.SetProperties(CheckButton, errorProviderProperties);
      ResultLabel.Text = result.GetDescription();
      // Re-evaluate NEXT right away, since _credsOk is one of its inputs.
      UpdateButtons();
      Cursor = Cursors.Default;
    }

    /// <summary>
    /// Event delegate for <see cref="CheckBox.CheckedChanged"/>.
    /// </summary>
    /// <param name="sender">Sender object.</param>
    /// <param name="e">Event arguments.</param>
    private void CheckedChangedHandler(object sender, EventArgs e)
    {
      // Checking or unchecking the set-as-writable box changes NextOk, so the buttons must be
      // refreshed.
      UpdateButtons();
    }

    /// <summary>
    /// Event delegate for the 'LinkClicked' event on the Dissolve Cluster Link Label.
    /// </summary>
    /// <param name="sender">Sender object.</param>
    /// <param name="e">Event arguments.</param>
    private void DissolveInnoDbClusterLinkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
    {
      Utilities.OpenBrowser(@"https://dev.mysql.com/doc/refman/8.0/en/mysql-innodb-cluster-working-with-cluster.html#dissolve-innodb-cluster");
    }

    /// <summary>
    /// Event delegate for the 'LinkClicked' event on the Reconfigure Cluster Link Label.
    /// </summary>
    /// <param name="sender">Sender object.</param>
    /// <param name="e">Event arguments.</param>
    private void ReconfigureInnoDbClusterLinkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
    {
      Utilities.OpenBrowser(@"https://dev.mysql.com/doc/refman/8.0/en/mysql-innodb-cluster-working-with-cluster.html");
    }

    /// <summary>
    /// Event delegate for the 'LinkClicked' event on the Remove Instance Link Label.
    /// </summary>
    /// <param name="sender">Sender object.</param>
    /// <param name="e">Event arguments.</param>
    private void RemoveInstanceLinkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
    {
      Utilities.OpenBrowser(@"https://dev.mysql.com/doc/refman/8.0/en/mysql-innodb-cluster-working-with-cluster.html#remove-instances-from-innodb-cluster");
    }

    /// <summary>
    /// Event delegate for the 'LinkClicked' event on the Learn More Sandbox Link Label.
    /// </summary>
    /// <param name="sender">Sender object.</param>
    /// <param name="e">Event arguments.</param>
    private void SandboxDeploymentLinkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
    {
      Utilities.OpenBrowser(@"https://dev.mysql.com/doc/refman/8.0/en/admin-api-sandboxes.html");
    }

    /// <summary>
    /// Event delegate for the ExistingRootPasswordTextBox's TextChanged event.
    /// </summary>
    /// <param name="sender">The sender object.</param>
    /// <param name="e">Event args.</param>
    protected override void TextChangedHandler(object sender, EventArgs e)
    {
      base.TextChangedHandler(sender, e);
    }

    /// <summary>
    /// Event delegate for the ExistingRootPasswordTextBox's Validated event.
    /// </summary>
    /// <param name="sender">The sender object.</param>
    /// <param name="e">Event args.</param>
    protected override void ValidatedHandler(object sender, EventArgs e)
    {
      base.ValidatedHandler(sender, e);
    }

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
    protected override void Dispose(bool disposing)
    {
      if (disposing && components != null)
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    #endregion Events

    #endregion Methods
  }
}
