/*
 * Runs one interval-scanned job end to end through the real service, with a text log. It then
 * checks the renamed outputs, their content and the log entries. With a single thread and the
 * %JOB_NAME%_%ORIGNAME%.%ORIGEXT% template, a.pdf becomes job1_a.pdf.
 */
using System.IO;
using System.Linq;
using Xunit;
using static ImageProcessing_FM.Tests.ServiceHost;

namespace ImageProcessing_FM.Tests
{
    public class ScheduledJobTests
    {
        [Fact]
        public void ServiceProcessesScheduledJobEndToEnd()
        {
            using (var host = new ServiceHost())
            {
                string input = host.Dir("in"), output = host.Dir("out"), log = host.Dir("log");
                host.WriteDefaultProfile();
                host.WriteSettings($"MaxThreads=\"1\" IsUsingLog=\"true\" LogType=\"0\" LogFolder=\"{log}\" LogName=\"gateway\" InvalidLicBehav=\"1\"",
                    Job(1, input, output, "UseTemplateForTheFileName=\"true\" TemplateForTheFileName=\"%JOB_NAME%_%ORIGNAME%.%ORIGEXT%\" MonitoringMethod=\"0\" ScanInterval=\"true\" TimeInterval=\"1\""));
                Put(input, "a.pdf", "first");
                Put(input, "b.pdf", "second");

                host.StartService();
                // Both files must have left the input folder as well as reached the output folder,
                // so the job has finished with each.
                Assert.True(WaitFor(() => Names(output).Length == 2 && Names(input).Length == 0));
                Assert.True(host.StopService());

                Assert.Equal(new[] { "job1_a.pdf", "job1_b.pdf" }, Names(output));
                // Checks that content follows each file, so b.pdf's text is not mixed up with
                // a.pdf's.
                Assert.Equal("second", File.ReadAllText(Path.Combine(output, "job1_b.pdf")));
                // LogType 0 with LogName gateway is expected to write gateway.txt in the log
                // folder.
                var lines = File.ReadAllLines(Path.Combine(log, "gateway.txt"));
                // Each of the two files is expected to log one Processed line and one Deleted
                // line.
                Assert.Equal(2, lines.Count(l => l.Contains(";Processed;")));
                Assert.Equal(2, lines.Count(l => l.Contains(";Deleted: {0}.;")));
            }
        }
    }
}
