using MySql.Installer.Core.Enums;
using MySql.Installer.Core.Models.DataModels;
using MySql.Installer.Core.Wizard;
using MySql.Installer.Plugins.Server;
using MySql.Utility.Classes;
using MySql.Utility.Classes.MySql;
using MySql.Utility.Enums;
using System;
using System.Windows.Forms;
using Resources = MySql.Installer.Plugins.Properties.Resources;

namespace MySql.Installer.Plugins.Router
{
  /// <summary>
  /// A <see cref="ConfigWizardPage"/> that allows the user to enter configuration settings related to running the Router.
  /// </summary>
  public partial class RouterConfigurationPage : ConfigWizardPage
  {
    #region Fields

    /// <summary>
    /// The controller of the Router configuration.
    /// </summary>
    private readonly RouterController _controller;

    /// <summary>
    /// Flag indicating whether connecting to a seed instance was successful.
    /// </summary>
    private bool _seedInstanceConnectionSuccessful;

    private System.ComponentModel.IContainer components;
    private Label ClusterHostnameLabel;
    private TextBox ClusterHostnameTextBox;
    private TextBox ClusterPortTextBox;
    private Label ClusterPortLabel;
    private TextBox ClusterUsernameTextBox;
    private Label ClusterUsernameLabel;
    private TextBox ClusterPasswordTextBox;
    private Label ClusterPasswordLabel;
    private ToolTip PortErrorToolTip;
    private CheckBox ConfigureForInnoDbClusterCheckBox;
    private TextBox XProtocolReadWritePortTextBox;
    private Label XProtocolReadWritePortLabel;
    private Label ClassicReadWritePortLabel;
    private TextBox ClassicReadWritePortTextBox;
    private TextBox ClassicReadOnlyPortTextBox;
    private Label ClassicReadOnlyPortLabel;
    private TextBox XProtocolReadOnlyPortTextBox;
    private Label XProtocolReadOnlyPortLabel;
    private Label ClassicPortsLabel;
    private Label XProtocolPortsLabel;
    private Label ConfigureForInnoDbClusterHelpLabel;
    private Label RouterPortsHelpLabel;
    private Button TestSeedInstanceConnectionButton;
    private ErrorProvider SeedInstanceConnectionErrorProvider;
    private Label ClusterUsernameErrorLabel;
    private Label ClassicReadWritePortErrorLabel;
    private Label ClusterPortErrorLabel;
    private Label ClusterHostnameErrorLabel;
    private Label XProtocolReadOnlyPortErrorLabel;
    private Label XProtocolReadWritePortErrorLabel;
    private Label ClassicReadOnlyPortErrorLabel;
    #endregion Fields

    /// <summary>
    /// Initializes a new instance of the <see cref="RouterConfigurationPage" /> class.
    /// </summary>
    public RouterConfigurationPage(RouterController controller)
    {
      Caption = Resources.RouterConfigurationTitle;

      InitializeComponent();
      _controller = controller;
    }

    #region Properties

    /// <summary>
    /// Gets a value indicating whether the controller should move to the next page in the ConfigWizard
    /// </summary>
    public override bool NextOk
    {
      get
      {
        // Both conditions must hold: base validations pass and the last seed test reached a
        // primary. Editing a cluster field clears the flag, so Next stays disabled until the test
        // is run again.
        return _seedInstanceConnectionSuccessful && base.NextOk;
      }
    }

    #endregion Properties

    #region Event Methods

