/*
 * Gathers image and PDF files from configured input folders into a shared queue keyed by file
 * path. A pool of worker threads pulls jobs from that queue and advances each job one step at a
 * time until it finishes, is stopped or runs out of attempts. Start launches a collector thread,
 * which launches NumThreads workers, waits for all of them to exit and then saves the last job id
 * to the registry. Stop sets a static flag and blocks until that collector thread ends. Files
 * arrive either in bulk through CreateJobs with a list of job descriptions or one at a time
 * through the single-file overload; in both paths a ".rd" trigger file stands for the folder it
 * sits in, is tracked, and is deleted once no queued job refers to it. The Jobs, Counters,
 * tracked-trigger and error collections are shared between threads and guarded by locking on the
 * collections themselves.
 */
using ImageProcessingLibrary;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;

namespace Service.Core
{
    /// <summary>
    /// Класс обработки и диспетчеризации процессов
    /// </summary>
    public class JobsDispatcher
    {
        #region Private
        /// <summary>
        /// Raw configured value; NumThreads turns zero or negative values into 1 when read.
        /// </summary>
        private int _numThreads;                                                                    //Количество потоков
        /// <summary>
        /// Keyed by the full file path, so a file can be queued at most once; every reader and
        /// writer locks on this dictionary.
        /// </summary>
        private Dictionary<string, Job> Jobs = new Dictionary<string, Job>();                       //Список задач
        /// <summary>
        /// Next counter value for each job name; GetNextJob hands the current value to a job and
        /// increments it.
        /// </summary>
        internal Dictionary<string, int> Counters = new Dictionary<string, int>();                  //Счетчики начальных значений
        /// <summary>
        /// Full descriptions of recorded events, appended under this list's lock together with the
        /// matching write to the log file.
        /// </summary>
        private List<string> _errors = new List<string>();                                          //Лист ошибок

        /// <summary>
        /// Все трекаемые файлы
        /// </summary>
        private Dictionary<string, EmployerFile> _employerFiles = new Dictionary<string, EmployerFile>();
        /// <summary>
        /// Регистрация файла триггера
        /// </summary>
        /// <param name="path"></param>
        private void RegisterEmployerFile(string path)
        {
            // Any failure is swallowed, including a failure to read the write time or
            // Dictionary.Add throwing for a path already registered, so a second registration of
            // the same trigger keeps the first entry.
            try
            {
                // Captures the trigger's last write time at the moment of registration.
                EmployerFile employerFile = new EmployerFile(path, File.GetLastWriteTime(path));

                // Workers, through DeleteEmployerFile, and the collector both touch this
                // dictionary, so access is serialized on it.
                lock (_employerFiles)
                {
                    _employerFiles.Add(path, employerFile);
                }
            }
            catch { }
        }
        /// <summary>
        /// Static so that the static ImageProcess can resolve profile paths through ProfilesFolder.
        /// </summary>
        private static string _profilesFolder;                              //Папка профайлов
        /// <summary>
        /// Compared against a lowercased extension, so ".PDF" and ".Tif" match; any extension not
        /// listed, such as ".jpeg", is never queued.
        /// </summary>
        private string[] allowedExts = { ".pdf", ".tif", ".tiff", ".jpg", ".png" };
        /// <summary>
        /// Поток сбора работ
        /// </summary>
        private Thread _collectFilesThread;                                 //Поток для сбора файлов
        #endregion
        #region Internal
        /// <summary>
        /// Используется ли лог
        /// </summary>
        internal bool IsUsingLog { get; set; }
        /// <summary>
        /// Target passed to Log.AddRecord for every event that is recorded.
        /// </summary>
        internal string LogPath { get; set; }
        /// <summary>
        /// Флаг, означает использовать ли отмену блокировки профиля
        /// </summary>
        internal bool Unlock { get; set; }

