/*
 * Builds a fixed-size dialog listing the names from JobSettingsForm.ListProfiles in sorted order,
 * with the name passed in preselected. Profile starts as that name and changes only when the
 * dialog closes with OK while an item is selected. Cancel, or OK with nothing selected, therefore
 * hands back the name the dialog was opened with. Add copies default.ipx in the profiles folder to
 * a file named after the trimmed text, then rebuilds the list with that name selected.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Service.Core;

namespace ImageProcessing_FM
{
    /// <summary>
    /// The profiles (*.ipx in the profiles folder): pick one, or add one under a new name as a copy of the default profile.
    /// After the dialog closes, Profile is the chosen profile's name.
    /// </summary>
    internal class ProfilesConfig : Form
    {
        private readonly ListBox lstProfiles = new ListBox { Location = new System.Drawing.Point(10, 10), Size = new System.Drawing.Size(300, 200), Name = "lstProfiles" };
        private readonly TextBox txtNewProfile = new TextBox { Location = new System.Drawing.Point(10, 222), Size = new System.Drawing.Size(200, 23), Name = "txtNewProfile" };
        private readonly Button btnAdd = new Button { Location = new System.Drawing.Point(220, 220), Size = new System.Drawing.Size(90, 27), Text = "Add", Name = "btnAdd" };
        private readonly Button btnOK = new Button { Location = new System.Drawing.Point(124, 260), Size = new System.Drawing.Size(90, 27), Text = "OK", Name = "btnOK", DialogResult = DialogResult.OK };
        private readonly Button btnCancel = new Button { Location = new System.Drawing.Point(220, 260), Size = new System.Drawing.Size(90, 27), Text = "Cancel", DialogResult = DialogResult.Cancel };

        internal string Profile { get; private set; }

        internal ProfilesConfig(string name)
        {
            Profile = name;
            Text = "Profiles";
            ClientSize = new System.Drawing.Size(320, 297);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            StartPosition = FormStartPosition.CenterParent;
            AcceptButton = btnOK;
            CancelButton = btnCancel;
            Controls.AddRange(new Control[] { lstProfiles, txtNewProfile, btnAdd, btnOK, btnCancel });
            btnAdd.Click += btnAdd_Click;
            FormClosed += (s, e) =>
            {
                // Read on closing because OK and Cancel close the form through their DialogResult
                // and have no click handlers of their own.
                if (DialogResult == DialogResult.OK && lstProfiles.SelectedItem != null)
                    Profile = lstProfiles.SelectedItem.ToString();
            };
            FillList(name);
        }

        private void FillList(string selected)
        {
            lstProfiles.Items.Clear();
            foreach (var profile in JobSettingsForm.ListProfiles.OrderBy(p => p))
            {
                lstProfiles.Items.Add(profile);
            }
            // After Clear nothing is selected, so a name that is not in the list, or null, leaves
            // the list without a selection.
            lstProfiles.SelectedItem = selected;
        }

        private void btnAdd_Click(object sender, EventArgs e)
        {
            var name = txtNewProfile.Text.Trim();
            // An empty name, or one holding a character that file names forbid, is ignored without
            // a message.
            if (name.Length == 0 || name.IndexOfAny(Path.GetInvalidFileNameChars()) >= 0)
                return;
            var folder = Main.GetProfilesFolder();
            var path = Path.Combine(folder, name + ".ipx");
            try
            {
                // An existing profile of that name is kept, not overwritten, and simply becomes
                // the selection. A missing default.ipx makes File.Copy throw, and the exception's
                // message is shown.
                if (!File.Exists(path))
                    File.Copy(Path.Combine(folder, "default.ipx"), path);
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.Message, Properties.Resources.AppName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            // The box is cleared only after a successful copy, so a name that failed stays in it
            // for correction.
            txtNewProfile.Clear();
            FillList(name);
        }
    }
}