    /// <summary>
    /// Actions related to activation of the page.
    /// </summary>
    public override void Activate()
    {
      RouterSettings settings;
      // Pending edits win over the stored configuration, so returning to the page shows what was
      // entered rather than reverting to the old values.
      if (_controller.HasConfigurationChanges())
      {
        settings = _controller.Settings;
      }
      else
      {
        settings = _controller.OldSettings;
      }
      // Set values from the UserSettings object to the UI controls.
      SkipValidations = true;
      ConfigureForInnoDbClusterCheckBox.Checked = settings.ConfigureRouter;
      // Page index 1 follows the checkbox; when the router is not configured the later page is
      // disabled.
      Wizard.EnablePage(1, ConfigureForInnoDbClusterCheckBox.Checked);
      ClusterHostnameTextBox.Text = settings.Uri;
      ClusterPortTextBox.Text = settings.Port.ToString();
      ClusterUsernameTextBox.Text = settings.Username;
      ClusterPasswordTextBox.Text = settings.Password;
      ClassicReadWritePortTextBox.Text = settings.ClassicRwPort.ToString();
      ClassicReadOnlyPortTextBox.Text = settings.ClassicRoPort.ToString();
      XProtocolReadWritePortTextBox.Text = settings.XProtocolRwPort.ToString();
      XProtocolReadOnlyPortTextBox.Text = settings.XProtocolRoPort.ToString();
      SkipValidations = false;

      EnableControls(ConfigureForInnoDbClusterCheckBox.Checked);

      base.Activate();
    }

    public override bool Finish()
    {
      // Finishing from this page marks the whole configuration as skipped.
      _controller.SkipConfiguration();
      return base.Finish();
    }

    /// <summary>
    /// Actions related to the user navigating to the next page.
    /// </summary>
    /// <returns>True to allow navigation to continue, false otherwise.</returns>
    public override bool Next()
    {
      RouterSettings settings = _controller.Settings;
      settings.ConfigureRouter = ConfigureForInnoDbClusterCheckBox.Checked;
      settings.Uri = ClusterHostnameTextBox.Text;
      // uint.Parse throws on empty or non-numeric text; this relies on the field validations
      // having passed before Next is reachable.
      settings.Port = uint.Parse(ClusterPortTextBox.Text.Trim());
      settings.Username = ClusterUsernameTextBox.Text;
      settings.Password = ClusterPasswordTextBox.Text;
      settings.ClassicRwPort = uint.Parse(ClassicReadWritePortTextBox.Text.Trim());
      settings.ClassicRoPort = uint.Parse(ClassicReadOnlyPortTextBox.Text.Trim());
      settings.XProtocolRwPort = uint.Parse(XProtocolReadWritePortTextBox.Text.Trim());
      settings.XProtocolRoPort = uint.Parse(XProtocolReadOnlyPortTextBox.Text.Trim());
      return base.Next();
    }

    /// <summary>
    /// Handles the CheckedChanged event of the ConfigureForInnoDbClusterCheckBox control.
    /// </summary>
    /// <param name="sender">The source of the event.</param>
    /// <param name="e">The <see cref="EventArgs" /> instance containing the event data.</param>
    private void ConfigureForInnoDbClusterCheckBox_CheckedChanged(object sender, EventArgs e)
    {
      // Only a CheckBox sender is handled; anything else is ignored.
      if (!(sender is CheckBox cb))
      {
        return;
      }

      EnableControls(cb.Checked);

      Wizard.EnablePage(1, cb.Checked);
      UpdateButtons();
    }

    private void EnableControls(bool enable)
    {
      ClusterHostnameTextBox.Enabled = ClusterPortTextBox.Enabled =
      ClusterUsernameTextBox.Enabled = ClusterPasswordTextBox.Enabled =
      ClassicReadWritePortTextBox.Enabled = ClassicReadOnlyPortTextBox.Enabled =
      XProtocolReadWritePortTextBox.Enabled = XProtocolReadOnlyPortTextBox.Enabled =
      TestSeedInstanceConnectionButton.Enabled = enable;

      // Re-runs validations after enabling or disabling, because disabled fields validate to no
      // error and enabled ones must be re-checked.
      FireAllValidations(false, false);
    }

    /// <summary>
    /// Clears the status icon and the success flag so a stale successful test cannot satisfy
    /// NextOk.
    /// </summary>
    private void ResetConnectionTest()
    {
      SeedInstanceConnectionErrorProvider.Clear();
      _seedInstanceConnectionSuccessful = false;
    }

