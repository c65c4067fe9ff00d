namespace MySql.Utility.Forms
{
  /// <summary>
  /// What an <see cref="InfoDialog"/> shows.
  /// </summary>
  public class InfoDialogProperties
  {
    /// <summary>
    /// Gets or sets the kind of information, which picks the dialog's buttons.
    /// </summary>
    public InfoDialog.InfoType InfoType { get; set; }

    /// <summary>
    /// Gets or sets the window title.
    /// </summary>
    public string Title { get; set; }

    /// <summary>
    /// Gets or sets the main text.
    /// </summary>
    public string DetailText { get; set; }

    /// <summary>
    /// Gets or sets the secondary text.
    /// </summary>
    public string SubDetailText { get; set; }

    /// <summary>
    /// Gets or sets further details, such as a stack trace.
    /// </summary>
    public string MoreInfoText { get; set; }

    /// <summary>
    /// Gets the properties of an error dialog.
    /// </summary>
    public static InfoDialogProperties GetErrorDialogProperties(string title, string detailText, string subDetailText = null, string moreInfoText = null)
    {
      return new InfoDialogProperties { InfoType = InfoDialog.InfoType.Error, Title = title, DetailText = detailText, SubDetailText = subDetailText, MoreInfoText = moreInfoText };
    }

    /// <summary>
    /// Gets the properties of a dialog that asks Yes or No.
    /// </summary>
    public static InfoDialogProperties GetYesNoDialogProperties(InfoDialog.InfoType infoType, string title, string detailText)
    {
      return new InfoDialogProperties { InfoType = infoType, Title = title, DetailText = detailText };
    }
  }
}
