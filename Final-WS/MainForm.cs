/*
 * Loads the jobs from the settings file once, in the constructor, keeps them in _jobs and mirrors
 * them into a checked list. It rewrites the whole file through Save after every tick change and
 * after every dialog closed with OK. The Edit and ItemCheck handlers both use a list index as an
 * index into _jobs; this works because FillList rebuilds the items in _jobs order. When the file
 * exists but cannot be read, every control is disabled, so Save can never run and the file stays
 * as it was. CreateDefaultProfile is a static helper that writes a minimal profile file.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Service.Core;
using ImageProcessing_FM.Properties;

namespace ImageProcessing_FM
{
    /// <summary>
    /// The manager's main window: the jobs of the service's settings file, each with its enabled state;
    /// Add and Edit open the job dialog, and every change is saved with XML.WriteXml for the service to read.
    /// </summary>
    public class MainForm : Form
    {
        /// <summary>
        /// The path is built from the common application data folder, then the BasicComponent and
        /// AppName resources, and ends in a file named AppName plus ".xml".
        /// </summary>
        internal static readonly string SettingsPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData),
            Resources.BasicComponent, Resources.AppName, Resources.AppName + ".xml");

        /// <summary>
        /// Holds the parsed file; Save passes its Settings back unchanged, so service-wide values
        /// such as MaxThreads survive every job edit.
        /// </summary>
        private readonly XML _xml = new XML();
        private List<XmlJob> _jobs = new List<XmlJob>();
        /// <summary>
        /// True only while FillList runs: SetItemChecked raises ItemCheck, and without this flag
        /// every rebuild would save the file once for each ticked job.
        /// </summary>
        private bool _filling;
        private readonly CheckedListBox lstJobs = new CheckedListBox { Location = new System.Drawing.Point(10, 10), Size = new System.Drawing.Size(360, 240), Name = "lstJobs" };
        private readonly Button btnAdd = new Button { Location = new System.Drawing.Point(380, 10), Size = new System.Drawing.Size(90, 27), Text = "Add...", Name = "btnAdd" };
        private readonly Button btnEdit = new Button { Location = new System.Drawing.Point(380, 43), Size = new System.Drawing.Size(90, 27), Text = "Edit...", Name = "btnEdit" };

        public MainForm()
        {
            Text = Resources.AppName;
            ClientSize = new System.Drawing.Size(480, 260);
            Controls.AddRange(new Control[] { lstJobs, btnAdd, btnEdit });
            btnAdd.Click += (s, e) => EditJob(null);
            // With no selection SelectedIndex is -1 and the click does nothing.
            btnEdit.Click += (s, e) => { if (lstJobs.SelectedIndex >= 0) EditJob(_jobs[lstJobs.SelectedIndex]); };
            lstJobs.ItemCheck += (s, e) =>
            {
                if (_filling)
                    return;
                // ItemCheck fires before the box changes, so the new state must be read from
                // NewValue rather than from the list.
                _jobs[e.Index].Checked = e.NewValue == CheckState.Checked;
                Save();
            };

            // A missing file is not an error: the list starts empty and the first Save creates the
            // file. Only an existing file that fails to parse blocks editing.
            if (File.Exists(SettingsPath) && !_xml.ReadXml(SettingsPath))
            {
                // a save would replace the unread jobs with an empty list
                lstJobs.Enabled = btnAdd.Enabled = btnEdit.Enabled = false;
                // The warning is posted from Shown through BeginInvoke, so it appears over the
                // visible main window, with that window as its owner, instead of during
                // construction.
                Shown += (s, e) => BeginInvoke((Action)(() => MessageBox.Show(this, Resources.strFileOpenFailed + ": " + SettingsPath, Resources.AppName, MessageBoxButtons.OK, MessageBoxIcon.Warning)));
            }
            else
                _jobs = _xml.Jobs.ToList();
            FillList();
        }

        /// <summary>
        /// Writes the default profile into the profiles folder; false when it can't.
        /// </summary>
        public static bool CreateDefaultProfile()
        {
            try
            {
                File.WriteAllText(Path.Combine(Main.GetProfilesFolder(), "default.ipx"),
                    "<?xml version=\"1.0\" encoding=\"utf-8\"?>\r\n<profile name=\"default\" />\r\n");
                return true;
            }
            catch
            {
                return false;
            }
        }

        private void FillList()
        {
            _filling = true;
            lstJobs.Items.Clear();
            foreach (var job in _jobs)
            {
                // Items.Add returns the new item's index, so each item is ticked as it is added.
                lstJobs.SetItemChecked(lstJobs.Items.Add(job.Name), job.Checked);
            }
            _filling = false;
        }

        private void EditJob(XmlJob job)
        {
            int maxThreads;
            // A missing or non-numeric MaxThreads leaves maxThreads at 0, because TryParse sets
            // its out value to 0 when it fails.
            int.TryParse(_xml.Settings.ContainsKey("MaxThreads") ? _xml.Settings["MaxThreads"] : "", out maxThreads);
            using (var form = new JobSettingsForm(job, job == null ? "New job" : "Edit job", _jobs) { MaxThreads = maxThreads })
            {
                if (job == null)
                {
                    // Takes the lowest free default name: with "Job 1" and "Job 3" present, n
                    // stops at 2 and the dialog suggests "Job 2".
                    int n = 1;
                    while (_jobs.Any(j => j.Name == "Job " + n)) n++;
                    form.NewJobName = "Job " + n;
                }
                form.ShowDialog(this);
                // Cancel returns before Save, so the file is not touched.
                if (!form.IsOkPressed)
                    return;
                if (job == null)
                {
                    // The new Id is one more than the largest Id, or 1 for an empty list: Ids 1
                    // and 4 give 5, so a gap is never filled. New jobs start ticked.
                    form.XmlJob.Id = _jobs.Select(j => j.Id).DefaultIfEmpty(0).Max() + 1;
                    form.XmlJob.Checked = true;
                    _jobs.Add(form.XmlJob);
                }
            }
            Save();
            FillList();
        }

        private void Save()
        {
            // A false result is reported as a missing folder, naming the settings file's folder;
            // the change stays in _jobs and on screen either way.
            if (!_xml.WriteXml(SettingsPath, _jobs, _xml.Settings))
                MessageBox.Show(this, Resources.FolderNotExist + " " + Path.GetDirectoryName(SettingsPath), Resources.AppName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }
    }
}
