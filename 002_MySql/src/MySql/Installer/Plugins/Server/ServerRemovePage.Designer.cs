namespace MySql.Installer.Plugins.Server
{
  partial class ServerRemovePage
  {
    /// <summary>
    /// Creates the page's panels and controls and wires their handlers.
    /// </summary>
    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      this.ServerRemovalFlowLayoutPanel = new System.Windows.Forms.FlowLayoutPanel();
      this.RemoveDataDirectoryPanel = new System.Windows.Forms.Panel();
      this.RemoveDataDirectoryLabel = new System.Windows.Forms.Label();
      this.RemoveDataDirectoryCheckBox = new System.Windows.Forms.CheckBox();
      this.SandboxDisclaimerPanel = new System.Windows.Forms.Panel();
      this.SandboxDisclaimerLabel = new System.Windows.Forms.Label();
      this.SandboxDeploymentLinkLabel = new System.Windows.Forms.LinkLabel();
      this.SandboxComplimentaryDisclaimerLabel = new System.Windows.Forms.Label();
      this.SourceInstanceDisclaimerPanel = new System.Windows.Forms.Panel();
      this.SourceInstanceDisclaimerLabel = new System.Windows.Forms.Label();
      this.DissolveInnoDbClusterLinkLabel = new System.Windows.Forms.LinkLabel();
      this.ReconfigureInnoDbClusterLinkLabel = new System.Windows.Forms.LinkLabel();
      this.SourceInstanceComplimentaryDisclaimerLabel = new System.Windows.Forms.Label();
      this.ReplicaInstanceDisclaimerPanel = new System.Windows.Forms.Panel();
      this.ReplicaInstanceDisclaimerLabel = new System.Windows.Forms.Label();
      this.RemoveInstanceLinkLabel = new System.Windows.Forms.LinkLabel();
      this.ReplicaInstanceComplimentaryDisclaimerLabel = new System.Windows.Forms.Label();
      this.SetInstanceAsWritableCheckBox = new System.Windows.Forms.CheckBox();
      this.ReplicaInstanceCheckPasswordPanel = new System.Windows.Forms.Panel();
      this.CredentialRequirementLabel = new System.Windows.Forms.Label();
      this.UpgradeUserNameLabel = new System.Windows.Forms.Label();
      this.UpgradeUserNameValueLabel = new System.Windows.Forms.Label();
      this.UpgradePasswordLabel = new System.Windows.Forms.Label();
      this.ExistingRootPasswordTextBox = new System.Windows.Forms.TextBox();
      this.CheckButton = new System.Windows.Forms.Button();
      this.ResultLabel = new System.Windows.Forms.Label();
      this.ConnectionErrorProvider = new System.Windows.Forms.ErrorProvider(this.components);
      this.SuspendLayout();
      // 
      // ServerRemovalFlowLayoutPanel
      // 
      this.ServerRemovalFlowLayoutPanel.Location = new System.Drawing.Point(25, 90);
      this.ServerRemovalFlowLayoutPanel.Name = "ServerRemovalFlowLayoutPanel";
      this.ServerRemovalFlowLayoutPanel.Size = new System.Drawing.Size(540, 400);
      this.ServerRemovalFlowLayoutPanel.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
      this.ServerRemovalFlowLayoutPanel.WrapContents = false;
      this.Controls.Add(this.ServerRemovalFlowLayoutPanel);
      // 
      // RemoveDataDirectoryPanel
      // 
      this.RemoveDataDirectoryPanel.Location = new System.Drawing.Point(0, 0);
      this.RemoveDataDirectoryPanel.Name = "RemoveDataDirectoryPanel";
      this.RemoveDataDirectoryPanel.Size = new System.Drawing.Size(530, 90);
      this.ServerRemovalFlowLayoutPanel.Controls.Add(this.RemoveDataDirectoryPanel);
      // 
      // RemoveDataDirectoryCheckBox
      // 
      this.RemoveDataDirectoryCheckBox.Location = new System.Drawing.Point(3, 3);
      this.RemoveDataDirectoryCheckBox.Name = "RemoveDataDirectoryCheckBox";
      this.RemoveDataDirectoryCheckBox.Size = new System.Drawing.Size(500, 22);
      this.RemoveDataDirectoryCheckBox.Text = "Remove the data directory";
      this.RemoveDataDirectoryPanel.Controls.Add(this.RemoveDataDirectoryCheckBox);
      // 
      // RemoveDataDirectoryLabel
      // 
      this.RemoveDataDirectoryLabel.Location = new System.Drawing.Point(20, 28);
      this.RemoveDataDirectoryLabel.Name = "RemoveDataDirectoryLabel";
      this.RemoveDataDirectoryLabel.Size = new System.Drawing.Size(500, 55);
      this.RemoveDataDirectoryLabel.Text = "The data directory holds the server's databases, logs and configuration. Once removed, they cannot be recovered.";
      this.RemoveDataDirectoryPanel.Controls.Add(this.RemoveDataDirectoryLabel);
      // 
      // SandboxDisclaimerPanel
      // 
      this.SandboxDisclaimerPanel.Location = new System.Drawing.Point(0, 0);
      this.SandboxDisclaimerPanel.Name = "SandboxDisclaimerPanel";
      this.SandboxDisclaimerPanel.Size = new System.Drawing.Size(530, 110);
      this.ServerRemovalFlowLayoutPanel.Controls.Add(this.SandboxDisclaimerPanel);
      // 
      // SandboxDisclaimerLabel
      // 
      this.SandboxDisclaimerLabel.Location = new System.Drawing.Point(3, 3);
      this.SandboxDisclaimerLabel.Name = "SandboxDisclaimerLabel";
      this.SandboxDisclaimerLabel.Size = new System.Drawing.Size(520, 45);
      this.SandboxDisclaimerLabel.Text = "This server is an InnoDB Cluster sandbox instance. Sandbox instances are meant for testing and are not upgraded or reconfigured here.";
      this.SandboxDisclaimerPanel.Controls.Add(this.SandboxDisclaimerLabel);
      // 
      // SandboxDeploymentLinkLabel
      // 
      this.SandboxDeploymentLinkLabel.Location = new System.Drawing.Point(3, 50);
      this.SandboxDeploymentLinkLabel.Name = "SandboxDeploymentLinkLabel";
      this.SandboxDeploymentLinkLabel.Size = new System.Drawing.Size(300, 20);
      this.SandboxDeploymentLinkLabel.Text = "Learn more about sandbox deployments";
      this.SandboxDeploymentLinkLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.SandboxDeploymentLinkLabel_LinkClicked);
      this.SandboxDisclaimerPanel.Controls.Add(this.SandboxDeploymentLinkLabel);
      // 
      // SandboxComplimentaryDisclaimerLabel
      // 
      this.SandboxComplimentaryDisclaimerLabel.Location = new System.Drawing.Point(3, 75);
      this.SandboxComplimentaryDisclaimerLabel.Name = "SandboxComplimentaryDisclaimerLabel";
      this.SandboxComplimentaryDisclaimerLabel.Size = new System.Drawing.Size(520, 30);
      this.SandboxComplimentaryDisclaimerLabel.Text = "Use MySQL Shell to manage the sandbox instances.";
      this.SandboxDisclaimerPanel.Controls.Add(this.SandboxComplimentaryDisclaimerLabel);
      // 
      // SourceInstanceDisclaimerPanel
      // 
      this.SourceInstanceDisclaimerPanel.Location = new System.Drawing.Point(0, 0);
      this.SourceInstanceDisclaimerPanel.Name = "SourceInstanceDisclaimerPanel";
      this.SourceInstanceDisclaimerPanel.Size = new System.Drawing.Size(530, 130);
      this.ServerRemovalFlowLayoutPanel.Controls.Add(this.SourceInstanceDisclaimerPanel);
      // 
      // SourceInstanceDisclaimerLabel
      // 
      this.SourceInstanceDisclaimerLabel.Location = new System.Drawing.Point(3, 3);
      this.SourceInstanceDisclaimerLabel.Name = "SourceInstanceDisclaimerLabel";
      this.SourceInstanceDisclaimerLabel.Size = new System.Drawing.Size(520, 45);
      this.SourceInstanceDisclaimerLabel.Text = "This server is the source (primary) instance of an InnoDB Cluster. Before going on, dissolve the cluster or reconfigure it so that another instance is the primary.";
      this.SourceInstanceDisclaimerPanel.Controls.Add(this.SourceInstanceDisclaimerLabel);
      // 
      // DissolveInnoDbClusterLinkLabel
      // 
      this.DissolveInnoDbClusterLinkLabel.Location = new System.Drawing.Point(3, 50);
      this.DissolveInnoDbClusterLinkLabel.Name = "DissolveInnoDbClusterLinkLabel";
      this.DissolveInnoDbClusterLinkLabel.Size = new System.Drawing.Size(300, 20);
      this.DissolveInnoDbClusterLinkLabel.Text = "How to dissolve an InnoDB Cluster";
      this.DissolveInnoDbClusterLinkLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.DissolveInnoDbClusterLinkLabel_LinkClicked);
      this.SourceInstanceDisclaimerPanel.Controls.Add(this.DissolveInnoDbClusterLinkLabel);
      // 
      // ReconfigureInnoDbClusterLinkLabel
      // 
      this.ReconfigureInnoDbClusterLinkLabel.Location = new System.Drawing.Point(3, 72);
      this.ReconfigureInnoDbClusterLinkLabel.Name = "ReconfigureInnoDbClusterLinkLabel";
      this.ReconfigureInnoDbClusterLinkLabel.Size = new System.Drawing.Size(300, 20);
      this.ReconfigureInnoDbClusterLinkLabel.Text = "How to reconfigure an InnoDB Cluster";
      this.ReconfigureInnoDbClusterLinkLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.ReconfigureInnoDbClusterLinkLabel_LinkClicked);
      this.SourceInstanceDisclaimerPanel.Controls.Add(this.ReconfigureInnoDbClusterLinkLabel);
      // 
      // SourceInstanceComplimentaryDisclaimerLabel
      // 
      this.SourceInstanceComplimentaryDisclaimerLabel.Location = new System.Drawing.Point(3, 95);
      this.SourceInstanceComplimentaryDisclaimerLabel.Name = "SourceInstanceComplimentaryDisclaimerLabel";
      this.SourceInstanceComplimentaryDisclaimerLabel.Size = new System.Drawing.Size(520, 30);
      this.SourceInstanceComplimentaryDisclaimerLabel.Text = "The cluster stays unavailable while its primary is missing.";
      this.SourceInstanceDisclaimerPanel.Controls.Add(this.SourceInstanceComplimentaryDisclaimerLabel);
      // 
      // ReplicaInstanceDisclaimerPanel
      // 
      this.ReplicaInstanceDisclaimerPanel.Location = new System.Drawing.Point(0, 0);
      this.ReplicaInstanceDisclaimerPanel.Name = "ReplicaInstanceDisclaimerPanel";
      this.ReplicaInstanceDisclaimerPanel.Size = new System.Drawing.Size(530, 130);
      this.ServerRemovalFlowLayoutPanel.Controls.Add(this.ReplicaInstanceDisclaimerPanel);
      // 
      // ReplicaInstanceDisclaimerLabel
      // 
      this.ReplicaInstanceDisclaimerLabel.Location = new System.Drawing.Point(3, 3);
      this.ReplicaInstanceDisclaimerLabel.Name = "ReplicaInstanceDisclaimerLabel";
      this.ReplicaInstanceDisclaimerLabel.Size = new System.Drawing.Size(520, 45);
      this.ReplicaInstanceDisclaimerLabel.Text = "This server is a replica instance of an InnoDB Cluster. It must be removed from the cluster and set as writable before going on.";
      this.ReplicaInstanceDisclaimerPanel.Controls.Add(this.ReplicaInstanceDisclaimerLabel);
      // 
      // RemoveInstanceLinkLabel
      // 
      this.RemoveInstanceLinkLabel.Location = new System.Drawing.Point(3, 50);
      this.RemoveInstanceLinkLabel.Name = "RemoveInstanceLinkLabel";
      this.RemoveInstanceLinkLabel.Size = new System.Drawing.Size(300, 20);
      this.RemoveInstanceLinkLabel.Text = "How to remove an instance from an InnoDB Cluster";
      this.RemoveInstanceLinkLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.RemoveInstanceLinkLabel_LinkClicked);
      this.ReplicaInstanceDisclaimerPanel.Controls.Add(this.RemoveInstanceLinkLabel);
      // 
      // ReplicaInstanceComplimentaryDisclaimerLabel
      // 
      this.ReplicaInstanceComplimentaryDisclaimerLabel.Location = new System.Drawing.Point(3, 72);
      this.ReplicaInstanceComplimentaryDisclaimerLabel.Name = "ReplicaInstanceComplimentaryDisclaimerLabel";
      this.ReplicaInstanceComplimentaryDisclaimerLabel.Size = new System.Drawing.Size(520, 30);
      this.ReplicaInstanceComplimentaryDisclaimerLabel.Text = "Once removed from the cluster, the instance is a standalone server.";
      this.ReplicaInstanceDisclaimerPanel.Controls.Add(this.ReplicaInstanceComplimentaryDisclaimerLabel);
      // 
      // SetInstanceAsWritableCheckBox
      // 
      this.SetInstanceAsWritableCheckBox.Location = new System.Drawing.Point(3, 103);
      this.SetInstanceAsWritableCheckBox.Name = "SetInstanceAsWritableCheckBox";
      this.SetInstanceAsWritableCheckBox.Size = new System.Drawing.Size(520, 22);
      this.SetInstanceAsWritableCheckBox.Text = "The instance was removed from the cluster; set it as a writable instance";
      this.SetInstanceAsWritableCheckBox.CheckedChanged += new System.EventHandler(this.CheckedChangedHandler);
      this.ReplicaInstanceDisclaimerPanel.Controls.Add(this.SetInstanceAsWritableCheckBox);
      // 
      // ReplicaInstanceCheckPasswordPanel
      // 
      this.ReplicaInstanceCheckPasswordPanel.Location = new System.Drawing.Point(0, 0);
      this.ReplicaInstanceCheckPasswordPanel.Name = "ReplicaInstanceCheckPasswordPanel";
      this.ReplicaInstanceCheckPasswordPanel.Size = new System.Drawing.Size(530, 110);
      this.ServerRemovalFlowLayoutPanel.Controls.Add(this.ReplicaInstanceCheckPasswordPanel);
      // 
      // CredentialRequirementLabel
      // 
      this.CredentialRequirementLabel.Location = new System.Drawing.Point(3, 3);
      this.CredentialRequirementLabel.Name = "CredentialRequirementLabel";
      this.CredentialRequirementLabel.Size = new System.Drawing.Size(520, 20);
      this.CredentialRequirementLabel.Text = "Give the root account's password to check that the server can be upgraded.";
      this.ReplicaInstanceCheckPasswordPanel.Controls.Add(this.CredentialRequirementLabel);
      // 
      // UpgradeUserNameLabel
      // 
      this.UpgradeUserNameLabel.Location = new System.Drawing.Point(3, 30);
      this.UpgradeUserNameLabel.Name = "UpgradeUserNameLabel";
      this.UpgradeUserNameLabel.Size = new System.Drawing.Size(80, 20);
      this.UpgradeUserNameLabel.Text = "User name:";
      this.ReplicaInstanceCheckPasswordPanel.Controls.Add(this.UpgradeUserNameLabel);
      // 
      // UpgradeUserNameValueLabel
      // 
      this.UpgradeUserNameValueLabel.Location = new System.Drawing.Point(90, 30);
      this.UpgradeUserNameValueLabel.Name = "UpgradeUserNameValueLabel";
      this.UpgradeUserNameValueLabel.Size = new System.Drawing.Size(200, 20);
      this.UpgradeUserNameValueLabel.Text = "root";
      this.ReplicaInstanceCheckPasswordPanel.Controls.Add(this.UpgradeUserNameValueLabel);
      // 
      // UpgradePasswordLabel
      // 
      this.UpgradePasswordLabel.Location = new System.Drawing.Point(3, 57);
      this.UpgradePasswordLabel.Name = "UpgradePasswordLabel";
      this.UpgradePasswordLabel.Size = new System.Drawing.Size(80, 20);
      this.UpgradePasswordLabel.Text = "Password:";
      this.ReplicaInstanceCheckPasswordPanel.Controls.Add(this.UpgradePasswordLabel);
      // 
      // ExistingRootPasswordTextBox
      // 
      this.ExistingRootPasswordTextBox.Location = new System.Drawing.Point(90, 54);
      this.ExistingRootPasswordTextBox.Name = "ExistingRootPasswordTextBox";
      this.ExistingRootPasswordTextBox.Size = new System.Drawing.Size(180, 23);
      this.ExistingRootPasswordTextBox.UseSystemPasswordChar = true;
      this.ExistingRootPasswordTextBox.TextChanged += new System.EventHandler(this.TextChangedHandler);
      this.ExistingRootPasswordTextBox.Validated += new System.EventHandler(this.ValidatedHandler);
      this.ReplicaInstanceCheckPasswordPanel.Controls.Add(this.ExistingRootPasswordTextBox);
      // 
      // CheckButton
      // 
      this.CheckButton.Location = new System.Drawing.Point(280, 53);
      this.CheckButton.Name = "CheckButton";
      this.CheckButton.Size = new System.Drawing.Size(75, 25);
      this.CheckButton.Text = "Check";
      this.CheckButton.Click += new System.EventHandler(this.CheckButton_Click);
      this.ReplicaInstanceCheckPasswordPanel.Controls.Add(this.CheckButton);
      // 
      // ResultLabel
      // 
      this.ResultLabel.Location = new System.Drawing.Point(90, 84);
      this.ResultLabel.Name = "ResultLabel";
      this.ResultLabel.Size = new System.Drawing.Size(430, 20);
      this.ResultLabel.Text = "";
      this.ReplicaInstanceCheckPasswordPanel.Controls.Add(this.ResultLabel);
      // 
      // ServerRemovePage
      // 
      this.Name = "ServerRemovePage";
      this.SubCaption = "Settings for this server's removal or reconfiguration.";
      this.ResumeLayout(false);
      this.PerformLayout();
    }
  }
}
