/*
 * Sets up a window for copying two sets of files into the Word startup folder, with an optional
 * backup first. The constructor adds the Windows product name from the registry to the title. It
 * fills default source and backup paths from the main assembly's folder. It then starts Word
 * through COM to read its startup folder and version, adds an Office name to the title, and quits
 * Word. The image click handler puts a picked folder into the matching text box. The install click
 * reads those boxes and passes them to copyFiles, which copies only the top-level files of one
 * folder into another.
 */
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Navigation;
using ZetaLongPaths;

namespace solveNex;

/// <summary>
/// Interaction logic for MainWindow.xaml
/// </summary>
///

public partial class MainWindow : Window
{
    public MainWindow()
    {
        // Must run first, because the named controls used below are created here.
        InitializeComponent();
        try
        {
            // FriendlyName returns an empty string when the registry values are missing, so the
            // title can end with " @ ".
            input_w_mainWindow.Title += " @ " + FriendlyName();
        }
        catch (Exception s)
        {

            Console.WriteLine(s);
        }

        // This looks for a loaded assembly that has an entry point and also a type named
        // "<assembly name>.App" that derives from Application. If none matches, mainAssembly is
        // null and the next line throws.
        var mainAssembly = AppDomain.CurrentDomain.GetAssemblies()
    .Where(item => item.EntryPoint != null) // find the assembly containing the application entry point
    .Select(item => new { item, applicationType = item.GetType(item.GetName().Name + ".App", false) }) // extract relevant information
    .Where(a => a.applicationType != null && typeof(Application).IsAssignableFrom(a.applicationType)) // check if application
    .Select(a => a.item) // select assembly
    .FirstOrDefault(); // get first or default value
        var path = mainAssembly.Location;
        ZlpFileInfo info = new ZlpFileInfo(path);
        // Each default path is the directory of the main assembly's file plus a fixed subfolder
        // name; the user can change them later.
        input_tb_pathToSantiago.Text = info.Directory + @"\santiago";
        input_tb_pathToQTools.Text = info.Directory + @"\qtools";
        input_tb_pathToZaloha.Text = info.Directory + @"\zaloha";

        // The ProgID is bound at run time, so no Word interop assembly is needed. If the ProgID is
        // not registered, type is null, CreateInstance throws outside any try, and the window is
        // not built.
        var type = Type.GetTypeFromProgID("Word.Application");
        var word = Activator.CreateInstance(type);
        // StartupPath becomes the default destination for all copies and the source for the
        // backup.
        string startupPath = (string)type.InvokeMember(
            "StartupPath",
            System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.GetProperty,
            null,
            word,
            null);
        var version = (string)type.InvokeMember(
            "Version",
            System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.GetProperty,
            null,
            word,
            null);
        input_tb_pathToWordStartup.Text = startupPath;
        string officeVersion = "";
        try
        {
            int maj = 0;
            // Example: Version "16.0" gives "16", so maj is 16 and the name is "Office 2016". If
            // the text cannot be parsed, maj stays 0, the default case runs and the name stays
            // empty. There is no case for 13.
            int.TryParse(stringUntilChar(version), out maj);
            switch (maj)
            {
                case 7:
                    officeVersion = "Office 97";
                    break;
                case 8:
                    officeVersion = "Office 98";
                    break;
                case 9:
                    officeVersion = "Office 2000";
                    break;
                case 10:
                    officeVersion = "Office XP";
                    break;
                case 11:
                    officeVersion = "Office 2003";
                    break;
                case 12:
                    officeVersion = "Office 2007";
                    break;
                case 14:
                    officeVersion = "Office 2010";
                    break;
                case 15:
                    officeVersion = "Office 2013";
                    break;
                case 16:
                    officeVersion = "Office 2016";
                    break;
                default:
                    break;
            }
            // Added even when officeVersion is empty, which leaves a bare " + " in the title.
            input_w_mainWindow.Title += " + " + officeVersion;

        }
        catch (Exception s)
        {

            Console.WriteLine(s);
        }

        // close word
        {
            // A one-second pause runs before Word is told to quit.
            Thread.Sleep(1000);
            type.InvokeMember("Quit", System.Reflection.BindingFlags.InvokeMethod, null, word, null);
            // process droping doesnt work always , sometimes it take a while!
            for (int c = 0; c < 50; c++)
            {
                // Polls at most 50 times with 100 ms sleeps, about 5 s in all. It counts every
                // process named winword, not only the one started here, and stops quietly whether
                // or not they have exited.
                System.Diagnostics.Process[] wordProcesses = System.Diagnostics.Process.GetProcessesByName("winword");
                if (wordProcesses.Length == 0)
                {
                    break;
                }
                else
                {
                    Thread.Sleep(100);
                }
            }
        }

    }

