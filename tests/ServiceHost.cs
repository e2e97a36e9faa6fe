/*
 * Gives each test its own temporary root and a clean start in the service's shared data folder.
 * The constructor saves and removes the settings file, its backup, the info file and the default
 * profile. Dispose deletes them again, restores the saved bytes and removes the root. In between,
 * tests write settings and files, start the service as a child mono-service process, and stop it
 * with a signal. Parallel test runs are turned off for the assembly because every host uses the
 * same fixed paths.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using Service.Core;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ImageProcessing_FM.Tests
{
    /// <summary>
    /// The service's own settings file (the path Main.Init reads), a scratch folder for a job's folders,
    /// and the service itself run under mono-service as a user runs it. Any settings file found is put back.
    /// </summary>
    public sealed class ServiceHost : IDisposable
    {
        /// <summary>
        /// Two levels below the machine-wide application data folder: the component name, then the
        /// application name.
        /// </summary>
        public static readonly string AppData = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData),
            Service.Core.Properties.Resources.BasicComponent, Service.Core.Properties.Resources.AppName);
        public static readonly string SettingsPath = Path.Combine(AppData, Service.Core.Properties.Resources.AppName + ".xml");
        public static readonly string InfoPath = Path.ChangeExtension(SettingsPath, ".info");
        /// <summary>
        /// Profiles sit one level above AppData, in the component folder.
        /// </summary>
        public static readonly string ProfilesFolder = Path.GetDirectoryName(AppData);

        /// <summary>
        /// The original bytes of each fixed file that existed when the host was built, keyed by
        /// path.
        /// </summary>
        private readonly Dictionary<string, byte[]> _saved = new Dictionary<string, byte[]>();
        private Process _service;
        /// <summary>
        /// A fresh GUID in N format gives each host a folder no other host uses.
        /// </summary>
        public readonly string Root = Path.Combine(Path.GetTempPath(), "ipfm-test-" + Guid.NewGuid().ToString("N"));

        public ServiceHost()
        {
            foreach (var f in new[] { SettingsPath, Back(SettingsPath), InfoPath, DefaultProfile })
            {
                // The file is deleted whether or not it existed, so every test starts without
                // these four files.
                if (File.Exists(f)) _saved[f] = File.ReadAllBytes(f);
                File.Delete(f);
            }
            Directory.CreateDirectory(AppData);
            Directory.CreateDirectory(Root);
        }

        public static string DefaultProfile => Path.Combine(ProfilesFolder, "default.ipx");

        /// <summary>
        /// Inserts _back before the extension, so /x/settings.xml becomes /x/settings_back.xml.
        /// </summary>
        public static string Back(string path) => Path.Combine(Path.GetDirectoryName(path), Path.GetFileNameWithoutExtension(path) + "_back" + Path.GetExtension(path));

        public string Dir(string name) => Directory.CreateDirectory(Path.Combine(Root, name)).FullName;

        /// <summary>Writes the settings file: each job's attributes, then the settings element.</summary>
        public void WriteSettings(string settings, params string[] jobs)
        {
            // A null settings string leaves out the settings element. Job and settings strings are
            // pasted in as raw attribute text.
            File.WriteAllText(SettingsPath, "<?xml version=\"1.0\" encoding=\"utf-8\"?>\n<JOBS>\n"
                + string.Concat(jobs.Select(j => "  <job " + j + " />\n"))
                + (settings == null ? "" : "  <settings " + settings + " />\n") + "</JOBS>\n");
        }

        /// <summary>The attributes of an enabled job.</summary>
        public static string Job(int id, string input, string output, string more, string filter = "*.*", string profile = "default") =>
            $"ID=\"{id}\" CheckForScan=\"true\" JobName=\"job{id}\" PathToInputFolder=\"{input}\" PathToOutputFolder=\"{output}\" Profile=\"{profile}\" Filter=\"{filter}\" {more}";

        public static string Put(string folder, string name, string text = "data")
        {
            var path = Path.Combine(folder, name);
            // Creates any folders named in the name first, so a name such as sub/dir/c.pdf can be
            // written.
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllText(path, text);
            return path;
        }

        /// <summary>
        /// The assertion sits in the helper, so a failed profile write fails the calling test at
        /// once.
        /// </summary>
        public void WriteDefaultProfile() => Assert.True(MainForm.CreateDefaultProfile());

        public void StartService()
        {
            var dir = AppDomain.CurrentDomain.BaseDirectory;
            // -d runs the service from the test output folder that holds ImageProcessing-FM.exe,
            // and -l keeps the lock file inside this host's root.
            var info = new ProcessStartInfo("mono-service", $"-d:\"{dir}\" -l:\"{Path.Combine(Root, "service.lock")}\" --debug ImageProcessing-FM.exe")
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
                RedirectStandardError = true
            };
            // Sends the child's event log to a local folder under the root.
            info.EnvironmentVariables["MONO_EVENTLOG_TYPE"] = "local:" + Dir("eventlog");
            _service = Process.Start(info);
            // Empty handlers with asynchronous reads keep both redirected streams drained, so the
            // child cannot stall on a full pipe.
            _service.OutputDataReceived += (s, e) => { };
            _service.ErrorDataReceived += (s, e) => { };
            _service.BeginOutputReadLine();
            _service.BeginErrorReadLine();
        }

        /// <summary>Sends SIGTERM, as the system does on stop; true when the process ended within the time.</summary>
        public bool StopService(int ms = 10000)
        {
            // Waits for kill itself to exit, then gives the service up to ms milliseconds to end.
            Process.Start("kill", "-TERM " + _service.Id).WaitForExit();
            return _service.WaitForExit(ms);
        }

        public static bool WaitFor(Func<bool> condition, int seconds = 20)
        {
            // The condition is checked before the deadline is, so a condition that is already true
            // returns at once. The result is false only when a check fails after the deadline has
            // passed.
            var end = DateTime.Now.AddSeconds(seconds);
            while (!condition())
            {
                if (DateTime.Now > end) return false;
                Thread.Sleep(200);
            }
            return true;
        }

        /// <summary>
        /// Returns file names only, without subfolders, sorted so they can be compared with fixed
        /// arrays.
        /// </summary>
        public static string[] Names(string folder) => Directory.GetFiles(folder).Select(Path.GetFileName).OrderBy(n => n).ToArray();

        public void Dispose()
        {
            // Kills a service still running, for example when a failed assertion skipped
            // StopService.
            if (_service != null && !_service.HasExited) _service.Kill();
            foreach (var f in new[] { SettingsPath, Back(SettingsPath), InfoPath, DefaultProfile })
            {
                // Removes whatever the test left behind, then restores the saved original if one
                // existed.
                File.Delete(f);
                if (_saved.ContainsKey(f)) File.WriteAllBytes(f, _saved[f]);
            }
            // Removing the root is best effort, so a failure here cannot hide the test's own
            // result.
            try { Directory.Delete(Root, true); } catch { }
        }
    }
}
