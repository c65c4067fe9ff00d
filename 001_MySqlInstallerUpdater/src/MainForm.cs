using MySql.Installer.Core.Classes;
using MySql.Installer.Core.MSI;
using MySql.Utility.Classes;
using MySql.Utility.Forms;
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Text.RegularExpressions;
using System.Timers;
using System.Windows.Forms;

namespace MySql.Installer.Updater
{
  public partial class MainForm : Form
  {
    // Method used to run the close form on non-UI thread.
    private delegate void CloseFormCallback();

    // Method used to set the progress on non-UI thread.
    private delegate void SetProgressCallback(int progress);

    // Method used to update the State Label text.
    private delegate void SetStatusTextCallback(string text);

    private string _tempFile;

    private MyWebClient _webClient;

    private int _counter;

    private bool _processingTimer;

    private string _hash;

    private bool _isCommercial;

    private System.Timers.Timer _killProcessTimer;

    private string _tempFinalFile;

    public MainForm(string url, string hash, bool isCommercial)
    {
      InitializeComponent();
      // Ticks run on the form's thread, one at a time, since they read and set its controls.
      _killProcessTimer = new System.Timers.Timer { SynchronizingObject = this };
      _hash = hash;
      _isCommercial = isCommercial;
      // The download starts inside the constructor, before the form is shown, so the completion
      // handlers can run while the form is still opening.
      StartDownload(url);
    }

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        // The web client can still be null here if construction never reached StartDownload.
        _webClient?.Dispose();
        components.Dispose();
      }