    /// <summary>
    /// Handles the Click event of the TestSeedInstanceConnectionButton control.
    /// </summary>
    /// <param name="sender">The source of the event.</param>
    /// <param name="e">The <see cref="EventArgs" /> instance containing the event data.</param>
    private void TestSeedInstanceConnectionButton_Click(object sender, EventArgs e)
    {
      Cursor = Cursors.WaitCursor;
      // Shows an in-progress icon before the blocking connection attempt.
      ErrorProviderProperties properties = new ErrorProviderProperties(Resources.ConnectionTestingText, Resources.MySQLInstallerConfig_InProgress) { Clear = true };
      SeedInstanceConnectionErrorProvider.SetProperties(TestSeedInstanceConnectionButton, properties);

      // The connection is blocking on the UI thread, so the wait cursor is the only feedback until
      // it returns.
      ServerUser validateUser = new ServerUser(ClusterUsernameTextBox.Text, ClusterPasswordTextBox.Text.Sanitize(), MySqlAuthenticationPluginType.Native, ClusterHostnameTextBox.Text, null);
      MySqlServerInstance clusterInstance = new MySqlServerInstance(Convert.ToUInt32(ClusterPortTextBox.Text), validateUser);
      var result = clusterInstance.CanConnect(true);

      bool isSeedValid = false;
      bool connectionSuccessful = result == ConnectionResultType.ConnectionSuccess;
      if (connectionSuccessful)
      {
        // A reachable member is accepted only when its group replication role is Primary;
        // secondaries fail the test.
        isSeedValid = clusterInstance.GroupReplicationMemberRole == GroupReplicationMemberRoleType.Primary;
      }

      _seedInstanceConnectionSuccessful = connectionSuccessful && isSeedValid;

      properties.Clear = true;
      properties.ErrorIcon = _seedInstanceConnectionSuccessful ? Resources.MySQLInstallerConfig_DoneIcon : Resources.MySQLInstallerConfig_ErrorIcon;
      // When the connection works but the member is not primary, the not-seed message replaces the
      // connection result description.
      properties.ErrorMessage = !isSeedValid && connectionSuccessful ? Resources.RouterConfigNotSeedInstanceError : result.GetDescription();

      SeedInstanceConnectionErrorProvider.SetProperties(TestSeedInstanceConnectionButton, properties);
      Cursor = Cursors.Default;
      UpdateButtons();
    }

    /// <summary>
    /// Handles the text changes of the controls in the page.
    /// </summary>
    /// <param name="sender">The source of the event.</param>
    /// <param name="e">The <see cref="EventArgs" /> instance containing the event data.</param>
    protected override void TextChangedHandler(object sender, EventArgs e)
    {
      base.TextChangedHandler(sender, e);
    }

    protected override void ValidatedHandler(object sender, EventArgs e)
    {
      base.ValidatedHandler(sender, e);
    }

