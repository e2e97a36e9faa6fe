/*
 * Edits one job's settings in a dialog. The constructor loads the existing job names, builds the
 * template-variable menus, makes sure a default profile exists and fills the profile list, then
 * copies any passed job into the controls. Change handlers enable or disable dependent controls as
 * the monitoring method, sort kind, template, archive and schedule choices change. The OK handler
 * creates the output and archive folders and runs IsErrorsFound, which reports only the first
 * problem it finds. Only if that passes does it copy every control back into XmlJob, set
 * IsOkPressed and close; NewJobName and MaxThreads are read from Load onward, so they must be set
 * before the form is shown.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using System.IO;
using Service.Core;
using System.Linq;
using System.Threading;
using System.Globalization;

namespace ImageProcessing_FM
{
    public partial class JobSettingsForm : Form
    {
        /// <summary>
        /// Pop-up menus of template variables. The file menu inserts into the file-name template.
        /// The two folder menus come from the same folder variable list but are separate instances,
        /// so each click handler writes into its own text box.
        /// </summary>
        private ContextMenuStrip TemplateMenuFile;
        private ContextMenuStrip TemplateMenuFolder;
        private ContextMenuStrip TemplateMenuArchiveFolder;
        private readonly string AppName = ImageProcessing_FM.Properties.Resources.AppName;

        /// <summary>
        /// Existing job names keyed by name, used only as a set so NameIsCorrect can detect a
        /// duplicate by a failing Add.
        /// </summary>
        private Dictionary<string, string> _namesCurrentJobs = new Dictionary<string, string>();
        /// <summary>
        /// Read at Load and when the monitoring method changes. A value above 1 forces the sort
        /// kind to index 2 and locks the combo; only exactly 1 lets method 0 re-enable sorting.
        /// </summary>
        public int MaxThreads { get; set; }

        /// <summary>
        /// Set to true only by a successful OK; the other close button sets it false, and any other
        /// way of closing leaves it false.
        /// </summary>
        public bool IsOkPressed = false;
        /// <summary>
        /// When not blank, replaces the job name at Load, after SetDefaultValue has already filled
        /// it from the passed job.
        /// </summary>
        internal string NewJobName { get; set; }

        /// <summary>
        /// Receives the edited settings on OK. When the constructor is given a job, this field
        /// holds that same instance, so OK changes the caller's object in place; otherwise it is a
        /// new blank job.
        /// </summary>
        internal XmlJob XmlJob = new XmlJob();

        /// <summary>
        /// All arguments are optional: text becomes the window title, and listXmlJobs supplies the
        /// names that a new name must not repeat.
        /// </summary>
        public JobSettingsForm(XmlJob xmlJob = null, string text = "", List<XmlJob> listXmlJobs = null)
        {
            InitializeComponent();

            this.Text = text;

            if (xmlJob != null)
            {
                XmlJob = xmlJob;
            }

            if (listXmlJobs != null)
            {
                foreach (var job in listXmlJobs)
                {
                    // Add throws on a repeated or null name; the catch skips such entries, so each
                    // name is held once.
                    try { _namesCurrentJobs.Add(job.Name, job.Name); }
                    catch { }
                }
            }

            Template template = new Template();

            TemplateMenuFile = template.NewContextMenuStrip(template.variablesForFile);
            TemplateMenuFile.ItemClicked += TemplateMenuFile_ItemClicked;

            TemplateMenuFolder = template.NewContextMenuStrip(template.variablesForFolder);
            TemplateMenuFolder.ItemClicked += TemplateMenuFolder_ItemClicked;

            TemplateMenuArchiveFolder = template.NewContextMenuStrip(template.variablesForFolder);
            TemplateMenuArchiveFolder.ItemClicked += TemplateMenuArchiveFolder_ItemClicked;

            string defaultProfileName = "default";
            // Creates the default profile when its file is missing; if that fails, only a warning
            // is shown and the form still opens.
            if (!ProfileIsExist(defaultProfileName))
                if (!MainForm.CreateDefaultProfile())
                    MessageBox.Show(this, ImageProcessing_FM.Properties.Resources.strErrFolderAccess, AppName, MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);

            // With oldValue left at its default, no previous selection is restored here; the next
            // line selects the default profile instead.
            SetArrayToComboBox(GetProfiles(), ref cmbProfiles, true);

            cmbProfiles.Text = defaultProfileName;
            // Setting these indices fires their SelectedIndexChanged handlers. The direction
            // panel, the schedule, delay and block-size panels and the sort combo therefore
            // already have their index-2 state before any job values are applied.
            cmbKindOfSort.SelectedIndex = 2;
            cmbMonitoringMethod.SelectedIndex = 2;
            // Applying changes
            if (xmlJob != null)
            {
                // Runs last so the job's own values override the defaults chosen above.
                SetDefaultValue(xmlJob);
            }
        }

        /// <summary>
        /// Copies each job property into its control. A NumericUpDown value outside the designer's
        /// Minimum and Maximum makes the assignment throw; for example, a Counter of 0 fails
        /// against updCounter's minimum of 1. MonitoringMethod must be a valid index into the
        /// combo's three items.
        /// </summary>
        private void SetDefaultValue(XmlJob xmlJob)
        {
            txtJobName.Text = xmlJob.Name;
            txtInputFolder.Text = xmlJob.InFolder;
            chkKeepSubfolderStructure.Checked = xmlJob.KeepSubfolderStructureForOutFolder;
            chkDeleteFolderStructure.Checked = xmlJob.DeleteFolderStructure;

            txtOutputFolder.Text = xmlJob.OutFolder;
            txtErrorsFolder.Text = xmlJob.ErrorsFolder;

            chkParseSubfolders.Checked = xmlJob.ParseSubfolders;

            chkUseFilter.Checked = xmlJob.UseFilter;
            txtFilter.Text = xmlJob.Filter;

            // Fires cmbKindOfSort_SelectedIndexChanged, which enables or disables the direction
            // radio buttons.
            cmbKindOfSort.SelectedIndex = xmlJob.KindOfSort;
            // Both radio buttons are set explicitly, so the pair always matches Ascending.
            radioButton_Ascending.Checked = xmlJob.Ascending;
            radioButton_Descending.Checked = !xmlJob.Ascending;


            chkUseTemplate.Checked = xmlJob.UseTemplate;
            txtTemplateForTheFileName.Text = xmlJob.Template;
            updCounter.Value = xmlJob.Counter;

            radioButton_CopyToArchive.Checked = xmlJob.UseArchiveFolder;
            radioButton_Delete.Checked = !xmlJob.UseArchiveFolder;
            txtArchiveFolder.Text = xmlJob.ArchiveFolder;
            chkKeepSubStructureForArchive.Checked = xmlJob.KeepSubfolderStructureForArchive;

            cmbProfiles.Text = xmlJob.Profile;

            // Choosing the item by its text selects that index in the drop-down list. This fires
            // cmbMonitoringMethod_SelectedIndexChanged, which updates the dependent panels.
            cmbMonitoringMethod.Text = cmbMonitoringMethod.Items[xmlJob.MonitoringMethod].ToString();
            chbUseTrigger.Checked = xmlJob.UseTrigger;
            updDelaySeconds.Value = xmlJob.DelaySeconds;
            updBlockSize.Value = xmlJob.BlockSize;

            radioButton_ScanInterval.Checked = xmlJob.ScanInterval;
            radioButton_ScanDateTime.Checked = !xmlJob.ScanInterval;
            updMin.Value = xmlJob.TimeInterval;
            // The scan date is stored as text, so it goes through DateTimePickerSetValue, which
            // leaves the picker unchanged when the text cannot be parsed.
            DateTimePickerSetValue(dateTimePicker_DateTimeForStart, xmlJob.ScanDate);
            chkDaily.Checked = xmlJob.IsDaily;
            chkWeekly.Checked = xmlJob.IsWeekly;


            // Each date bound is restored with both its value and its check box, which marks
            // whether the bound is active.
            dateTimePicker_CreatedFrom.Value = xmlJob.CreatedFrom;
            dateTimePicker_CreatedFrom.Checked = xmlJob.SelectCreatedFrom;

            dateTimePicker_CreatedTo.Value = xmlJob.CreatedTo;
            dateTimePicker_CreatedTo.Checked = xmlJob.SelectCreatedTo;

            dateTimePicker_ModifiedFrom.Value = xmlJob.ModifiedFrom;
            dateTimePicker_ModifiedFrom.Checked = xmlJob.SelectModifiedFrom;

            dateTimePicker_ModifiedTo.Value = xmlJob.ModifiedTo;
            dateTimePicker_ModifiedTo.Checked = xmlJob.SelectModifiedTo;

            updMaxAttempts.Value = xmlJob.MaxAttempts;
            updWaitingTime.Value = xmlJob.WaitingTime;
        }

        /// <summary>
        /// Parses value with the invariant culture, matching the format written in btnOK_Click, and
        /// assigns it only when it lies within the picker's MinDate to MaxDate range. On a failed
        /// parse TryParse sets dt to DateTime.MinValue, which is below MinDate, so the picker keeps
        /// its current value; an assignment that still throws is ignored.
        /// </summary>
        private static void DateTimePickerSetValue(DateTimePicker dtp, string value)
        {
            DateTime min = dtp.MinDate;
            DateTime max = dtp.MaxDate;
            DateTime dt = DateTime.Now;
            DateTime.TryParse(value, CultureInfo.InvariantCulture, DateTimeStyles.None, out dt); // saved with the invariant culture
            if (dt >= min && dt <= max)
                try { dtp.Value = dt; }
                catch { }
        }

        private void numericUpDown_MaxAttempts_ValueChanged(object sender, EventArgs e)
        {
        }

        private void JobSettingsForm_Load(object sender, EventArgs e)
        {
            if (!string.IsNullOrWhiteSpace(NewJobName))
            {
                txtJobName.Text = NewJobName;
            }

            // Multithreaded runs, or any monitoring method other than index 0, pin the sort kind
            // to index 2 and disable the choice; otherwise the user may pick a sort.
            if (MaxThreads > 1 || cmbMonitoringMethod.SelectedIndex != 0)
            {
                cmbKindOfSort.SelectedIndex = 2;
                cmbKindOfSort.Enabled = false;
            }
            else
            {
                cmbKindOfSort.Enabled = true;
            }

        }

        /// <summary>
        /// Inserts the clicked variable into the output folder text at the caret. The caret is read
        /// before Text changes because assigning Text resets the selection. When the box is blank
        /// or only whitespace, the variable is appended instead; afterwards the caret moves to the
        /// end.
        /// </summary>
        private void TemplateMenuFolder_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            int selectedIndex = txtOutputFolder.SelectionStart;

            if (string.IsNullOrWhiteSpace(txtOutputFolder.Text))
            {
                txtOutputFolder.Text += e.ClickedItem.Text;
            }
            else
            {
                txtOutputFolder.Text = txtOutputFolder.Text.Insert(selectedIndex, e.ClickedItem.Text);
            }
            txtOutputFolder.SelectionStart = txtOutputFolder.Text.Length;
        }

        /// <summary>
        /// Same insertion as for the output folder, applied to the archive folder box.
        /// </summary>
        private void TemplateMenuArchiveFolder_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            int selectedIndex = txtArchiveFolder.SelectionStart;

            if (string.IsNullOrWhiteSpace(txtArchiveFolder.Text))
            {
                txtArchiveFolder.Text += e.ClickedItem.Text;
            }
            else
            {
                txtArchiveFolder.Text = txtArchiveFolder.Text.Insert(selectedIndex, e.ClickedItem.Text);
            }
            txtArchiveFolder.SelectionStart = txtArchiveFolder.Text.Length;

        }

        /// <summary>
        /// Same insertion, applied to the file-name template; changing its text also fires the
        /// handler that updates the counter panel.
        /// </summary>
        private void TemplateMenuFile_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            int selectedIndex = txtTemplateForTheFileName.SelectionStart;

            if (string.IsNullOrWhiteSpace(txtTemplateForTheFileName.Text))
            {
                txtTemplateForTheFileName.Text += e.ClickedItem.Text;
            }
            else
            {
                txtTemplateForTheFileName.Text = txtTemplateForTheFileName.Text.Insert(selectedIndex, e.ClickedItem.Text);
            }
            txtTemplateForTheFileName.SelectionStart = txtTemplateForTheFileName.Text.Length;
        }

        /// <summary>
        /// Checks the form in a fixed order and stops at the first problem, showing one warning and
        /// returning true; false means OK may save. The order is: profile chosen, folders distinct,
        /// input folder set and existing, output folder set, errors folder existing if given,
        /// filter text when the filter is on, template text when the template is on, and archive
        /// folder set when copying to archive. The output and archive folders are not checked for
        /// existence here.
        /// </summary>
        private bool IsErrorsFound()
        {
            bool errors = false;

            if (string.IsNullOrWhiteSpace(cmbProfiles.Text))
            {
                MessageBox.Show(this, ImageProcessing_FM.Properties.Resources.mesSetProfile, AppName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                errors = true;
            }
            else if (!UniquePaths(new string[] { txtInputFolder.Text, txtOutputFolder.Text, txtErrorsFolder.Text,
                                                    radioButton_CopyToArchive.Checked ? txtArchiveFolder.Text : "" }))
            {
                // The archive folder counts toward the overlap check only when copying to archive
                // is selected; otherwise an empty string is passed, which the check skips.
                MessageBox.Show(this, ImageProcessing_FM.Properties.Resources.mesSeparateFolders, AppName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                errors = true;
            }
            else if (string.IsNullOrWhiteSpace(txtInputFolder.Text))
            {
                MessageBox.Show(this, ImageProcessing_FM.Properties.Resources.mesSelectInputFolder, AppName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                errors = true;
            }
            else if (!Directory.Exists(txtInputFolder.Text))
            {
                MessageBox.Show(ImageProcessing_FM.Properties.Resources.mesCheckInputFolder, AppName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                errors = true;
            }
            else if (string.IsNullOrWhiteSpace(txtOutputFolder.Text))
            {
                MessageBox.Show(ImageProcessing_FM.Properties.Resources.mesSelectOutputFolder, AppName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                errors = true;
            }
            else if (!string.IsNullOrWhiteSpace(txtErrorsFolder.Text) && !Directory.Exists(txtErrorsFolder.Text))
            {
                // The errors folder is optional: a blank value passes, but a given one must
                // already exist.
                MessageBox.Show(ImageProcessing_FM.Properties.Resources.mesCheckErrorsFolder, AppName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                errors = true;
            }
            else if (chkUseFilter.Checked && string.IsNullOrWhiteSpace(txtFilter.Text))
            {
                MessageBox.Show(ImageProcessing_FM.Properties.Resources.mesSetFilter, AppName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                errors = true;
            }
            else if (chkUseTemplate.Checked && string.IsNullOrWhiteSpace(txtTemplateForTheFileName.Text))
            {
                MessageBox.Show(ImageProcessing_FM.Properties.Resources.mesSetTemplate, AppName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                errors = true;
            }
            else if (radioButton_CopyToArchive.Checked)
            {
                if (string.IsNullOrWhiteSpace(txtArchiveFolder.Text))
                {
                    MessageBox.Show(ImageProcessing_FM.Properties.Resources.mesSelectArchiveFolder, AppName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    errors = true;
                }
            }

            return errors;
        }

        /// <summary>
        /// Returns false when selectedPath overlaps any non-blank entry of paths. Both are
        /// upper-cased and given a trailing backslash, and one counts as inside the other when its
        /// text appears anywhere in it. For example, C:\Data and C:\Data\Out become C:\DATA\ inside
        /// C:\DATA\OUT\, so false; C:\Data and C:\Data2 become C:\DATA\ and C:\DATA2\, neither
        /// inside the other, so true. A null array passes.
        /// </summary>
        private static bool UniquePaths(string selectedPath, string[] paths)
        {
            if (paths != null)
            {
                foreach (var p in paths)
                {
                    if (!string.IsNullOrWhiteSpace(p))
                    {
                        if ((selectedPath + '\\').ToUpper().Contains((p + '\\').ToUpper()) || (p + '\\').ToUpper().Contains((selectedPath + '\\').ToUpper()))
                        {
                            return false;
                        }
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Applies the same overlap test to each pair of non-blank entries once, returning false at
        /// the first overlap. Blank entries never conflict, so an unset folder is ignored, while
        /// identical paths count as overlapping.
        /// </summary>
        private static bool UniquePaths(IList<string> paths)
        {
            if (paths != null)
            {
                for (int i = 0; i < paths.Count; ++i)
                {
                    for (int j = i + 1; j < paths.Count; ++j)
                    {
                        if (!string.IsNullOrWhiteSpace(paths[i]) && !string.IsNullOrWhiteSpace(paths[j]))
                        {
                            if ((paths[i] + '\\').ToUpper().Contains((paths[j] + '\\').ToUpper()) || (paths[j] + '\\').ToUpper().Contains((paths[i] + '\\').ToUpper()))
                            {
                                return false;
                            }
                        }
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Falls back to false for blank text or for anything Convert.ToBoolean rejects.
        /// </summary>
        private static bool ToBool(string str)
        {
            bool value = false;
            if (!string.IsNullOrWhiteSpace(str))
            {
                try
                {
                    value = Convert.ToBoolean(str);
                }
                catch
                { }
            }
            return value;
        }

        /// <summary>
        /// Returns iValue unchanged when str is blank, not a number or outside the Int32 range.
        /// </summary>
        private static int ToInt(string str, int iValue = 0)
        {
            if (!string.IsNullOrWhiteSpace(str))
            {
                try
                {
                    iValue = Convert.ToInt32(str);
                }
                catch
                { }
            }
            return iValue;
        }

        /// <summary>
        /// Returns iValue unchanged when str is blank or cannot be converted; Convert.ToDateTime
        /// parses with the current culture.
        /// </summary>
        private DateTime ToDateTime(string str, DateTime iValue)
        {
            if (!string.IsNullOrWhiteSpace(str))
            {
                try
                {
                    iValue = Convert.ToDateTime(str);
                }
                catch { }
            }
            return iValue;
        }

        /// <summary>
        /// Lists each *.ipx file directly inside the profiles folder, as its name without the
        /// extension. Subfolders are not searched, a missing folder yields an empty list, and the
        /// folder is read again on every get.
        /// </summary>
        internal static List<string> ListProfiles
        {
            get
            {
                List<string> list = new List<string>();

                string dirPath = Main.GetProfilesFolder();

                if (Directory.Exists(dirPath))
                {
                    string[] filesPath = Directory.GetFiles(dirPath, "*.ipx", SearchOption.TopDirectoryOnly);

                    foreach (var f in filesPath)
                    {
                        try
                        {
                            list.Add(Path.GetFileNameWithoutExtension(f));
                        }
                        catch { }
                    }
                }
                return list;
            }
        }

        /// <summary>
        /// Exact, case-sensitive match against the current profile file names.
        /// </summary>
        private bool ProfileIsExist(string name)
        {
            string[] Profiles = GetProfiles();

            foreach (var nm in Profiles)
            {
                if (nm == name)
                    return true;
            }

            return false;
        }

        private string[] GetProfiles()
        {
            return ListProfiles.ToArray();
        }

        /// <summary>
        /// Replaces the combo items with array. When saveValue is true, oldValue is reselected only
        /// if it is one of the new items; otherwise nothing is selected, since clearing the items
        /// drops the selection.
        /// </summary>
        private static void SetArrayToComboBox(IEnumerable<string> array, ref ComboBox cb, bool saveValue = true, string oldValue = "")
        {
            cb.Items.Clear();
            foreach (var x in array)
            {
                cb.Items.Add(x);
            }
            if (saveValue)
            {
                if (cb.Items.Contains(oldValue))
                {
                    cb.Text = oldValue;
                }
            }
        }

        /// <summary>
        /// Set a directory for TextBox
        /// </summary>
        /// <param name="tb"></param>
        /// <param name="defaultPath"></param>
        /// <param name="paths"></param>
        private void SetFolder(ref TextBox tb, string defaultPath = "", string[] paths = null)
        {
            // Create directory for template path
            if (!string.IsNullOrWhiteSpace(defaultPath))
            {
                // A missing default path is created first, so the path handed to the folder dialog
                // exists; a failure is ignored.
                if (!System.IO.Directory.Exists(defaultPath))
                {
                    try { System.IO.Directory.CreateDirectory(defaultPath); }
                    catch { }
                }
            }

            OpenDialog openDialog = new OpenDialog();
            string path = openDialog.OpenFolderDialog(defaultPath);

            // A null result leaves the text box unchanged. A chosen folder that overlaps any entry
            // of paths is rejected with a warning, and the box is cleared.
            if (path != null)
            {
                if (paths != null)
                {
                    if (UniquePaths(path, paths))
                    {
                        tb.Text = path;
                    }
                    else
                    {
                        MessageBox.Show(this, ImageProcessing_FM.Properties.Resources.mesSeparateFolders,
                            AppName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        tb.Text = "";
                    }
                }
                else
                {
                    tb.Text = path;
                }
            }
        }

        //
        // CONTROL EVENTS
        //

        private void button_AddParameter_Click(object sender, EventArgs e)
        {
            // Opens the variable menu at the mouse pointer; picking an item runs
            // TemplateMenuFile_ItemClicked.
            TemplateMenuFile.Show(System.Windows.Forms.Cursor.Position,
                                        ToolStripDropDownDirection.Right);
        }

        private void button_SetArchiveFolder_Click(object sender, EventArgs e)
        {
            // The archive folder must not overlap the input, output or errors folders.
            SetFolder(ref txtArchiveFolder, txtArchiveFolder.Text, new string[] { txtInputFolder.Text, txtOutputFolder.Text, txtErrorsFolder.Text });
        }

        private void button_AddParameterForArchiveFolder_Click(object sender, EventArgs e)
        {
            TemplateMenuArchiveFolder.Show(System.Windows.Forms.Cursor.Position, ToolStripDropDownDirection.Right);
        }

        private void checkBox_UseTemplate_CheckedChanged(object sender, EventArgs e)
        {
            if (!chkUseTemplate.Checked)
            {
                txtTemplateForTheFileName.Enabled = false;
                button_AddParameter.Enabled = false;
            }
            else
            {
                if (string.IsNullOrWhiteSpace(txtTemplateForTheFileName.Text))
                {
                    // Turning the template on with an empty box fills in the template
                    // %ORIGNAME%.%ORIGEXT%.
                    txtTemplateForTheFileName.Text = "%ORIGNAME%.%ORIGEXT%";
                }
                txtTemplateForTheFileName.Enabled = true;
                button_AddParameter.Enabled = true;
            }

            // The counter setting applies only when the template is on and contains %COUNTER%; the
            // TextChanged handler applies the same rule on every edit.
            panel_COUNTER.Enabled = IsCounterUsed(txtTemplateForTheFileName.Text);
        }

        /// <summary>
        /// True only when the template is switched on and its text contains %COUNTER%, matched
        /// case-sensitively.
        /// </summary>
        private bool IsCounterUsed(string template)
        {
            bool use = false;

            if (chkUseTemplate.Checked)
            {
                use = (template.Contains("%COUNTER%"));
            }
            return use;
        }

        private void radioButton_CopyToArchive_CheckedChanged(object sender, EventArgs e)
        {
            UseArchive();
        }

        /// <summary>
        /// The archive folder, its browse button and its keep-structure option are usable only
        /// while copying to archive is selected.
        /// </summary>
        private void UseArchive()
        {
            if (radioButton_CopyToArchive.Checked)
            {
                chkKeepSubStructureForArchive.Enabled = true;
                txtArchiveFolder.Enabled = true;
                button_SetArchiveFolder.Enabled = true;
            }
            else
            {
                chkKeepSubStructureForArchive.Enabled = false;
                txtArchiveFolder.Enabled = false;
                button_SetArchiveFolder.Enabled = false;
            }
        }

        /// <summary>
        /// Date-based scanning enables the start time and the daily and weekly options and disables
        /// the minute interval; interval scanning does the reverse. Only ScanDateTime is wired to
        /// this handler, but it still covers both buttons, because checking ScanInterval unchecks
        /// ScanDateTime and fires the event.
        /// </summary>
        private void radioButton_ScanDateTime_CheckedChanged(object sender, EventArgs e)
        {
            var byDate = this.radioButton_ScanDateTime.Checked;

            this.dateTimePicker_DateTimeForStart.Enabled = byDate;
            this.chkDaily.Enabled = byDate;
            this.chkWeekly.Enabled = byDate;
            this.updMin.Enabled = !byDate;

        }

        private void checkBox_UseFilter_CheckedChanged(object sender, EventArgs e)
        {
            if (!chkUseFilter.Checked)
            {
                txtFilter.Enabled = false;
            }
            else
            {
                txtFilter.Enabled = true;
            }
        }

        /// <summary>
        /// Replaces %DATE% with today's date as yyyy.MM.dd, %JOB_NAME% with the job name box and
        /// %PROFILE% with the selected profile. It then turns each character from
        /// Path.GetInvalidPathChars into an underscore. For example, D:\Out\%JOB_NAME% with job
        /// name Scan gives D:\Out\Scan. Any other %...% text is left as it is.
        /// </summary>
        private string NewName(string Template = "")
        {
            string[] Variables = new string[]
            {
                "%DATE%",
                "%JOB_NAME%",
                "%PROFILE%"
            };

            string value = Template;

            foreach (var x in Variables)
            {
                switch (x)
                {
                    case "%DATE%":
                        value = value.Replace(x, DateTime.Now.ToString("yyyy.MM.dd"));
                        break;
                    case "%JOB_NAME%":
                        value = value.Replace(x, txtJobName.Text);
                        break;
                    case "%PROFILE%":
                        value = value.Replace(x, cmbProfiles.Text);
                        break;
                }
            }

            foreach (var c in Path.GetInvalidPathChars())
            {
                value = value.Replace(c.ToString(), "_");
            }

            return value;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // Both folders are created from their resolved names before validation, and a blank or
            // bad path makes the create call fail silently. The values saved below keep the
            // unresolved text, variables included.
            CreateDirectory(NewName(txtOutputFolder.Text));
            CreateDirectory(NewName(txtArchiveFolder.Text));

            if (!IsErrorsFound())
            {
                XmlJob.Name = txtJobName.Text;
                XmlJob.InFolder = txtInputFolder.Text;
                XmlJob.KeepSubfolderStructureForOutFolder = chkKeepSubfolderStructure.Checked;
                XmlJob.DeleteFolderStructure = chkDeleteFolderStructure.Checked;
                XmlJob.OutFolder = txtOutputFolder.Text;
                XmlJob.ErrorsFolder = txtErrorsFolder.Text;

                XmlJob.ParseSubfolders = chkParseSubfolders.Checked;

                XmlJob.UseFilter = chkUseFilter.Checked;
                // When the filter is off, the stored filter becomes *; when the template is off,
                // the stored template becomes empty, whatever the boxes show.
                XmlJob.Filter = (chkUseFilter.Checked) ? txtFilter.Text : "*";
                XmlJob.KindOfSort = cmbKindOfSort.SelectedIndex;
                XmlJob.Ascending = radioButton_Ascending.Checked;

                XmlJob.UseTemplate = chkUseTemplate.Checked;
                XmlJob.Template = (chkUseTemplate.Checked) ? txtTemplateForTheFileName.Text : "";
                XmlJob.Counter = Convert.ToInt32(updCounter.Value);

                XmlJob.UseArchiveFolder = radioButton_CopyToArchive.Checked;
                XmlJob.ArchiveFolder = txtArchiveFolder.Text;
                XmlJob.KeepSubfolderStructureForArchive = chkKeepSubStructureForArchive.Checked;

                XmlJob.Profile = cmbProfiles.Text;

                XmlJob.MonitoringMethod = cmbMonitoringMethod.SelectedIndex;
                XmlJob.UseTrigger = chbUseTrigger.Checked;
                XmlJob.DelaySeconds = Convert.ToInt32(updDelaySeconds.Value);
                XmlJob.BlockSize = Convert.ToInt32(updBlockSize.Value);

                XmlJob.ScanInterval = radioButton_ScanInterval.Checked;
                XmlJob.TimeInterval = Convert.ToInt32(updMin.Value);
                // The thread culture is switched to invariant while formatting, because the / and
                // tt parts of the pattern otherwise follow the user's culture. This gives the form
                // that DateTimePickerSetValue parses back. Seconds are always written as 00, so a
                // time of 14:05:37 is stored as 02:05:00 PM.
                var oldCulture = CultureInfo.CurrentCulture;
                Thread.CurrentThread.CurrentCulture = System.Globalization.CultureInfo.InvariantCulture;
                XmlJob.ScanDate = dateTimePicker_DateTimeForStart.Value.ToString("M/d/yyyy hh:mm:00 tt");
                Thread.CurrentThread.CurrentCulture = oldCulture;
                XmlJob.IsDaily = chkDaily.Checked;
                XmlJob.IsWeekly = chkWeekly.Checked;

                #region Sort

                // Created and modified date bounds take effect only with monitoring method 0. For
                // other methods their check flags are saved as false, while the picker values are
                // still stored.
                bool byTime = (cmbMonitoringMethod.SelectedIndex == 0);

                XmlJob.CreatedFrom = dateTimePicker_CreatedFrom.Value;
                XmlJob.SelectCreatedFrom = (byTime) ? dateTimePicker_CreatedFrom.Checked : false;

                XmlJob.CreatedTo = dateTimePicker_CreatedTo.Value;
                XmlJob.SelectCreatedTo = (byTime) ? dateTimePicker_CreatedTo.Checked : false;

                XmlJob.ModifiedFrom = dateTimePicker_ModifiedFrom.Value;
                XmlJob.SelectModifiedFrom = (byTime) ? dateTimePicker_ModifiedFrom.Checked : false;

                XmlJob.ModifiedTo = dateTimePicker_ModifiedTo.Value;
                XmlJob.SelectModifiedTo = (byTime) ? dateTimePicker_ModifiedTo.Checked : false;

                #endregion

                XmlJob.MaxAttempts = Convert.ToInt32(updMaxAttempts.Value);
                XmlJob.WaitingTime = Convert.ToInt32(updWaitingTime.Value);

                // Only a form that passed validation reaches this point, so IsOkPressed true means
                // XmlJob holds the new settings.
                IsOkPressed = true;
                this.Close();
            }
        }

        /// <summary>
        /// Daily and weekly exclude each other: checking one clears the other, and clearing one
        /// leaves the other alone. Setting Checked fires the other handler, which then does nothing
        /// because its box is unchecked.
        /// </summary>
        private void checkBox_Daily_CheckedChanged(object sender, EventArgs e)
        {
            if (chkDaily.Checked)
                chkWeekly.Checked = !chkDaily.Checked;
        }

        private void checkBox_Weekly_CheckedChanged(object sender, EventArgs e)
        {
            if (chkWeekly.Checked)
                chkDaily.Checked = !chkWeekly.Checked;
        }

        private void button2_Click(object sender, EventArgs e)
        {
            // Closes with IsOkPressed false, leaving XmlJob untouched.
            IsOkPressed = false;
            this.Close();
        }

        private void textBox_TemplateForTheFileName_TextChanged(object sender, EventArgs e)
        {
            // Recomputes on every edit, using the same rule as IsCounterUsed.
            panel_COUNTER.Enabled = use_Counter(txtTemplateForTheFileName.Text);
        }

        private bool use_Counter(string template)
        {
            bool use = false;

            if (chkUseTemplate.Checked)
            {
                use = (template.Contains("%COUNTER%"));
            }
            return use;
        }

        private void cmbKindOfSort_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Sort kind index 2 disables the ascending and descending choice; every other index
            // enables it.
            if (cmbKindOfSort.SelectedIndex == 2)
                panel_Sorting.Enabled = false;
            else
                panel_Sorting.Enabled = true;
        }

        private void cmbMonitoringMethod_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Index 0 enables the schedule panel and disables the delay panel, and re-enables the
            // sort combo only when MaxThreads is exactly 1. Any other index does the reverse and
            // locks the sort combo without resetting its value. Index 2 alone also enables the
            // block-size panel.
            if (cmbMonitoringMethod.SelectedIndex == 0)
            {
                panel_CertainTime.Enabled = true;
                panelDelayProc.Enabled = false;
                if (MaxThreads == 1)
                    cmbKindOfSort.Enabled = true;
            }
            else
            {
                panel_CertainTime.Enabled = false;
                panelDelayProc.Enabled = true;
                cmbKindOfSort.Enabled = false;
            }

            if (cmbMonitoringMethod.SelectedIndex == 2)
                panel_CountFiles.Enabled = true;
            else
                panel_CountFiles.Enabled = false;
        }

        private void btnSetInputFolder_Click(object sender, EventArgs e)
        {
            // Each browse button checks the chosen folder against the other three folder boxes,
            // including the archive box even when archiving is off.
            SetFolder(ref txtInputFolder, txtInputFolder.Text,
                new string[] { txtOutputFolder.Text, txtErrorsFolder.Text, txtArchiveFolder.Text });
        }

        private void btnSetOutputFolder_Click(object sender, EventArgs e)
        {
            SetFolder(ref txtOutputFolder, txtOutputFolder.Text,
                new string[] { txtInputFolder.Text, txtErrorsFolder.Text, txtArchiveFolder.Text });
        }

        private void btnAddParameterForOutFolder_Click(object sender, EventArgs e)
        {
            TemplateMenuFolder.Show(System.Windows.Forms.Cursor.Position, ToolStripDropDownDirection.Right);
        }

        private void btnSetErrorsFolder_Click(object sender, EventArgs e)
        {
            SetFolder(ref txtErrorsFolder, txtErrorsFolder.Text,
                new string[] { txtInputFolder.Text, txtOutputFolder.Text, txtArchiveFolder.Text });

        }

        private void btnOpenLog_Click(object sender, EventArgs e)
        {
            // Hands the errors folder to Process.Start, and a failed start is ignored. A blank or
            // a missing folder gets the same warning.
            string path = txtErrorsFolder.Text;

            if (!string.IsNullOrEmpty(path))
            {
                if (Directory.Exists(path))
                {
                    try
                    {
                        System.Diagnostics.Process.Start(path);
                    }
                    catch
                    { }
                }
                else
                {
                    MessageBox.Show(this, ImageProcessing_FM.Properties.Resources.FolderNotExist, AppName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
            else
            {
                MessageBox.Show(this, ImageProcessing_FM.Properties.Resources.FolderNotExist, AppName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        private void txtJobName_TextChanged(object sender, EventArgs e)
        {
            var jobName = txtJobName.Text;
            // OK stays disabled while the name is blank or already used by another job.
            btnOK.Enabled = NameIsCorrect(jobName);
        }

        /// <summary>
        /// Blank names fail, and the job's own current name passes, so an edited job can keep it.
        /// Any other name is tried as a new key in a copy of the existing names. A case-sensitive
        /// duplicate makes Add throw, which returns false, and working on a copy leaves
        /// _namesCurrentJobs unchanged.
        /// </summary>
        private bool NameIsCorrect(string name)
        {
            if (string.IsNullOrWhiteSpace(name))
            {
                return false;
            }
            if (name == this.XmlJob.Name)
            {
                return true;
            }
            var namesCurrentJobs = _namesCurrentJobs.ToDictionary(k => k.Key, k => k.Value.ToString());
            try
            {
                namesCurrentJobs.Add(name, name);
                return true;
            }
            catch
            { }
            return false;
        }

        private void cmbProfiles_SelectedIndexChanged(object sender, EventArgs e)
        {
        }

        private void txtInputFolder_Leave(object sender, EventArgs e)
        {
            // Leaving the box creates the typed folder; for a blank box the create call fails and
            // is ignored.
            CreateDirectory(txtInputFolder.Text);
        }

        private void txtOutputFolder_Leave(object sender, EventArgs e)
        {
            // The output path is resolved with the profile and the job name, so nothing is created
            // until both are set.
            if (string.IsNullOrWhiteSpace(cmbProfiles.Text) || string.IsNullOrWhiteSpace(txtJobName.Text))
            {
                return;
            }
            // Unlike the other folder boxes, this one resolves the trimmed text with Main.NewName
            // and creates the folder through Main.TryCreateDirectory.
            Main.TryCreateDirectory(Main.NewName("", txtOutputFolder.Text.Trim(), cmbProfiles.Text, txtJobName.Text, false, true), true, true);


        }

        private void txtErrorsFolder_Leave(object sender, EventArgs e)
        {
            CreateDirectory(txtErrorsFolder.Text);
        }

        private void txtArchiveFolder_Leave(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Trims the path and creates it only if missing. Any failure, including a blank path, is
        /// swallowed, so callers cannot tell whether it worked.
        /// </summary>
        private static void CreateDirectory(string path)
        {
            if (!Directory.Exists(path.Trim()))
            {
                try
                {
                    Directory.CreateDirectory(path.Trim());
                }
                catch { }
            }
        }

        private void btnConfigProfile_Click(object sender, EventArgs e)
        {
            // Создать профиль с настройками "по умолчанию".
            string defaultProfileName = "default";

            // Ensures the default profile exists before the profile editor opens, ignoring whether
            // creation succeeded.
            if (!ProfileIsExist(defaultProfileName))
                MainForm.CreateDefaultProfile();

            // запомнить перед открытием формы
            string cur_name = cmbProfiles.Text;

            // The editor is modal, so the list is reloaded only after it closes. The old selection
            // is restored if it still exists, and then the profile reported by the editor is
            // selected.
            using (ProfilesConfig profilesConfig = new ProfilesConfig(cur_name))
            {
                profilesConfig.ShowDialog();
                SetArrayToComboBox(GetProfiles(), ref cmbProfiles, saveValue: true, oldValue: cur_name);
                cmbProfiles.Text = profilesConfig.Profile;
            }
        }
    }
}
