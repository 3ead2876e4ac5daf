using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using LibraryConfig;
using Microsoft.Win32;
using Xunit;

namespace Tests
{
    /// <summary>LibraryConfig as started: Program.Main, its window and its message boxes, read and closed as a person would.</summary>
    public class LibraryConfigTests
    {
        private const string Key = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Media Center\Branonor";
        private readonly string m_dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "libraryconfig-" + Guid.NewGuid().ToString("N"))).FullName;

        public LibraryConfigTests()
        {
            File.Delete("wmi-shares.txt");
            File.Delete("lsa-rights.txt");
            using (var key = Registry.LocalMachine.CreateSubKey(Key))
                foreach (string name in new[] { "BroomShowStart", "BroomShowCopyToFolder", "NiveusMovieLoaderRoot", "NiveusMovieLoaderRipDrive", "BroomFilesFilter" })
                    key.DeleteValue(name, false);
        }

        /// <summary>Runs Main; each message box that opens is read, then OK is pressed; onWindow gets the settings window.</summary>
        private static List<string> Run(string[] args, Action<Form> onWindow = null)
        {
            var messages = new List<string>();
            var seen = new HashSet<Form>();
            Exception error = null;
            var thread = new Thread(() =>
            {
                try { typeof(ConfigSettings).Assembly.EntryPoint.Invoke(null, new object[] { args }); }
                catch (Exception e) { error = e; }
            });
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            for (int i = 0; i < 600 && !thread.Join(50); i++)
            {
                foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
                {
                    if (!form.IsHandleCreated || !form.Visible || !seen.Add(form))
                        continue;
                    var text = form.GetType().GetProperty("UIAMessage", BindingFlags.NonPublic | BindingFlags.Instance);
                    if (text != null)
                        messages.Add((string)text.GetValue(form));
                    else if (onWindow != null)
                        form.Invoke(new Action(() => onWindow(form)));
                    form.BeginInvoke(new Action(form.Close));
                }
            }
            Assert.False(thread.IsAlive, "LibraryConfig did not end");
            Assert.Null(error);
            return messages;
        }

        private string Settings(bool networkService = false, string folders = "<Folders><string>Movies</string><string>TV</string></Folders>", bool manageDiscs = true)
        {
            string path = Path.Combine(m_dir, "settings.xml");
            File.WriteAllText(path, "<ConfigSettings><Settings><ShowStart>true</ShowStart><ShowCopyToFolder>false</ShowCopyToFolder>"
                + "<ShowManageDiscs>" + (manageDiscs ? "true" : "false") + "</ShowManageDiscs><CopyDrive>E:</CopyDrive></Settings>" + folders
                + "<Network><UseNetworkService>" + (networkService ? "true" : "false") + "</UseNetworkService><User>alice</User><Password>secret</Password></Network></ConfigSettings>");
            return path;
        }

        private void Shares(params string[] names)
        {
            File.WriteAllLines("wmi-shares.txt", names.Select(name => name + "\t" + Directory.CreateDirectory(Path.Combine(m_dir, name)).FullName + "\t\t"));
        }

        private static object Value(string name)
        {
            using (var key = Registry.LocalMachine.OpenSubKey(Key))
                return key == null ? null : key.GetValue(name);
        }

        [Fact]
        public void WindowSavesASettingsFileThatTheBatchUpdateApplies()
        {
            string path = Path.Combine(m_dir, "saved.xml");
            Run(new string[0], window =>
            {
                var fields = window.Controls.OfType<Control>().Where(c => !(c is Label)).ToList();
                ((CheckBox)fields[0]).Checked = true;
                fields[3].Text = "F:";
                fields[4].Text = "Movies\r\nKids";
                fields[6].Text = "bob";
                fields[7].Text = "pw";
                fields[8].Text = path;
                ((Button)fields[9]).PerformClick();
            });

            var saved = ConfigSettings.Deserialize(path);
            Assert.True(saved.Settings.ShowStart);
            Assert.False(saved.Settings.ShowManageDiscs);
            Assert.Equal("F:", saved.Settings.CopyDrive);
            Assert.Equal(new[] { "Movies", "Kids" }, saved.Folders);
            Assert.Equal("bob", saved.Network.User);
            Assert.Equal(new[] { "Configuration updated successfully." }, Run(new[] { path }));
        }

        [Fact]
        public void AppliesSettingsSharesAndRight()
        {
            Shares("Movies");
            string kept = "Kept\t" + m_dir + "\talice\told";
            File.AppendAllLines("wmi-shares.txt", new[] { kept });
            Assert.Equal(new[] { "Configuration updated successfully." }, Run(new[] { Settings() }));

            Assert.Equal(1, Value("BroomShowStart"));
            Assert.Equal(0, Value("BroomShowCopyToFolder"));
            Assert.Equal("Video", Value("NiveusMovieLoaderRoot"));
            Assert.Equal("E:", Value("NiveusMovieLoaderRipDrive"));
            Assert.Equal(new[] { "Movies", "TV" }, Value("BroomFilesFilter"));
            var shares = File.ReadAllLines("wmi-shares.txt");
            Assert.Equal(2, shares.Length);
            // recreated at its path with the account; a share that has the account already is left as it is
            Assert.Contains("Movies\t" + Path.Combine(m_dir, "Movies") + "\talice\tsecret", shares);
            Assert.Contains(kept, shares);
            Assert.Equal(new[] { "alice\tSeNetworkLogonRight" }, File.ReadAllLines("lsa-rights.txt"));
        }

        [Fact]
        public void NetworkServiceGetsNoRight_AndWithoutDiscManagementTheRootIsKept()
        {
            Shares("Movies");
            Registry.SetValue(@"HKEY_LOCAL_MACHINE\" + Key, "NiveusMovieLoaderRoot", @"D:\Library");
            Assert.Equal(new[] { "Configuration updated successfully." }, Run(new[] { Settings(networkService: true, manageDiscs: false) }));

            Assert.Equal(@"D:\Library", Value("NiveusMovieLoaderRoot"));
            Assert.EndsWith("\tNT Authority\\NetworkService\t", File.ReadAllText("wmi-shares.txt").TrimEnd('\n', '\r'));
            Assert.False(File.Exists("lsa-rights.txt"));
        }

        [Fact]
        public void ShareThatCannotBeCreatedStopsTheRunWithItsCause()
        {
            File.WriteAllLines("wmi-shares.txt", new[] { "Gone\t" + Path.Combine(m_dir, "no such folder") + "\t\t", "Movies\t" + m_dir + "\t\t" });
            Assert.Equal(new[] { "Failed to create new share: Unknown device or directory ()" }, Run(new[] { Settings() }));
            Assert.Equal(new[] { "Movies\t" + m_dir + "\t\t" }, File.ReadAllLines("wmi-shares.txt"));
        }

        [Fact]
        public void FolderFiltersThatCannotBeSavedAreReportedAndTheUpdateGoesOn()
        {
            Assert.Equal(new[] { "Copy/Move Select folder teams not saved!", "Configuration updated successfully." }, Run(new[] { Settings(folders: "") }));
        }

        [Fact]
        public void TwoArgumentsShowTheUsage()
        {
            var messages = Run(new[] { "a.xml", "b.xml" });
            Assert.Single(messages);
            Assert.StartsWith("Unknown option", messages[0]);
        }

        [Fact]
        public void UnreadableSettingsFileAbortsTheUpdate()
        {
            File.WriteAllText(Path.Combine(m_dir, "bad.xml"), "<ConfigSettings><Settings>");
            Assert.EndsWith("Configuration update aborted.", Run(new[] { Path.Combine(m_dir, "bad.xml") }).Single());
            Assert.EndsWith("Configuration update aborted.", Run(new[] { Path.Combine(m_dir, "missing.xml") }).Single());
            Assert.Null(Value("BroomShowStart"));
        }
    }
}
