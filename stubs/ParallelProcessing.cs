// Working replacement for the outside folder watcher ProcessingFramework (not served by any registry).
// Start() polls each monitored folder and hands every matching file, present at start or arriving later,
// once to ProcessingFunction, running at most MaxThreads calls at once; a Block monitor hands on at most
// BlockSize files per pass. A file that is gone is forgotten, so a new file of the same name is handed on again.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;

namespace ProcessingFramework
{
    public enum FolderMonitorType
    {
        Trigger,
        Block
    }

    public class FolderMonitor
    {
        public FolderMonitorType MonitorType { get; set; }

        public int BlockSize { get; set; }

        public string RootFolder { get; set; }

        public bool Subfolders { get; set; }

        public string Filter { get; set; }
    }

    public class ParallelProcessing
    {
        private const int PollInterval = 500;
        private readonly HashSet<string> _handedOn = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        private Semaphore _slots;
        private Thread _poller;
        private volatile bool _stopping;

        public int MaxThreads { get; set; }

        public FolderMonitor[] MonitoredFolders { get; set; }

        public Action<FolderMonitor, string> ProcessingFunction { get; set; }

        public void Start()
        {
            _stopping = false;
            _slots = new Semaphore(Math.Max(1, MaxThreads), Math.Max(1, MaxThreads));
            _poller = new Thread(Poll) { IsBackground = true };
            _poller.Start();
        }

        public void Stop(int ms)
        {
            _stopping = true;
            if (_poller != null)
                _poller.Join(ms);
        }

        private void Poll()
        {
            while (!_stopping)
            {
                var present = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
                foreach (var monitor in MonitoredFolders)
                {
                    var files = FindFiles(monitor).ToList();
                    present.UnionWith(files);
                    var fresh = files.Where(f => !_handedOn.Contains(f));
                    if (monitor.MonitorType == FolderMonitorType.Block)
                        fresh = fresh.Take(Math.Max(1, monitor.BlockSize));
                    foreach (var file in fresh.ToList())
                    {
                        if (_stopping)
                            return;
                        _handedOn.Add(file);
                        HandOn(monitor, file);
                    }
                }
                _handedOn.IntersectWith(present);
                Thread.Sleep(PollInterval);
            }
        }

        private IEnumerable<string> FindFiles(FolderMonitor monitor)
        {
            var option = monitor.Subfolders ? SearchOption.AllDirectories : SearchOption.TopDirectoryOnly;
            var filters = (monitor.Filter ?? "*").Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
            try
            {
                return filters.SelectMany(f => Directory.GetFiles(monitor.RootFolder, f.Trim(), option)).Distinct().OrderBy(f => f).ToList();
            }
            catch (IOException)
            {
                return new string[0];
            }
            catch (UnauthorizedAccessException)
            {
                return new string[0];
            }
        }

        private void HandOn(FolderMonitor monitor, string file)
        {
            _slots.WaitOne();
            ThreadPool.QueueUserWorkItem(_ =>
            {
                try
                {
                    ProcessingFunction(monitor, file);
                }
                catch
                {
                }
                finally
                {
                    _slots.Release();
                }
            });
        }
    }
}
