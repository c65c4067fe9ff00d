using MySql.Data.MySqlClient;
using MySql.Installer.Core.Product;
using MySql.Installer.Plugins.Server;
using MySql.Utility.Classes;
using MySql.Utility.Enums;
using MySql.Utility.Forms;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace MySql.Installer.Plugins.Examples
{
  public partial class ServerAccessPage : MySql.Installer.Core.Wizard.ConfigWizardPage
  {
    #region Fields

    /// <summary>
    /// Controls how many selected instances connected successfully.
    /// </summary>
    private int _connectionSuccessCount;

    /// <summary>
    /// A pointer to the configuration controller for the Examples configuration step.
    /// </summary>
    private ExamplesConfigurationController _controller;

    /// <summary>
    /// Flag indicating whether an item check was triggered programmatically instead of by a user action.
    /// </summary>
    private bool _programmaticChange;

    /// <summary>
    /// List of compatibles MySQL server instances to the examples.
    /// </summary>
    private List<LocalServerInstance> _localServerInstances;

    /// <summary>
    /// Flag indicating whether the credentials provided by the user have been changed.
    /// </summary>
    private bool _userChangedCredentials;

    #endregion Fields

    /// <summary>
    /// Initializes a new instance of the <see cref="ServerAccessPage"/> class.
    /// </summary>
    /// <param name="examplesController">The wizard controller instance.</param>
    public ServerAccessPage(ExamplesConfigurationController examplesController)
    {
      _connectionSuccessCount = 0;
      _controller = examplesController;
      _programmaticChange = false;
      _localServerInstances = null;
      _userChangedCredentials = false;
      InitializeComponent();
    }

    /// <summary>
    /// Gets a value indicating whether the view objects are all in a valid state to go to the next page.
    /// </summary>
    public override bool NextOk
    {
      get
      {
        // Any change to the selection or credentials resets this count to zero, so Next stays
        // disabled until a new successful check.
        return _connectionSuccessCount > 0;
      }
    }

    /// <summary>
    /// Called when the page is set to active.
    /// </summary>
    public override void Activate()
    {
      // The flag is cleared on each activation, so the configured root password can be prefilled
      // again.
      _userChangedCredentials = false;
      base.Activate();
      LoadCompatibleServers();
      // No compatible server means nothing can be checked, so the page can never enable Next.
      if (CompatibleServersListView.Items.Count <= 0)
      {
        InfoDialog.ShowDialog(InfoDialogProperties.GetErrorDialogProperties(Properties.Resources.AppName, Properties.Resources.NoCompatibleServers, null, null));
        CheckButton.Enabled = false;
      }
    }

    /// <summary>
    /// Method is called when the next button is requested
    /// </summary>
    public override bool Next()
    {
      // The credentials are handed to the controller only when leaving the page forward.
      _controller.Settings.Username = ExistingUserTextBox.Text.Trim();
      _controller.Settings.Password = ExistingRootPasswordTextBox.Text;
      _controller.UpdateConfigStepsTimeouts();
      return base.Next();
    }

    /// <summary>
    /// Tests the given user credentials against the selected server instances and provides UI feedback of the outcome.
    /// </summary>
    /// <param name="sender">Sender object.</param>
    /// <param name="e">Event arguments.</param>
    private void CheckButton_Click(object sender, EventArgs e)
    {
      _connectionSuccessCount = 0;
      CheckResultsPanel.Visible = false;
      var username = ExistingUserTextBox.Text.Trim();
      var password = ExistingRootPasswordTextBox.Text;
      Cursor = Cursors.WaitCursor;
      // The controller list is rebuilt on every check, so it holds only the instances that passed
      // the latest check.
      _controller.LocalServerInstances.Clear();
      var checkedItems = CompatibleServersListView.CheckedItems;
      var selectedCount = checkedItems.Count;
      foreach (ListViewItem item in checkedItems)
      {
        // Sub-item 5 is the Status column. Column 0 holds the checkbox.
        item.SubItems[5].Text = Properties.Resources.ConnectionTestingText;
        CompatibleServersListView.AutoResizeColumn(5, ColumnHeaderAutoResizeStyle.ColumnContent);
        var instance = item.Tag as LocalServerInstance;
        if (instance == null)
        {
          item.Checked = false;
          item.SubItems[5].BackColor = Color.OrangeRed;
          item.SubItems[5].Text = Properties.Resources.UnknownText;
          continue;
        }

        instance.UserAccount.Username = username;
        instance.UserAccount.Password = password;
        // Credentials are written onto each instance before connecting, so the instance keeps the
        // last values tried against it.
        var connectionResult = instance.CanConnect() == ConnectionResultType.Success;
        var isReadOnly = connectionResult ? instance.IsReadOnly() : null;
        item.SubItems[5].BackColor = connectionResult ? (isReadOnly == false ? Color.LimeGreen : Color.Yellow) : Color.OrangeRed;
        item.SubItems[5].Text = connectionResult ?
          (isReadOnly == false ? Properties.Resources.ConnectionSucceededText : (isReadOnly == null ? Properties.Resources.FailedToRetrieveReadOnlyStatus : Properties.Resources.InstanceIsReadOnly))
          : Properties.Resources.ConnectionFailedText;
        CompatibleServersListView.AutoResizeColumn(5, ColumnHeaderAutoResizeStyle.ColumnContent);
        // Only connected instances not known to be read-only are kept. A null read-only status
        // (could not be retrieved) is shown in yellow but still counts as a success.
        if (!connectionResult || isReadOnly == true)
          continue;

        //Add valid instance to the configuration controller
        _controller.LocalServerInstances.Add(instance);
        _connectionSuccessCount++;
      }

      // Add success sign on image
      CheckResultPictureBox.Image = _connectionSuccessCount == selectedCount ? Properties.Resources.MySQLInstallerConfig_Done
       : (_connectionSuccessCount == 0 ? Properties.Resources.MySQLInstallerConfig_Error : Properties.Resources.warning_sign);
      // The counts pick the message. For example, 3 selected with 3 successes means all succeeded,
      // 0 means all failed, and 2 means only some succeeded. selectedCount also includes items
      // that had no instance in their Tag.
      CheckResultLabel.Text = _connectionSuccessCount == selectedCount ? Properties.Resources.SamplesAllConnectionsSucceeded
       : (_connectionSuccessCount == 0 ? Properties.Resources.SamplesAllConnectionsFailed : Properties.Resources.SamplesSomeConnectionsSucceeded);
      CheckResultsPanel.Visible = true;
      UpdateButtons();
      Cursor = Cursors.Default;
    }

    /// <summary>
    /// Event delegate method called when an item in the list of compatible servers is checked or unchecked.
    /// </summary>
    /// <param name="sender">Sender object.</param>
    /// <param name="e">Event arguments.</param>
    private void CompatibleServersListView_ItemChecked(object sender, ItemCheckedEventArgs e)
    {
      CheckButton.Enabled = CompatibleServersListView.CheckedItems.Count > 0;
      ResetCredentialsCheckStatus();
      if (_programmaticChange)
        return;

      // The "provided in configuration" note stays hidden once the user has edited the
      // credentials.
      CredentialsProvidedLabel.Visible = !_userChangedCredentials;
      string expectedRootPassword = null;
      foreach (ListViewItem item in CompatibleServersListView.Items)
      {
        var instance = item.Tag as LocalServerInstance;
        if (instance == null)
          continue;

        if (!item.Checked)
        {
          // Unchecked rows lose any earlier check result and show their running state again.
          item.SubItems[5].BackColor = SystemColors.Window;
          item.SubItems[5].Text = instance.IsRunning ? Properties.Resources.RunningText : Properties.Resources.StoppedText;
          continue;
        }

        if (_userChangedCredentials)
          continue;

        // The configured root password is only prefilled when every checked instance has the same
        // one, compared ordinally. The first mismatch returns early and leaves the text boxes
        // unchanged. Once the user has typed credentials, checked items are skipped and nothing is
        // compared.
        if (expectedRootPassword == null)
          expectedRootPassword = instance.ConfigurationRootPassword;
        else if (!expectedRootPassword.Equals(instance.ConfigurationRootPassword, StringComparison.Ordinal))
          return;
      }

      // Credentials the user typed are kept.
      if (_userChangedCredentials)
        return;

      // All passwords are the same, lets display the credentials in the textboxes
      ExistingUserTextBox.Text = "root";
      ExistingRootPasswordTextBox.Text = expectedRootPassword;
      CredentialsProvidedLabel.Visible = true;
    }

    /// <summary>
    /// Loads the installed server instances compatible with the examples package.
    /// </summary>
    private void LoadCompatibleServers()
    {
      var installedNormalizedVersion = _controller.Package.NormalizedVersion;
      // Only server packages with the same major and minor version as the examples package are
      // compatible.
      var servers = ProductManager.InstalledPackages
          .Where(p => p.Product.IsServer && (p.NormalizedVersion.Major == installedNormalizedVersion.Major) && (p.NormalizedVersion.Minor == installedNormalizedVersion.Minor))
          .ToList();

      // The list is reused across activations, so it is cleared rather than reallocated.
      if (_localServerInstances == null)
        _localServerInstances = new List<LocalServerInstance>();
      else
        _localServerInstances.Clear();

      foreach (var package in servers)
      {
        var serverController = (ServerConfigurationController)package.Controller;
        // Installed servers without data files have no instance to connect to and are left out.
        if (!serverController.IsThereServerDataFiles)
          continue;

        _localServerInstances.Add(serverController.GetInstalledLocalServerInstance());
      }

      RefreshInstancesList();
    }

    /// <summary>
    /// Lists all of the instances and marks them indicating their state.
    /// </summary>
    private void RefreshInstancesList()
    {
      CompatibleServersListView.Items.Clear();
      if (_localServerInstances == null)
        return;

      CompatibleServersListView.BeginUpdate();
      foreach (var localServer in _localServerInstances)
      {
        var listViewItem = CompatibleServersListView.Items.Add(string.Empty);
        var isRunning = localServer.IsRunning;
        // Raising the flag around the Checked assignment lets ItemChecked still reset the check
        // status but skips its password prefill and status-text rewrite while the list is being
        // built.
        _programmaticChange = true;
        // Running servers start checked, stopped ones unchecked.
        listViewItem.Checked = isRunning;
        _programmaticChange = false;
        listViewItem.Tag = localServer;
        listViewItem.SubItems.Add(localServer.NameWithVersion);
        listViewItem.SubItems.Add(localServer.Port.ToString());
        listViewItem.SubItems.Add(localServer.Architecture.ToString());
        listViewItem.SubItems.Add(localServer.TypeDescription);
        listViewItem.SubItems.Add(isRunning ? Properties.Resources.RunningText : Properties.Resources.StoppedText);
        // Without this, the per-sub-item BackColor set for the Status column would be ignored.
        listViewItem.UseItemStyleForSubItems = false;
      }
      // An empty list sizes the columns to their headers, so they do not collapse to zero width.
      CompatibleServersListView.AutoResizeColumn(1,
                                                 _localServerInstances.Count > 0 ? ColumnHeaderAutoResizeStyle.ColumnContent : ColumnHeaderAutoResizeStyle.HeaderSize);
      CompatibleServersListView.AutoResizeColumn(2,
                                                 _localServerInstances.Count > 0 ? ColumnHeaderAutoResizeStyle.ColumnContent : ColumnHeaderAutoResizeStyle.HeaderSize);
      CompatibleServersListView.AutoResizeColumn(4,
                                                 _localServerInstances.Count > 0 ? ColumnHeaderAutoResizeStyle.ColumnContent : ColumnHeaderAutoResizeStyle.HeaderSize);
      CompatibleServersListView.AutoResizeColumn(5,
                                                 _localServerInstances.Count > 0 ? ColumnHeaderAutoResizeStyle.ColumnContent : ColumnHeaderAutoResizeStyle.HeaderSize);
      if (_localServerInstances.Count == 0)
        CompatibleServersListView.AutoResizeColumn(3, ColumnHeaderAutoResizeStyle.HeaderSize);

      CompatibleServersListView.EndUpdate();
      ResetCredentialsCheckStatus();
    }

    /// <summary>
    /// Resets the controls related to checking the entered credentials.
    /// </summary>
    private void ResetCredentialsCheckStatus()
    {
      _connectionSuccessCount = 0;
      CheckResultsPanel.Visible = false;
      UpdateButtons();
      // The check needs a non-blank user name and password, after trimming, and at least one
      // checked server.
      CheckButton.Enabled = ExistingUserTextBox.Text.Trim().Length > 0 && ExistingRootPasswordTextBox.Text.Trim().Length > 0
                            && CompatibleServersListView.CheckedItems.Count > 0;
    }

    private void TextBox_TextChanged(object sender, EventArgs e)
    {
      // Any edit, including a programmatic assignment to either text box, marks the credentials as
      // user-changed and invalidates the last check.
      _userChangedCredentials = true;
      ResetCredentialsCheckStatus();
    }
  }
}
