/*
 * Tests Main.Init's start-up errors and licence handling against the settings file that
 * ServiceHost controls. Also checks that a JobsDispatcher still processes files after Start, Stop
 * and Start. Init is called several times in one host, each time after the settings file has been
 * replaced. Each failure is matched by the start of Main.Error against a resource message.
 */
using System.IO;
using Service.Core;
using Xunit;
using R = Service.Core.Properties.Resources;

namespace ImageProcessing_FM.Tests
{
    public class StartTests
    {
        [Fact]
        public void InitStopsOnEachStartError()
        {
            using (var host = new ServiceHost())
            {
                // The host has removed the settings file, so the first call meets a missing file.
                Main.Init();
                Assert.True(Main.IsError);
                Assert.StartsWith(R.FileNotExist, Main.Error);

                host.WriteSettings("InvalidLicBehav=\"1\"");
                Main.Init();
                Assert.True(Main.IsError);
                // A settings element with no job is expected to fail adding jobs with the
                // empty-file message.
                Assert.StartsWith(R.mesAddJob + ". " + R.FileIsEmpty, Main.Error);

                // The XML is truncated, and the host has removed the backup, so the read has no
                // copy to fall back on.
                File.WriteAllText(ServiceHost.SettingsPath, "<JOBS><job");
                Main.Init();
                Assert.True(Main.IsError);
                Assert.StartsWith(R.strFileOpenFailed, Main.Error);
            }
        }

        [Fact]
        public void LicenceIsRefusedUnlessInvalidLicenceBehaviourAllowsTheRun()
        {
            using (var host = new ServiceHost())
            {
                var job = $"ID=\"1\" CheckForScan=\"true\" JobName=\"j\" PathToInputFolder=\"{host.Dir("in")}\" PathToOutputFolder=\"{host.Dir("out")}\"";
                host.WriteSettings("IsUsingLog=\"false\"", job);
                Main.Init();
                Assert.True(Main.IsError);
                Assert.Equal(R.LicenseIsInvalid, Main.Error);

                host.WriteSettings("IsUsingLog=\"false\" InvalidLicBehav=\"1\"", job);
                Main.Init();
                Assert.False(Main.IsError);
                // With InvalidLicBehav set to 1, Init succeeds on an invalid licence, but
                // Jobs.Unlock stays false.
                Assert.False(Main.Jobs.Unlock);
            }
        }

        [Fact]
        public void DispatcherProcessesFilesAgainAfterAStopAndStart()
        {
            using (var host = new ServiceHost())
            {
                string input = host.Dir("in"), output = host.Dir("out");
                host.WriteDefaultProfile();
                var dispatcher = new JobsDispatcher();
                dispatcher.Start();
                // The stop and restart come before any work, so the file is only handled if the
                // second Start brings the dispatcher back into service.
                dispatcher.Stop();
                dispatcher.Start();
                dispatcher.CreateJobs(new XmlJob { Name = "job", InFolder = input, OutFolder = output, Profile = "default" }, ServiceHost.Put(input, "a.pdf"));
                Assert.True(ServiceHost.WaitFor(() => File.Exists(Path.Combine(output, "a.pdf"))));
                dispatcher.Stop();
            }
        }
    }
}