    /// <summary>
    /// This function is called when the <see cref="ConfigWizardPage.ValidationsErrorProvider"/> requests the
    /// <see cref="ConfigWizardPage.ErrorProviderControl"/> text value be validated.
    /// </summary>
    /// <remarks>
    /// This function processes the <see cref="ConfigWizardPage.ErrorProviderControl"/> text value based on the Name property.
    /// </remarks>
    /// <returns>The error if one was detected, null otherwise.</returns>
    protected override string ValidateFields()
    {
      string errMessage = base.ValidateFields();

      ErrorProviderControl.Text = ErrorProviderControl.Text.Trim();
      // Any edit to an enabled cluster field invalidates the earlier connection test; a disabled
      // field never resets it.
      bool resetConnection = ErrorProviderControl.Enabled;
      switch (ErrorProviderControl.Name)
      {
        case nameof(ClusterHostnameTextBox):
          errMessage = ErrorProviderControl.Enabled ? MySqlServerInstance.ValidateHostNameOrIpAddress(ErrorProviderControl.Text, ValidHostNameType.DomainName) : null;
          ErrorLabel = ClusterHostnameErrorLabel;
          break;

        case nameof(ClusterPortTextBox):
          errMessage = ErrorProviderControl.Enabled ? MySqlServerInstance.ValidatePortNumber(ErrorProviderControl.Text, false, null, true) : null;
          ErrorLabel = ClusterPortErrorLabel;
          break;

        case nameof(ClusterUsernameTextBox):
          errMessage = ErrorProviderControl.Enabled ? MySqlServerInstance.ValidateUserName(ErrorProviderControl.Text, true) : null;
          ErrorLabel = ClusterUsernameErrorLabel;
          break;

        case nameof(ClassicReadWritePortTextBox):
        case nameof(ClassicReadOnlyPortTextBox):
        case nameof(XProtocolReadWritePortTextBox):
        case nameof(XProtocolReadOnlyPortTextBox):
          // Router port changes do not touch the seed connection, so the test result is kept.
          resetConnection = false;
          // The second argument differs from the cluster port check; these ports are validated as
          // local listening ports.
          errMessage = ErrorProviderControl.Enabled ? MySqlServerInstance.ValidatePortNumber(ErrorProviderControl.Text, true, null, true) : null;
          ErrorLabel = ErrorProviderControl == ClassicReadWritePortTextBox ? ClassicReadWritePortErrorLabel :
                       ErrorProviderControl == ClassicReadOnlyPortTextBox ? ClassicReadOnlyPortErrorLabel :
                       ErrorProviderControl == XProtocolReadWritePortTextBox ? XProtocolReadWritePortErrorLabel :
                       XProtocolReadOnlyPortErrorLabel;
          break;
      }

      if (resetConnection)
      {
        ResetConnectionTest();
      }

      return errMessage;
    }

    protected void OnClassicReadWritePortValidated(object sender, EventArgs e)
    {
      ValidatedHandler(sender, e);

      // Only a parseable classic read-write port triggers the auto-fill of the other three ports.
      if (sender != ClassicReadWritePortTextBox || !uint.TryParse(ErrorProviderControl.Text, out uint classicRwPort))
      {
        return;
      }

      // The other ports follow the classic read-write port in order, e.g. 6446 gives 6447, 6448
      // and 6449; each is set without validation, then validated once explicitly.
      SkipValidations = true;
      ClassicReadOnlyPortTextBox.Text = (classicRwPort + 1).ToString();
      SkipValidations = false;
      ValidatedHandler(ClassicReadOnlyPortTextBox, EventArgs.Empty);

      SkipValidations = true;
      XProtocolReadWritePortTextBox.Text = (classicRwPort + 2).ToString();
      SkipValidations = false;
      ValidatedHandler(XProtocolReadWritePortTextBox, EventArgs.Empty);

      SkipValidations = true;
      XProtocolReadOnlyPortTextBox.Text = (classicRwPort + 3).ToString();
      SkipValidations = false;
      ValidatedHandler(XProtocolReadOnlyPortTextBox, EventArgs.Empty);
    }

    protected override void UpdateButtons()
    {
      // The test button needs the checkbox on and no errors on hostname, port and username; the
      // password is not checked here.
      TestSeedInstanceConnectionButton.Enabled = ConfigureForInnoDbClusterCheckBox.Checked && string.IsNullOrEmpty(ValidationsErrorProvider.GetError(ClusterHostnameTextBox))
          && string.IsNullOrEmpty(ValidationsErrorProvider.GetError(ClusterPortTextBox)) && string.IsNullOrEmpty(ValidationsErrorProvider.GetError(ClusterUsernameTextBox));

      // A disabled test button also clears the success flag, which blocks Next.
      if (!TestSeedInstanceConnectionButton.Enabled)
      {
        _seedInstanceConnectionSuccessful = false;
      }

      base.UpdateButtons();
    }

    #endregion Event Methods 

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    /// <param name="disposing">True if managed resources should be disposed; otherwise, false.</param>
    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }

      base.Dispose(disposing);
    }
  }
}
