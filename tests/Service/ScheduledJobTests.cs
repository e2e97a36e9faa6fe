using System.IO;
using System.Linq;
using Xunit;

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
                    $"ID=\"1\" CheckForScan=\"true\" JobName=\"Scans\" PathToInputFolder=\"{input}\" PathToOutputFolder=\"{output}\" " +
                    "UseTemplateForTheFileName=\"true\" TemplateForTheFileName=\"%JOB_NAME%_%ORIGNAME%.%ORIGEXT%\" Profile=\"default\" " +
                    "Filter=\"*.*\" MonitoringMethod=\"0\" ScanInterval=\"true\" TimeInterval=\"1\"");
                File.WriteAllText(Path.Combine(input, "a.pdf"), "first");
                File.WriteAllText(Path.Combine(input, "b.pdf"), "second");

                host.StartService();
                Assert.True(ServiceHost.WaitFor(() => ServiceHost.Names(output).Length == 2 && ServiceHost.Names(input).Length == 0));
                Assert.True(host.StopService());

                Assert.Equal(new[] { "Scans_a.pdf", "Scans_b.pdf" }, ServiceHost.Names(output));
                Assert.Equal("second", File.ReadAllText(Path.Combine(output, "Scans_b.pdf")));
                var lines = File.ReadAllLines(Path.Combine(log, "gateway.txt"));
                Assert.Equal(2, lines.Count(l => l.Contains(";Processed;")));
                Assert.Equal(2, lines.Count(l => l.Contains(";Deleted: {0}.;")));
            }
        }
    }
}
