namespace WexInstaller.Plugins.Server
{
  partial class ServerConfigSandboxPasswordCheck
  {
    /// <summary>
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components = null;

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    #region Component Designer generated code

    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ServerConfigSandboxPasswordCheck));
      this.sandboxPasswordHelp1Label = new System.Windows.Forms.Label();
      this.PasswordTextBox = new System.Windows.Forms.TextBox();
      this.InstancePortLabel = new System.Windows.Forms.Label();
      this.PasswordLabel = new System.Windows.Forms.Label();
      this.sandboxPasswordHelp2Label = new System.Windows.Forms.Label();
      this.ResultsPanel = new System.Windows.Forms.Panel();
      this.ResultsLabel = new System.Windows.Forms.Label();
      this.ResultsPictureBox = new System.Windows.Forms.PictureBox();
      this.CheckButton = new System.Windows.Forms.Button();
      this.InstancePortComboBox = new System.Windows.Forms.ComboBox();
      this.ResultsPanel.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.ResultsPictureBox)).BeginInit();
      this.SuspendLayout();
      // 
      // subCaptionLabel
      // 
      this.subCaptionLabel.Location = new System.Drawing.Point(25, 66);
      this.subCaptionLabel.Size = new System.Drawing.Size(440, 10);
      this.subCaptionLabel.Text = "Please use this dialog to specify re-configuration options.";
      this.subCaptionLabel.Visible = false;
      // 
      // captionLabel
      // 
      this.captionLabel.Size = new System.Drawing.Size(216, 25);
      this.captionLabel.Text = "InnoDB Sandbox Cluster";
      // 
      // sandboxPasswordHelp1Label
      // 
      this.sandboxPasswordHelp1Label.Font = new System.Drawing.Font("Segoe UI", 9F);
      this.sandboxPasswordHelp1Label.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(102)))), ((int)(((byte)(102)))), ((int)(((byte)(102)))));
      this.sandboxPasswordHelp1Label.Location = new System.Drawing.Point(27, 66);
      this.sandboxPasswordHelp1Label.Name = "sandboxPasswordHelp1Label";
      this.sandboxPasswordHelp1Label.Size = new System.Drawing.Size(520, 67);
      this.sandboxPasswordHelp1Label.TabIndex = 1;
      this.sandboxPasswordHelp1Label.Text = resources.GetString("sandboxPasswordHelp1Label.Text");
      // 
      // PasswordTextBox
      // 
      this.PasswordTextBox.Location = new System.Drawing.Point(153, 232);
      this.PasswordTextBox.Name = "PasswordTextBox";
      this.PasswordTextBox.PasswordChar = '*';
      this.PasswordTextBox.Size = new System.Drawing.Size(217, 22);
      this.PasswordTextBox.TabIndex = 6;
      this.PasswordTextBox.UseSystemPasswordChar = true;
      this.PasswordTextBox.TextChanged += new System.EventHandler(this.PasswordTextBox_TextChanged);
      // 
      // InstancePortLabel
      // 
      this.InstancePortLabel.AutoSize = true;
      this.InstancePortLabel.Location = new System.Drawing.Point(63, 207);
      this.InstancePortLabel.Name = "InstancePortLabel";
      this.InstancePortLabel.Size = new System.Drawing.Size(77, 13);
      this.InstancePortLabel.TabIndex = 3;
      this.InstancePortLabel.Text = "Instance Port:";
      // 
      // PasswordLabel
      // 
      this.PasswordLabel.AutoSize = true;
      this.PasswordLabel.Location = new System.Drawing.Point(63, 237);
      this.PasswordLabel.Name = "PasswordLabel";
      this.PasswordLabel.Size = new System.Drawing.Size(59, 13);
      this.PasswordLabel.TabIndex = 5;
      this.PasswordLabel.Text = "Password:";
      // 
      // sandboxPasswordHelp2Label
      // 
      this.sandboxPasswordHelp2Label.Font = new System.Drawing.Font("Segoe UI", 9F);
      this.sandboxPasswordHelp2Label.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(102)))), ((int)(((byte)(102)))), ((int)(((byte)(102)))));
      this.sandboxPasswordHelp2Label.Location = new System.Drawing.Point(27, 144);
      this.sandboxPasswordHelp2Label.Name = "sandboxPasswordHelp2Label";
      this.sandboxPasswordHelp2Label.Size = new System.Drawing.Size(520, 52);
      this.sandboxPasswordHelp2Label.TabIndex = 2;
      this.sandboxPasswordHelp2Label.Text = "In order to stop the InnoDB sandbox cluster, the MySQL root password used to crea" +
          "te it is needed.\r\nPlease enter the password in order to procede.";
      // 
      // ResultsPanel
      // 
      this.ResultsPanel.Controls.Add(this.ResultsLabel);
      this.ResultsPanel.Controls.Add(this.ResultsPictureBox);
      this.ResultsPanel.Location = new System.Drawing.Point(234, 260);
      this.ResultsPanel.Name = "ResultsPanel";
      this.ResultsPanel.Size = new System.Drawing.Size(283, 23);
      this.ResultsPanel.TabIndex = 9;
      this.ResultsPanel.Visible = false;
      // 
      // ResultsLabel
      // 
      this.ResultsLabel.AutoSize = true;
      this.ResultsLabel.Location = new System.Drawing.Point(25, 5);
      this.ResultsLabel.Name = "ResultsLabel";
      this.ResultsLabel.Size = new System.Drawing.Size(38, 13);
      this.ResultsLabel.TabIndex = 18;
      this.ResultsLabel.Text = "label1";
      // 
      // ResultsPictureBox
      // 
      this.ResultsPictureBox.Image = global::MySql.Installer.Plugins.Properties.Resources.MySQLInstallerConfig_Done;
      this.ResultsPictureBox.Location = new System.Drawing.Point(4, 2);
      this.ResultsPictureBox.Name = "ResultsPictureBox";
      this.ResultsPictureBox.Size = new System.Drawing.Size(16, 16);
      this.ResultsPictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
      this.ResultsPictureBox.TabIndex = 17;
      this.ResultsPictureBox.TabStop = false;
      // 
      // CheckButton
      // 
      this.CheckButton.Location = new System.Drawing.Point(153, 260);
      this.CheckButton.Name = "CheckButton";
      this.CheckButton.Size = new System.Drawing.Size(75, 23);
      this.CheckButton.TabIndex = 7;
      this.CheckButton.Text = "Check";
      this.CheckButton.UseVisualStyleBackColor = true;
      this.CheckButton.Click += new System.EventHandler(this.CheckButton_Click);
      // 
      // InstancePortComboBox
      // 
      this.InstancePortComboBox.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
      this.InstancePortComboBox.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
      this.InstancePortComboBox.FormattingEnabled = true;
      this.InstancePortComboBox.Items.AddRange(new object[] {
            "3310",
            "3320",
            "3330",
            "3340",
            "3350",
            "3360",
            "3370",
            "3380",
            "3390"});
      this.InstancePortComboBox.Location = new System.Drawing.Point(153, 204);
      this.InstancePortComboBox.Name = "InstancePortComboBox";
      this.InstancePortComboBox.Size = new System.Drawing.Size(75, 21);
      this.InstancePortComboBox.TabIndex = 4;
      this.InstancePortComboBox.Validating += new System.ComponentModel.CancelEventHandler(this.InstancePortComboBox_Validating);
      // 
      // ServerConfigSandboxPasswordCheck
      // 
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
      this.Caption = "InnoDB Sandbox Cluster";
      this.Controls.Add(this.InstancePortComboBox);
      this.Controls.Add(this.sandboxPasswordHelp1Label);
      this.Controls.Add(this.ResultsPanel);
      this.Controls.Add(this.CheckButton);
      this.Controls.Add(this.sandboxPasswordHelp2Label);
      this.Controls.Add(this.PasswordLabel);
      this.Controls.Add(this.InstancePortLabel);
      this.Controls.Add(this.PasswordTextBox);
      this.Name = "ServerConfigSandboxPasswordCheck";
      this.SubCaption = "Please use this dialog to specify re-configuration options.";
      this.Controls.SetChildIndex(this.PasswordTextBox, 0);
      this.Controls.SetChildIndex(this.InstancePortLabel, 0);
      this.Controls.SetChildIndex(this.PasswordLabel, 0);
      this.Controls.SetChildIndex(this.sandboxPasswordHelp2Label, 0);
      this.Controls.SetChildIndex(this.captionLabel, 0);
      this.Controls.SetChildIndex(this.subCaptionLabel, 0);
      this.Controls.SetChildIndex(this.CheckButton, 0);
      this.Controls.SetChildIndex(this.ResultsPanel, 0);
      this.Controls.SetChildIndex(this.sandboxPasswordHelp1Label, 0);
      this.Controls.SetChildIndex(this.InstancePortComboBox, 0);
      this.ResultsPanel.ResumeLayout(false);
      this.ResultsPanel.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)(this.ResultsPictureBox)).EndInit();
      this.ResumeLayout(false);
      this.PerformLayout();
    }

    #endregion

    private System.Windows.Forms.Label sandboxPasswordHelp1Label;
    private System.Windows.Forms.TextBox PasswordTextBox;
    private System.Windows.Forms.Label InstancePortLabel;
    private System.Windows.Forms.Label PasswordLabel;
    private System.Windows.Forms.Label sandboxPasswordHelp2Label;
    private System.Windows.Forms.Panel ResultsPanel;
    private System.Windows.Forms.Label ResultsLabel;
    private System.Windows.Forms.PictureBox ResultsPictureBox;
    private System.Windows.Forms.Button CheckButton;
    private System.Windows.Forms.ComboBox InstancePortComboBox;
  }
}
