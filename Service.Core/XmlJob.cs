/*
 * Holds one job's settings, as read from the XML file, plus three runtime fields (PreviousScan,
 * NextScan and InWorking) used by the monitors in Main. The default constructor sets every
 * property. The copy constructor copies all settings but resets those runtime fields, so a copy
 * starts unscheduled and unclaimed.
 */
using System;

namespace Service.Core
{
    public class XmlJob
    {
        public int Id { get; set; }
        /// <summary>
        /// Unchecked jobs are skipped by the timed and event/block monitors; CheckJobs clears this
        /// flag when a folder fails.
        /// </summary>
        public bool Checked { get; set; }
        public string Name { get; set; }
        public string InFolder { get; set; }
        public bool DeleteFolderStructure { get; set; }
        public bool ParseSubfolders { get; set; }
        public bool UseFilter { get; set; }
        public string Filter { get; set; }
        public int KindOfSort { get; set; }
        public bool Ascending { get; set; }
        public string OutFolder { get; set; }
        public bool KeepSubfolderStructureForOutFolder { get; set; }
        public bool UseTemplate { get; set; }
        public string Template { get; set; }
        /// <summary>
        /// StopProcessing replaces this with the dispatcher's count for the job's Name when that
        /// count is positive.
        /// </summary>
        public int Counter { get; set; }
        public string ErrorsFolder { get; set; }
        public bool UseArchiveFolder { get; set; }
        public string ArchiveFolder { get; set; }
        public bool KeepSubfolderStructureForArchive { get; set; }
        public string Profile { get; set; }
        /// <summary>
        /// 0 means timed scanning and 2 means block monitoring; any other positive value is trigger
        /// monitoring, as Main uses it.
        /// </summary>
        public int MonitoringMethod { get; set; }
        /// <summary>
        /// Overrides UseFilter: the monitor then watches only *.rd files.
        /// </summary>
        public bool UseTrigger { get; set; }
        /// <summary>
        /// 0 sends each file to the dispatcher at once; larger values route files through a delay
        /// queue first.
        /// </summary>
        public int DelaySeconds { get; set; }
        /// <summary>
        /// Used only when MonitoringMethod is 2.
        /// </summary>
        public int BlockSize { get; set; }
        /// <summary>
        /// True selects repeat scanning every TimeInterval minutes; false uses ScanDate, optionally
        /// with IsDaily or IsWeekly.
        /// </summary>
        public bool ScanInterval { get; set; }
        public int TimeInterval { get; set; }
        /// <summary>
        /// Must use the M/d/yyyy hh:mm:ss tt invariant format that the timed monitor parses.
        /// </summary>
        public string ScanDate { get; set; }
        public bool IsDaily { get; set; }
        public bool IsWeekly { get; set; }
        public DateTime CreatedFrom { get; set; }
        public bool SelectCreatedFrom { get; set; }
        public DateTime CreatedTo { get; set; }
        public bool SelectCreatedTo { get; set; }
        public DateTime ModifiedFrom { get; set; }
        public bool SelectModifiedFrom { get; set; }
        public DateTime ModifiedTo { get; set; }
        public bool SelectModifiedTo { get; set; }
        public int MaxAttempts { get; set; }
        public int WaitingTime { get; set; }
        public DateTime PreviousScan { get; set; } // Can't save in XML file, but must be reset on start watching
        public string NextScan { get; set; } // Same
        public bool InWorking { get; set; } // Same

        public XmlJob()
        {
            Id = 0;
            Checked = false;
            Name = "";
            InFolder = "";
            DeleteFolderStructure = false;
            ParseSubfolders = false;
            UseFilter = false;
            Filter = "*.*";
            KindOfSort = 2;// name
            Ascending = false;
            OutFolder = "";
            KeepSubfolderStructureForOutFolder = false;
            Template = "";
            UseTemplate = false; // Out file template
            Counter = 1;
            ErrorsFolder = "";
            UseArchiveFolder = false;
            ArchiveFolder = "";
            KeepSubfolderStructureForArchive = false;
            Profile = "default";
            MonitoringMethod = 0;
            UseTrigger = false;
            DelaySeconds = 0;
            BlockSize = 1000;
            ScanInterval = false;
            TimeInterval = 0;
            ScanDate = "";
            IsDaily = false;
            IsWeekly = false;
            CreatedFrom = DateTime.Now;
            SelectCreatedFrom = false;
            CreatedTo = DateTime.Now;
            SelectCreatedTo = false;
            ModifiedFrom = DateTime.Now;
            SelectModifiedFrom = false;
            ModifiedTo = DateTime.Now;
            SelectModifiedTo = false;
            MaxAttempts = 0;
            WaitingTime = 0;
            // DateTime.MinValue makes an interval job due on the first timed pass.
            PreviousScan = new DateTime();
            NextScan = "";
            InWorking = false;
        }

        public XmlJob(XmlJob xmlJob)
        {
            Id = xmlJob.Id;
            Checked = xmlJob.Checked;
            Name = xmlJob.Name;
            InFolder = xmlJob.InFolder;
            DeleteFolderStructure = xmlJob.DeleteFolderStructure;
            ParseSubfolders = xmlJob.ParseSubfolders;
            UseFilter = xmlJob.UseFilter;
            Filter = xmlJob.Filter;
            KindOfSort = xmlJob.KindOfSort;
            Ascending = xmlJob.Ascending;
            OutFolder = xmlJob.OutFolder;
            KeepSubfolderStructureForOutFolder = xmlJob.KeepSubfolderStructureForOutFolder;
            Template = xmlJob.Template;
            UseTemplate = xmlJob.UseTemplate; // Out file template
            Counter = xmlJob.Counter;
            ErrorsFolder = xmlJob.ErrorsFolder;
            UseArchiveFolder = xmlJob.UseArchiveFolder;
            ArchiveFolder = xmlJob.ArchiveFolder;
            KeepSubfolderStructureForArchive = xmlJob.KeepSubfolderStructureForArchive;
            Profile = xmlJob.Profile;
            MonitoringMethod = xmlJob.MonitoringMethod;
            UseTrigger = xmlJob.UseTrigger;
            DelaySeconds = xmlJob.DelaySeconds;
            BlockSize = xmlJob.BlockSize;
            ScanInterval = xmlJob.ScanInterval;
            TimeInterval = xmlJob.TimeInterval;
            ScanDate = xmlJob.ScanDate;
            IsDaily = xmlJob.IsDaily;
            IsWeekly = xmlJob.IsWeekly;
            CreatedFrom = xmlJob.CreatedFrom;
            SelectCreatedFrom = xmlJob.SelectCreatedFrom;
            CreatedTo = xmlJob.CreatedTo;
            SelectCreatedTo = xmlJob.SelectCreatedTo;
            ModifiedFrom = xmlJob.ModifiedFrom;
            SelectModifiedFrom = xmlJob.SelectModifiedFrom;
            ModifiedTo = xmlJob.ModifiedTo;
            SelectModifiedTo = xmlJob.SelectModifiedTo;
            MaxAttempts = xmlJob.MaxAttempts;
            WaitingTime = xmlJob.WaitingTime;
            // Runtime fields are reset rather than copied, so the copy is scheduled afresh and can
            // be claimed by a monitor.
            PreviousScan = new DateTime();
            NextScan = "";
            InWorking = false;
        }
    }
}