        /// <summary>
        /// 0 records every event; any other value records only events whose TypeMessage equals it
        /// (see AddError).
        /// </summary>
        internal int LogType { get; set; }
        //Количество потоков
        internal int NumThreads
        {
            get
            {
                // Guarantees at least one worker: a stored value of 0 or -3 reads as 1, and 4
                // reads as 4.
                return _numThreads > 0 ? _numThreads : 1;
            }
            set
            {
                
                // Stored unchanged; the lower bound is applied only when the value is read.
                _numThreads = value;
            }
        }
        #endregion
        #region Public
        //Папка профайлов
        public static string ProfilesFolder
        {
            get
            {
                // Reads the static field once, so the null or blank check and the returned value
                // use the same snapshot.
                var tempFolder = _profilesFolder;
                if (string.IsNullOrWhiteSpace(tempFolder))
                {
                    // Fallback: a subfolder of the machine-wide application data folder, named by
                    // a resource string.
                    tempFolder = System.IO.Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.CommonApplicationData), Service.Core.Properties.Resources.BasicComponent);
                }
                // Runs on every read, so each access to the property also tries to create the
                // folder.
                Main.TryCreateDirectory(tempFolder, true, true);
                // The fallback is not written back to _profilesFolder, so it is recomputed on each
                // read while no folder has been set.
                return tempFolder;
            }
            set
            {
                _profilesFolder = value;
            }
        }
        //Параметр автонумерации
        internal static bool Autonumber
        {
            // Static, so its value is shared by every dispatcher instance.
            get;
            set;
        }
        //Параметр остановки процесса
        public static bool ShouldStop
        {
            // Only Start (false) and Stop (true) set it; each worker checks it after every call to
            // GetNextJob.
            get;
            private set;
        }
        #endregion

        #region static functions
        //Обработка файла профайлом
        internal static bool ImageProcess(string inPath, string outPath, string profileName, out string err)
        {
            // Stays empty when processing succeeds.
            err = "";
            // Profile names are given without an extension; for example, profileName "Scan"
            // resolves to ProfilesFolder\Scan.ipx.
            string profile = Path.Combine(ProfilesFolder, profileName + ".ipx");

            if (File.Exists(profile))
            {
                // A new command set is built for each call and filled from the profile's XML, so
                // no settings carry over between files.
                VSImageProcessing cmds = new VSImageProcessing();
                ((ImageProcessingCommands)cmds).FromXmlFile(profile);

                //Изменение PDCreator и PDProducer в pdf файлах
                cmds.PdfCreator = Service.Core.Properties.Resources.AppName + " - www.imaging-vendor.example";
                // Overrides the creator and producer metadata written into PDF output, whatever
                // the profile contains.
                cmds.PdfProducer = Service.Core.Properties.Resources.AppName + " - www.imaging-vendor.example";

                // The page size outputs are required by the ProcessFile signature and are not used
                // afterwards.
                int[] pageSizeS;
                float[] pageSizeF;

                try
                {
                    cmds.ProcessFile(inPath, outPath, out pageSizeS, out pageSizeF, true);
                    return true;
                }
                catch (Exception ex)
                {
                    // Only the exception message is passed back to the caller.
                    err = ex.Message;
                    return false;
                }
            }
            else
            {
                // The message includes the full profile path that was looked up, including the
                // ".ipx" extension.
                err = Service.Core.Properties.Resources.ProfileNotExist + ": " + profile;
                return false;
            }
        }
        #endregion
        /// <summary>
        /// Выбирает следующую задачу
        /// </summary>
        /// <returns></returns>
        internal Job GetNextJob()
        {
            // The whole scan and the claim happen under the Jobs lock, so two workers can never
            // claim the same job.
            lock (Jobs)
            {
                foreach (var job in Jobs.Values)
                {
                    // Eligible jobs are unclaimed, not stopped, and either never attempted or past
                    // their retry delay; for example, with CountAttempts 1, AllowedStartTime
                    // 10:00:05 and a current time of 10:00:03, the job is skipped for now.
                    if (!job.Working && job.Status != Job.JobStatus.Stopped && ((job.CountAttempts > 0 && job.AllowedStartTime <= DateTime.Now) || job.CountAttempts == 0))
                    {
                        // A job whose attempts are used up stays in the dictionary but is never
                        // handed out again.
                        if (job.CountAttempts < job.MaxAttempts)
                        {
                          
                            // Counter -1 marks a job that has no number yet, so retries keep the
                            // number from their first dispatch; for example, with Counters["A"] =
                            // 5, the job gets 5 and the stored value becomes 6.
                            if (job.Template.Contains("%COUNTER%") && job.Counter == -1)
                            {
                                lock (Counters)
                                {
                                    job.Counter = Counters[job.JobName];
                                    Counters[job.JobName] = Counters[job.JobName] + 1;
                                }
                            }

                            // Stamps the job with the current ProcessId.Id, which Start loads from
                            // the registry and CollectFiles saves back.
                            job.Id = ProcessId.Id;
                            // Setting Working while still inside the lock is what stops other
                            // workers from taking this job.
                            job.Working = true;
                            // The first eligible job in dictionary enumeration order is the one
                            // returned.
                            return job;                            
                        }
                    }
                }
            }
            // A null result makes the worker sleep for a second before asking again.
            return null;
        }

        /// <summary>
        /// Удаляет задачу
        /// </summary>
        /// <param name="job"></param>
        internal void RemoveJob(Job job)
        {
            lock (Jobs)
            {
                // The removal uses the same file path key that the job was added under.
                Jobs.Remove(job.FilePath);
            }
        }
        #region Работа с COM's


        //Инициализация ImageProcessor
        private static void InitVSImageProcessing()
        {
            // Must run before any VSImageProcessing command is used; Start calls it before
            // starting any thread.
            VSImageProcessing.Init("5IP", 0);
        }

        #endregion

        #region External functions
        //Запуск
        public void Start()
        {
            // Cleared so that a Start after a Stop lets the workers run again.
            ShouldStop = false;

            //Блок чистит временную папку
            string tempPath = Path.Combine(System.IO.Path.GetTempPath(), "GalviVel", Service.Core.Properties.Resources.AppName);
            // Deletes leftover temporary files from an earlier run; if the deletion fails, for
            // example because a file is in use, startup continues.
            if (Directory.Exists(tempPath))
            {
                try
                {
                    Directory.Delete(tempPath, true);
                }
                catch { }
            }

            //Считывает ID из реестра 
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(Service.Core.Properties.Resources.RegistryKey + Service.Core.Properties.Resources.AppName))
            {
                // CreateSubKey opens the key or creates it; when no LastJobID value is stored, ids
                // start at 1.
                ProcessId.Id = Convert.ToInt32(key.GetValue("LastJobID", 1));
            }

            // Initialized before the collector thread starts, so workers never see the library
            // uninitialized.
            InitVSImageProcessing();
            // The caller's culture is copied so that text formatted on this thread, such as event
            // timestamps, matches the thread that called Start.
            _collectFilesThread = new Thread(CollectFiles)
            {
                CurrentCulture = Thread.CurrentThread.CurrentCulture,
                CurrentUICulture = Thread.CurrentThread.CurrentUICulture
            };
            _collectFilesThread.Start();

            try
            {
                // A failure to set up this log does not stop the dispatcher from starting.
                Log2.Common.LogFileEx.Init("debug_log2");
            }
            catch { }
        }

        /// <summary>
        /// Остановка
        /// </summary>
        public void Stop()
        {
            // Workers see the flag only on their next loop pass, so a step already inside
            // ProcessOneStep runs to completion first.
            ShouldStop = true;

            if (_collectFilesThread != null)
            {
                // Polls every 100 ms and returns only after the collector has seen every worker
                // exit and has written the last job id to the registry.
                while (_collectFilesThread.IsAlive)
                {
                    Thread.Sleep(100);
                }
            }
        }

        /// <summary>
        /// Очистка заданий
        /// </summary>
        public void Clear()
        {
            // Only the queue is emptied; counters and tracked trigger files stay, and a worker
            // already holding a job keeps its reference to it.
            lock (Jobs)
            {
                Jobs.Clear();
            }
        }

        #endregion
        #region Functions that runs in thread of providers


        /// <summary>
        /// Функция потока сбора файлов
        /// </summary>
        private void CollectFiles()
        {
            //Запуск потоков сбора для различных типов для воркеров
            Thread[] jobThreads = new Thread[this.NumThreads];
            // Every worker runs ProcessJobs and draws from the same Jobs dictionary.
            for (int i = 0; i < NumThreads; i++)
            {
                jobThreads[i] = new Thread(ProcessJobs)
                {
                    CurrentCulture = Thread.CurrentThread.CurrentCulture,
                    CurrentUICulture = Thread.CurrentThread.CurrentUICulture
                };
                jobThreads[i].Start();
            }

            //Проверка остановленного потока
            while (true)
            {
                // The loop exits only when no worker is alive, which happens after ShouldStop is
                // set and each worker has flushed its pending events.
                bool getOut = true;
                for (int i = 0; i < NumThreads; i++)
                {
                    if (jobThreads[i].IsAlive)
                    {
                        getOut = false;
                        break;
                    }
                }
                if (getOut) break;
                // Checks worker liveness every half second.
                Thread.Sleep(500);
            }

            //После остановки потока, записывает в реестр id последней задачи
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(Service.Core.Properties.Resources.RegistryKey + Service.Core.Properties.Resources.AppName))
            {
                // Saves the id so that the next Start continues from this value instead of 1.
                key.SetValue("LastJobID", ProcessId.Id);
            }
        }

        //Создает задачи для воркеров       
        /// <summary>
        /// Добавить задачу в список
        /// </summary>
        /// <param name="listJobs">Набор job</param>
        public void CreateJobs(List<XmlJob> listJobs)
        {
            // An empty list leaves the queue unchanged.
            if (listJobs.Any())
            {
                // New jobs are gathered here and merged into Jobs at the end, so entries already
                // queued keep their state.
                Dictionary<string, Job> jobs = new Dictionary<string, Job>();                                                       //Основной контейнер для построения списка

                foreach (var xmlJob in listJobs)
                {
                    // Only the first starting value registered for a job name is kept, so a
                    // counter already in use is not reset.
                    AddStartedCounter(xmlJob.Name, xmlJob.Counter);                                                                 //Добавляет счетчики

                    // Several patterns can be given separated by commas; for example,
                    // "*.pdf,,*.tif" gives the two patterns "*.pdf" and "*.tif".
                    string[] filters = xmlJob.Filter.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);              //fix for several filters
                    List<Job> currentListJobs = new List<Job>();                                                                    //Контейнер работ, создается для каждого типа работы свой

                    // Trigger mode: only folders that hold a ".rd" file are scanned, and every job
                    // built there records that trigger's path.
                    if (xmlJob.UseTrigger)
                    {
                        // Looks for trigger files in the input folder, and also in its subfolders
                        // when ParseSubfolders is set.
                        foreach (string path in Directory.GetFiles(xmlJob.InFolder, "*.rd", xmlJob.ParseSubfolders ? SearchOption.AllDirectories : SearchOption.TopDirectoryOnly))
                        {
                            RegisterEmployerFile(path);
                            // The count taken before scanning shows whether this trigger's folder
                            // added any job.
                            int collected = currentListJobs.Count;
                            foreach (var filter in filters) //fix for several filters
                            {
                                // Scans the trigger's own directory instead of InFolder, and
                                // passes the trigger path so that finishing the job can delete the
                                // trigger.
                                AddFilesToList(xmlJob.Name, ref currentListJobs, Path.GetDirectoryName(path),
                                    xmlJob.OutFolder, xmlJob.Template,
                                    xmlJob.KeepSubfolderStructureForOutFolder, filter,
                                    xmlJob.ParseSubfolders, xmlJob.UseArchiveFolder, xmlJob.ArchiveFolder,
                                    xmlJob.KeepSubfolderStructureForArchive, xmlJob.ErrorsFolder, xmlJob.MaxAttempts,
                                    xmlJob.WaitingTime, xmlJob.Profile, path);
                            }
                            // When the trigger's folder gave no file, the trigger is deleted at
                            // once, provided no queued job still refers to it.
                            if (currentListJobs.Count == collected)
                            {
                                DeleteEmployerFile(path);
                            }
                        }
                    }
                    else
                    {
                        //fix for several filters
                        foreach (var filter in filters)
                        {
                            // Passes an empty trigger path, so finishing these jobs deletes no
                            // file.
                            AddFilesToList(xmlJob.Name, ref currentListJobs, xmlJob.InFolder,
                                xmlJob.OutFolder, xmlJob.Template,
                                xmlJob.KeepSubfolderStructureForOutFolder, filter, xmlJob.ParseSubfolders,
                                xmlJob.UseArchiveFolder, xmlJob.ArchiveFolder, xmlJob.KeepSubfolderStructureForArchive,
                                xmlJob.ErrorsFolder, xmlJob.MaxAttempts, xmlJob.WaitingTime, xmlJob.Profile, "");
                        }
                    }

                    // Drops files outside the configured date ranges before sorting, so sorting
                    // only handles files that will be queued.
                    FilterFiles(ref currentListJobs, xmlJob.SelectCreatedFrom, xmlJob.CreatedFrom, xmlJob.SelectCreatedTo, xmlJob.CreatedTo, xmlJob.SelectModifiedFrom, xmlJob.ModifiedFrom, xmlJob.SelectModifiedTo, xmlJob.ModifiedTo);
                    // The order of this list decides the order in which new jobs are added to the
                    // local dictionary.
                    SortList(ref currentListJobs, xmlJob.KindOfSort, xmlJob.Ascending);

                    foreach (var job in currentListJobs)
                    {
                        lock (Jobs)
                        {
                            // A file that is already queued is not added twice; if it is idle, it
                            // is reset so it gets a fresh set of attempts, and a job being worked
                            // on is left alone.
                            if (Jobs.ContainsKey(job.FilePath))
                            {
                                if (Jobs[job.FilePath].Working == false)
                                {
                                    Jobs[job.FilePath].Error = "";
                                    Jobs[job.FilePath].CountAttempts = 0;
                                    // Setting Collected also clears a Stopped status, which makes
                                    // the job eligible for GetNextJob again.
                                    Jobs[job.FilePath].Status = Job.JobStatus.Collected;
                                }
                            }
                            else
                            {
                                //fix for several filters
                                try
                                {
                                    // A path collected twice in one call, for example by
                                    // overlapping filters such as "*.tif" and "*.ti*", makes Add
                                    // throw; the duplicate is skipped and the first job is kept.
                                    jobs.Add(job.FilePath, job);
                                }
                                catch
                                {
                                    continue;
                                }
                            }
                        }
                    }
                }

                //Объединяет новый список с пришедшими
                try
                {
                    lock (Jobs)
                    {
                        // Existing entries come first, followed by new entries whose path is not
                        // already queued; ToList runs the ContainsKey checks before Jobs is
                        // cleared on the next line.
                        var merged = Jobs.Concat(jobs.Where(x => !Jobs.ContainsKey(x.Key))).ToList();      //объединяет и проверяет дубликаты в списках
                        // The queue is cleared and refilled from the merged list, still inside the
                        // lock, so no other thread sees it half built.
                        Jobs.Clear();
                        merged.ForEach(x => Jobs.Add(x.Key, x.Value));
                    }
                }
                catch
                {

                }
            }

        }

        /// <summary>
        /// Добавляет задачу в очередь
        /// </summary>
        /// <param name="xmljob">xml-работа с параметрами</param>
        /// <param name="file">Путь к файлу</param>
        /// <param name="triggerFile">Путь к триггерному файлу</param>
        public void CreateJobs(XmlJob xmljob, string file, string triggerFile = "")
        {
            // A null or blank path is ignored.
            if (string.IsNullOrWhiteSpace(file)) return;

            string filter = xmljob.Filter;                                                                          //Фильтр
            string extension = "";

            try
            {
                // If the extension can't be read from the path, the file is ignored.
                extension = Path.GetExtension(file).ToLower();
            }
            catch
            {
                return;
            }


            // A trigger file stands for the files in its folder rather than being queued itself.
            if (Path.GetExtension(file).ToLower() == ".rd")
            {

                // Registration and the folder scan happen under this lock, so two notifications
                // for the same trigger register and scan it only once; Monitor locks are
                // reentrant, so the nested lock in RegisterEmployerFile doesn't block.
                lock (_employerFiles)
                {
                    // A trigger that is already tracked is skipped entirely, so repeated
                    // notifications for it add no jobs.
                    if (!_employerFiles.ContainsKey(file))
                    {
                        RegisterEmployerFile(file);

                        string[] files = null;
                        try
                        {
                            // Joins the matches for each comma-separated pattern; a file matched
                            // by two patterns appears twice, and AddJob ignores the second copy.
                            files = filter.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries).SelectMany(f => //fix for several filters
                                Directory.GetFiles(Path.GetDirectoryName(file), f,
                                    xmljob.ParseSubfolders ? SearchOption.AllDirectories : SearchOption.TopDirectoryOnly)).ToArray();
                        }
                        catch
                        { }

                        // If nothing matched or the scan failed, the trigger is deleted right
                        // away.
                        if (files != null && files.Any())
                        {

                            foreach (var item in files)
                            {
                                if (!string.IsNullOrWhiteSpace(item))
                                {
                                    string ext = "";
                                    try
                                    {
                                        ext = Path.GetExtension(item).ToLower();
                                    }
                                    catch
                                    { continue; }
                                    if (allowedExts.Contains(ext))
                                    {
                                        // The trigger path is stored on the job, so the trigger is
                                        // kept until every job that refers to it has finished.
                                        Job job = new Job(xmljob.Name, xmljob.InFolder, item, xmljob.OutFolder,
                                            xmljob.Template,
                                            xmljob.KeepSubfolderStructureForOutFolder, xmljob.UseArchiveFolder,
                                            xmljob.ArchiveFolder,
                                            xmljob.KeepSubfolderStructureForArchive, xmljob.ErrorsFolder,
                                            xmljob.MaxAttempts,
                                            xmljob.WaitingTime, xmljob.Profile, Unlock, file);

                                        // The job is queued only if the file still exists, and a
                                        // path already in the queue is ignored.
                                        AddJob(job);

                                        //Добавить счетчик
                                        AddStartedCounter(xmljob.Name, xmljob.Counter);
                                    }
                                }
                            }

                        }
                        else
                        {
                            DeleteEmployerFile(file);
                        }
                    }
                }
            }
            else
            {
                // A file that is not a trigger is queued directly if its extension is allowed.
                if (allowedExts.Contains(extension))
                {
                    // No trigger path is stored, so finishing this job deletes no file.
                    Job job = new Job(xmljob.Name, xmljob.InFolder, file, xmljob.OutFolder, xmljob.Template,
                        xmljob.KeepSubfolderStructureForOutFolder, xmljob.UseArchiveFolder, xmljob.ArchiveFolder,
                        xmljob.KeepSubfolderStructureForArchive, xmljob.ErrorsFolder, xmljob.MaxAttempts,
                        xmljob.WaitingTime, xmljob.Profile, Unlock, "");

                    AddJob(job);

                    //Добавить счетчик
                    AddStartedCounter(xmljob.Name, xmljob.Counter);
                }
            }
        }


        /// <summary>
        /// Добавляет счетчик с начальным значением
        /// </summary>
        /// <param name="name">название</param>
        /// <param name="value">Счетчик</param>
        private void AddStartedCounter(string name, int value)
        {
            try
            {
                lock (Counters)
                {
                    // Add throws for a name that already has a counter, and that exception is
                    // swallowed, so the running value is kept; for example, a counter at 7 stays
                    // at 7 when a later call registers 1.
                    Counters.Add(name, value);
                }
            }
            catch
            { }
        }

        /// <summary>
        /// Добавить задачу в работу
        /// </summary>
        /// <param name="job"></param>
        private void AddJob(Job job)
        {
            lock (Jobs)
            {
                try
                {
                    // The file may vanish between the notification and this check; a missing file
                    // is never queued, and a duplicate path is ignored.
                    if (File.Exists(job.FilePath))
                    { Jobs.Add(job.FilePath, job); }
                }
                catch (ArgumentException) { }
            }
        }

        /// <summary>
        /// Добавляет файлы в список
        /// </summary>
        /// <param name="list">Контейнер для записи заданий</param>
        /// <param name="jobName">Имя работы</param>
        /// <param name="pathToInputFolder">Путь к входящей папке</param>
        /// <param name="outFolder"></param>
        /// <param name="template">Путь к конечной папки</param>
        /// <param name="keepSubfolderStructureForOutFolder">Параметр сохранения структуры в конечной папке</param>
        /// <param name="filter">Фильтр для сбора файлов</param>
        /// <param name="processSubfolders">сбор файлов в подпапках</param>
        /// <param name="useArchiveFolder">Использование архивной папки</param>
        /// <param name="pathArchiveFolder">Путь к архивной папке</param>
        /// <param name="keepSubfolderStructureForArchive">Параметр сохранения структуры в архивной папке</param>
        /// <param name="pathToErrorsFolder">Путь к папке с ошибками</param>
        /// <param name="maxAttempts">макс. попыток</param>
        /// <param name="waitingTime">Ожидание</param>
        /// <param name="profile">Профайл</param>
        /// <param name="triggerFile">Триггерный файл</param>
        private void AddFilesToList(string jobName, ref List<Job> list,
            string pathToInputFolder, string outFolder, string template,
            bool keepSubfolderStructureForOutFolder, string filter, bool processSubfolders,
            bool useArchiveFolder, string pathArchiveFolder,
            bool keepSubfolderStructureForArchive, string pathToErrorsFolder,
            int maxAttempts, int waitingTime, string profile, string triggerFile)
        {

            string[] files = null;

            try
            {
                // If the folder can't be read, for example because it doesn't exist, this filter
                // adds no jobs.
                files = Directory.GetFiles(pathToInputFolder, filter, processSubfolders ? SearchOption.AllDirectories : SearchOption.TopDirectoryOnly);
            }
            catch { }

            if (files != null)
            {
                foreach (var item in files)
                {
                    string ext = Path.GetExtension(item).ToLower();
                    if (allowedExts.Contains(ext))
                    {
                        // In trigger mode, pathToInputFolder is the trigger's directory rather
                        // than the configured InFolder.
                        Job job = new Job(jobName, pathToInputFolder, item, outFolder, template,
                            keepSubfolderStructureForOutFolder, useArchiveFolder, pathArchiveFolder,
                            keepSubfolderStructureForArchive, pathToErrorsFolder,
                            maxAttempts, waitingTime, profile, Unlock, triggerFile);
                        try
                        {
                            list.Add(job);
                        }
                        catch { }
                    }
                }
            }

        }


        //Выполняет фильтрацию списка файлов
        private static void FilterFiles(ref List<Job> listJob, bool selectCreatedFrom,
            DateTime createdFrom, bool selectCreatedTo, DateTime createdTo, bool selectModifiedFrom,
            DateTime modifiedFrom, bool selectModifiedTo, DateTime modifiedTo)
        {
            // The bounds are cut to whole minutes so that they match file times cut the same way;
            // for example, a bound of 10:15:40 becomes 10:15:00, and a file created at 10:15:59
            // counts as 10:15 and passes a "from" check.
            createdFrom = DeleteSeconds(createdFrom);
            createdTo = DeleteSeconds(createdTo);
            modifiedFrom = DeleteSeconds(modifiedFrom);
            modifiedTo = DeleteSeconds(modifiedTo);

            // After each RemoveAt, i is stepped back so that the next element, which has moved
            // into slot i, is still checked.
            for (int i = 0; i < listJob.Count; i++)
            {
                // File times are read only when one of the bounds in this pair is enabled.
                if (selectCreatedFrom | selectCreatedTo)
                {
                    DateTime cTime = File.GetCreationTime(listJob[i].FilePath);
                    //Сбрасывает секунды
                    cTime = new DateTime(cTime.Year, cTime.Month, cTime.Day, cTime.Hour, cTime.Minute, 0);

                    // The bounds are inclusive: a file whose minute equals the bound is kept.
                    if (selectCreatedFrom && DateTime.Compare(cTime, createdFrom) < 0)
                    {
                        listJob.RemoveAt(i); i--;
                        continue;
                    }

                    if (selectCreatedTo && DateTime.Compare(cTime, createdTo) > 0)
                    {
                        listJob.RemoveAt(i); i--;
                        continue;
                    }
                }

                // Reached only for an item that the creation-time checks kept.
                if (selectModifiedFrom | selectModifiedTo)
                {
                    DateTime mTime = File.GetLastWriteTime(listJob[i].FilePath);
                    mTime = new DateTime(mTime.Year, mTime.Month, mTime.Day, mTime.Hour, mTime.Minute, 0);

                    if (selectModifiedFrom && DateTime.Compare(mTime, modifiedFrom) < 0)
                    {
                        listJob.RemoveAt(i); i--;
                        continue;
                    }

                    if (selectModifiedTo && DateTime.Compare(mTime, modifiedTo) > 0)
                    {
                        // Last check for this item, so no continue is needed.
                        listJob.RemoveAt(i); i--;
                    }
                }

            }
        }

        /// <summary>
        /// Сбрасывает секунды
        /// </summary>
        /// <param name="dTime">Дата и время</param>
        /// <returns>Дата и время без секунд</returns>
        private static DateTime DeleteSeconds(DateTime dTime)
        {
            // Drops seconds and milliseconds; the result has DateTimeKind Unspecified, which
            // DateTime.Compare ignores.
            return new DateTime(dTime.Year, dTime.Month, dTime.Day, dTime.Hour, dTime.Minute, 0);
        }

        /// <summary>
        /// Сортировка списка файлов
        /// </summary>
        /// <param name="list">Список работ</param>
        /// <param name="kindOfSort">Тип сортировки(по времени, по имени)</param>
        /// <param name="ascending">Обратная / прямая сортировка</param>
        private static void SortList(ref List<Job> list, int kindOfSort, bool ascending)
        {
            lock (list)
            {
                switch (kindOfSort)
                {
                    // 0 sorts by DateAndTime and 1 by CurrentFileName; any other value leaves the
                    // list in collection order.
                    case 0:
                        if (ascending)
                        {
                            list.Sort((x, y) => x.DateAndTime.CompareTo(y.DateAndTime));
                        }
                        else
                        {
                            list.Sort((x, y) => y.DateAndTime.CompareTo(x.DateAndTime));
                        }

                        break;

                    case 1:

                        if (ascending)
                        {
                            // String.CompareTo uses the current culture, which is the culture
                            // copied onto these threads.
                            list.Sort((x, y) => x.CurrentFileName.CompareTo(y.CurrentFileName));
                        }
                        else
                        {
                            list.Sort((x, y) => y.CurrentFileName.CompareTo(x.CurrentFileName));
                        }

                        break;

                }
            }
        }

        /// <summary>
        /// Функция потока воркеров
        /// </summary>
        private void ProcessJobs()
        {
            // Keeps the events from the last failed attempt so that they are still written to the
            // log if the worker stops before the retry.
            List<string> eventLogsFromLastStep = new List<string>();
            while (true)
            {
                // A job is taken before the stop flag is checked.
                Job job = GetNextJob();  // Берет только из очереди работу
                // When stopping, events held back from a pending retry are recorded before the
                // worker exits.
                if (ShouldStop)
                {
                    foreach (var s in eventLogsFromLastStep)
                    {
                        lock (_errors) { _errors.Add(s); Log.AddRecord(LogPath, s); }
                    }
                    break;
                }
                // An empty queue makes the worker wait one second before asking again.
                if (job == null) { Thread.Sleep(1000); continue; }

                // Runs a single step; the job itself updates its Status, CountAttempts, Error and
                // Events.
                job.ProcessOneStep();

                //Работа была закончена
                if (job.Status == Job.JobStatus.Finished)
                {
                    // Records the job's events without adding an extra error record.
                    AddError(job, false);
                    eventLogsFromLastStep.Clear();
                    // The job is removed before its trigger is deleted, because DeleteEmployerFile
                    // keeps a trigger while any queued job refers to it.
                    RemoveJob(job);

                    DeleteEmployerFile(job.PathTriggerFile);
                }

                else if (job.Status == Job.JobStatus.Stopped)
                {
                    AddError(job, false);
                    eventLogsFromLastStep.Clear();
                    // A stopped job stays queued (GetNextJob skips it) but gives up its trigger
                    // reference first, so that DeleteEmployerFile doesn't count this job.
                    string pathTriggerFile = job.PathTriggerFile;
                    job.PathTriggerFile = "";
                    DeleteEmployerFile(pathTriggerFile);
                }
                //Превышено количество исполняемых очередей
                else if (job.CountAttempts >= job.MaxAttempts)
                {
                    // The attempts are used up: an ERROR record is added only when the job has an
                    // error message, and the job keeps its trigger reference, so the trigger is
                    // not deleted.
                    if (!string.IsNullOrWhiteSpace(job.Error))
                    {
                        AddError(job, true);
                        eventLogsFromLastStep.Clear();
                    }
                }
                else if (job.CountAttempts < job.MaxAttempts)
                {
                    lock (Jobs)
                    {
                        // Updates the queued entry only if the path is still present, for example
                        // not removed by Clear.
                        if (Jobs.ContainsKey(job.FilePath))
                        {
                            // With a WaitingTime of 30, the job becomes eligible again 30 seconds
                            // from now.
                            Jobs[job.FilePath].AllowedStartTime = DateTime.Now.AddSeconds(job.WaitingTime);
                            Jobs[job.FilePath].CountAttempts = job.CountAttempts;
                        }
                    }

                    eventLogsFromLastStep.Clear();
                    // This attempt's events replace the previous ones, ready to be recorded if the
                    // worker stops.
                    foreach (var errorRecord in job.Events)
                    {
                        lock (eventLogsFromLastStep)
                        {
                            eventLogsFromLastStep.Add(errorRecord.FullDescription);
                        }                       
                    }

                    // The job is released only after its retry time and attempt count are stored,
                    // so no worker can take it before its delay applies.
                    job.Working = false;
                }

            }
        }


        private void DeleteEmployerFile(string path)
        {
            // Only an existing file is considered; a blank or missing path does nothing.
            if (!string.IsNullOrWhiteSpace(path) && File.Exists(path))
            {
                // Takes _employerFiles before Jobs, the same order the single-file CreateJobs uses
                // when it calls AddJob.
                lock (_employerFiles)
                lock (Jobs)
                {
                    // The trigger survives while any queued job still refers to it.
                    if (!Jobs.Any(x => x.Value?.PathTriggerFile == path))
                    {
                        try
                        {
                            // Clears attributes such as read-only so that the delete can succeed.
                            File.SetAttributes(path, FileAttributes.Normal);
                            File.Delete(path);

                            lock (_employerFiles)
                            {
                                _employerFiles.Remove(path);
                            }
                        }
                        catch
                        {

                        }
                    }
                }
            }
        }
        /// <summary>
        /// Добавить ошибки в logfile
        /// </summary>
        /// <param name="job">Текущая работа</param>
        private void AddError(Job job, bool addJobError)
        {
            // When logging is off, nothing is recorded, including the job's own events.
            if (!IsUsingLog) return;

            if (addJobError)
            {
                // TypeMessage 1 marks this record as an error, which matters when LogType filters
                // by type.
                ErrorRecord error = new ErrorRecord()
                {
                    TypeMessage = 1,
                    DateTime = DateTime.Now.ToString(CultureInfo.CurrentCulture),
                    ErrorKeyword = "ERROR",
                    Id = job.Id,
                    InFilePath = job.FilePath,
                    JobName = job.JobName,
                    Profile = job.Profile,
                    ErrorMessage = job.Error,
                    Action = "",
                    EndFolderPath = ""
                };

                // The record is added to the job's own event list so that the loop below writes it
                // along with the other events.
                lock (job.Events)
                {
                    job.Events.Add(error);
                }
            }

            foreach (var err in job.Events)
            {
                // With LogType 0, every event is written; otherwise only events of that type are
                // written.
                if (LogType == 0 || LogType == err.TypeMessage)
                {
                    lock (_errors)
                    {
                        _errors.Add(err.FullDescription);
                        // The append and the file write happen under the same lock, so _errors and
                        // the log file list events in the same order.
                        Log.AddRecord(LogPath, err.FullDescription);
                    }

                }
            }
        }


        #endregion
    }
}
