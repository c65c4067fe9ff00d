using System.Drawing;
using System.Windows.Forms;

namespace MySql.Utility.Forms
{
  /// <summary>
  /// A dialog that shows information, an error or a question to the user.
  /// </summary>
  public class InfoDialog : Form
  {
    /// <summary>
    /// The kinds of information a dialog shows.
    /// </summary>
    public enum InfoType
    {
      Info,
      Success,
      Warning,
      Error,
      Question
    }

    /// <summary>
    /// The outcome of a shown dialog.
    /// </summary>
    public class InfoResult
    {
      /// <summary>
      /// Gets the button the user chose.
      /// </summary>
      public DialogResult DialogResult { get; internal set; }
    }

    public InfoDialog(InfoDialogProperties properties)
    {
      Text = properties.Title;
      Font = new Font("Segoe UI", 9F);
      FormBorderStyle = FormBorderStyle.FixedDialog;
      StartPosition = FormStartPosition.CenterScreen;
      MinimizeBox = MaximizeBox = false;
      ClientSize = new Size(460, 200);
      var texts = new FlowLayoutPanel { Dock = DockStyle.Fill, FlowDirection = FlowDirection.TopDown, WrapContents = false, AutoScroll = true, Padding = new Padding(12) };
      texts.Controls.Add(new Label { Name = "DetailLabel", Text = properties.DetailText, AutoSize = true, MaximumSize = new Size(430, 0), Font = new Font(Font, FontStyle.Bold) });
      if (!string.IsNullOrEmpty(properties.SubDetailText))
      {
        texts.Controls.Add(new Label { Name = "SubDetailLabel", Text = properties.SubDetailText, AutoSize = true, MaximumSize = new Size(430, 0) });
      }

      if (!string.IsNullOrEmpty(properties.MoreInfoText))
      {
        texts.Controls.Add(new TextBox { Name = "MoreInfoTextBox", Text = properties.MoreInfoText, Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Vertical, Size = new Size(420, 60) });
      }

      var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, Height = 36 };
      if (properties.InfoType == InfoType.Question)
      {
        var noButton = new Button { Name = "NoButton", Text = "No", DialogResult = DialogResult.No };
        var yesButton = new Button { Name = "YesButton", Text = "Yes", DialogResult = DialogResult.Yes };
        buttons.Controls.AddRange(new Control[] { noButton, yesButton });
        AcceptButton = yesButton;
        CancelButton = noButton;
      }
      else
      {
        var okButton = new Button { Name = "OkButton", Text = "OK", DialogResult = DialogResult.OK };
        buttons.Controls.Add(okButton);
        AcceptButton = CancelButton = okButton;
      }

      Controls.Add(texts);
      Controls.Add(buttons);
    }

    /// <summary>
    /// Shows a dialog and waits for the user to close it.
    /// </summary>
    /// <param name="properties">What the dialog shows.</param>
    /// <returns>The button the user chose.</returns>
    public static InfoResult ShowDialog(InfoDialogProperties properties)
    {
      using (var dialog = new InfoDialog(properties))
      {
        return new InfoResult { DialogResult = dialog.ShowDialog() };
      }
    }
  }
}
