// A small stand-in for the Windows API Code Pack's CommonOpenFileDialog, which the package
// registry does not serve. It holds only the members that solveNex uses and shows the
// framework's own folder picker, Windows Forms' FolderBrowserDialog.
using System.Windows.Forms;

namespace Microsoft.WindowsAPICodePack.Dialogs;

public enum CommonFileDialogResult
{
    Ok,
    Cancel
}

public class CommonOpenFileDialog
{
    public string Title { get; set; }
    public bool IsFolderPicker { get; set; }
    public bool AddToMostRecentlyUsedList { get; set; }
    public bool AllowNonFileSystemItems { get; set; }
    public bool EnsureFileExists { get; set; }
    public bool EnsurePathExists { get; set; }
    public bool EnsureReadOnly { get; set; }
    public bool EnsureValidNames { get; set; }
    public bool Multiselect { get; set; }
    public bool ShowPlacesList { get; set; }

    /// <summary>
    /// The full path of the folder that the user chose.
    /// </summary>
    public string FileName { get; private set; }

    public CommonFileDialogResult ShowDialog()
    {
        using (var dialog = new FolderBrowserDialog { Description = Title })
        {
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                FileName = dialog.SelectedPath;
                return CommonFileDialogResult.Ok;
            }
        }
        return CommonFileDialogResult.Cancel;
    }
}
