namespace MySql.Installer.Updater
{
  partial class MainForm
  {
    /// <summary>
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components;

    private System.Windows.Forms.Label StatusLabel;
    private System.Windows.Forms.ProgressBar DownloadProgressBar;
    private System.Windows.Forms.Button DialogCancelButton;
    private System.Windows.Forms.Timer DownloadTimeOutTimer;
    private System.Windows.Forms.PictureBox InstallerLogoPictureBox;

    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
      this.StatusLabel = new System.Windows.Forms.Label();
      this.DownloadProgressBar = new System.Windows.Forms.ProgressBar();
      this.DialogCancelButton = new System.Windows.Forms.Button();
      this.DownloadTimeOutTimer = new System.Windows.Forms.Timer(this.components);
      this.InstallerLogoPictureBox = new System.Windows.Forms.PictureBox();
      ((System.ComponentModel.ISupportInitialize)(this.InstallerLogoPictureBox)).BeginInit();
      this.SuspendLayout();
      // 
      // StatusLabel
      // 
      this.StatusLabel.AccessibleDescription = "A label displaying the current operation being processed";
      this.StatusLabel.AccessibleName = "Status";
      this.StatusLabel.AutoSize = true;
      this.StatusLabel.Location = new System.Drawing.Point(9, 89);
      this.StatusLabel.Name = "StatusLabel";
      this.StatusLabel.Size = new System.Drawing.Size(147, 15);
      this.StatusLabel.TabIndex = 0;
      this.StatusLabel.Text = "Downloading the update...";
      // 
      // DownloadProgressBar
      // 
      this.DownloadProgressBar.AccessibleDescription = "A progress bar for the download operation";
      this.DownloadProgressBar.AccessibleName = "Download Progress";
      this.DownloadProgressBar.Location = new System.Drawing.Point(12, 110);
      this.DownloadProgressBar.Name = "DownloadProgressBar";
      this.DownloadProgressBar.Size = new System.Drawing.Size(421, 23);
      this.DownloadProgressBar.TabIndex = 1;
      // 
      // DialogCancelButton
      // 
      this.DialogCancelButton.AccessibleDescription = "A button to cancel the MySQL Installer update";
      this.DialogCancelButton.AccessibleName = "Cancel";
      this.DialogCancelButton.Location = new System.Drawing.Point(444, 109);
      this.DialogCancelButton.Name = "DialogCancelButton";
      this.DialogCancelButton.Size = new System.Drawing.Size(75, 25);
      this.DialogCancelButton.TabIndex = 2;
      this.DialogCancelButton.Text = "Cancel";
      this.DialogCancelButton.UseVisualStyleBackColor = true;
      this.DialogCancelButton.Click += new System.EventHandler(this.DialogCancelButton_Click);
      // 
      // DownloadTimeOutTimer
      // 
      this.DownloadTimeOutTimer.Interval = 250;
      // 
      // InstallerLogoPictureBox
      // 
      this.InstallerLogoPictureBox.AccessibleDescription = "A picture box displaying the MySQL Installer logo";
      this.InstallerLogoPictureBox.AccessibleName = "MySQL Installer Logo";
      this.InstallerLogoPictureBox.Image = global::MySql.Installer.Updater.Properties.Resources.MySQLInstallerLogo;
      this.InstallerLogoPictureBox.Location = new System.Drawing.Point(12, 12);
      this.InstallerLogoPictureBox.Name = "InstallerLogoPictureBox";
      this.InstallerLogoPictureBox.Size = new System.Drawing.Size(216, 64);
      this.InstallerLogoPictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
      this.InstallerLogoPictureBox.TabIndex = 3;
      this.InstallerLogoPictureBox.TabStop = false;
      // 
      // MainForm
      // 
      this.AccessibleDescription = "A modal dialog shown when MySQL Installer is downloading a newer version";
      this.AccessibleName = "MySQL Installer Update Tool";
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
      this.BackColor = System.Drawing.Color.FromArgb(249, 249, 249);
      this.ClientSize = new System.Drawing.Size(529, 145);
      this.ControlBox = false;
      this.Controls.Add(this.InstallerLogoPictureBox);
      this.Controls.Add(this.DialogCancelButton);
      this.Controls.Add(this.DownloadProgressBar);
      this.Controls.Add(this.StatusLabel);
      this.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
      this.Icon = (System.Drawing.Icon)resources.GetObject("$this.Icon");
      this.Name = "MainForm";
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
      this.Text = "MySQL Installer Update Tool";
      ((System.ComponentModel.ISupportInitialize)(this.InstallerLogoPictureBox)).EndInit();
      this.ResumeLayout(false);
      this.PerformLayout();
    }
  }
}
