/*
 * Runs the real service through ServiceHost against several input folders at once, then checks
 * what reaches the output folder and what stays behind. The first test mixes interval scans with a
 * modified-date filter, one-off, daily and weekly scan dates, and a counter file-name template
 * with descending sort. The second covers watched folders with a trigger file, a delayed block,
 * and subfolder parsing with structure deletion. Each test polls folder contents with WaitFor
 * before stopping the service.
 */
using System;
using System.Globalization;
using System.IO;
using System.Threading;
using Xunit;
using static ImageProcessing_FM.Tests.ServiceHost;

namespace ImageProcessing_FM.Tests
{
    public class MonitoringTests
    {
        /// <summary>
        /// Month/day/year with a 12-hour clock and AM/PM, in the invariant culture so the text does
        /// not depend on the machine's locale.
        /// </summary>
        private static string ScanDate(DateTime time) => time.ToString("M/d/yyyy hh:mm:ss tt", CultureInfo.InvariantCulture);

        [Fact]
        public void ScheduledScansFollowTheirTimeFiltersAndSortOrder()
        {
            using (var host = new ServiceHost())
            {
                string in1 = host.Dir("in1"), in2 = host.Dir("in2"), in3 = host.Dir("in3"), in4 = host.Dir("in4"), in5 = host.Dir("in5"), output = host.Dir("out");
                host.WriteDefaultProfile();
                // After second 45 the test sleeps into the next minute, so the setup and the
                // service's first checks stay near the minute captured in now.
                if (DateTime.Now.Second > 45) Thread.Sleep((61 - DateTime.Now.Second) * 1000);
                var now = DateTime.Now;
                host.WriteSettings("MaxThreads=\"1\" InvalidLicBehav=\"1\" ActionFileExists=\"1\"",
                    Job(1, in1, output, "ScanInterval=\"true\" TimeInterval=\"1\" SelectModifiedFrom=\"true\" ModifiedFrom=\"01/01/2020 00:00:00\" DeleteFolderStructure=\"true\"", "*.pdf"),
                    Job(2, in2, output, $"ScanDate=\"{ScanDate(now.AddDays(1))}\""),
                    Job(3, in3, output, $"ScanDate=\"{ScanDate(now)}\" IsDaily=\"true\""),
                    Job(4, in4, output, $"ScanDate=\"{ScanDate(now.AddDays(-1))}\" IsWeekly=\"true\""),
                    Job(5, in5, output, "ScanInterval=\"true\" TimeInterval=\"1\" KindOfSort=\"1\" Ascending=\"false\" UseTemplateForTheFileName=\"true\" TemplateForTheFileName=\"%COUNTER%_%ORIGNAME%.%ORIGEXT%\""));
                Put(in1, "a.pdf", "new");
                Put(output, "a.pdf", "old");
                Put(in1, "skip.tif");
                Directory.CreateDirectory(Path.Combine(in1, "empty", "deeper"));
                // The file's modification time is set before job 1's ModifiedFrom bound, so the
                // date filter should exclude it.
                File.SetLastWriteTime(Put(in1, "old.pdf"), new DateTime(2001, 1, 1));
                Put(in2, "later.pdf");
                Put(in3, "daily.pdf");
                Put(in4, "weekly.pdf");
                Put(in5, "x.pdf");
                Put(in5, "y.pdf");

                host.StartService();
                // Four output files and the removal of the empty tree show that jobs 1, 3 and 5
                // have all run.
                Assert.True(WaitFor(() => Names(output).Length == 4 && !Directory.Exists(Path.Combine(in1, "empty"))));
                // Job 3's daily time has already been handled in this minute, so this later file
                // is expected to stay in place.
                Put(in3, "same-minute.pdf");
                Thread.Sleep(2000);
                Assert.True(host.StopService());

                // Job 5 sorts descending, so y.pdf gets counter 1 and x.pdf gets counter 2.
                // later.pdf and weekly.pdf are missing because job 2's date is a day ahead and job
                // 4's weekly date was a day ago.
                Assert.Equal(new[] { "1_y.pdf", "2_x.pdf", "a.pdf", "daily.pdf" }, Names(output));
                // ActionFileExists 1 is expected to replace the existing output a.pdf with the
                // incoming file.
                Assert.Equal("new", File.ReadAllText(Path.Combine(output, "a.pdf")));
                // old.pdf fails the ModifiedFrom filter and skip.tif misses the *.pdf filter, so
                // job 1 leaves both.
                Assert.Equal(new[] { "old.pdf", "skip.tif" }, Names(in1));
                Assert.Equal(new[] { "later.pdf" }, Names(in2));
                Assert.Equal(new[] { "same-minute.pdf" }, Names(in3));
                Assert.Equal(new[] { "weekly.pdf" }, Names(in4));
            }
        }

        [Fact]
        public void WatchedFoldersHandOnArrivingFilesByTriggerDelayAndSubfolder()
        {
            using (var host = new ServiceHost())
            {
                string in1 = host.Dir("in1"), in2 = host.Dir("in2"), in3 = host.Dir("in3"), output = host.Dir("out");
                host.WriteDefaultProfile();
                host.WriteSettings("MaxThreads=\"2\" InvalidLicBehav=\"1\"",
                    Job(1, in1, output, "MonitoringMethod=\"1\" UseTrigger=\"true\"", "*.tif,*.pdf"),
                    Job(2, in2, output, "MonitoringMethod=\"2\" BlockSize=\"2\" DelaySeconds=\"3\""),
                    Job(3, in3, output, "MonitoringMethod=\"1\" ParseSubfolders=\"true\" DeleteFolderStructure=\"true\""));
                Put(in1, "a.pdf");

                host.StartService();
                // Gives the service time to start watching before files arrive.
                Thread.Sleep(2000);
                var delayed = DateTime.Now;
                Put(in2, "b.pdf");
                Put(in3, Path.Combine("sub", "dir", "c.pdf"));
                Assert.True(WaitFor(() => File.Exists(Path.Combine(output, "c.pdf")) && !Directory.Exists(Path.Combine(in3, "sub"))));
                // c.pdf has already been delivered, yet a.pdf stays because job 1 waits for its
                // trigger.
                Assert.Equal(new[] { "a.pdf" }, Names(in1));
                Assert.True(WaitFor(() => File.Exists(Path.Combine(output, "b.pdf"))));
                // Job 2's DelaySeconds of 3 holds b.pdf back for at least three seconds after it
                // arrived.
                Assert.True(DateTime.Now - delayed >= TimeSpan.FromSeconds(3));

                // The .rd file is job 1's trigger; afterwards both a.pdf and the trigger are
                // expected to leave the input folder.
                Put(in1, "go.rd");
                Assert.True(WaitFor(() => Names(in1).Length == 0));
                Assert.True(host.StopService());
                // c.pdf ends up at the top of the output folder, not under sub/dir.
                Assert.Equal(new[] { "a.pdf", "b.pdf", "c.pdf" }, Names(output));
            }
        }
    }
}
