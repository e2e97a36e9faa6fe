/*
 * Drives the real manager window on a WinForms message loop. In RunManager a timer hands the
 * newest open form to a step callback written for each test. The step sets fields, posts clicks,
 * or reads and closes message boxes until it reports that it is done. After the window closes,
 * each test reads the settings file back with XML and checks what was saved. The last test does
 * not open the main window; it checks that the job dialog creates a default profile the service's
 * image processing can run.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Service.Core;
using Xunit;
using static ImageProcessing_FM.Tests.ServiceHost;

namespace ImageProcessing_FM.Tests
{
    public class ManagerTests
    {
        /// <summary>
        /// Searches every nested control by Name; Single throws when the name is missing or used
        /// twice, which stops the run with that error.
        /// </summary>
        private static T Find<T>(Control parent, string name) where T : Control => (T)parent.Controls.Find(name, true).Single();

        /// <summary>Clicks a button once the current tick is over, so a window it opens does not hold up the next tick.</summary>
        private static void Click(Form form, string button) => form.BeginInvoke((Action)(() => Find<Button>(form, button).PerformClick()));

        /// <summary>The text of an open message box, or null when the window is not one.</summary>
        private static string MessageText(Form box) => box?.GetType().Name == "MessageBoxForm"
            ? (string)box.GetType().GetField("msgbox_text", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(box)
            : null;

        /// <summary>
        /// Runs the main window; each timer tick hands the open windows to step until it returns true, then the main window closes
        /// (after 30 s at most, so a window that never opens fails the test's checks).
        /// </summary>
        private static void RunManager(Func<MainForm, Form, bool> step)
        {
            var main = new MainForm();
            // 300 ms gives a click posted in one tick time to open its window before the next tick
            // looks.
            var timer = new Timer { Interval = 300 };
            bool busy = false;
            int ticks = 0;
            timer.Tick += (s, e) =>
            {
                // A tick that arrives while a step is still running, should the step pump
                // messages, returns at once instead of running a second step.
                if (busy) return;
                busy = true;
                // OpenForms keeps forms in the order they opened, so the last is the newest: a
                // dialog or message box above main, or main itself.
                var top = Application.OpenForms.Cast<Form>().LastOrDefault();
                // Because of the short-circuit, ticks counts only steps that returned false; after
                // 100 of them, about 30 s, main closes anyway and the test's assertions report
                // what never happened.
                if (step(main, top) || ++ticks > 100)
                {
                    timer.Stop();
                    main.Close();
                }
                busy = false;
            };
            // The timer starts only once main is shown, so no step sees a window that is still
            // being built.
            main.Shown += (s, e) => timer.Start();
            // Blocks until main closes; the assertions after RunManager therefore see the file as
            // the last Save left it.
            Application.Run(main);
        }

        [Fact]
        public void JobDefinedInTheDialogIsSavedForTheService()
        {
            using (var host = new ServiceHost())
            {
                string input = host.Dir("in"), output = host.Dir("out");
                // MaxThreads must be read back as "1" after the save, which shows that saving a
                // job keeps the service-wide settings.
                host.WriteSettings("MaxThreads=\"1\" InvalidLicBehav=\"1\"");
                RunManager((main, top) =>
                {
                    // Add is clicked only while the list is empty; the run ends as soon as main is
                    // on top again with one job listed.
                    if (top == main && Find<CheckedListBox>(main, "lstJobs").Items.Count == 0)
                        Click(main, "btnAdd");
                    else if (top is JobSettingsForm dialog)
                    {
                        Find<TextBox>(dialog, "txtInputFolder").Text = input;
                        Find<TextBox>(dialog, "txtOutputFolder").Text = output;
                        Find<ComboBox>(dialog, "cmbMonitoringMethod").SelectedIndex = 0;
                        Click(dialog, "btnOK");
                    }
                    return top == main && Find<CheckedListBox>(main, "lstJobs").Items.Count == 1;
                });

                var xml = new XML();
                Assert.True(xml.ReadXml(SettingsPath));
                var job = Assert.Single(xml.Jobs);
                // "Job 1" and Id 1 are EditJob's defaults when the list starts empty.
                Assert.Equal("Job 1", job.Name);
                Assert.Equal(1, job.Id);
                Assert.True(job.Checked);
                Assert.Equal(input, job.InFolder);
                Assert.Equal(output, job.OutFolder);
                Assert.Equal(0, job.MonitoringMethod);
                Assert.Equal("1", xml.Settings["MaxThreads"]);
            }
        }

        [Fact]
        public void EditSavesTheSelectedJobAndKeepsItsTickAndStartDateOnAGermanMachine()
        {
            var culture = System.Threading.Thread.CurrentThread.CurrentCulture;
            using (var host = new ServiceHost())
            try
            {
                // The scan date is written in month/day form with AM/PM.
                string output = host.Dir("new-out"), scanDate = "12/1/2026 03:30:00 PM";
                host.WriteSettings("MaxThreads=\"1\"", Job(1, host.Dir("in"), host.Dir("out"), $"TimeInterval=\"1\" MaxAttempts=\"5\" WaitingTime=\"10\" ScanDate=\"{scanDate}\""));
                // The culture switches to German after the file is written and before the window
                // reads it. A date or number parsed and written back under the current culture
                // would change its text, and the ScanDate check would then fail.
                System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("de-DE");
                bool edited = false;
                RunManager((main, top) =>
                {
                    // edited stops a second Edit click once the dialog has been confirmed.
                    if (top == main && !edited)
                    {
                        Find<CheckedListBox>(main, "lstJobs").SelectedIndex = 0;
                        Click(main, "btnEdit");
                    }
                    else if (top is JobSettingsForm dialog)
                    {
                        Find<TextBox>(dialog, "txtOutputFolder").Text = output;
                        edited = true;
                        Click(dialog, "btnOK");
                    }
                    return top == main && edited;
                });

                var xml = new XML();
                Assert.True(xml.ReadXml(SettingsPath));
                var job = Assert.Single(xml.Jobs);
                Assert.Equal(1, job.Id);
                Assert.True(job.Checked);
                Assert.Equal(output, job.OutFolder);
                Assert.Equal(5, job.MaxAttempts);
                // MaxAttempts and ScanDate were not touched in the dialog and must come back
                // exactly as written.
                Assert.Equal(scanDate, job.ScanDate);
            }
            finally
            {
                // Restores the culture even when an assertion throws, so later tests run under the
                // culture they started with.
                System.Threading.Thread.CurrentThread.CurrentCulture = culture;
            }
        }

        [Fact]
        public void UnreadableSettingsFileIsShownAndNotOverwritten()
        {
            using (var host = new ServiceHost())
            {
                // A cut-off XML document, so ReadXml fails in the MainForm constructor.
                File.WriteAllText(SettingsPath, "<JOBS><job");
                string shown = null;
                bool canChange = true;
                RunManager((main, top) =>
                {
                    if (MessageText(top) != null)
                    {
                        shown = MessageText(top);
                        top.Close();
                    }
                    else if (top == main && shown != null)
                    {
                        // Checked only after the warning has been closed and main is on top again.
                        canChange = Find<Button>(main, "btnAdd").Enabled || Find<CheckedListBox>(main, "lstJobs").Enabled;
                        return true;
                    }
                    return false;
                });

                Assert.Equal(Properties.Resources.strFileOpenFailed + ": " + SettingsPath, shown);
                Assert.False(canChange);
                // The unchanged text shows that no Save ran.
                Assert.Equal("<JOBS><job", File.ReadAllText(SettingsPath));
            }
        }

        [Fact]
        public void DialogRejectsBadInputWithItsMessage()
        {
            using (var host = new ServiceHost())
            {
                string input = host.Dir("in"), output = host.Dir("out");
                // This existing job is the one that later makes "job1" a duplicate name; the final
                // check expects it to be the only job, so none of the rejected attempts was saved.
                host.WriteSettings("MaxThreads=\"1\"", Job(1, host.Dir("other"), host.Dir("other-out"), ""));
                // All cases share one open dialog, so each builds on the fields earlier cases
                // left: the filter case relies on the input folder set two cases before it.
                var cases = new (Action<Form> setUp, string message)[]
                {
                    (d => { }, Properties.Resources.mesSelectInputFolder),
                    (d => Find<TextBox>(d, "txtInputFolder").Text = Path.Combine(host.Root, "missing"), Properties.Resources.mesCheckInputFolder),
                    (d => { Find<TextBox>(d, "txtInputFolder").Text = input; Find<TextBox>(d, "txtOutputFolder").Text = input; }, Properties.Resources.mesSeparateFolders),
                    (d => { Find<TextBox>(d, "txtOutputFolder").Text = output; Find<CheckBox>(d, "chkUseFilter").Checked = true; }, Properties.Resources.mesSetFilter),
                    (d => { Find<CheckBox>(d, "chkUseFilter").Checked = false; Find<CheckBox>(d, "chkUseTemplate").Checked = true; Find<TextBox>(d, "txtTemplateForTheFileName").Text = ""; }, Properties.Resources.mesSetTemplate),
                };
                var shown = new System.Collections.Generic.List<string>();
                int next = 0;
                // waiting is true from an OK click until its message box is closed, so exactly one
                // case runs for each message.
                bool okForDuplicate = true, waiting = false;
                RunManager((main, top) =>
                {
                    // Add is clicked only before the first case.
                    if (top == main && next == 0 && !waiting)
                        Click(main, "btnAdd");
                    else if (top is JobSettingsForm dialog && !waiting && next < cases.Length)
                    {
                        cases[next++].setUp(dialog);
                        waiting = true;
                        Click(dialog, "btnOK");
                    }
                    else if (top is JobSettingsForm last && next == cases.Length)
                    {
                        Find<TextBox>(last, "txtJobName").Text = "job1";
                        okForDuplicate = Find<Button>(last, "btnOK").Enabled;
                        next++;
                        Click(last, "button2");
                    }
                    else if (MessageText(top) != null)
                    {
                        shown.Add(MessageText(top));
                        top.Close();
                        waiting = false;
                    }
                    return top == main && next > cases.Length;
                });

                // Each case's message must appear once and in case order.
                Assert.Equal(cases.Select(c => c.message), shown);
                Assert.False(okForDuplicate);
                var xml = new XML();
                Assert.True(xml.ReadXml(SettingsPath));
                Assert.Equal("job1", Assert.Single(xml.Jobs).Name);
            }
        }

        [Fact]
        public void DialogCreatesTheDefaultProfileTheServiceRuns()
        {
            using (var host = new ServiceHost())
            {
                // A dialog opened for a new job must select "default" and leave the default
                // profile file in place.
                using (var dialog = new JobSettingsForm())
                    Assert.Equal("default", Find<ComboBox>(dialog, "cmbProfiles").Text);

                Assert.True(File.Exists(DefaultProfile));
                string error;
                // The service's processing then runs a file with that profile; error becomes the
                // assertion message if it fails.
                Assert.True(JobsDispatcher.ImageProcess(Put(host.Root, "a.pdf"), Path.Combine(host.Root, "b.pdf"), "default", out error), error);
            }
        }
    }
}
