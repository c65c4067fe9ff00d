namespace MySql.Installer.Plugins.Router
{
  partial class RouterConfigurationPage
  {
    /// <summary>
    /// Creates the page's controls and wires their handlers.
    /// </summary>
    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      this.ConfigureForInnoDbClusterCheckBox = new System.Windows.Forms.CheckBox();
      this.ConfigureForInnoDbClusterHelpLabel = new System.Windows.Forms.Label();
      this.ClassicPortsLabel = new System.Windows.Forms.Label();
      this.XProtocolPortsLabel = new System.Windows.Forms.Label();
      this.RouterPortsHelpLabel = new System.Windows.Forms.Label();
      this.TestSeedInstanceConnectionButton = new System.Windows.Forms.Button();
      this.SeedInstanceConnectionErrorProvider = new System.Windows.Forms.ErrorProvider(this.components);
      this.PortErrorToolTip = new System.Windows.Forms.ToolTip(this.components);
      this.ClusterHostnameLabel = new System.Windows.Forms.Label();
      this.ClusterHostnameTextBox = new System.Windows.Forms.TextBox();
      this.ClusterHostnameErrorLabel = new System.Windows.Forms.Label();
      this.ClusterPortLabel = new System.Windows.Forms.Label();
      this.ClusterPortTextBox = new System.Windows.Forms.TextBox();
      this.ClusterPortErrorLabel = new System.Windows.Forms.Label();
      this.ClusterUsernameLabel = new System.Windows.Forms.Label();
      this.ClusterUsernameTextBox = new System.Windows.Forms.TextBox();
      this.ClusterUsernameErrorLabel = new System.Windows.Forms.Label();
      this.ClusterPasswordLabel = new System.Windows.Forms.Label();
      this.ClusterPasswordTextBox = new System.Windows.Forms.TextBox();
      this.ClassicReadWritePortLabel = new System.Windows.Forms.Label();
      this.ClassicReadWritePortTextBox = new System.Windows.Forms.TextBox();
      this.ClassicReadWritePortErrorLabel = new System.Windows.Forms.Label();
      this.ClassicReadOnlyPortLabel = new System.Windows.Forms.Label();
      this.ClassicReadOnlyPortTextBox = new System.Windows.Forms.TextBox();
      this.ClassicReadOnlyPortErrorLabel = new System.Windows.Forms.Label();
      this.XProtocolReadWritePortLabel = new System.Windows.Forms.Label();
      this.XProtocolReadWritePortTextBox = new System.Windows.Forms.TextBox();
      this.XProtocolReadWritePortErrorLabel = new System.Windows.Forms.Label();
      this.XProtocolReadOnlyPortLabel = new System.Windows.Forms.Label();
      this.XProtocolReadOnlyPortTextBox = new System.Windows.Forms.TextBox();
      this.XProtocolReadOnlyPortErrorLabel = new System.Windows.Forms.Label();
      this.SuspendLayout();
      // 
      // ConfigureForInnoDbClusterCheckBox
      // 
      this.ConfigureForInnoDbClusterCheckBox.Location = new System.Drawing.Point(28, 90);
      this.ConfigureForInnoDbClusterCheckBox.Name = "ConfigureForInnoDbClusterCheckBox";
      this.ConfigureForInnoDbClusterCheckBox.Size = new System.Drawing.Size(300, 22);
      this.ConfigureForInnoDbClusterCheckBox.Text = "Bootstrap MySQL Router for use with InnoDB Cluster";
      this.ConfigureForInnoDbClusterCheckBox.CheckedChanged += new System.EventHandler(this.ConfigureForInnoDbClusterCheckBox_CheckedChanged);
      this.Controls.Add(this.ConfigureForInnoDbClusterCheckBox);
      // 
      // ConfigureForInnoDbClusterHelpLabel
      // 
      this.ConfigureForInnoDbClusterHelpLabel.Location = new System.Drawing.Point(45, 114);
      this.ConfigureForInnoDbClusterHelpLabel.Name = "ConfigureForInnoDbClusterHelpLabel";
      this.ConfigureForInnoDbClusterHelpLabel.Size = new System.Drawing.Size(500, 30);
      this.ConfigureForInnoDbClusterHelpLabel.Text = "Register this router with an InnoDB Cluster, given the host name and port of its primary (seed) instance.";
      this.Controls.Add(this.ConfigureForInnoDbClusterHelpLabel);
      // 
      // ClusterHostnameLabel
      // 
      this.ClusterHostnameLabel.Location = new System.Drawing.Point(40, 150);
      this.ClusterHostnameLabel.Name = "ClusterHostnameLabel";
      this.ClusterHostnameLabel.Size = new System.Drawing.Size(110, 18);
      this.ClusterHostnameLabel.Text = "Hostname:";
      this.Controls.Add(this.ClusterHostnameLabel);
      // 
      // ClusterHostnameTextBox
      // 
      this.ClusterHostnameTextBox.Location = new System.Drawing.Point(155, 147);
      this.ClusterHostnameTextBox.Name = "ClusterHostnameTextBox";
      this.ClusterHostnameTextBox.Size = new System.Drawing.Size(130, 23);
      this.ClusterHostnameTextBox.TextChanged += new System.EventHandler(this.TextChangedHandler);
      this.ClusterHostnameTextBox.Validated += new System.EventHandler(this.ValidatedHandler);
      this.Controls.Add(this.ClusterHostnameTextBox);
      // 
      // ClusterHostnameErrorLabel
      // 
      this.ClusterHostnameErrorLabel.Location = new System.Drawing.Point(40, 172);
      this.ClusterHostnameErrorLabel.Name = "ClusterHostnameErrorLabel";
      this.ClusterHostnameErrorLabel.Size = new System.Drawing.Size(260, 18);
      this.ClusterHostnameErrorLabel.Text = "";
      this.ClusterHostnameErrorLabel.ForeColor = System.Drawing.Color.Red;
      this.ClusterHostnameErrorLabel.Visible = false;
      this.Controls.Add(this.ClusterHostnameErrorLabel);
      // 
      // ClusterPortLabel
      // 
      this.ClusterPortLabel.Location = new System.Drawing.Point(310, 150);
      this.ClusterPortLabel.Name = "ClusterPortLabel";
      this.ClusterPortLabel.Size = new System.Drawing.Size(110, 18);
      this.ClusterPortLabel.Text = "Port:";
      this.Controls.Add(this.ClusterPortLabel);
      // 
      // ClusterPortTextBox
      // 
      this.ClusterPortTextBox.Location = new System.Drawing.Point(425, 147);
      this.ClusterPortTextBox.Name = "ClusterPortTextBox";
      this.ClusterPortTextBox.Size = new System.Drawing.Size(130, 23);
      this.ClusterPortTextBox.TextChanged += new System.EventHandler(this.TextChangedHandler);
      this.ClusterPortTextBox.Validated += new System.EventHandler(this.ValidatedHandler);
      this.Controls.Add(this.ClusterPortTextBox);
      // 
      // ClusterPortErrorLabel
      // 
      this.ClusterPortErrorLabel.Location = new System.Drawing.Point(310, 172);
      this.ClusterPortErrorLabel.Name = "ClusterPortErrorLabel";
      this.ClusterPortErrorLabel.Size = new System.Drawing.Size(260, 18);
      this.ClusterPortErrorLabel.Text = "";
      this.ClusterPortErrorLabel.ForeColor = System.Drawing.Color.Red;
      this.ClusterPortErrorLabel.Visible = false;
      this.Controls.Add(this.ClusterPortErrorLabel);
      // 
      // ClusterUsernameLabel
      // 
      this.ClusterUsernameLabel.Location = new System.Drawing.Point(40, 200);
      this.ClusterUsernameLabel.Name = "ClusterUsernameLabel";
      this.ClusterUsernameLabel.Size = new System.Drawing.Size(110, 18);
      this.ClusterUsernameLabel.Text = "Management User:";
      this.Controls.Add(this.ClusterUsernameLabel);
      // 
      // ClusterUsernameTextBox
      // 
      this.ClusterUsernameTextBox.Location = new System.Drawing.Point(155, 197);
      this.ClusterUsernameTextBox.Name = "ClusterUsernameTextBox";
      this.ClusterUsernameTextBox.Size = new System.Drawing.Size(130, 23);
      this.ClusterUsernameTextBox.TextChanged += new System.EventHandler(this.TextChangedHandler);
      this.ClusterUsernameTextBox.Validated += new System.EventHandler(this.ValidatedHandler);
      this.Controls.Add(this.ClusterUsernameTextBox);
      // 
      // ClusterUsernameErrorLabel
      // 
      this.ClusterUsernameErrorLabel.Location = new System.Drawing.Point(40, 222);
      this.ClusterUsernameErrorLabel.Name = "ClusterUsernameErrorLabel";
      this.ClusterUsernameErrorLabel.Size = new System.Drawing.Size(260, 18);
      this.ClusterUsernameErrorLabel.Text = "";
      this.ClusterUsernameErrorLabel.ForeColor = System.Drawing.Color.Red;
      this.ClusterUsernameErrorLabel.Visible = false;
      this.Controls.Add(this.ClusterUsernameErrorLabel);
      // 
      // ClusterPasswordLabel
      // 
      this.ClusterPasswordLabel.Location = new System.Drawing.Point(310, 200);
      this.ClusterPasswordLabel.Name = "ClusterPasswordLabel";
      this.ClusterPasswordLabel.Size = new System.Drawing.Size(110, 18);
      this.ClusterPasswordLabel.Text = "Password:";
      this.Controls.Add(this.ClusterPasswordLabel);
      // 
      // ClusterPasswordTextBox
      // 
      this.ClusterPasswordTextBox.Location = new System.Drawing.Point(425, 197);
      this.ClusterPasswordTextBox.Name = "ClusterPasswordTextBox";
      this.ClusterPasswordTextBox.Size = new System.Drawing.Size(130, 23);
      this.ClusterPasswordTextBox.TextChanged += new System.EventHandler(this.TextChangedHandler);
      this.ClusterPasswordTextBox.Validated += new System.EventHandler(this.ValidatedHandler);
      this.ClusterPasswordTextBox.UseSystemPasswordChar = true;
      this.Controls.Add(this.ClusterPasswordTextBox);
      // 
      // ClassicReadWritePortLabel
      // 
      this.ClassicReadWritePortLabel.Location = new System.Drawing.Point(40, 345);
      this.ClassicReadWritePortLabel.Name = "ClassicReadWritePortLabel";
      this.ClassicReadWritePortLabel.Size = new System.Drawing.Size(110, 18);
      this.ClassicReadWritePortLabel.Text = "Read/Write:";
      this.Controls.Add(this.ClassicReadWritePortLabel);
      // 
      // ClassicReadWritePortTextBox
      // 
      this.ClassicReadWritePortTextBox.Location = new System.Drawing.Point(155, 342);
      this.ClassicReadWritePortTextBox.Name = "ClassicReadWritePortTextBox";
      this.ClassicReadWritePortTextBox.Size = new System.Drawing.Size(130, 23);
      this.ClassicReadWritePortTextBox.TextChanged += new System.EventHandler(this.TextChangedHandler);
      this.ClassicReadWritePortTextBox.Validated += new System.EventHandler(this.OnClassicReadWritePortValidated);
      this.Controls.Add(this.ClassicReadWritePortTextBox);
      // 
      // ClassicReadWritePortErrorLabel
      // 
      this.ClassicReadWritePortErrorLabel.Location = new System.Drawing.Point(40, 367);
      this.ClassicReadWritePortErrorLabel.Name = "ClassicReadWritePortErrorLabel";
      this.ClassicReadWritePortErrorLabel.Size = new System.Drawing.Size(260, 18);
      this.ClassicReadWritePortErrorLabel.Text = "";
      this.ClassicReadWritePortErrorLabel.ForeColor = System.Drawing.Color.Red;
      this.ClassicReadWritePortErrorLabel.Visible = false;
      this.Controls.Add(this.ClassicReadWritePortErrorLabel);
      // 
      // ClassicReadOnlyPortLabel
      // 
      this.ClassicReadOnlyPortLabel.Location = new System.Drawing.Point(310, 345);
      this.ClassicReadOnlyPortLabel.Name = "ClassicReadOnlyPortLabel";
      this.ClassicReadOnlyPortLabel.Size = new System.Drawing.Size(110, 18);
      this.ClassicReadOnlyPortLabel.Text = "Read Only:";
      this.Controls.Add(this.ClassicReadOnlyPortLabel);
      // 
      // ClassicReadOnlyPortTextBox
      // 
      this.ClassicReadOnlyPortTextBox.Location = new System.Drawing.Point(425, 342);
      this.ClassicReadOnlyPortTextBox.Name = "ClassicReadOnlyPortTextBox";
      this.ClassicReadOnlyPortTextBox.Size = new System.Drawing.Size(130, 23);
      this.ClassicReadOnlyPortTextBox.TextChanged += new System.EventHandler(this.TextChangedHandler);
      this.ClassicReadOnlyPortTextBox.Validated += new System.EventHandler(this.ValidatedHandler);
      this.Controls.Add(this.ClassicReadOnlyPortTextBox);
      // 
      // ClassicReadOnlyPortErrorLabel
      // 
      this.ClassicReadOnlyPortErrorLabel.Location = new System.Drawing.Point(310, 367);
      this.ClassicReadOnlyPortErrorLabel.Name = "ClassicReadOnlyPortErrorLabel";
      this.ClassicReadOnlyPortErrorLabel.Size = new System.Drawing.Size(260, 18);
      this.ClassicReadOnlyPortErrorLabel.Text = "";
      this.ClassicReadOnlyPortErrorLabel.ForeColor = System.Drawing.Color.Red;
      this.ClassicReadOnlyPortErrorLabel.Visible = false;
      this.Controls.Add(this.ClassicReadOnlyPortErrorLabel);
      // 
      // XProtocolReadWritePortLabel
      // 
      this.XProtocolReadWritePortLabel.Location = new System.Drawing.Point(40, 420);
      this.XProtocolReadWritePortLabel.Name = "XProtocolReadWritePortLabel";
      this.XProtocolReadWritePortLabel.Size = new System.Drawing.Size(110, 18);
      this.XProtocolReadWritePortLabel.Text = "Read/Write:";
      this.Controls.Add(this.XProtocolReadWritePortLabel);
      // 
      // XProtocolReadWritePortTextBox
      // 
      this.XProtocolReadWritePortTextBox.Location = new System.Drawing.Point(155, 417);
      this.XProtocolReadWritePortTextBox.Name = "XProtocolReadWritePortTextBox";
      this.XProtocolReadWritePortTextBox.Size = new System.Drawing.Size(130, 23);
      this.XProtocolReadWritePortTextBox.TextChanged += new System.EventHandler(this.TextChangedHandler);
      this.XProtocolReadWritePortTextBox.Validated += new System.EventHandler(this.ValidatedHandler);
      this.Controls.Add(this.XProtocolReadWritePortTextBox);
      // 
      // XProtocolReadWritePortErrorLabel
      // 
      this.XProtocolReadWritePortErrorLabel.Location = new System.Drawing.Point(40, 442);
      this.XProtocolReadWritePortErrorLabel.Name = "XProtocolReadWritePortErrorLabel";
      this.XProtocolReadWritePortErrorLabel.Size = new System.Drawing.Size(260, 18);
      this.XProtocolReadWritePortErrorLabel.Text = "";
      this.XProtocolReadWritePortErrorLabel.ForeColor = System.Drawing.Color.Red;
      this.XProtocolReadWritePortErrorLabel.Visible = false;
      this.Controls.Add(this.XProtocolReadWritePortErrorLabel);
      // 
      // XProtocolReadOnlyPortLabel
      // 
      this.XProtocolReadOnlyPortLabel.Location = new System.Drawing.Point(310, 420);
      this.XProtocolReadOnlyPortLabel.Name = "XProtocolReadOnlyPortLabel";
      this.XProtocolReadOnlyPortLabel.Size = new System.Drawing.Size(110, 18);
      this.XProtocolReadOnlyPortLabel.Text = "Read Only:";
      this.Controls.Add(this.XProtocolReadOnlyPortLabel);
      // 
      // XProtocolReadOnlyPortTextBox
      // 
      this.XProtocolReadOnlyPortTextBox.Location = new System.Drawing.Point(425, 417);
      this.XProtocolReadOnlyPortTextBox.Name = "XProtocolReadOnlyPortTextBox";
      this.XProtocolReadOnlyPortTextBox.Size = new System.Drawing.Size(130, 23);
      this.XProtocolReadOnlyPortTextBox.TextChanged += new System.EventHandler(this.TextChangedHandler);
      this.XProtocolReadOnlyPortTextBox.Validated += new System.EventHandler(this.ValidatedHandler);
      this.Controls.Add(this.XProtocolReadOnlyPortTextBox);
      // 
      // XProtocolReadOnlyPortErrorLabel
      // 
      this.XProtocolReadOnlyPortErrorLabel.Location = new System.Drawing.Point(310, 442);
      this.XProtocolReadOnlyPortErrorLabel.Name = "XProtocolReadOnlyPortErrorLabel";
      this.XProtocolReadOnlyPortErrorLabel.Size = new System.Drawing.Size(260, 18);
      this.XProtocolReadOnlyPortErrorLabel.Text = "";
      this.XProtocolReadOnlyPortErrorLabel.ForeColor = System.Drawing.Color.Red;
      this.XProtocolReadOnlyPortErrorLabel.Visible = false;
      this.Controls.Add(this.XProtocolReadOnlyPortErrorLabel);
      // 
      // TestSeedInstanceConnectionButton
      // 
      this.TestSeedInstanceConnectionButton.Location = new System.Drawing.Point(155, 245);
      this.TestSeedInstanceConnectionButton.Name = "TestSeedInstanceConnectionButton";
      this.TestSeedInstanceConnectionButton.Size = new System.Drawing.Size(130, 25);
      this.TestSeedInstanceConnectionButton.Text = "Test Connection";
      this.TestSeedInstanceConnectionButton.Click += new System.EventHandler(this.TestSeedInstanceConnectionButton_Click);
      this.Controls.Add(this.TestSeedInstanceConnectionButton);
      // 
      // RouterPortsHelpLabel
      // 
      this.RouterPortsHelpLabel.Location = new System.Drawing.Point(28, 285);
      this.RouterPortsHelpLabel.Name = "RouterPortsHelpLabel";
      this.RouterPortsHelpLabel.Size = new System.Drawing.Size(520, 30);
      this.RouterPortsHelpLabel.Text = "The ports MySQL Router listens on; they are filled from the classic Read/Write port.";
      this.Controls.Add(this.RouterPortsHelpLabel);
      // 
      // ClassicPortsLabel
      // 
      this.ClassicPortsLabel.Location = new System.Drawing.Point(28, 320);
      this.ClassicPortsLabel.Name = "ClassicPortsLabel";
      this.ClassicPortsLabel.Size = new System.Drawing.Size(200, 18);
      this.ClassicPortsLabel.Text = "Classic MySQL protocol:";
      this.Controls.Add(this.ClassicPortsLabel);
      // 
      // XProtocolPortsLabel
      // 
      this.XProtocolPortsLabel.Location = new System.Drawing.Point(28, 395);
      this.XProtocolPortsLabel.Name = "XProtocolPortsLabel";
      this.XProtocolPortsLabel.Size = new System.Drawing.Size(200, 18);
      this.XProtocolPortsLabel.Text = "MySQL X protocol:";
      this.Controls.Add(this.XProtocolPortsLabel);
      // 
      // RouterConfigurationPage
      // 
      this.Name = "RouterConfigurationPage";
      this.SubCaption = "Configure MySQL Router for InnoDB Cluster.";
      this.ResumeLayout(false);
      this.PerformLayout();
    }
  }
}
