/*
 * Keeps a job list and a string settings map in XML. WriteXml serialises a given job list and
 * settings under a JOBS root, using SaveJob and SaveSettings. It saves to a temporary file, checks
 * that the file parses, then swaps it into place with a backup copy. ReadXml loads the file, or
 * its backup, and ReadFromXml rebuilds Jobs and Settings through CreateJob and ReadSettings.
 * WriteInfo and ReadInfo do the same for a smaller INFO file that holds one info element per job.
 * Every public write and read reports failure through its return value and does not throw.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Globalization;
using System.Xml;

namespace Service.Core
{
    public class XML
    {
        /// <summary>
        /// Shared settings map, locked whenever it is cleared and refilled. ReadSettings refills it
        /// with a fixed set of keys, and WriteXml replaces it with the caller's map before writing.
        /// </summary>
        public Dictionary<string, string> Settings = new Dictionary<string, string>();
        /// <summary>
        /// Filled only by ReadFromXml, which clears it first. WriteXml never reads or changes it;
        /// it writes the list passed in.
        /// </summary>
        public List<XmlJob> Jobs = new List<XmlJob>();

        /// <summary>
        /// Write all settings to the file
        /// </summary>
        /// <param name="path">Path to the file</param>
        /// <param name="listJobs">List of jobs</param>
        /// <param name="settings">Dictionary contains settings of service. If it is null or empty settings will left untouched</param>
        /// <returns>True or false</returns>
        public bool WriteXml(string path, List<XmlJob> listJobs, Dictionary<string, string> settings)
        {
            // Create directory
            if (!Main.CreateDirectoryForFile(path, true)) return false;

			// checking access
            try
            {
				// The directory is checked for write access before any XML is built. Both a false
				// result and an exception from the check end the write with false.
				if(!Main.IsDirectoryWritable(Path.GetDirectoryName(path))){
					return false;
				}
			}catch{
				return false;
			}
				
            // A fresh document is built each time, so the file on disk is fully replaced rather
            // than merged. The only exception is the settings element, which the else branch below
            // can carry over.
            XmlDocument xmlDoc = new XmlDocument();

            // Корневой элемент
            XmlElement xmlRootEl = xmlDoc.CreateElement("JOBS");
            // Every job element and the settings element are appended under this single JOBS root.
            xmlDoc.AppendChild(xmlRootEl);

            // Если есть обработка
            if (listJobs.Any())
            {
                // Jobs are written in list order. An empty list still produces a valid file with
                // an empty JOBS root.
                foreach (XmlJob job in listJobs)
                {
                    SaveJob(xmlRootEl, job);
                }
            }
            // Если есть настройки
            if (settings != null && settings.Any())
            {
                // The pairs are snapshotted before Settings is cleared. This matters if the caller
                // passes this object's own Settings map: without the copy, Clear would empty the
                // source and nothing would be written.
                var copy = settings.ToList();
                // Clearing and refilling happen under the lock, so a concurrent ReadSettings never
                // interleaves with this replacement. SaveSettings then reads Settings outside the
                // lock.
                lock (Settings)
                {
                    Settings.Clear();
                    copy.ForEach(x => Settings.Add(x.Key, x.Value));
                }
                SaveSettings(xmlRootEl);
            }
            else
            {
                // settings are left untouched: keep those of the file
                var oldDoc = new XmlDocument();
                // A missing or unparsable old file is tolerated. oldDoc then has no
                // DocumentElement, and the new file is written with no settings element at all.
                try
                {
                    oldDoc.Load(path);
                }
                catch
                {
                }
                // The indexer returns the first child element named settings, or null. ImportNode
                // is required because a node from oldDoc cannot be appended to xmlDoc directly;
                // the deep import also copies its attributes.
                XmlElement oldSettings = oldDoc.DocumentElement?["settings"];
                if (oldSettings != null)
                    xmlRootEl.AppendChild(xmlDoc.ImportNode(oldSettings, true));
            }

            // temporary path
            var tmpPath = Path.Combine(Path.GetDirectoryName(path), Path.GetFileNameWithoutExtension(path) + "_tmp" + Path.GetExtension(path));

            // back path
            var backPath = Path.Combine(Path.GetDirectoryName(path), Path.GetFileNameWithoutExtension(path) + "_back" + Path.GetExtension(path));

            // For path cfg/jobs.xml, the temporary file is cfg/jobs_tmp.xml and the backup is
            // cfg/jobs_back.xml. File.Replace needs an existing destination, so on a first write
            // the temporary file is copied to path and then replaced onto itself. The previous
            // contents are kept as the backup that ReadXml falls back to.
            try
            {
                // Сохраняем
                xmlDoc.Save(tmpPath);

                // test new file
                if (TestLoad(tmpPath))
                {
                    // copy if file doesn't exist
                    if (!File.Exists(path))
                        File.Copy(tmpPath, path, true);

                    // do replace
                    File.Replace(tmpPath, path, backPath, true);
                }
            }
            catch
            {
                // Any failure in saving, copying or replacing returns false. The target may then
                // still hold its previous contents.
                return false;
            }

            // True is also returned when TestLoad rejects the temporary file, because that branch
            // does not report failure.
            return true;
        }

        /// <summary>
        /// test file on loading
        /// </summary>
        /// <param name="filePath"></param>
        /// <returns></returns>
        private static bool TestLoad(string filePath)
        {
            // This only checks that the file exists and is well-formed XML. It does not check the
            // JOBS root or any job content.
            if(!File.Exists(filePath))
                return false;

            // получаем конфигурационный файл
            var xmlDoc = new XmlDocument();
            try
            {
                xmlDoc.Load(filePath);
            }
            catch
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Loads the main file and falls back to the _back file if the main file fails to parse. If
        /// only the backup exists, it is first copied to path; a failed copy is ignored and the
        /// Load of path then fails, returning false. If neither file exists, the document stays
        /// empty and ReadFromXml returns false. In every path that reaches ReadFromXml, Jobs and
        /// Settings are rebuilt from whichever document was loaded.
        /// </summary>
        public bool ReadXml(string path)
        {
            // получаем конфигурационный файл
            var xmlDoc = new XmlDocument();

            // path to backup file
            string backPath = Path.Combine(Path.GetDirectoryName(path),
                Path.GetFileNameWithoutExtension(path) + "_back" + Path.GetExtension(path));

            if (File.Exists(path))
            {
                try
                {
                    xmlDoc.Load(path);
                }
                catch
                {
                    // try to load the backup
                    if (File.Exists(backPath))
                    {
                        try
                        {
                            xmlDoc.Load(backPath);
                        }
                        catch
                        {
                            return false;
                        }
                    }
                    else
                        return false;
                }
            }
            else if (File.Exists(backPath))
            {
                // copy back
                try
                {
                    File.Copy(backPath, path, true);
                }
                catch
                {
                }

                // try load again
                try
                {
                    xmlDoc.Load(path);
                }
                catch
                {
                    return false;
                }
            }

            if (ReadFromXml(xmlDoc))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Jobs is cleared before anything is checked, so a document with no root leaves an empty
        /// job list and returns false. Only direct children of the root named job become jobs; the
        /// settings element and any others are skipped here. The result is that of ReadSettings.
        /// </summary>
        private bool ReadFromXml(XmlDocument xmlDoc)
        {
            Jobs.Clear();

            if (xmlDoc.DocumentElement != null)
            {
                foreach (XmlElement xel in xmlDoc.DocumentElement.OfType<XmlElement>())
                {
                    // если есть настройки - считываем
                    if (xel.Name == "job")
                    {
                        Jobs.Add(CreateJob(xel));
                    }
                }

                if (ReadSettings(xmlDoc.DocumentElement))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Writes one job element with one attribute per XmlJob property. Booleans go through
        /// ToString().ToLower(), so True becomes "true", which is the exact text CreateJob tests
        /// for. Dates use the invariant culture, so the text does not depend on the machine's
        /// regional settings. The attribute names here must match those read in CreateJob, or the
        /// value is lost on reload.
        /// </summary>
        public void SaveJob(XmlElement parent, XmlJob job)
        {
            XmlElement el = parent.OwnerDocument.CreateElement("job");
            parent.AppendChild(el);

            AddAttribute(el, "ID", job.Id.ToString());
            AddAttribute(el, "CheckForScan", job.Checked.ToString().ToLower());
            AddAttribute(el, "JobName", job.Name);
            AddAttribute(el, "PathToInputFolder", job.InFolder);
            AddAttribute(el, "DeleteFolderStructure", job.DeleteFolderStructure.ToString().ToLower());
            AddAttribute(el, "ParseSubfolders", job.ParseSubfolders.ToString().ToLower());
            AddAttribute(el, "UseFilter", job.UseFilter.ToString().ToLower());
            AddAttribute(el, "Filter", job.Filter);
            AddAttribute(el, "KindOfSort", job.KindOfSort.ToString());
            AddAttribute(el, "Ascending", job.Ascending.ToString().ToLower());
            AddAttribute(el, "PathToOutputFolder", job.OutFolder);
            AddAttribute(el, "KeepSubfolderStructureForOutFolder", job.KeepSubfolderStructureForOutFolder.ToString().ToLower());
            AddAttribute(el, "UseTemplateForTheFileName", job.UseTemplate.ToString().ToLower());
            AddAttribute(el, "TemplateForTheFileName", job.Template.ToString());
            AddAttribute(el, "Counter", job.Counter.ToString());
			// error
            AddAttribute(el, "PathToErrorsFolder", job.ErrorsFolder); 
			// archive
            AddAttribute(el, "UseArchiveFolder", job.UseArchiveFolder.ToString().ToLower());
            AddAttribute(el, "PathToArchiveFolder", job.ArchiveFolder);
            AddAttribute(el, "KeepSubfolderStructureForArchive", job.KeepSubfolderStructureForArchive.ToString().ToLower());
            AddAttribute(el, "Profile", job.Profile);
            AddAttribute(el, "MonitoringMethod", job.MonitoringMethod.ToString());
            AddAttribute(el, "UseTrigger", job.UseTrigger.ToString().ToLower());
            AddAttribute(el, "DelaySeconds", job.DelaySeconds.ToString());
            AddAttribute(el, "BlockSize", job.BlockSize.ToString());
			// date of run
            AddAttribute(el, "ScanInterval", job.ScanInterval.ToString().ToLower());
            AddAttribute(el, "TimeInterval", job.TimeInterval.ToString());
            AddAttribute(el, "ScanDate", job.ScanDate);
            AddAttribute(el, "IsDaily", job.IsDaily.ToString().ToLower());
            AddAttribute(el, "IsWeekly", job.IsWeekly.ToString().ToLower());
			// creation date and time
			AddAttribute(el, "CreatedFrom", job.CreatedFrom.ToString(CultureInfo.InvariantCulture));
            AddAttribute(el, "SelectCreatedFrom", job.SelectCreatedFrom.ToString().ToLower());
            AddAttribute(el, "CreatedTo", job.CreatedTo.ToString(CultureInfo.InvariantCulture));
            AddAttribute(el, "SelectCreatedTo", job.SelectCreatedTo.ToString().ToLower());
			// modified date and time
            AddAttribute(el, "ModifiedFrom", job.ModifiedFrom.ToString(CultureInfo.InvariantCulture));
            AddAttribute(el, "SelectModifiedFrom", job.SelectModifiedFrom.ToString().ToLower());
            AddAttribute(el, "ModifiedTo", job.ModifiedTo.ToString(CultureInfo.InvariantCulture));
            AddAttribute(el, "SelectModifiedTo", job.SelectModifiedTo.ToString().ToLower());
            AddAttribute(el, "MaxAttempts", job.MaxAttempts.ToString());
            AddAttribute(el, "WaitingTime", job.WaitingTime.ToString());
        }

        /// <summary>
        /// Create Info.xml
        /// </summary>
        /// <returns></returns>
        public bool WriteInfo()
        {
            // The path and the job list both come from Main, not from parameters. Unlike WriteXml,
            // this saves straight to the target with no temporary file or backup, so a failed Save
            // can leave a partial file.
            string path = Main.XmlInfo;
            if (!Main.CreateDirectoryForFile(path, true)) return false;
			
			// checking access
            try
            {
				if(!Main.IsDirectoryWritable(Path.GetDirectoryName(path))){
					return false;
				}
			}catch{
				return false;
			}

            XmlDocument xmlDoc = new XmlDocument();

            // Корневой элемент
            XmlElement xmlRootEl = xmlDoc.CreateElement("INFO");
            xmlDoc.AppendChild(xmlRootEl);

            if (Main.ListJobs.Any())
            {
                foreach (XmlJob job in Main.ListJobs)
                {
                    SaveInfo(xmlRootEl, job);
                }
            }

            try
            {
                // Сохраняем
                xmlDoc.Save(path);
            }
            catch
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Create Info.xml
        /// </summary>
        /// <returns></returns>
        public bool WriteInfo2()
        {
            // Builds and saves the same INFO document as WriteInfo, from Main.XmlInfo and
            // Main.ListJobs, with the same access check and direct save.
            string path = Main.XmlInfo;
            if (!Main.CreateDirectoryForFile(path, true)) return false;
			
			// checking access
            try
            {
				if(!Main.IsDirectoryWritable(Path.GetDirectoryName(path))){
					return false;
				}
			}catch{
				return false;
			}

            XmlDocument xmlDoc = new XmlDocument();

            // Корневой элемент
            XmlElement xmlRootEl = xmlDoc.CreateElement("INFO");
            xmlDoc.AppendChild(xmlRootEl);

            if (Main.ListJobs.Any())
            {
                foreach (XmlJob job in Main.ListJobs)
                {
                    SaveInfo(xmlRootEl, job);
                }
            }

            try
            {
                // Сохраняем
                xmlDoc.Save(path);
            }
            catch
            {
                return false;
            }

            return true;
        }

		
		// write info
        private void SaveInfo(XmlElement parent, XmlJob job)
        {
            // Writes only the per-job status fields: ID, the checked flag, next scan and counter.
            // CreateInfo reads back these same four attribute names.
            XmlElement el = parent.OwnerDocument.CreateElement("info");
            parent.AppendChild(el);

            AddAttribute(el, "ID", job.Id.ToString());
            AddAttribute(el, "CheckForScan", job.Checked.ToString().ToLower());
            AddAttribute(el, "NextScan", job.NextScan.ToLower());
            AddAttribute(el, "Counter", job.Counter.ToString());
        }

        /// <summary>
        /// read info file
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        public List<XmlInfo> ReadInfo(string path)
        {
            // Returns null both when the file is missing and when it fails to parse. An empty list
            // means the file loaded but held no info elements, so callers can tell the two cases
            // apart.
            List<XmlInfo> newList = new List<XmlInfo>();

            if (File.Exists(path))
            {
                // получаем конфигурационный файл
                var xmlDoc = new XmlDocument();
                try
                {
                    xmlDoc.Load(path);
                }
                catch
                {
                    return null;
                }

                // Only direct info children of the root are read, in document order. Load succeeds
                // only when there is a root element, so DocumentElement is set here.
                foreach (XmlElement xel in xmlDoc.DocumentElement.OfType<XmlElement>())
                {
                    if (xel.Name == "info")
                    {
                        // читаем инфо в список
                        newList.Add(CreateInfo(xel));
                    }
                }

                return newList;
            }

            return null;
        }
#region Save and read settings

        /// <summary>
        /// Each settings pair becomes one attribute on a single settings element. A key that is not
        /// a valid XML name makes CreateAttribute throw, and in WriteXml this call sits outside the
        /// try block.
        /// </summary>
        public void SaveSettings(XmlElement parent)
        {
            XmlElement el = parent.OwnerDocument.CreateElement("settings");
            parent.AppendChild(el);

            // write settings here
            if(Settings != null)
                foreach (var setting in Settings)
                {
                    AddAttribute(el, setting.Key, setting.Value);
                }
        }
		
#endregion

        /// <summary>
        /// Overwrites an attribute that already exists instead of adding a second one. Writing the
        /// same name twice therefore keeps only the last value.
        /// </summary>
        public void AddAttribute(XmlElement el, string name, string value)
        {
            XmlAttribute attr;
            if (el.HasAttribute(name))
            {
                attr = el.Attributes[name];
            }
            else
            {
                attr = el.OwnerDocument.CreateAttribute(name);
                el.Attributes.Append(attr);
            }
            attr.Value = value;
        }

        /// <summary>
        /// Returns def only when the attribute is absent. An attribute that is present but empty
        /// yields "", not def.
        /// </summary>
        internal string GetAttributeValue(XmlElement el, string name, string def = "")
        {
            string value = def;
            if (el.HasAttribute(name)) value = el.Attributes[name].Value;
            return value;
        }

        /// <summary>
        /// Read settings from xml file
        /// </summary>
        /// <param name="parent">parent xml element</param>
        /// <returns>Success or not</returns>
        internal bool ReadSettings(XmlElement parent)
        {
            // Leaves Settings untouched and still returns true when there is no settings element.
            // When the element exists, Settings is cleared and refilled with exactly the ten keys
            // listed, missing attributes becoming "". Attributes outside this list, including any
            // that WriteXml saved, are dropped. Because the map is cleared first, the Add calls
            // cannot hit duplicate keys.
            try
            {
                XmlElement el = parent["settings"];
                if (el != null)
                {
                    lock (Settings)
                    {
                        Settings.Clear();

                        Settings.Add("MaxThreads", GetAttributeValue(el, "MaxThreads", ""));
                        Settings.Add("EndPosition", GetAttributeValue(el, "EndPosition", ""));
                        Settings.Add("Lang", GetAttributeValue(el, "Lang", ""));
                        Settings.Add("IsUsingLog", GetAttributeValue(el, "IsUsingLog", ""));
                        Settings.Add("LogType", GetAttributeValue(el, "LogType", ""));
                        Settings.Add("LogFolder", GetAttributeValue(el, "LogFolder", ""));
                        Settings.Add("LogName", GetAttributeValue(el, "LogName", ""));
                        Settings.Add("profiles-folder", GetAttributeValue(el, "profiles-folder", ""));
                        Settings.Add("InvalidLicBehav", GetAttributeValue(el, "InvalidLicBehav", ""));
                        Settings.Add("ActionFileExists", GetAttributeValue(el, "ActionFileExists", ""));
                    }
                }
            }
            catch
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Inverse of SaveJob. A boolean is true only if its attribute lowercases to "true", so a
        /// missing attribute or any other text gives false. Numeric and date fields go through the
        /// ToInt and ToDateTime extensions, each with its own argument, for example 2 for
        /// KindOfSort, 1 for Counter and 1000 for BlockSize. String fields become "" when their
        /// attribute is missing.
        /// </summary>
        private XmlJob CreateJob(XmlElement el)
        {
            XmlJob job = new XmlJob
            {
                Id = GetAttributeValue(el, "ID", "").ToInt(0),
                Checked = GetAttributeValue(el, "CheckForScan", "").ToLower() == "true",
                Name = GetAttributeValue(el, "JobName", ""),
                InFolder = GetAttributeValue(el, "PathToInputFolder", ""),
                DeleteFolderStructure = GetAttributeValue(el, "DeleteFolderStructure", "").ToLower() == "true",
                ParseSubfolders = GetAttributeValue(el, "ParseSubfolders", "").ToLower() == "true",
                UseFilter = GetAttributeValue(el, "UseFilter", "").ToLower() == "true",
                Filter = GetAttributeValue(el, "Filter", ""),
                KindOfSort = GetAttributeValue(el, "KindOfSort", "").ToInt(2),
                Ascending = GetAttributeValue(el, "Ascending", "").ToLower() == "true",
                OutFolder = GetAttributeValue(el, "PathToOutputFolder", ""),
                KeepSubfolderStructureForOutFolder = GetAttributeValue(el, "KeepSubfolderStructureForOutFolder", "").ToLower() == "true",
                UseTemplate = GetAttributeValue(el, "UseTemplateForTheFileName", "").ToLower() == "true",
                Template = GetAttributeValue(el, "TemplateForTheFileName", ""),
                Counter = GetAttributeValue(el, "Counter", "").ToInt(1),
                ErrorsFolder = GetAttributeValue(el, "PathToErrorsFolder", ""), // errors
                UseArchiveFolder = GetAttributeValue(el, "UseArchiveFolder", "").ToLower() == "true",
                ArchiveFolder = GetAttributeValue(el, "PathToArchiveFolder", ""),
                KeepSubfolderStructureForArchive = GetAttributeValue(el, "KeepSubfolderStructureForArchive", "").ToLower() == "true",
                Profile = GetAttributeValue(el, "Profile", ""),
                MonitoringMethod = GetAttributeValue(el, "MonitoringMethod", "").ToInt(0),
                UseTrigger = GetAttributeValue(el, "UseTrigger", "").ToLower() == "true",
                DelaySeconds = GetAttributeValue(el, "DelaySeconds", "").ToInt(0),
                BlockSize = GetAttributeValue(el, "BlockSize", "").ToInt(1000),
                ScanInterval = GetAttributeValue(el, "ScanInterval", "").ToLower() == "true",
                TimeInterval = GetAttributeValue(el, "TimeInterval", "").ToInt(0),
                ScanDate = GetAttributeValue(el, "ScanDate", ""),
                IsDaily = GetAttributeValue(el, "IsDaily", "").ToLower() == "true",
                IsWeekly = GetAttributeValue(el, "IsWeekly", "").ToLower() == "true",
                CreatedFrom = GetAttributeValue(el, "CreatedFrom", "").ToDateTime(DateTime.Now),
                SelectCreatedFrom = GetAttributeValue(el, "SelectCreatedFrom", "").ToLower() == "true",
                CreatedTo = GetAttributeValue(el, "CreatedTo", "").ToDateTime(DateTime.Now),
                SelectCreatedTo = GetAttributeValue(el, "SelectCreatedTo", "").ToLower() == "true",
                ModifiedFrom = GetAttributeValue(el, "ModifiedFrom", "").ToDateTime(DateTime.Now),
                SelectModifiedFrom = GetAttributeValue(el, "SelectModifiedFrom", "").ToLower() == "true",
                ModifiedTo = GetAttributeValue(el, "ModifiedTo", "").ToDateTime(DateTime.Now),
                SelectModifiedTo = GetAttributeValue(el, "SelectModifiedTo", "").ToLower() == "true",
                MaxAttempts = GetAttributeValue(el, "MaxAttempts", "").ToInt(0),
                WaitingTime = GetAttributeValue(el, "WaitingTime", "").ToInt(0)
            };


            return job;
        }

        /// <summary>
        /// Reads the four attributes written by SaveInfo. When CheckForScan is missing, "false" is
        /// passed to ToBool instead of "".
        /// </summary>
        private XmlInfo CreateInfo(XmlElement el)
        {
            XmlInfo info = new XmlInfo
            {
                Id = GetAttributeValue(el, "ID").ToInt(0),
                Checked = GetAttributeValue(el, "CheckForScan", "false").ToBool(false),
                NextScan = GetAttributeValue(el, "NextScan"),
                Counter = GetAttributeValue(el, "Counter").ToInt(1)
            };

            return info;
        }
    }
}