      base.Dispose(disposing);
    }

    private void StartDownload(string url)
    {
      // This creates an empty temp file that the download then overwrites.
      _tempFile = Path.GetTempFileName();

      if (_isCommercial)
      {
        // Ask for support credentials if the user selected to download a commercial product.
        if (new MyOracleSupportCredentialsDialog().ShowDialog(this) != DialogResult.OK)
        {
          InfoDialog.ShowDialog(InfoDialogProperties.GetErrorDialogProperties(Properties.Resources.InstallerTitle, Properties.Resources.MissingCredentials));
          // Exits the whole process from inside the constructor when credentials are refused, so
          // no web client is ever created.
          Environment.Exit(-1);
        }
      }

      // Instantiate a MyWebClient object with specific credentials depending if the user selected a commercial MSI.
      _webClient = MyWebClient.GetInstance(_isCommercial, _isCommercial ? MosSession.AuthToken : null);

      _webClient.DownloadProgressChanged += DownloadProgressChanged;
      _webClient.DownloadFileCompleted += DownloadFileCompleted;
      DownloadTimeOutTimer.Tick += downloadUpdate_TimedOut;
      // This replaces the designer's 250 ms, so the timer fires only after 30 seconds.
      DownloadTimeOutTimer.Interval = 30000;  // Set the timeout interval to 30 seconds.
      DownloadTimeOutTimer.Start();
      _webClient.DownloadFileAsync(new Uri(url), _tempFile);   
    }

    /// <summary>
    /// To be called when the download times out.
    /// </summary>
    /// <param name="sender">Sender object</param>
    /// <param name="e">Event arguments.</param>
    private void downloadUpdate_TimedOut(object sender, EventArgs e)
    {
      DownloadFailed();
    }

    /// <summary>
    /// Display the download error and close the main form when the download fails.
    /// </summary>
    private void DownloadFailed()
    {
      // Stopping the timer first keeps it from firing again while the modal error dialog is open.
      DownloadTimeOutTimer.Stop();
      // The failure is shown here, so the cancellation reports no second one.
      _webClient.DownloadFileCompleted -= DownloadFileCompleted;
      _webClient.CancelAsync();
      InfoDialog.ShowDialog(InfoDialogProperties.GetErrorDialogProperties(Properties.Resources.InstallerTitle, Properties.Resources.DownloadErrorContactSupportOrRaiseBugText));
      CloseForm();
    }

    private void DownloadFileCompleted(object sender, AsyncCompletedEventArgs e)
    {
      DownloadTimeOutTimer.Stop();
      // Unhooking the handler keeps a tick that is already queued from reporting a timeout after
      // completion.
      DownloadTimeOutTimer.Tick -= downloadUpdate_TimedOut;
      if (e.Cancelled)
      {
        InfoDialog.ShowDialog(InfoDialogProperties.GetErrorDialogProperties(Properties.Resources.InstallerTitle, Properties.Resources.UpdateCancelledText));
        CloseForm();
      }
      else if (e.Error != null)
      {
        DownloadFailed();
      }
      else
      {
        _killProcessTimer.Elapsed += killProcessTimer_Tick;
        _killProcessTimer.Interval = 250D;
        _killProcessTimer.Start();
      }
    }

    private void DownloadProgressChanged(object sender, DownloadProgressChangedEventArgs e)
    {
      DownloadProgressBar.Maximum = 100;
      SetProgress(e.ProgressPercentage);
      DownloadTimeOutTimer.Stop();
      // Restarting on each progress event makes the timeout measure 30 seconds without progress,
      // not total download time.
      DownloadTimeOutTimer.Start();
    }

    /// <summary>
    /// Thread-Safe method that sets the value of the download progress bar.
    /// </summary>
    /// <param name="progress">The progress amount to use.</param>
    private void SetProgress(int progress)
    {
      if (DownloadProgressBar.InvokeRequired)
      {
        Invoke(new SetProgressCallback(SetProgress), progress);
      }
      else
      {
        DownloadProgressBar.Value = progress;
      }
    }

    /// <summary>
    /// Thread-Safe method that sets the text being processed in the State Label.
    /// </summary>
    /// <param name="text">Text string being processed.</param>
    private void SetStatusText(string text)
    {
      if (StatusLabel.InvokeRequired)
      {
        Invoke(new SetStatusTextCallback(SetStatusText), text);
      }
      else
      {
        StatusLabel.Text = text;
      }
    }

    /// <summary>
    /// Thread-Safe method that closes the form located on the main thread.
    /// </summary>
    private void CloseForm()
    {
      if (InvokeRequired)
      {
        Invoke(new CloseFormCallback(CloseForm));
      }
      else
      {
        Close();
      }
    }

    private void Install()
    {
      // For non-commercial downloads, the downloaded file is the MSI itself.
      _tempFinalFile = _tempFile;
      try
      {
        if (_isCommercial)
        {
          // Unzip MSI for commercial downloads.
          // Create random temporary folder where to extract the commercial package.
          var tempFolder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
          Directory.CreateDirectory(tempFolder);
          _tempFinalFile = Utilities.ExtractMsiAndDeleteArchive(_tempFile, tempFolder);
        }

        // The check returns its error instead of throwing, so it is thrown here to reach the same
        // error dialog.
        var checkError = CheckMsiFile(_tempFinalFile);
        if (checkError != null)
          throw checkError;
      }
      catch (Exception ex)
      {
        InfoDialog.ShowDialog(InfoDialogProperties.GetErrorDialogProperties(Properties.Resources.InstallerTitle, Properties.Resources.ErrorApplyingUpdateText, ex.Message, ex.StackTrace));
        CloseForm();
        return;
      }

      // The hash is checked only after the file has passed the MSI check.
      if (!VerifyHash())
      {
        InfoDialog.ShowDialog(InfoDialogProperties.GetErrorDialogProperties(Properties.Resources.InstallerTitle, Properties.Resources.SecurityCheckFailText));
        CloseForm();
        return;
      }

      try
      {
        SetStatusText("Installing...");
        SetProgress(0);
        // The path is quoted so that temp paths with spaces reach msiexec as one argument.
        var startInfo = new ProcessStartInfo("msiexec.exe", $"/i \"{_tempFinalFile}\"");
        SetStatusText($"Executing {startInfo.FileName} {startInfo.Arguments}");
        // The form does not wait for msiexec; it closes right after launching it.
        Process.Start(startInfo);
      }
      catch (Exception ex)
      {
        InfoDialog.ShowDialog(InfoDialogProperties.GetErrorDialogProperties(Properties.Resources.InstallerTitle, ex.Message));
      }

      CloseForm();
    }

    private Exception CheckMsiFile(string msiFile)
    {
      // A file with a non-empty Manufacturer property is treated as a valid MSI.
      var manufacturer = MsiInterop.GetPropertyInfo(msiFile, "Manufacturer");
      if (!string.IsNullOrEmpty(manufacturer))
        return null;
      var reader = new StreamReader(msiFile);
      var message = "Unknown error.";
      // assuming that if the file is bigger than 256 is actually an msi
      if (reader.BaseStream.Length > 256)
      {
        message = "Bad download. Temp file removed. Please try again.";
      }
      else
      {
        // The lookarounds leave the tags out of the match. Lines are read one at a time, so only a
        // message that sits on a single line is found.
        Regex getMessageValue = new Regex(@"(?<=message>)[\S\s]*?(?=\<\/message)");

        while (!reader.EndOfStream)
        {
          var line = reader.ReadLine();
          if (line == null) continue;
          var match = getMessageValue.Match(line);
          if (!match.Success) continue;
          message = match.Groups[0].ToString();
          break;
        }
      }
      reader.Close();
      return new Exception(message);
    }

    private bool VerifyHash()
    {
      // A null hash skips verification.
      if (_hash == null)
        return true;

      //validate Sha256
      var filehash = Utilities.GetSha256HashUsingHashingKey(_tempFinalFile);
      // The ordinal compare is case-sensitive, so _hash must use the same letter case as the
      // computed value.
      var match = string.CompareOrdinal(filehash, _hash) == 0;
      if (!match && !string.IsNullOrEmpty(filehash))
      {
        // A file passes if either its SHA-256 or its SHA-1 value matches _hash. The SHA-1 check is
        // tried only when the SHA-256 result is non-empty.
        filehash = Utilities.GetSha1Hash(_tempFinalFile);
        return string.CompareOrdinal(filehash, _hash) == 0;
      }
      return match;
    }

    private void DialogCancelButton_Click(object sender, EventArgs e)
    {
      if (_webClient != null)
      {
        _webClient.CancelAsync();
        _webClient.Dispose();
      }
      DownloadTimeOutTimer.Stop();
      CloseForm();
    }

    private void killProcessTimer_Tick(object sender, EventArgs e)
    {
      // Modal dialogs pump messages, so ticks can arrive again while one is still running; this
      // flag drops them. It stays set after Install starts, so later ticks do nothing.
      if (_processingTimer) return;
      _processingTimer = true;
      Process[] procs = Process.GetProcessesByName("MySQLInstaller");
      if (procs.Length == 0)
      {
        _killProcessTimer.Stop();
        Install();
        return;
      }

      // With 250 ms ticks, 40 ticks means about 10 seconds of waiting before the user is asked.
      if (_counter == 40) //Always MySQLInstaller process is running after 10 seconds
      {
        var result = InfoDialog.ShowDialog(
                                InfoDialogProperties.GetYesNoDialogProperties(InfoDialog.InfoType.Question,
                                                                              Properties.Resources.WaitForExitTitleText,
                                                                              Properties.Resources.WaitForExitQuestionText));
        if (result.DialogResult == DialogResult.No)
        {
          _killProcessTimer.Stop();
          CloseForm();
          _processingTimer = false;
          return;
        }
        else
        {
          // Restarting the count gives another 10 seconds and resets the status text.
          _counter = 0; //User selected to continue waiting for the process to exit
        }
      }
      else
      {
        if (_counter == 0)
          SetStatusText(Properties.Resources.WaitingToExitStatusText);
        else if ((_counter % 4) == 0) //every second I want to add a point! 
          SetStatusText(StatusLabel.Text + ".");
        ++_counter;

        foreach (var proc in procs)
        {
          proc.Kill();
        }
      }
      _processingTimer = false;
    }
  }
}
