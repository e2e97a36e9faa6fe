/*
 * Tests XML's reading and writing of the settings file. WriteXml keeps the previous file as a
 * _back copy. ReadXml falls back to that copy when the main file is broken or missing, and reads
 * defaults for absent attributes.
 */
using System.Collections.Generic;
using System.IO;
using Service.Core;
using Xunit;

namespace ImageProcessing_FM.Tests
{
    public class XmlTests
    {
        [Fact]
        public void WriteKeepsPreviousFileAsBackupAndReadFallsBackToIt()
        {
            using (var host = new ServiceHost())
            {
                var path = Path.Combine(host.Root, "settings.xml");
                var xml = new XML();
                Assert.True(xml.WriteXml(path, new List<XmlJob> { new XmlJob { Id = 1, Name = "first" } }, new Dictionary<string, string> { { "MaxThreads", "3" } }));
                // The second write passes null settings. The later read still finds MaxThreads 3,
                // so a null dictionary is expected to keep the stored settings.
                Assert.True(xml.WriteXml(path, new List<XmlJob> { new XmlJob { Id = 1, Name = "second" } }, null));
                Assert.True(File.Exists(ServiceHost.Back(path)));

                var read = new XML();
                Assert.True(read.ReadXml(path));
                Assert.Equal("second", read.Jobs[0].Name);
                Assert.Equal("3", read.Settings["MaxThreads"]);

                File.WriteAllText(path, "<JOBS><job");
                // The main file is broken, so the read is expected to come from the backup, which
                // holds the first write's job.
                Assert.True(read.ReadXml(path));
                Assert.Equal("first", read.Jobs[0].Name);

                File.Delete(path);
                // With the main file gone, the backup is read and the main file is expected to be
                // written again.
                Assert.True(read.ReadXml(path));
                Assert.Equal("first", read.Jobs[0].Name);
                Assert.True(File.Exists(path));

                File.Delete(ServiceHost.Back(path));
                File.WriteAllText(path, "<JOBS><job");
                // A broken main file with no backup is the only case here that is expected to
                // fail.
                Assert.False(read.ReadXml(path));
            }
        }

        [Fact]
        public void ReadGivesDefaultsForMissingAttributes()
        {
            using (var host = new ServiceHost())
            {
                var path = Path.Combine(host.Root, "settings.xml");
                // KindOfSort holds text rather than a number and is expected to read as 2. Every
                // other job attribute is absent.
                File.WriteAllText(path, "<JOBS><job ID=\"7\" KindOfSort=\"by name\" /><settings /></JOBS>");
                var xml = new XML();
                Assert.True(xml.ReadXml(path));

                var job = xml.Jobs[0];
                Assert.Equal(7, job.Id);
                Assert.False(job.Checked);
                Assert.Equal(1, job.Counter);
                Assert.Equal(1000, job.BlockSize);
                Assert.Equal(2, job.KindOfSort);
                Assert.Equal(0, job.MonitoringMethod);
                Assert.Equal("", job.Filter);
                Assert.Equal("", xml.Settings["MaxThreads"]);
                // An empty settings element still yields ten keys, and MaxThreads among them reads
                // as empty.
                Assert.Equal(10, xml.Settings.Count);
            }
        }
    }
}
