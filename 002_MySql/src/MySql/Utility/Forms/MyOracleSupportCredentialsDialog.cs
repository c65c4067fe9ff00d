/*
 * Collects My Oracle Support credentials and turns them into a token stored in the static
 * MosSession.AuthToken, where other code can read it after the dialog closes. The token is the
 * Base64 of the UTF-8 text user:password. OK closes the dialog only after both fields pass a check
 * and the token has been set. Cancel closes it without touching the token.
 */
using System;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using MySql.Installer.Core.Classes;

namespace MySql.Utility.Forms
{
  /// <summary>
  /// Asks for My Oracle Support credentials; OK sets <see cref="MosSession.AuthToken"/>.
  /// </summary>
  public class MyOracleSupportCredentialsDialog : Form
  {
    private readonly TextBox UserNameTextBox;
    private readonly TextBox PasswordTextBox;

    public MyOracleSupportCredentialsDialog()
    {
      Text = "My Oracle Support Credentials";
      Font = new Font("Segoe UI", 9F);
      FormBorderStyle = FormBorderStyle.FixedDialog;
      StartPosition = FormStartPosition.CenterScreen;
      MinimizeBox = MaximizeBox = false;
      ClientSize = new Size(360, 140);
      Controls.Add(new Label { Text = "User name:", Location = new Point(12, 18), AutoSize = true });
      UserNameTextBox = new TextBox { Name = "UserNameTextBox", Location = new Point(100, 15), Size = new Size(245, 23) };
      Controls.Add(UserNameTextBox);
      Controls.Add(new Label { Text = "Password:", Location = new Point(12, 52), AutoSize = true });
      PasswordTextBox = new TextBox { Name = "PasswordTextBox", Location = new Point(100, 49), Size = new Size(245, 23), UseSystemPasswordChar = true };
      Controls.Add(PasswordTextBox);
      // This button has no DialogResult of its own, so a click does not close the form; only
      // OkButton_Click closes it, by setting one. Enter reaches the same handler through
      // AcceptButton.
      var okButton = new Button { Name = "OkButton", Text = "OK", Location = new Point(189, 100) };
      okButton.Click += OkButton_Click;
      var cancelButton = new Button { Name = "DialogCancelButton", Text = "Cancel", Location = new Point(270, 100), DialogResult = DialogResult.Cancel };
      Controls.Add(okButton);
      Controls.Add(cancelButton);
      AcceptButton = okButton;
      CancelButton = cancelButton;
    }

    private void OkButton_Click(object sender, EventArgs e)
    {
      // A user name that is empty or only whitespace, or an empty password, makes the handler
      // return with no message. The dialog stays open and AuthToken keeps its previous value.
      if (UserNameTextBox.Text.Trim().Length == 0 || PasswordTextBox.Text.Length == 0)
      {
        return;
      }

      // The user name is trimmed but the password is kept exactly as typed. For example, " bob "
      // and "p w" give the Base64 of "bob:p w".
      MosSession.AuthToken = Convert.ToBase64String(Encoding.UTF8.GetBytes(UserNameTextBox.Text.Trim() + ":" + PasswordTextBox.Text));
      DialogResult = DialogResult.OK;
    }
  }
}