    /// <summary>
    /// Returns the text before the first parametr. It returns "" when the character is absent or is
    /// the first character. Examples: "16.0" gives "16", "16" gives "", and ".5" gives "".
    /// </summary>
    public static string stringUntilChar(string retezec, char parametr = '.')
    {
        var indexzacatku = retezec.IndexOf(parametr);
        if (indexzacatku > 0)
        {

            return retezec.Substring(0, indexzacatku);
        }
        return "";
    }

    /// <summary>
    /// Any failure gives "": a missing subkey, a missing value, or an exception. A non-string value
    /// makes the cast throw, and the catch turns that into "" as well.
    /// </summary>
    public string HKLM_GetString(string path, string key)
    {
        try
        {
            using RegistryKey? rk = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(path);
            if (rk == null) return "";
            return (string)rk.GetValue(key) ?? "";
        }
        catch { return ""; }
    }
    public string FriendlyName()
    {
        string ProductName = HKLM_GetString(@"SOFTWARE\Microsoft\Windows NT\CurrentVersion", "ProductName");
        string CSDVersion = HKLM_GetString(@"SOFTWARE\Microsoft\Windows NT\CurrentVersion", "CSDVersion");
        if (ProductName != "")
        {
            // Example: ProductName "Windows 10 Pro" with an empty CSDVersion gives "Microsoft
            // Windows 10 Pro". A name that already starts with "Microsoft" gets no extra prefix.
            return (ProductName.StartsWith("Microsoft") ? "" : "Microsoft ") + ProductName + 
                (CSDVersion != "" ? " " + CSDVersion : "");
        }
        return "";
    }

    /// <summary>
    /// Copies only the files directly inside the source folder, not its subfolders, and creates the
    /// destination folder if needed. On any error it shows the original message, then throws a new
    /// general exception. The caller shows that exception in a second box. If overwriteExisting is
    /// false, an existing target file makes CopyTo fail, which stops the copy of the remaining
    /// files.
    /// </summary>
    public void copyFiles(string sourceDirName, string destDirName, bool overwriteExisting = true)
    {
        try
        {
            ZlpDirectoryInfo di = new ZlpDirectoryInfo(sourceDirName);
            if (!di.Exists)
            {
                // This is caught by the catch below, so a missing source is reported the same way
                // as a failed copy.
                throw new Exception("Složka neexistuje - " + sourceDirName);
            }
            if (!ZlpIOHelper.DirectoryExists(destDirName))
            {
                ZlpIOHelper.CreateDirectory(destDirName);
            }
            foreach (ZlpFileInfo file in di.GetFiles())
            {
                string destFilePath = ZlpPathHelper.Combine(destDirName, file.Name);
                file.CopyTo(destFilePath, overwriteExisting);
            }

        }
        catch (Exception s)
        {
            MessageBox.Show("Došlo k chybě. " + s.Message, "Chyba", MessageBoxButton.OK);
          
            throw new Exception("Chyba při kopírování souborů. Zkontrolujte správnost zadaných cest ke složkám a oprávnění k zápisu do nich.");  
        }
        
        

    }

