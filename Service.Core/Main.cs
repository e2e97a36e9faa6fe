/*
 * Loads the service's XML settings and jobs, validates them, and then runs the processing threads
 * until told to stop. Init must run first: it reads the settings file into Settings and ListJobs,
 * checks the license, configures the shared JobsDispatcher, and disables jobs whose folders cannot
 * be created or written. Any failure sets IsError and Error and returns early. StartProcessing
 * then launches the dispatcher, a timed-scan loop, an event/block monitor, an info writer and the
 * folder garbage collector, which all share ListJobs and poll the static ShouldStop flag.
 * StopProcessing raises that flag, stops the dispatcher and collector, copies counters back into
 * the jobs and writes the info file once more.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;

namespace Service.Core
{
    public static class Main
    {
        /// <summary>
        /// Folder garbage collector shared by timed scans, event handlers and StartGc; its thread
        /// count is set in StartGc.
        /// </summary>
        internal static GarbageCollection.Folder.GCFolder Gcf = new GarbageCollection.Folder.GCFolder();
        /// <summary>
        /// Jobs loaded by Init; the monitoring threads read and modify these same objects (Checked,
        /// InWorking, PreviousScan, NextScan, Counter).
        /// </summary>
        public static List<XmlJob> ListJobs { get; set; }
        /// <summary>
        /// Key/value settings from the XML file; a missing key leaves the matching dispatcher value
        /// or default untouched.
        /// </summary>
        internal static Dictionary<string, string> Settings = new Dictionary<string, string>();
        /// <summary>
        /// Single dispatcher that receives every file or job list found by the monitors.
        /// </summary>
        internal static JobsDispatcher Jobs = new JobsDispatcher();
        /// <summary>
        /// Full paths set by Init under CommonApplicationData, named after the app with .xml and
        /// .info extensions.
        /// </summary>
        internal static string XmlSettings { get; set; }
        internal static string XmlInfo { get; set; }
        internal static XML Xml = new XML();
        // Thread for collect imageFolder by timer
        internal static System.Threading.Thread CollectFoldersThread = null;
        // Thread for collect imageFolder by trigger or by block
        internal static System.Threading.Thread CollectFoldersThreadEventFunc = null;
        internal static System.Threading.Thread JobThread = null;
        internal static System.Threading.Thread ThreadGc = null;
        private static System.Threading.Thread InfoThread = null;

        /// <summary>
        /// Polled by the worker loops roughly every half second to one second, so setting it winds
        /// down the monitor, info and event threads.
        /// </summary>
        public static bool ShouldStop { get; set; }
        /// <summary>
        /// Init clears this flag and sets it, together with Error, on the first step that fails.
        /// </summary>
        public static bool IsError { get; set; }
        public static string Error { get; set; }
        public static void Init()
        {
            // Reset so a repeated Init starts from a clean state; Error itself is not cleared
            // here.
            ShouldStop = false;
            IsError = false;

            // Both files live in CommonApplicationData, under the BasicComponent and AppName
            // folders taken from resources.
            string appData = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), Properties.Resources.BasicComponent, Properties.Resources.AppName);

            XmlSettings = Path.Combine(appData, Properties.Resources.AppName + ".xml");
            XmlInfo = Path.Combine(appData, Properties.Resources.AppName + ".info");

            //Get settings from XML file
            if (FileExists(XmlSettings) == false)
            {
                IsError = true;
                Error = Properties.Resources.FileNotExist + ": " + XmlSettings;
                return;
            }

            //Read XML file
            if (Xml.ReadXml(XmlSettings))
            {
                Settings = Xml.Settings;
                ListJobs = Xml.Jobs;
                // The try also catches a null Jobs list, since Any throws on null, and reports it
                // the same way as an empty file.
                try
                {
                    if (!ListJobs.Any())
                    {
                        IsError = true;
                        Error = Properties.Resources.mesAddJob + ". " + Properties.Resources.FileIsEmpty + ": " + XmlSettings;
                        return;
                    }
                }
                catch
                {
                    IsError = true;
                    Error = Properties.Resources.mesAddJob + ". " + Properties.Resources.FileIsEmpty + ": " + XmlSettings;
                    return;
                }
            }
            else
            {
                IsError = true;
                Error = Properties.Resources.strFileOpenFailed + ": " + XmlSettings;
                return;
            }

            // Checked only after settings load, because an invalid license can still pass when
            // Settings has InvalidLicBehav set to 1.
            if (IsValidLicense() == false)
            {
                IsError = true;
                Error = Properties.Resources.LicenseIsInvalid;
                return;
            }

            string err;
            // Logging is configured before CheckJobs so that CheckJobs can write its messages to
            // Jobs.LogPath.
            if (InitJobsSettings(out err) == false)
            {
                Error = err;
                IsError = true;
                return;
            }

            // Chek jobs settings: foutfolder, error folder, 
            CheckJobs();
        }

        // Chek jobs settings: foutfolder, error folder, 
        public static void CheckJobs()
        {
            string error;
            // In and out folders are mandatory: TryCreateDirectory fails on a blank path, so an
            // empty InFolder or OutFolder disables the job. Error and archive folders are tested
            // only when set. Each folder must exist or be creatable and must also pass a write
            // probe.
            foreach (XmlJob job in ListJobs)
            {
                error = "";
                if (!TryCreateDirectory(job.InFolder, true, false) || !IsDirectoryWritable(job.InFolder))
                    error += Properties.Resources.FolderNotExist + ": " + job.InFolder + ".";
                if (!TryCreateDirectory(job.OutFolder, true, false) || !IsDirectoryWritable(job.OutFolder))
                    error += Properties.Resources.FolderNotExist + ": " + job.OutFolder + ". ";
                if (!String.IsNullOrWhiteSpace(job.ErrorsFolder))
                    if (!TryCreateDirectory(job.ErrorsFolder, true, false) || !IsDirectoryWritable(job.ErrorsFolder))
                        error += Properties.Resources.FolderNotExist + ": " + job.ErrorsFolder + ".";
                if (!String.IsNullOrWhiteSpace(job.ArchiveFolder))
                    if (!TryCreateDirectory(job.ArchiveFolder, true, false) || !IsDirectoryWritable(job.ArchiveFolder))
                        error += Properties.Resources.FolderNotExist + ": " + job.ArchiveFolder + ".";

                // Any failure unchecks the job so no monitor picks it up, and the collected
                // message is logged.
                if (!String.IsNullOrWhiteSpace(error))
                {
                    DisableJob(job.Id);
                    Log.AddRecord(Jobs.LogPath, error);
                }
            }
        }

        /// <summary>
        /// Unchecks every job with this Id, so duplicate Ids are all disabled together.
        /// </summary>
        private static void DisableJob(int id)
        {
            ListJobs.Where(w => w.Id == id).ToList().ForEach(s => s.Checked = false);
        }

        // Init settings for jobs
        public static bool InitJobsSettings(out string err)
        {
            err = "";
            // Without an IsUsingLog key, the dispatcher's logging flag is left as it was.
            if (Settings.ContainsKey("IsUsingLog"))
            {
                // The comparison ignores case, so True and TRUE also enable logging.
                if (Settings["IsUsingLog"].ToString().ToLower() == "true")
                {
                    Jobs.IsUsingLog = true;
                    // If either key is missing, logging stays enabled but LogPath is not assigned
                    // here.
                    if ((Settings.ContainsKey("LogFolder")) && (Settings.ContainsKey("LogName")))
                    {
                        string folder = Settings["LogFolder"];
                        // For example, LogFolder Logs and LogName service give Logs\service.txt.
                        string path = Path.Combine(Settings["LogFolder"], Settings["LogName"] + ".txt");
                        if (!CreateDirectoryForFile(path, true) || !IsDirectoryWritable(folder))
                        {
                            err = Properties.Resources.FolderNotExist + ": " + folder;
                            return false;
                        }

                        //Is logfile inaccessible
                        if (!(FileExists(path)) && !(IsFileWritable(path, true)))
                        {
                            err = Properties.Resources.LogFileIsInaccessible + ": " + path;
                            return false;
                        }
                        Jobs.LogPath = Path.Combine(Settings["LogFolder"], Settings["LogName"] + ".txt");
                        // LogType falls back to 0 when its text is not a valid integer.
                        if (Settings.ContainsKey("LogType"))
                            Jobs.LogType = TypeConverter.ToInt(Settings["LogType"], 0);
                    }
                }
                else
                {
                    Jobs.IsUsingLog = false;
                }
            }
            // An unparsable MaxThreads becomes 1; an absent key keeps the dispatcher's current
            // value.
            if (Settings.ContainsKey("MaxThreads"))
                Jobs.NumThreads = TypeConverter.ToInt(Settings["MaxThreads"], 1);
            // A blank profiles-folder setting falls back to the registry or default folder from
            // GetProfilesFolder.
            if (Settings.ContainsKey("profiles-folder"))
                JobsDispatcher.ProfilesFolder = string.IsNullOrWhiteSpace(Settings["profiles-folder"]) ? GetProfilesFolder() : Settings["profiles-folder"];

            // Only the exact value 0 turns autonumbering on; any other value or a missing key
            // turns it off.
            if (Settings.ContainsKey("ActionFileExists"))
                JobsDispatcher.Autonumber = Settings["ActionFileExists"].ToString() == "0";
            else
                JobsDispatcher.Autonumber = false;

            return true;
        }
        
        // Processing information from license
        private static bool IsValidLicense()
        {
            // An exception from the check counts as an invalid license.
            var result = false;
            try
            {
                result = SysInfo.CheckInfo("5IP");
            }
            catch
            { }

            if (result)
            {
                // Only a passing check unlocks the dispatcher; the InvalidLicBehav path lets Init
                // continue without setting Unlock.
                Jobs.Unlock = true;
                return true;
            }

            if (Settings.ContainsKey("InvalidLicBehav") && Settings["InvalidLicBehav"] == "1")
                return true;

            return false;
        }

        // Get appData folder for profiles
        public static string GetProfilesFolder()
        {
            // The default is the BasicComponent folder under CommonApplicationData, used when the
            // registry value is blank.
            string defProfilesDir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), Properties.Resources.BasicComponent);
            // CreateSubKey opens the per-user key and creates it if it is absent, so GetValue
            // always has a key to read.
            using (var registryProfiles = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(Properties.Resources.RegistryKey + Properties.Resources.AppName))
            {
                var value = registryProfiles.GetValue("profiles-folder", Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), Properties.Resources.BasicComponent)).ToString();
                if (!string.IsNullOrWhiteSpace(value))
                    defProfilesDir = value;
            }
            // The folder is created with rights for the World SID; the path is returned even if
            // creation fails.
            TryCreateDirectory(defProfilesDir, true, true);

            return defProfilesDir;
        }

        // Start processing
        #region
        public static void StartProcessing()
        {
            // Threads are created before the culture is chosen so each one can be given that
            // culture before it starts.
            JobThread = new System.Threading.Thread(Jobs.Start);
            CollectFoldersThread = new System.Threading.Thread(MonitoringFolderTime);
            CollectFoldersThreadEventFunc = new System.Threading.Thread(MonitoringFolderEventsOrBlock);
            InfoThread = new System.Threading.Thread(UpdateInfo);

            //Translate
            var lang = System.Globalization.CultureInfo.CurrentUICulture.Name;
            if (Settings.ContainsKey("Lang"))
            {
                var langSet = Settings["Lang"];
                // Resolves to de-DE when Lang is de-DE, and to en-US when Lang is en-US or the
                // current UI culture is not German; otherwise it resolves to de-DE. For example,
                // Lang fr-FR under UI culture de-AT gives de-DE, and under en-GB gives en-US.
                var cultureInfo = new System.Globalization.CultureInfo(langSet == "de-DE" ? "de-DE" : langSet == "de-DE" || langSet == "en-US" || !lang.StartsWith("de") ? "en-US" : "de-DE");

                System.Threading.Thread.CurrentThread.CurrentCulture = cultureInfo;
                System.Threading.Thread.CurrentThread.CurrentUICulture = cultureInfo;

                JobThread.CurrentCulture = cultureInfo;
                JobThread.CurrentUICulture = cultureInfo;
                CollectFoldersThread.CurrentCulture = cultureInfo;
                CollectFoldersThread.CurrentUICulture = cultureInfo;
                CollectFoldersThreadEventFunc.CurrentCulture = cultureInfo;
                CollectFoldersThreadEventFunc.CurrentUICulture = cultureInfo;
            }

            JobThread.Start();
            CollectFoldersThread.Start();
            CollectFoldersThreadEventFunc.Start();
            InfoThread.Start();
            // The collector thread starts last, after the monitors are running, and is not given
            // the chosen culture.
            ThreadGc = new System.Threading.Thread(StartGc);
            ThreadGc.Start();
        }

        private static void UpdateInfo()
        {
            // Writes the info file about every five seconds: ten 500 ms sleeps, each preceded by a
            // stop check, so shutdown waits at most about half a second.
            while (true)
            {
                if (ShouldStop)
                    break;

                Xml.WriteInfo();

                for (int i = 1; i <= 10; i++)
                {
                    if (ShouldStop)
                        break;
                    System.Threading.Thread.Sleep(500);
                }
            }
        }

        // Stop processing
        public static void StopProcessing()
        {
            // Order matters here. The flag halts the loops, then the dispatcher and collector
            // stop, and counters are copied into ListJobs. After a short pause the info file is
            // written, and only then is the dispatcher cleared.
            ShouldStop = true;
            Jobs.Stop();
            Gcf.Stop();
            // Update Job Counters
            UpdateJobCounters();
            System.Threading.Thread.Sleep(500);
            Xml.WriteInfo();
            Jobs.Clear();
        }

        private static void UpdateJobCounters()
        {
            try
            {
                // Counters are matched by job Name, and only positive values overwrite, so a job
                // with no count keeps its stored Counter. Exceptions are swallowed, including
                // those from a null ListJobs.
                foreach (var job in ListJobs)
                {
                    if (Jobs.Counters.ContainsKey(job.Name) && Jobs.Counters[job.Name] > 0)
                        job.Counter = Jobs.Counters[job.Name];
                }
            }
            catch
            {
            }
        }

        // Monitoring folder, if MonitoringMethod = Time Out
        private static void MonitoringFolderTime()
        {
            while (true)
            {
                // waitTime stays 0 unless a fixed-time job fires, which gives a one-second pause
                // per pass.
                int waitTime = 0;
                if (ShouldStop)
                    break;

                DateTime currentTime = DateTime.Now;
                List<XmlJob> listJobForMonitoring = new List<XmlJob>();
                // Only checked jobs with MonitoringMethod 0 are timed here; the others belong to
                // the event/block monitor.
                foreach (XmlJob job in ListJobs.Where(job => job.MonitoringMethod == 0 && job.Checked))
                {
                    if (job.ScanInterval)
                    {
                        // Interval jobs fire once PreviousScan plus TimeInterval minutes has
                        // passed. A fresh job's PreviousScan is DateTime.MinValue, so it fires on
                        // the first pass. With a 15-minute interval and a scan at 10:00, the next
                        // one fires on the first pass at or after 10:15.
                        if ((job.PreviousScan.AddMinutes(job.TimeInterval) - currentTime).TotalSeconds <= 0)
                        {
                            job.PreviousScan = currentTime;
                            // NextScan is display text only; scheduling reads PreviousScan.
                            job.NextScan = currentTime.AddMinutes(job.TimeInterval).ToString("dd/MM/yyyy HH:mm");
                            listJobForMonitoring.Add(job);
                        }
                    }
                    else //  Scan by time, daily, weekly
                    {
                        if (!String.IsNullOrWhiteSpace(job.ScanDate))
                        {
                            // ScanDate must match M/d/yyyy hh:mm:ss tt in the invariant culture,
                            // or ParseExact throws.
                            DateTime dtScanDate = DateTime.ParseExact(job.ScanDate, "M/d/yyyy hh:mm:ss tt", System.Globalization.CultureInfo.InvariantCulture);
                            if (!(job.IsDaily || job.IsWeekly))
                            {
                                // A one-time job fires when its date and time agree with now to
                                // the minute, compared as formatted strings.
                                if (dtScanDate.ToString("dd.MM.yyyy HH:mm") == currentTime.ToString("dd.MM.yyyy HH:mm"))
                                {
                                   
                                    // Sleeping through the rest of the minute stops the same job
                                    // from firing twice. At 14:30:12 waitTime is 48, so the loop
                                    // below runs 49 one-second sleeps and resumes at about
                                    // 14:31:01.
                                    waitTime = 60 - currentTime.Second;
                                    job.PreviousScan = currentTime;
                                    job.NextScan = "Never";
                                    listJobForMonitoring.Add(job);
                                }
                                else
                                {
                                    try
                                    {
                                        // A scheduled time more than 30 seconds ahead only
                                        // refreshes the displayed NextScan.
                                        if (dtScanDate > currentTime.AddSeconds(30))
                                        {
                                            job.PreviousScan = currentTime;
                                            job.NextScan = dtScanDate.ToString("dd.MM.yyyy HH:mm");
                                        }
                                    }
                                    catch
                                    {
                                    }
                                }
                            }
                            else if (job.IsDaily && dtScanDate.Hour == currentTime.Hour && dtScanDate.Minute == currentTime.Minute)
                            {
                                // Daily jobs compare only the hour and minute of ScanDate; weekly
                                // jobs also need the same weekday. Both use the same minute-long
                                // wait.
                                waitTime = 60 - currentTime.Second;
                                job.PreviousScan = currentTime;
                                job.NextScan = currentTime.AddDays(1).ToString("dd.MM.yyyy HH:mm");
                                listJobForMonitoring.Add(job);
                            }
                            else if (job.IsWeekly && dtScanDate.Hour == currentTime.Hour && dtScanDate.Minute == currentTime.Minute && dtScanDate.DayOfWeek == currentTime.DayOfWeek)
                            {
                                waitTime = 60 - currentTime.Second;
                                job.PreviousScan = currentTime;
                                job.NextScan = currentTime.AddDays(7).ToString("dd.MM.yyyy HH:mm");
                                listJobForMonitoring.Add(job);
                            }
                        }
                    }
                }

                // One dispatcher call takes all the jobs due on this pass; a separate thread then
                // queues their input folders for cleanup.
                if (listJobForMonitoring.Any())
                {
                    Jobs.CreateJobs(listJobForMonitoring);
                    System.Threading.Thread gcFolderThread = new System.Threading.Thread(GcFolder);
                    gcFolderThread.Start();
                }

                // Runs waitTime + 1 one-second sleeps and checks the stop flag after each.
                for (int i = 0; i <= waitTime; i++)
                {
                    // Sleep, but give possibility to stop
                    System.Threading.Thread.Sleep(1000);
                    if (ShouldStop)
                        break;
                }
            }
        }

        // Monitoring folder, if MonitoringMethod = Event or Block
        private static void MonitoringFolderEventsOrBlock()
        {
            // Event/block jobs are counted once, at start, so a job enabled later gets no thread.
            // Each thread claims its own job through GetMonitoringFolder.
            var count = ListJobs.Count(job => job.MonitoringMethod > 0 && job.Checked);
            if (count > 0)
            {
                System.Threading.Thread[] monitorThreads = new System.Threading.Thread[count];
                for (int i = 0; i < count; i++)
                {
                    monitorThreads[i] = new System.Threading.Thread(ProcessEventFunction);
                    monitorThreads[i].Start();
                }

                // This loop has no stop check of its own; it ends once every monitor thread has
                // exited, which they do on ShouldStop.
                while (true)
                {
                    bool stop = true;
                    for (int j = 0; j < count; j++)
                    {
                        if (monitorThreads[j].IsAlive)
                        {
                            stop = false;
                            break;
                        }
                    }
                    if (stop)
                        break;

                    System.Threading.Thread.Sleep(500);
                }
            }
        }

        private static void ProcessEventFunction()
        {
            // Returns null when every job has already been claimed by other threads, in which case
            // this thread simply exits.
            XmlJob xmljob = GetMonitoringFolder();

            if (xmljob != null)
            {
                var monType = ProcessingFramework.FolderMonitorType.Trigger;
                int blockSize = 1000;
                // Method 2 is block monitoring with the job's BlockSize; any other nonzero method
                // is trigger monitoring with a block size of 1000.
                if (xmljob.MonitoringMethod == 2)
                {
                    monType = ProcessingFramework.FolderMonitorType.Block;
                    blockSize = xmljob.BlockSize;
                }

                List<String> folderToClear = new List<String>() { xmljob.InFolder };

                // UseTrigger takes precedence and watches only *.rd files; otherwise UseFilter
                // applies the job's pattern, and if neither is set, all files are watched.
                var filter = "*.*";
                if (xmljob.UseTrigger)
                    filter = "*.rd";
                else if (xmljob.UseFilter)
                    filter = xmljob.Filter;


                // Delayed files wait in this queue, whose ProcessingDelay comes from DelaySeconds;
                // the queue is cleared before monitoring starts.
                Folder fl = new Folder() { ProcessingDelay = xmljob.DelaySeconds};
                fl.QueueClear();
                var parall = new ProcessingFramework.ParallelProcessing()
                {
                    MaxThreads = 5,
                    MonitoredFolders = new ProcessingFramework.FolderMonitor[]
                    {
                        new ProcessingFramework.FolderMonitor()
                        {
                            MonitorType = monType,
                            BlockSize = blockSize,
                            RootFolder = xmljob.InFolder,
                            Subfolders = xmljob.ParseSubfolders,
                            Filter = filter
                        }
                    }
                };
                parall.ProcessingFunction = (ProcessingFramework.FolderMonitor monitoredFolder, string file) =>
                {
                    // With no delay, each file goes straight to the dispatcher, and the input
                    // folder is queued for cleanup when DeleteFolderStructure is set. Otherwise
                    // the file is queued and handed over by the loop below.
                    if (xmljob.DelaySeconds == 0)
                    {
                        Jobs.CreateJobs(xmljob, file, "");
                        if (xmljob.DeleteFolderStructure)
                            Gcf.CreateJobs(folderToClear);
                    }
                    else
                    {
                        fl.QueueAddFile(file);
                    }
                };
                parall.Start();


                // Takes at most one queued file every 500 ms. On stop, it tells the collector to
                // stop and gives the monitor 500 ms to finish.
                while (true)
                {
                    if (ShouldStop)
                    {
                        Gcf.shouldStop = true;
                        parall.Stop(500);
                        break;
                    }

                    if (fl.QueueHasFile())
                    {
                        Jobs.CreateJobs(xmljob, fl.QueueGetFile(false).FilePath, "");
                        if (xmljob.DeleteFolderStructure)
                            Gcf.CreateJobs(folderToClear);
                    }

                    System.Threading.Thread.Sleep(500);
                }
            }
        }

        // Get job, job must be checked and is not in working
        private static XmlJob GetMonitoringFolder()
        {
            // The lock makes claiming a job atomic: InWorking is set inside it, so two monitor
            // threads never take the same job.
            lock (ListJobs)
            {
                foreach (XmlJob job in ListJobs)
                {
                    if (job.Checked && !job.InWorking && job.MonitoringMethod != 0)
                    {
                        job.InWorking = true;
                        return job;
                    }
                }
            }
            return null;
        }
        #endregion

        #region GC  
        private static void StartGc()
        {
            // The collector gets one thread per checked job that deletes folder structure; its
            // stop flag is reset and its queue cleared before it starts.
            Gcf.shouldStop = false;
            Gcf.MaxThreads = ListJobs.Count(job => job.DeleteFolderStructure && job.Checked);
            Gcf.Clear();
            Gcf.Start();
        }

        private static void GcFolder()
        {
            List<String> folders = new List<string>();
            if (ListJobs != null)
            {
                foreach (XmlJob job in ListJobs)
                {
                    // Only timed jobs are gathered here; event/block jobs queue their folder per
                    // file in ProcessEventFunction.
                    if (job.DeleteFolderStructure && job.Checked && job.MonitoringMethod == 0)
                    {
                        try
                        {
                            folders.Add(job.InFolder);
                        }
                        catch
                        {
                        }
                    }
                }
                Gcf.CreateJobs(folders);
            }
        }

        #endregion

        #region Folders
        public static bool TryCreateDirectory(string dir, bool trueIfExists, bool everyOnePrivilege)
        {
            // Returns false for a blank path and trueIfExists for an existing folder. A new folder
            // gives true, or the ACL result when everyOnePrivilege is set. Any exception gives
            // false.
            if (String.IsNullOrWhiteSpace(dir))
                return false;

            try
            {
                if (!Directory.Exists(dir))
                {
                    Directory.CreateDirectory(dir);
                    if (everyOnePrivilege)
                    {
                        if (AddEveryOnePrivilege(dir))
                            return true;
                        return false;
                    }
                    return true;
                }
                return trueIfExists;
            }
            catch
            {
                return false;
            }
        }

        private static bool AddEveryOnePrivilege(string dir)
        {
            try
            {
                var directoryInfo = Directory.GetAccessControl(dir);
                var securityIdentifier = new System.Security.Principal.SecurityIdentifier(System.Security.Principal.WellKnownSidType.WorldSid, null);
                // Grants the World SID read, write, append, delete, execute and attribute rights,
                // inherited by subfolders and files, but not ChangePermissions or TakeOwnership.
                directoryInfo.AddAccessRule(new System.Security.AccessControl.FileSystemAccessRule(securityIdentifier, System.Security.AccessControl.FileSystemRights.ReadData | System.Security.AccessControl.FileSystemRights.WriteData | System.Security.AccessControl.FileSystemRights.AppendData | System.Security.AccessControl.FileSystemRights.ReadExtendedAttributes | System.Security.AccessControl.FileSystemRights.WriteExtendedAttributes | System.Security.AccessControl.FileSystemRights.ExecuteFile | System.Security.AccessControl.FileSystemRights.ReadAttributes | System.Security.AccessControl.FileSystemRights.WriteAttributes | System.Security.AccessControl.FileSystemRights.Delete | System.Security.AccessControl.FileSystemRights.ReadPermissions | System.Security.AccessControl.FileSystemRights.Synchronize, System.Security.AccessControl.InheritanceFlags.ContainerInherit | System.Security.AccessControl.InheritanceFlags.ObjectInherit, System.Security.AccessControl.PropagationFlags.None, System.Security.AccessControl.AccessControlType.Allow));
                Directory.SetAccessControl(dir, directoryInfo);
                return true;
            }
            catch (PlatformNotSupportedException)
            {
                return true; // no ACL to add on this platform
            }
            catch
            {
                return false;
            }
        }

        public static bool CreateDirectoryForFile(string dstFile, bool everyOnePrivilege)
        {
            // Creates only the file's parent folder; an existing folder counts as success.
            return TryCreateDirectory(Path.GetDirectoryName(dstFile), true, everyOnePrivilege);
        }

        private static bool FileExists(string file)
        {
            try
            {
                return File.Exists(file);
            }
            catch
            {
                return false;
            }
        }

        private static bool DeleteFile(string filePath) // Not check only attribute
        {
            try
            {
                // Returns true only when a file was actually deleted; a missing file or an empty
                // path gives false.
                if (!string.IsNullOrEmpty(filePath) && File.Exists(filePath))
                {
                    File.Delete(filePath);
                    return true;
                }
                return false;
            }
            catch
            {
                return false;
            }
        }

        internal static bool IsDirectoryWritable(string path)
        {
            // The probe file sits in the target folder. A leftover copy is deleted first, because
            // TryCreateFile uses CreateNew and would fail on it.
            var filename = new Guid().ToString().TrimStart('{').TrimEnd('}') + ".dat";
            var dstFile = Path.Combine(path, filename);
            if (File.Exists(dstFile))
                try
                {
                    File.Delete(dstFile);
                }
                catch
                {
                }
            if (!TryCreateFile(dstFile))
            {
                return false;
            }
            // The folder counts as writable only if the probe file can be both created and
            // deleted.
            return DeleteFile(dstFile);
        }

        private static bool IsFileWritable(string path, bool everyOnePrivilege)
        {
            try
            {
                // Only meaningful for a file that does not exist yet: CreateNew fails on an
                // existing file, and the probe is deleted afterwards.
                if (!CreateDirectoryForFile(path, everyOnePrivilege))
                {
                    return false;
                }

                if (!TryCreateFile(path))
                {
                    return false;
                }

                return DeleteFile(path);
            }
            catch
            {
                return false;
            }
        }

        private static bool TryCreateFile(string path)
        {
            try
            {
                // CreateNew throws if the file exists, so this method returns false rather than
                // overwriting it.
                using (var fs = new FileStream(path, FileMode.CreateNew, FileAccess.ReadWrite))
                {
                    fs.Close();
                    return true;
                }
            }
            catch
            {
                return false;
            }
        }
        #endregion

        public static bool MakeBackup(string file, string backupsFolder)
        {
            if (File.Exists(file)) // File for backup exist
                if (TryCreateDirectory(backupsFolder, true, true))
                    try
                    {
                        // The backup name uses unpadded date and time parts, so 9:05:07 becomes
                        // 9-5-7. A second backup within the same second overwrites the first.
                        File.Copy(file, Path.Combine(backupsFolder, DateTime.Now.Year + "-" + DateTime.Now.Month + "-" + DateTime.Now.Day + "_" + DateTime.Now.Hour + "-" + DateTime.Now.Minute + "-" + DateTime.Now.Second + ".xml"), true);
                        return true;
                    }
                    catch
                    {
                    }
            // Returns false when the source is missing, the folder cannot be made, or the copy
            // throws.
            return false;
        }

        // Creat NewName using template
        public static string NewName(string fullName = "", string template = "", string profileName = "", string jobName = "", bool checkFileName = true, bool checkPath = false)
        {
            // Tags are replaced in this fixed order and case-sensitively; any other text,
            // including unknown tags, stays as it is.
            string[] tags = new string[] { "%DATE%", "%TIME%", "%ORIGNAME%", "%ORIGEXT%", "%JOB_NAME%", "%PROFILE%" };
            string result = template;
            foreach (var tag in tags)
            {
                switch (tag)
                {
                    case "%DATE%":
                        // Date and time are each read separately from DateTime.Now.
                        result = result.Replace(tag, DateTime.Now.ToString("yyyy.MM.dd"));
                        break;
                    case "%TIME%":
                        result = result.Replace(tag, DateTime.Now.ToString("HH.mm.ss.fff"));
                        break;
                    case "%ORIGNAME%":
                        result = result.Replace(tag, Path.GetFileNameWithoutExtension(fullName));
                        break;
                    case "%ORIGEXT%":
                        // Every dot in the extension is removed, so .pdf becomes pdf.
                        result = result.Replace(tag, Path.GetExtension(fullName).Replace(".", ""));
                        break;
                    case "%JOB_NAME%":
                        result = result.Replace(tag, jobName);
                        break;
                    case "%PROFILE%":
                        result = result.Replace(tag, profileName);
                        break;
                    default:
                        break;
                }
            }
            // For example, fullName scan.pdf, template %JOB_NAME%_%ORIGNAME%.%ORIGEXT% and job
            // name In/Out give In_Out_scan.pdf, because the slash is invalid in a file name.
            if (checkFileName)
            {
                result = Path.GetInvalidFileNameChars().
                    Aggregate(result, (current, invalidChar) => current.Replace(invalidChar.ToString(), "_"));
            }

            // Path checking replaces only characters that are invalid anywhere in a path, so
            // directory separators are kept.
            if (checkPath)
            {
                result = Path.GetInvalidPathChars().
                    Aggregate(result, (current, invalidChar) => current.Replace(invalidChar.ToString(), "_"));
            }

            return result;
        }
    }
}
