using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace LibraryConfig
{
    /// <summary>
    /// Settings window: a field for each value of the settings file; Save writes the file that
    /// `LibraryConfig "&lt;settings file&gt;"` applies.
    /// </summary>
    public class frmConfig : Form
    {
        private readonly CheckBox chkShowStart = new CheckBox { Text = "Show Start" };
        private readonly CheckBox chkShowCopyToFolder = new CheckBox { Text = "Show Copy to folder" };
        private readonly CheckBox chkShowManageDiscs = new CheckBox { Text = "Show Manage discs" };
        private readonly TextBox txtCopyDrive = new TextBox();
        private readonly TextBox txtFolders = new TextBox { Multiline = true, Height = 60, ScrollBars = ScrollBars.Vertical };
        private readonly CheckBox chkUseNetworkService = new CheckBox { Text = "Use the network service account" };
        private readonly TextBox txtUser = new TextBox();
        private readonly TextBox txtPassword = new TextBox { UseSystemPasswordChar = true };
        private readonly TextBox txtFile = new TextBox { Text = "LibraryConfig.xml" };
        private readonly Button btnSave = new Button { Text = "Save" };
        private readonly Label lblStatus = new Label();

        public frmConfig()
        {
            Text = "Library configuration";
            ClientSize = new Size(440, 330);
            int top = 10;
            foreach (var field in new[]
            {
                Tuple.Create("", (Control)chkShowStart), Tuple.Create("", (Control)chkShowCopyToFolder),
                Tuple.Create("", (Control)chkShowManageDiscs), Tuple.Create("Copy drive", (Control)txtCopyDrive),
                Tuple.Create("Folders (one a line)", (Control)txtFolders), Tuple.Create("", (Control)chkUseNetworkService),
                Tuple.Create("User", (Control)txtUser), Tuple.Create("Password", (Control)txtPassword),
                Tuple.Create("Settings file", (Control)txtFile), Tuple.Create("", (Control)btnSave),
            })
            {
                Controls.Add(new Label { Text = field.Item1, Location = new Point(10, top + 3), Width = 130 });
                field.Item2.Location = new Point(145, top);
                field.Item2.Width = 280;
                Controls.Add(field.Item2);
                top += field.Item2.Height + 4;
            }
            btnSave.Width = 80;
            lblStatus.SetBounds(10, top + 4, 420, 20);
            Controls.Add(lblStatus);
            btnSave.Click += btnSave_Click;
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            var settings = new ConfigSettings();
            settings.Settings.ShowStart = chkShowStart.Checked;
            settings.Settings.ShowCopyToFolder = chkShowCopyToFolder.Checked;
            settings.Settings.ShowManageDiscs = chkShowManageDiscs.Checked;
            settings.Settings.CopyDrive = txtCopyDrive.Text;
            settings.Folders = txtFolders.Lines.Where(line => line.Trim().Length > 0).ToArray();
            settings.Network.UseNetworkService = chkUseNetworkService.Checked;
            settings.Network.User = txtUser.Text;
            settings.Network.Password = txtPassword.Text;
            try
            {
                settings.Serialize(txtFile.Text);
                lblStatus.Text = "Saved " + System.IO.Path.GetFullPath(txtFile.Text);
            }
            catch (Exception ex)
            {
                lblStatus.Text = "Not saved: " + ex.Message;
            }
        }
    }
}
