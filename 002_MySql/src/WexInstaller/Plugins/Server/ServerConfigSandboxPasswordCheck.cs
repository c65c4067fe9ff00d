/*
 * Wizard page that makes the user prove the root password of a local sandbox instance before the
 * wizard moves on. On the Check click, the port chosen in the combo box and the typed password are
 * used to open a connection. Success sets a flag that NextOk reports, and any later password or
 * port change clears it, so a new check is needed. Next stores the trimmed password in the
 * controller settings.
 */
using MySql.Data.MySqlClient;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using MySql.Installer.Core.Wizard;
using MySql.Installer.Plugins.Properties;
using MySql.Installer.Plugins.Server;
using MySql.Utility.Classes.Logging;

namespace WexInstaller.Plugins.Server
{
  public partial class ServerConfigSandboxPasswordCheck: ConfigWizardPage
  {
    private ServerConfigurationController _controller;
    /// <summary>
    /// Set only by a successful Check and cleared by any password or port change.
    /// </summary>
    private bool _credsOk;
    /// <summary>
    /// Port used by Check, taken from the combo box in Activate and in Validating.
    /// </summary>
    private int _instancePort;

    public ServerConfigSandboxPasswordCheck(ServerConfigurationController controller)
    {
      InitializeComponent();
      _controller = controller;
      _credsOk = false;
      ResultsPanel.Visible = false;
    }

    /// <summary>
    /// Saves the same trimmed text that Check used, so the stored password matches the one tested.
    /// </summary>
    public override bool Next()
    {
      _controller.Settings.InnoDBClusterPassword = PasswordTextBox.Text.Trim();
      return base.Next();
    }

    public override bool NextOk => _credsOk;

    /// <summary>
    /// Each time the page is shown, it resets to the first listed port, 3310, and an empty
    /// password.
    /// </summary>
    public override void Activate()
    {
      InstancePortComboBox.SelectedIndex = 0;
      _instancePort = int.Parse(InstancePortComboBox.SelectedItem.ToString());
      PasswordTextBox.Text = null;
      base.Activate();
    }

    /// <summary>
    /// Only a successful Open sets the flag. Any exception is logged and leaves it false, and the
    /// result panel then shows the matching icon and text.
    /// </summary>
    private void CheckButton_Click(object sender, EventArgs e)
    {
      _credsOk = false;
      ResultsPanel.Visible = false;
      string user = "root";
      string password = PasswordTextBox.Text.Trim();

      MySqlConnectionStringBuilder connectionStringBuilder = new MySqlConnectionStringBuilder();
      connectionStringBuilder.Server = "localhost";
      connectionStringBuilder.DefaultCommandTimeout = 120;
      // With pooling off, each check opens its own new connection instead of taking one from a
      // pool.
      connectionStringBuilder.Pooling = false;
      connectionStringBuilder.UserID = user;
      connectionStringBuilder.Password = password;
      connectionStringBuilder.Port = (uint)_instancePort;

      using (MySqlConnection connection = new MySqlConnection(connectionStringBuilder.ConnectionString))
      {
        try
        {
          connection.Open();
          _credsOk = true;
          base.UpdateButtons();
        }
        catch (Exception ex)
        {
          Logger.LogException(ex);
        }

        ResultsPictureBox.Image = _credsOk?
          Resources.MySQLInstallerConfig_Done : Resources.MySQLInstallerConfig_Error;
        ResultsLabel.Text = _credsOk?
          Resources.SamplesConnectionSucceeded :
          Resources.SamplesConnectionFailed;
        ResultsPanel.Visible = true;
        base.UpdateButtons();
      }
    }

    private void PasswordTextBox_TextChanged(object sender, EventArgs e)
    {
      _credsOk = false;
      ResultsPanel.Visible = false;    
      base.UpdateButtons();
    }

    /// <summary>
    /// On a parse failure, TryParse stores 0 and Cancel keeps focus in the box. For example,
    /// changing 3310 to 3320 differs from the saved port, so the earlier result is cleared.
    /// </summary>
    private void InstancePortComboBox_Validating(object sender, CancelEventArgs e)
    {
      int checkedPort = _instancePort;
      e.Cancel = !int.TryParse(InstancePortComboBox.Text, out _instancePort);
      // A check made on another port no longer counts, so Next waits for a new one.
      if (_instancePort != checkedPort)
      {
        PasswordTextBox_TextChanged(sender, e);
      }
    }

  }
}
