using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace GarbageCollection.Folder
{
    /// <summary>
    /// Garbage collection for Folder holders. 
    /// </summary>
    public class GCFolder
    {
        /* SECTION => GLOBALS*/
        
        /// <summary>
        /// If it required to stop the delete functions, as killing it when active. 
        /// </summary>
        public bool shouldStop;

        /// <summary>
        /// Number of threads you would use, by default is 1. 
        /// </summary>
        public int MaxThreads = 1; 

        /// <summary>
        /// Shared dictionary for all different folders being deleted and ready to delete.
        /// </summary>
        public Dictionary<string, Folder> folders = new Dictionary<string, Folder>();

        /// <summary>
        /// If used in any watchdog function.
        /// </summary>
        private System.Threading.Thread DeletingFolders = null;

        /// <summary>
        /// If used in any watchdog function.
        /// </summary>
        private System.Threading.Thread DeletingPFLs = null;

        /*SECTION => PUBLIC FUNCTIONS THAT ARE EXPOSED TO USAGE*/

        /// <summary>
        /// Starting the garbage collector. 
        /// </summary>
        public void Start()
        {
            // This thread starts MaxThreads workers and ends only when all of them have ended.
            this.DeletingFolders = new System.Threading.Thread(ThreadsToDeleteFolders);
            this.DeletingFolders.Start();
        }

        /// <summary>
        /// Stops the garbage collector. 
        /// </summary>
        public void Stop()
        {
            // The flags are set first, so workers leave their loops and running DeleteStructure
            // passes break. Then it waits, then it clears. The caller is blocked until then.
            this.shouldStop = true;
            lock (this.folders)
            {
                foreach (var folder in this.folders.Values)
                    folder.shouldStop = true;
            }

            if (this.DeletingFolders != null)
            {
                // Once the coordinator has ended, no worker touches folders any more.
                while (this.DeletingFolders.IsAlive)
                    System.Threading.Thread.Sleep(100);
                
                while (this.DeletingPFLs != null && this.DeletingPFLs.IsAlive)
                    System.Threading.Thread.Sleep(100);                
            }

            // Unfinished jobs are dropped; after the next Start they need a new CreateJobs.
            lock (this.folders)
            {
                this.folders.Clear();
            }

            // Reset so that a later Start does not stop at once.
            this.shouldStop = false;
        }

        /// <summary>
        /// Threads to delete the folders, uses a very simple MaxThreads construction for this. 
        /// </summary>
        private void ThreadsToDeleteFolders()
        {
            // Read once per Start. With 0, no worker runs and nothing is deleted; a negative value
            // makes the array allocation throw on this thread.
            int ThreadsToStart = this.MaxThreads;
            System.Threading.Thread[] threads = new System.Threading.Thread[ThreadsToStart];

            for (int i = 0; i < ThreadsToStart; i++)
            {
                threads[i] =
                    new System.Threading.Thread(
                        DeleteFolderStructure);
                threads[i].Start();
            }
            bool waitAgain = true;
            // Polls every 500 ms until no worker is alive.
            while (true)
            {
                waitAgain = true;
                for (int i = 0; i < ThreadsToStart; i++)
                {
                    if (threads[i].IsAlive == true)
                    {
                        waitAgain = false;
                        break;
                    }
                }

                if (waitAgain == true)
                {
                    break;
                }
                System.Threading.Thread.Sleep(500);
            }
        }

        /// <summary>
        /// The core function that deletes the folder structure. 
        /// </summary>
        private void DeleteFolderStructure()
        {
            // A picked folder is worked to the end of its DeleteStructure call before shouldStop
            // is checked. Idle workers poll every 500 ms.
            while (true)
            {
                Folder curFolder = GetNextFolder();
                if (curFolder != null)
                {
                    curFolder.DeleteStructure();
                }

                if (this.shouldStop)
                {

                    if (curFolder != null)
                    {
                        curFolder.shouldStop = true;
                        break;
                    }
                    else
                    {
                        break; 
                    }
                }
                System.Threading.Thread.Sleep(500);
            }
        }
        /// <summary>
        /// Pick the next folder that ready to be deleted, uses a “working” flag to be protected from two threads working on the same folder
        /// </summary>
        /// <returns></returns>
        internal Folder GetNextFolder()
        {
            // Under the lock, testing and setting Working is one step, so two workers never get
            // the same folder. Finished folders stay in the dictionary but are skipped.
            lock (this.folders)
            {
                foreach(var folder in  this.folders.Values)
                {
                    if (folder.Working == false &&
                        folder.Status != Folder.jobStatus.finished)
                    {
                        folder.Working = true;
                        return folder;
                    }
                }
            }

            return null;  
        }


        /// <summary>
        /// Clears all the content inside the garbage collector. 
        /// </summary>
        public void Clear()
        {
            lock (this.folders)
            {
                folders.Clear();
            }
        }

        /// <summary>
        /// React as user triggered the request of delete the folders, notice use lock to protect any race conditions between different threads. 
        /// </summary>
        /// <param name="listFolders"></param>
        public void CreateJobs(List<string> listFolders)
        {
            // A path already present makes Add throw, and the catch marks it refresh. It is then
            // rescanned and, if it was finished, can be picked again. A path whose Folder cannot
            // be built is not in the dictionary, so the indexer also throws and the path is
            // skipped without notice.
            if (this.folders != null )
            {
                for (int i = 0; i < listFolders.Count; i++)
                {
                    try
                    {
                        Folder f = new Folder(listFolders[i]);
                        lock(this.folders)
                        {
                            this.folders.Add(listFolders[i], f);
                        }
                    }
                    catch
                    {
                        lock (this.folders)
                        {
                            try
                            {
                                this.folders[listFolders[i]].Status = Folder.jobStatus.refresh;
                            }
                            catch
                            {

                            }
                        }
                    }
                }
            }
        }
    }
    /// <summary>
    /// Class that represents a single folder being deleted. 
    /// </summary>
    public class Folder
    {
        /// <summary>
        /// collected means waiting or in progress; finished is not picked again unless set to
        /// refresh; refresh asks for a rescan on the next pass.
        /// </summary>
        internal enum jobStatus { collected = 0, finished, refresh }

        /// <summary>
        /// Maximum number of passes before the job is released.
        /// </summary>
        private const int MaxAttempt = 10;

        /// <summary>
        /// If the deletion of this folder should stop.
        /// </summary>
        internal bool shouldStop;

        /// <summary>
        /// Auto-property that indicates the parent folder path.
        /// </summary>
        internal string ParentFolder { get; set; }

        /// <summary>
        /// List of folders already collected within the structure
        /// </summary>
        private List<ChildFolders> Listfolders = new List<ChildFolders>();

        /// <summary>
        /// If the thread is actively monitoring this folder
        /// </summary>
        internal bool Working { get; set; }

        /// <summary>
        /// Determines a job status, which is being new or done. 
        /// </summary>
        internal jobStatus Status { get; set; }


        /// <summary>
        /// The collection of directories found as child for the parent folder, just once collected with success. 
        /// </summary>
        private DirectoryInfo[] dirs { get; set; }

        /// <summary>
        /// Constructor of the class, instantiate it only by the class owner
        /// </summary>
        internal Folder(string path)
        {
            DirectoryInfo DiRoot = new DirectoryInfo(path);
            this.ParentFolder = path;
            // Throws for a missing or unreadable path, so such a path never gets a Folder.
            this.dirs = DiRoot.GetDirectories();
            this.Working = false;
            this.Status = jobStatus.collected;
        }


        /// <summary>
        /// Find all the folder structure. 
        /// </summary>
        /// <param name="path"></param>
        public void GetFolders(string path)
        {
            // Depth-first. Adds every subfolder below path but not path itself, so the root folder
            // is never deleted.
            DirectoryInfo DiRoot = new DirectoryInfo(path);
            DirectoryInfo[] children;
            try
            {
                children = DiRoot.GetDirectories();
            }
            catch
            {
                return; // removed or not readable: nothing to collect
            }

            foreach (var di in children)
            {
                // A child removed since the listing is skipped.
                if (Directory.Exists(di.FullName) == true)
                {
                    ChildFolders child = new ChildFolders(di.FullName);
                    Listfolders.Add(child);
                    GetFolders(di.FullName);
                }
            }

        }

        /// <summary>
        /// Delete structure folder
        /// </summary>
        internal void DeleteStructure()
        {
            Listfolders.Clear(); 
            GetFolders(this.ParentFolder);
            // Deepest first, so children come before their parent within a pass; for example,
            // level 3 C:\a\b\c comes before level 2 C:\a\b.
            Listfolders.Sort((x, y) => y.level.CompareTo(x.level));

            // One attempt per pass, with 500 ms between passes, so about 5 s. Then the job is
            // released as collected and not Working, and GetNextFolder can hand it out again with
            // a fresh count.
            int attempt = 0; 
            while (true)
            {
                attempt++; 
                if (attempt > MaxAttempt)
                {
                    this.Working = false;
                    this.Status = jobStatus.collected; 
                    break; 
                }
                // The rescan picks up folders created since. attempt goes back to 0, so this pass
                // is not counted and ten more follow.
                if(this.Status == jobStatus.refresh)
                {
                    Listfolders.Clear(); 
                    GetFolders(this.ParentFolder);
                    Listfolders.Sort((x, y) => y.level.CompareTo(x.level));
                    Status = jobStatus.collected;
                    attempt = 0; 
                }

                // Checked before any deletion in the pass.
                if (shouldStop ||
                    Status == jobStatus.finished)
                {
                    this.Working = false;
                    break;
                }

                // An empty list, at the start or once every subfolder is gone, marks the job
                // finished.
                if(Listfolders.Count == 0)
                {
                    Status = jobStatus.finished; 
                }
                if(Listfolders.Count > 0)
                {
                    // RemoveAt followed by i-- keeps the loop on the item that moved into slot i.
                    for (int i = 0; i < Listfolders.Count; i++)
                    {
                        ChildFolders item = Listfolders[i];
                        if (item.deleted == false)
                        {
                            DirectoryInfo di = null;
                            try
                            {
                                // A path that DirectoryInfo rejects stays in the list and is
                                // retried each pass.
                                di = new DirectoryInfo(item.fullPath);
                                
                            }
                            catch
                            {
                                //keep the folder into the list 
                                continue; 
                            }

                            FileInfo[] fi = null; 
                            if (di != null)
                            {
                                try
                                {
                                    // DirectoryNotFoundException means the folder is already gone,
                                    // so it leaves the list. Other errors, such as denied access,
                                    // keep it for the next pass.
                                    fi = di.GetFiles();
                                }
                                catch (DirectoryNotFoundException)
                                {
                                    // means folder was already deleted
                                    item.deleted = true;
                                    Listfolders.RemoveAt(i);
                                    i--;
                                    continue;
                                }
                                catch
                                {
                                    //keep the folder into the list 
                                    continue;
                                }
                            }

                            // Only folders with no files are deleted, and files are never removed.
                            // A folder that still holds files stays until they go.
                            if(fi.Length == 0)
                            {
                                try
                                {
                                    // Non-recursive: it throws while subfolders remain or while
                                    // the folder is in use, and the item is retried next pass.
                                    Directory.Delete(item.fullPath, false);
                                    item.deleted = true;
                                    Listfolders.RemoveAt(i);
                                    i--;
                                    continue;
                                }
                                catch
                                {
                                    // insanely locked
                                }
                            }
                                
                        }
                    }
                }
                System.Threading.Thread.Sleep(500);
            }
        }
    }

    /// <summary>
    /// For well-collected fields as for directory struct iteration. 
    /// </summary>
    public class ChildFolders
    {
        public ChildFolders(string path)
        {
            this.fullPath = path;
            // Depth is the number of backslashes in the path.
            this.level = Level(path, "\\");
            this.deleted = false;
        }

        internal string fullPath;

        internal int level;

        private int Level(string s, string s0 = "\\")
        {
            // Counts s0 by the length difference: "C:\x\y" is 6 long and 4 without '\', so (6 - 4)
            // / 1 = 2.
            return (s.Length - s.Replace(s0, "").Length) / s0.Length;
        }

        /// <summary>
        /// Set once the folder is removed; removed items also leave Listfolders.
        /// </summary>
        internal bool deleted; 
    }
}