    /// <summary>
    /// One handler serves all four folder images. The image's Name decides which text box gets the
    /// path. If the sender is not an Image, the cast throws and the outer catch shows the error.
    /// </summary>
    private void StackPanel_MouseUp(object sender, MouseButtonEventArgs e)
    {

        var dialog = new Microsoft.WindowsAPICodePack.Dialogs.CommonOpenFileDialog();
        dialog.Title = "My Title";
        //Set to false to select files instead of a directory
        dialog.IsFolderPicker = true;
        dialog.AddToMostRecentlyUsedList = false;
        dialog.AllowNonFileSystemItems = false;
        dialog.EnsureFileExists = true;
        dialog.EnsurePathExists = true;
        dialog.EnsureReadOnly = false;
        dialog.EnsureValidNames = true;
        dialog.Multiselect = false;
        dialog.ShowPlacesList = true;
        try
        {
            //Show Dialog
            if (dialog.ShowDialog() == Microsoft.WindowsAPICodePack.Dialogs.CommonFileDialogResult.Ok)
            {
                // Because IsFolderPicker is true, FileName holds the chosen folder.
                var path = dialog.FileName;

                try
                {
                    if (((Image)sender).Name.Equals("input_i_openFolderSantiago"))
                    {
                        input_tb_pathToSantiago.Text = path;
                    }
                }
                catch (Exception exc)
                {
                    throw exc;
                }
                try
                {
                    if (((Image)sender).Name.Equals("input_i_openFolderQTools"))
                    {
                        input_tb_pathToQTools.Text = path;
                    }
                }
                catch (Exception exc)
                {
                    throw exc;
                }
                try
                {
                    if (((Image)sender).Name.Equals("input_i_openFolderWordStartup"))
                    {
                        input_tb_pathToWordStartup.Text = path;
                    }
                }
                catch (Exception exc)
                {
                    throw exc;
                }
                try
                {
                    if (((Image)sender).Name.Equals("input_i_openFolderZaloha"))
                    {
                        input_tb_pathToZaloha.Text = path;
                    }
                }
                catch (Exception exc)
                {
                    throw exc;
                }
            }
        }
        catch (Exception s)
        {
            MessageBox.Show("Došlo k chybě. " + s.Message, "Chyba", MessageBoxButton.OK);

        }

    }

    /// <summary>
    /// The steps run in order: backup, then santiago, then qtools. The first exception stops the
    /// later steps and skips the completion message.
    /// </summary>
    private void input_b_instalovat_Click(object sender, RoutedEventArgs e)
    {
        try
        {
            bool overwriteFiles = true;
            if (input_chb_zalohovat.IsChecked.HasValue)
            {
                if (input_chb_zalohovat.IsChecked.Value)
                {
                    // The backup runs before overwriteFiles is read from its checkbox, so the
                    // backup always overwrites. It copies the Word startup folder into the backup
                    // folder.
                    copyFiles(input_tb_pathToWordStartup.Text, input_tb_pathToZaloha.Text, overwriteFiles);
                }
            }
            if (input_chb_prepisovat.IsChecked.HasValue)
            {
                overwriteFiles = input_chb_prepisovat.IsChecked.Value;
            }

            if (input_chb_kopirovatSantiago.IsChecked.HasValue)
            {
                if (input_chb_kopirovatSantiago.IsChecked.Value)
                {
                    copyFiles(input_tb_pathToSantiago.Text, input_tb_pathToWordStartup.Text, overwriteFiles);
                }
            }
            if (input_chb_kopirovatQTools.IsChecked.HasValue)
            {
                if (input_chb_kopirovatQTools.IsChecked.Value)
                {
                    // This runs after the santiago copy, so with overwriting on, a qtools file
                    // with the same name replaces the santiago file.
                    copyFiles(input_tb_pathToQTools.Text, input_tb_pathToWordStartup.Text, overwriteFiles);
                }
            }
            MessageBox.Show("Operace dokončeny.", "Dokončeno", MessageBoxButton.OK);
        }
        catch (Exception s)
        {
            MessageBox.Show("Došlo k chybě. " + s.Message, "Chyba", MessageBoxButton.OK);
        }

    }

    private void Hyperlink_RequestNavigate(object sender, RequestNavigateEventArgs e)
    {
        // UseShellExecute lets the shell open the URI in the default browser. The URI comes from
        // the named hyperlink, not from e.Uri.
        System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo(input_hl_ebookforum.NavigateUri.AbsoluteUri) { UseShellExecute = true });
    }
}
