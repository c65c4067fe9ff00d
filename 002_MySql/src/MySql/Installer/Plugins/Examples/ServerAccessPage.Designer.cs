namespace MySql.Installer.Plugins.Examples
{
  partial class ServerAccessPage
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
      this.ExistingUserTextBox = new System.Windows.Forms.TextBox();
      this.ExistingPasswordLabel = new System.Windows.Forms.Label();
      this.ExistingUserLabel = new System.Windows.Forms.Label();
      this.ExistingRootPasswordTextBox = new System.Windows.Forms.TextBox();
      this.CompatibleServersListView = new System.Windows.Forms.ListView();
      this.SelectedColumnHeader = new System.Windows.Forms.ColumnHeader();
      this.ServerVersionColumnHeader = new System.Windows.Forms.ColumnHeader();
      this.PortColumnHeader = new System.Windows.Forms.ColumnHeader();
      this.ArchitectureColumnHeader = new System.Windows.Forms.ColumnHeader();
      this.ReplicationTypeColumnHeader = new System.Windows.Forms.ColumnHeader();
      this.StatusColumnHeader = new System.Windows.Forms.ColumnHeader();
      this.InstructionsLabel = new System.Windows.Forms.Label();
      this.AskingCredentialsLabel = new System.Windows.Forms.Label();
      this.CheckButton = new System.Windows.Forms.Button();
      this.CheckResultsPanel = new System.Windows.Forms.Panel();
      this.CheckResultLabel = new System.Windows.Forms.Label();
      this.CheckResultPictureBox = new System.Windows.Forms.PictureBox();
      this.CredentialsProvidedLabel = new System.Windows.Forms.Label();
      ((System.ComponentModel.ISupportInitialize)(this.ValidationsErrorProvider)).BeginInit();
      this.CheckResultsPanel.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.CheckResultPictureBox)).BeginInit();
      this.SuspendLayout();
      // 
      // subCaptionLabel
      // 
      this.subCaptionLabel.Location = new System.Drawing.Point(25, 66);
      this.subCaptionLabel.Size = new System.Drawing.Size(521, 18);
      this.subCaptionLabel.Text = "Identify and connect to the target MySQL server.";
      this.subCaptionLabel.Visible = false;
      // 
      // captionLabel
      // 
      this.captionLabel.Size = new System.Drawing.Size(166, 25);
      this.captionLabel.Text = "Connect To Server";
      // 
      // ExistingUserTextBox
      // 
      this.ExistingUserTextBox.AccessibleDescription = "A text box to input the account\'s user name";
      this.ExistingUserTextBox.AccessibleName = "User Name";
      this.ExistingUserTextBox.Location = new System.Drawing.Point(101, 365);
      this.ExistingUserTextBox.Name = "ExistingUserTextBox";
      this.ExistingUserTextBox.Size = new System.Drawing.Size(174, 31);
      this.ExistingUserTextBox.TabIndex = 7;
      this.ExistingUserTextBox.TextChanged += new System.EventHandler(this.TextBox_TextChanged);
      // 
      // ExistingPasswordLabel
      // 
      this.ExistingPasswordLabel.AccessibleDescription = "A label displaying the text password";
      this.ExistingPasswordLabel.AccessibleName = "Password Text";
      this.ExistingPasswordLabel.AutoSize = true;
      this.ExistingPasswordLabel.Location = new System.Drawing.Point(35, 398);
      this.ExistingPasswordLabel.Name = "ExistingPasswordLabel";
      this.ExistingPasswordLabel.Size = new System.Drawing.Size(91, 25);
      this.ExistingPasswordLabel.TabIndex = 9;
      this.ExistingPasswordLabel.Text = "Password:";
      // 
      // ExistingUserLabel
      // 
      this.ExistingUserLabel.AccessibleDescription = "A label displaying the text user name";
      this.ExistingUserLabel.AccessibleName = "User Name Text";
      this.ExistingUserLabel.AutoSize = true;
      this.ExistingUserLabel.Location = new System.Drawing.Point(29, 368);
      this.ExistingUserLabel.Name = "ExistingUserLabel";
      this.ExistingUserLabel.Size = new System.Drawing.Size(100, 25);
      this.ExistingUserLabel.TabIndex = 6;
      this.ExistingUserLabel.Text = "User name:";
      // 
      // ExistingRootPasswordTextBox
      // 
      this.ExistingRootPasswordTextBox.AccessibleDescription = "A text box to input the account\'s password";
      this.ExistingRootPasswordTextBox.AccessibleName = "Password";
      this.ExistingRootPasswordTextBox.Location = new System.Drawing.Point(101, 395);
      this.ExistingRootPasswordTextBox.Name = "ExistingRootPasswordTextBox";
      this.ExistingRootPasswordTextBox.Size = new System.Drawing.Size(174, 31);
      this.ExistingRootPasswordTextBox.TabIndex = 10;
      this.ExistingRootPasswordTextBox.UseSystemPasswordChar = true;
      this.ExistingRootPasswordTextBox.TextChanged += new System.EventHandler(this.TextBox_TextChanged);
      // 
      // CompatibleServersListView
      // 
      this.CompatibleServersListView.AccessibleDescription = "A list view containing server instances compatible with the samples";
      this.CompatibleServersListView.AccessibleName = "Compatible Server Instances List";
      this.CompatibleServersListView.CheckBoxes = true;
      this.CompatibleServersListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.SelectedColumnHeader,
            this.ServerVersionColumnHeader,
            this.PortColumnHeader,
            this.ArchitectureColumnHeader,
            this.ReplicationTypeColumnHeader,
            this.StatusColumnHeader});
      this.CompatibleServersListView.FullRowSelect = true;
      this.CompatibleServersListView.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
      this.CompatibleServersListView.HideSelection = false;
      this.CompatibleServersListView.Location = new System.Drawing.Point(33, 125);
      this.CompatibleServersListView.MultiSelect = false;
      this.CompatibleServersListView.Name = "CompatibleServersListView";
      this.CompatibleServersListView.ShowGroups = false;
      this.CompatibleServersListView.Size = new System.Drawing.Size(497, 184);
      this.CompatibleServersListView.TabIndex = 4;
      this.CompatibleServersListView.UseCompatibleStateImageBehavior = false;
      this.CompatibleServersListView.View = System.Windows.Forms.View.Details;
      this.CompatibleServersListView.ItemChecked += new System.Windows.Forms.ItemCheckedEventHandler(this.CompatibleServersListView_ItemChecked);
      // 
      // SelectedColumnHeader
      // 
      this.SelectedColumnHeader.Text = "";
      this.SelectedColumnHeader.Width = 26;
      // 
      // ServerVersionColumnHeader
      // 
      this.ServerVersionColumnHeader.Text = "Server";
      this.ServerVersionColumnHeader.Width = 114;
      // 
      // PortColumnHeader
      // 
      this.PortColumnHeader.Text = "Port";
      this.PortColumnHeader.Width = 41;
      // 
      // ArchitectureColumnHeader
      // 
      this.ArchitectureColumnHeader.Text = "Architecture";
      this.ArchitectureColumnHeader.Width = 46;
      // 
      // ReplicationTypeColumnHeader
      // 
      this.ReplicationTypeColumnHeader.Text = "Type";
      this.ReplicationTypeColumnHeader.Width = 189;
      // 
      // StatusColumnHeader
      // 
      this.StatusColumnHeader.Text = "Status";
      this.StatusColumnHeader.Width = 132;
      // 
      // InstructionsLabel
      // 
      this.InstructionsLabel.AccessibleDescription = "A label displaying instructions about the wizard page";
      this.InstructionsLabel.AccessibleName = "Instructions Text";
      this.InstructionsLabel.AutoSize = true;
      this.InstructionsLabel.Font = new System.Drawing.Font("Segoe UI", 9F);
      this.InstructionsLabel.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(102)))), ((int)(((byte)(102)))), ((int)(((byte)(102)))));
      this.InstructionsLabel.Location = new System.Drawing.Point(30, 91);
      this.InstructionsLabel.Name = "InstructionsLabel";
      this.InstructionsLabel.Size = new System.Drawing.Size(675, 25);
      this.InstructionsLabel.TabIndex = 2;
      this.InstructionsLabel.Text = "Select the MySQL server instances from the list to receive sample schemas and dat" +
    "a.";
      // 
      // AskingCredentialsLabel
      // 
      this.AskingCredentialsLabel.AccessibleDescription = "A label displaying text about entering credentials to connect to the server";
      this.AskingCredentialsLabel.AccessibleName = "Asking Credentials Text";
      this.AskingCredentialsLabel.Font = new System.Drawing.Font("Segoe UI", 9F);
      this.AskingCredentialsLabel.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(102)))), ((int)(((byte)(102)))), ((int)(((byte)(102)))));
      this.AskingCredentialsLabel.Location = new System.Drawing.Point(29, 324);
      this.AskingCredentialsLabel.Name = "AskingCredentialsLabel";
      this.AskingCredentialsLabel.Size = new System.Drawing.Size(497, 35);
      this.AskingCredentialsLabel.TabIndex = 5;
      this.AskingCredentialsLabel.Text = "Provide the credentials that should be used (requires root privileges).\r\nClick " +
    "\"Check\" to ensure they work.";
      // 
      // CheckButton
      // 
      this.CheckButton.AccessibleDescription = "A button to test the given credentials";
      this.CheckButton.AccessibleName = "Check";
      this.CheckButton.Location = new System.Drawing.Point(99, 428);
      this.CheckButton.Name = "CheckButton";
      this.CheckButton.Size = new System.Drawing.Size(75, 23);
      this.CheckButton.TabIndex = 11;
      this.CheckButton.Text = "Check";
      this.CheckButton.UseVisualStyleBackColor = true;
      this.CheckButton.Click += new System.EventHandler(this.CheckButton_Click);
      // 
      // CheckResultsPanel
      // 
      this.CheckResultsPanel.AccessibleDescription = "A panel containing controls related to the status of the credentials check";
      this.CheckResultsPanel.AccessibleName = "Status Group";
      this.CheckResultsPanel.Controls.Add(this.CheckResultLabel);
      this.CheckResultsPanel.Controls.Add(this.CheckResultPictureBox);
      this.CheckResultsPanel.Location = new System.Drawing.Point(180, 428);
      this.CheckResultsPanel.Name = "CheckResultsPanel";
      this.CheckResultsPanel.Size = new System.Drawing.Size(283, 23);
      this.CheckResultsPanel.TabIndex = 12;
      this.CheckResultsPanel.Visible = false;
      // 
      // CheckResultLabel
      // 
      this.CheckResultLabel.AccessibleDescription = "A label displaying the status of checking the given credentials";
      this.CheckResultLabel.AccessibleName = "Status";
      this.CheckResultLabel.AutoSize = true;
      this.CheckResultLabel.Location = new System.Drawing.Point(25, 3);
      this.CheckResultLabel.Name = "CheckResultLabel";
      this.CheckResultLabel.Size = new System.Drawing.Size(59, 25);
      this.CheckResultLabel.TabIndex = 0;
      this.CheckResultLabel.Text = "label1";
      // 
      // CheckResultPictureBox
      // 
      this.CheckResultPictureBox.AccessibleDescription = "A picture box with an icon depicting the status of the credentials check";
      this.CheckResultPictureBox.AccessibleName = "Status Icon";
      this.CheckResultPictureBox.Image = global::MySql.Installer.Plugins.Properties.Resources.MySQLInstallerConfig_Done;
      this.CheckResultPictureBox.Location = new System.Drawing.Point(4, 2);
      this.CheckResultPictureBox.Name = "CheckResultPictureBox";
      this.CheckResultPictureBox.Size = new System.Drawing.Size(16, 16);
      this.CheckResultPictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
      this.CheckResultPictureBox.TabIndex = 17;
      this.CheckResultPictureBox.TabStop = false;
      this.ToolTip.SetToolTip(this.CheckResultPictureBox, "To proceed, at least one MySQL Server instance must have a successful\r\nconnection" +
        " using the provided credentials and be writable.");
      // 
      // CredentialsProvidedLabel
      // 
      this.CredentialsProvidedLabel.AccessibleDescription = "A label displaying text about server credentials being taken from the server conf" +
    "iguration";
      this.CredentialsProvidedLabel.AccessibleName = "Credentials Not Needed";
      this.CredentialsProvidedLabel.Font = new System.Drawing.Font("Segoe UI", 9F);
      this.CredentialsProvidedLabel.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(102)))), ((int)(((byte)(102)))), ((int)(((byte)(102)))));
      this.CredentialsProvidedLabel.Location = new System.Drawing.Point(281, 365);
      this.CredentialsProvidedLabel.Name = "CredentialsProvidedLabel";
      this.CredentialsProvidedLabel.Size = new System.Drawing.Size(245, 48);
      this.CredentialsProvidedLabel.TabIndex = 8;
      this.CredentialsProvidedLabel.Text = "Credentials provided in Server configuration";
      // 
      // ServerAccessPage
      // 
      this.AccessibleName = "Server Access Page";
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
      this.Caption = "Connect To Server";
      this.Controls.Add(this.CredentialsProvidedLabel);
      this.Controls.Add(this.CheckResultsPanel);
      this.Controls.Add(this.CheckButton);
      this.Controls.Add(this.AskingCredentialsLabel);
      this.Controls.Add(this.InstructionsLabel);
      this.Controls.Add(this.CompatibleServersListView);
      this.Controls.Add(this.ExistingUserTextBox);
      this.Controls.Add(this.ExistingPasswordLabel);
      this.Controls.Add(this.ExistingUserLabel);
      this.Controls.Add(this.ExistingRootPasswordTextBox);
      this.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.Name = "ServerAccessPage";
      this.SubCaption = "Identify and connect to the target MySQL server.";
      this.Controls.SetChildIndex(this.captionLabel, 0);
      this.Controls.SetChildIndex(this.subCaptionLabel, 0);
      this.Controls.SetChildIndex(this.ExistingRootPasswordTextBox, 0);
      this.Controls.SetChildIndex(this.ExistingUserLabel, 0);
      this.Controls.SetChildIndex(this.ExistingPasswordLabel, 0);
      this.Controls.SetChildIndex(this.ExistingUserTextBox, 0);
      this.Controls.SetChildIndex(this.CompatibleServersListView, 0);
      this.Controls.SetChildIndex(this.InstructionsLabel, 0);
      this.Controls.SetChildIndex(this.AskingCredentialsLabel, 0);
      this.Controls.SetChildIndex(this.CheckButton, 0);
      this.Controls.SetChildIndex(this.CheckResultsPanel, 0);
      this.Controls.SetChildIndex(this.CredentialsProvidedLabel, 0);
      ((System.ComponentModel.ISupportInitialize)(this.ValidationsErrorProvider)).EndInit();
      this.CheckResultsPanel.ResumeLayout(false);
      this.CheckResultsPanel.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)(this.CheckResultPictureBox)).EndInit();
      this.ResumeLayout(false);
      this.PerformLayout();

    }

    #endregion

    private System.Windows.Forms.TextBox ExistingUserTextBox;
    private System.Windows.Forms.Label ExistingPasswordLabel;
    private System.Windows.Forms.Label ExistingUserLabel;
    private System.Windows.Forms.TextBox ExistingRootPasswordTextBox;
    private System.Windows.Forms.ListView CompatibleServersListView;
    private System.Windows.Forms.ColumnHeader ServerVersionColumnHeader;
    private System.Windows.Forms.ColumnHeader ArchitectureColumnHeader;
    private System.Windows.Forms.ColumnHeader StatusColumnHeader;
    private System.Windows.Forms.Label InstructionsLabel;
    private System.Windows.Forms.Label AskingCredentialsLabel;
    private System.Windows.Forms.Button CheckButton;
    private System.Windows.Forms.Panel CheckResultsPanel;
    private System.Windows.Forms.Label CheckResultLabel;
    private System.Windows.Forms.PictureBox CheckResultPictureBox;
    private System.Windows.Forms.Label CredentialsProvidedLabel;
    private System.Windows.Forms.ColumnHeader PortColumnHeader;
    private System.Windows.Forms.ColumnHeader SelectedColumnHeader;
    private System.Windows.Forms.ColumnHeader ReplicationTypeColumnHeader;
  }
}
