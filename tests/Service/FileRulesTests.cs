/*
 * Runs the service end to end over two jobs, then checks the files, log, info file and registry
 * value it leaves. Job 1 scans subfolders, names files by the counter template from 5 on, and
 * archives originals keeping their subfolders. Job 2 names a missing profile and has an errors
 * folder. WaitFor polls until the output holds three files and errors two, and the service is
 * stopped before anything is read.
 */
using System;
using System.IO;
using System.Linq;
using Microsoft.Win32;
using Service.Core;
using Xunit;
using static ImageProcessing_FM.Tests.ServiceHost;
using R = Service.Core.Properties.Resources;

namespace ImageProcessing_FM.Tests
{
    public class FileRulesTests
    {
        [Fact]
        public void FilesAreNamedNumberedArchivedOrMovedToErrorsAndCountersKept()
        {
            using (var host = new ServiceHost())
            {
                string in1 = host.Dir("in1"), in2 = host.Dir("in2"), output = host.Dir("out"), archive = host.Dir("archive"), errors = host.Dir("errors"), log = host.Dir("log");
                host.WriteDefaultProfile();
                host.WriteSettings($"MaxThreads=\"1\" InvalidLicBehav=\"1\" ActionFileExists=\"0\" IsUsingLog=\"true\" LogType=\"1\" LogFolder=\"{log}\" LogName=\"log\"",
                    Job(1, in1, output, "ScanInterval=\"true\" TimeInterval=\"1\" ParseSubfolders=\"true\" KindOfSort=\"1\" Ascending=\"true\" Counter=\"5\" " +
                        "UseTemplateForTheFileName=\"true\" TemplateForTheFileName=\"%COUNTER%_%ORIGNAME%.%ORIGEXT%\" " +
                        $"UseArchiveFolder=\"true\" PathToArchiveFolder=\"{archive}\" KeepSubfolderStructureForArchive=\"true\""),
                    Job(2, in2, output, $"ScanInterval=\"true\" TimeInterval=\"1\" PathToErrorsFolder=\"{errors}\"", profile: "missing"));
                Put(in1, "a.pdf");
                Put(in1, Path.Combine("sub", "b.pdf"));
                // Occupies the first output name, so the new file must be renamed and the old one
                // keep its text.
                Put(output, "5_a.pdf", "old");
                Put(in2, "x.pdf");

                host.StartService();
                Assert.True(WaitFor(() => Names(output).Length == 3 && Names(errors).Length == 2));
                Assert.True(host.StopService());

                // a.pdf took counter 5 and, since 5_a.pdf existed, became 5_a(1).pdf; sub/b.pdf
                // took 6.
                Assert.Equal(new[] { "5_a(1).pdf", "5_a.pdf", "6_b.pdf" }, Names(output));
                Assert.Equal("old", File.ReadAllText(Path.Combine(output, "5_a.pdf")));
                Assert.Equal(new[] { "a.pdf" }, Names(archive));
                Assert.Equal(new[] { "b.pdf" }, Names(Path.Combine(archive, "sub")));
                // Job 2's file cannot be processed with a missing profile, so it is moved to
                // errors beside an .err note.
                Assert.Equal(new[] { "x.err", "x.pdf" }, Names(errors));
                Assert.Contains(R.MovedToErrorFolder, File.ReadAllText(Path.Combine(errors, "x.err")));

                var lines = File.ReadAllLines(Path.Combine(log, "log.txt"));
                Assert.NotEmpty(lines);
                // Every logged line must hold the ERROR field, and the missing profile must be
                // among the logged errors.
                Assert.All(lines, l => Assert.Contains(";ERROR;", l));
                Assert.Contains(lines, l => l.Contains(R.ProfileNotExist));

                var info = new XML().ReadInfo(InfoPath);
                // 7 is one past the last number used, 6.
                Assert.Equal(7, info.Single(i => i.Id == 1).Counter);
                // The second field of each log line is an id after "#"; the registry's LastJobID
                // must lie above every id logged.
                int lastId = lines.Max(l => int.Parse(l.Split(';')[1].TrimStart('#')));
                using (var key = Registry.CurrentUser.OpenSubKey(R.RegistryKey + R.AppName))
                    Assert.True(Convert.ToInt32(key.GetValue("LastJobID")) > lastId);
            }
        }
    }
}
