/*
 * Applies saved configuration from the command line, or opens the configuration window when
 * started with no arguments. With exactly one argument, Main reads the settings file and writes
 * the start, copy-to-folder, root and folder-filter values through the helper classes. It then
 * walks every Win32_Share found through WMI. Each share whose Access value differs from the chosen
 * account is deleted, recreated with that account, and updated through SetShareInfo. ShareError
 * turns the WMI return codes into message text, and every failure ends the run with a message box.
 */
using System;
using System.Diagnostics;
using System.Management;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Windows.Forms;
using LibraryConfig;
using Utilities.Conversion;
using Utilities.Text;

namespace Launcher
{
    static class Program
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        [STAThread]
        static void Main(string[] args)
        {
            // Any argument at all selects the silent update path; only an empty argument list
            // opens the window.
            if (args.Length > 0)
            {
                try
                {
                    // Two or more arguments show the usage text and stop before anything is read
                    // or written.
                    if (args.Length != 1)
                    {
                        MessageBox.Show("Unknown option :\r\n\r\nLibraryConfig \"<settings file>\"\r\n\r\nTo show the configuration window, start the program with no option.", "ERROR", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return;
                    }

                    // A failure while reading the file throws and lands in the catch below, so
                    // nothing has been written yet at that point.
                    LibraryConfig.ConfigSettings settings = LibraryConfig.ConfigSettings.Deserialize(args[0]);

                    // The boolean options are stored as 1 for true and 0 for false.
                    GeneralHelper.WriteDWORD("BroomShowStart", "", settings.Settings.ShowStart ? 1 : 0);
                    GeneralHelper.WriteDWORD("BroomShowCopyToFolder", "", settings.Settings.ShowCopyToFolder ? 1 : 0);
                    // When ShowManageDiscs is true the literal "Video" is written; otherwise the
                    // current Config.Root value is written back unchanged.
                    TextHelper.WriteSZ("NiveusMovieLoaderRoot", "", settings.Settings.ShowManageDiscs ? "Video" : BranonorMovieLoader.Config.Root);
                    BranonorMovieLoader.Config.RipDrive = settings.Settings.CopyDrive;

                    string[] folders = settings.Folders;
                    // A failed write of the folder list only warns; the share update still runs.
                    if (!TextHelper.WriteMultiSZ("BroomFilesFilter", "", folders))
                    {
                        MessageBox.Show("Copy/Move Select folder teams not saved!", "Save copy/move parameters", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }

                    #region Network
                    // Every share on the machine is visited, and each one whose account differs
                    // from the chosen account is deleted and recreated.
                    SelectQuery query = new SelectQuery("Select * from Win32_Share");
                    string networkName = string.Empty;
                    using (ManagementObjectSearcher theSearcher = new ManagementObjectSearcher(query))
                    {
                        foreach (ManagementObject manObject in theSearcher.Get())
                        {
                            networkName = Convert.ToString(manObject["Name"]);
                            // The share keeps its path and name; slots 6 and 7 take the account and
                            // its password, the rest stay null.
                            object[] para = new object[11];
                            para[0] = manObject["Path"];
                            para[1] = networkName;
                            if (settings.Network.UseNetworkService)
                            {
                                // The NetworkService account is given an empty password.
                                para[6] = "NT Authority\\NetworkService";
                                para[7] = "";
                            }
                            else
                            {
                                para[6] = settings.Network.User;
                                para[7] = settings.Network.Password;
                            }
                            // The accounts are compared without regard to case.
                            if (string.Compare(Convert.ToString(manObject["Access"]), Convert.ToString(para[6]), StringComparison.InvariantCultureIgnoreCase) != 0)
                            {
                                // to delete
                                int i = Convert.ToInt32(manObject.InvokeMethod("Delete", null));
                                // Delete results 0 and 5 both go on to recreate the share; any
                                // other code reports the failure and ends the run.
                                switch (i)
                                {
                                    case 0: // success
                                    case 5:
                                        int j = 0;
                                        // The post-increment sets the limit. If robocopy keeps
                                        // running, checks with j from 0 to 14 pass and sleep 15
                                        // times. The 16th check fails with j at 15 but still
                                        // raises j to 16. If robocopy stops first,
                                        // short-circuiting leaves j at 15 or less.
                                        while (Process.GetProcessesByName("robocopy").Length > 0 && j++ < 15) // 7,5 s
                                        {
                                            Thread.Sleep(500);
                                        }
                                        // j passes 15 only when robocopy was still running after the
                                        // last wait, so the update stops here.
                                        if (j > 15)
                                        {
                                            // i still holds the Delete result here, so that code
                                            // is the one described.
                                            MessageBox.Show("Old share still exists: " + ShareError(i) + " ()", "New Share", MessageBoxButtons.OK, MessageBoxIcon.Information);
                                            return;
                                        }

                                        // Create is called on the same WMI object with the path,
                                        // name, account and password from para; any nonzero result
                                        // stops the run.
                                        i = Convert.ToInt32(manObject.InvokeMethod("Create", para));
                                        if (i != 0)
                                        {
                                            MessageBox.Show("Failed to create new share: " + ShareError(i) + " ()", "New Share", MessageBoxButtons.OK, MessageBoxIcon.Information);
                                            return;
                                        }

                                        if (!settings.Network.UseNetworkService)
                                        {
                                            // Only a named user is granted the network logon
                                            // right; NetworkService is left as it is.
                                            UserRights.SetRight(settings.Network.User, "SeNetworkLogonRight");
                                        }

                                        // SetShareInfo is called with no arguments, and any
                                        // nonzero result stops the run.
                                        i = Convert.ToInt32(manObject.InvokeMethod("SetShareInfo", null)); // OK else windows error
                                        if (i != 0)
                                        {
                                            MessageBox.Show("Failed to update share: " + ShareError(i) + " ()", "Update Share", MessageBoxButtons.OK, MessageBoxIcon.Information);
                                            return;
                                        }
                                        // Leaving the switch moves on to the next share.
                                        break;
                                    default:
                                        MessageBox.Show("Failed to delete old share: " + ShareError(i) + " ()", "Delete Share", MessageBoxButtons.OK, MessageBoxIcon.Information);
                                        return;
                                }
                            }
                        }
                    }
                    #endregion

                    // Reached only when every share was handled without an early return.
                    MessageBox.Show("Configuration updated successfully.", "", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                catch (Exception ex)
                {
                    // Any exception stops the remaining steps, and values already written before
                    // it stay in place.
                    MessageBox.Show("An exception occurs : '" + ex.Message + "'.\r\n\r\nConfiguration update aborted.", "", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }

            }
            else
            {
                // Visual styles must be enabled before the form is created and the message loop
                // started.
                Application.EnableVisualStyles();
                Application.SetCompatibleTextRenderingDefault(false);
                Application.Run(new frmConfig());
            }
        }

        /// <summary>
        /// Codes not listed fall through to the default, so a result of 5 prints "Error 5".
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        static string ShareError(int errorCode)
        {
            // Win32_Share method return codes.
            switch (errorCode)
            {
                case 0: return "Success";
                case 2: return "Access denied";
                case 8: return "Unknown failure";
                case 9: return "Invalid name";
                case 10: return "Invalid level";
                case 21: return "Invalid parameter";
                case 22: return "Duplicate share";
                case 23: return "Redirected path";
                case 24: return "Unknown device or directory";
                case 25: return "Net name not found";
                default: return "Error " + errorCode;
            }
        }
    }
}
