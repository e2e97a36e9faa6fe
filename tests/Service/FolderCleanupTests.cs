/*
 * Tests GCFolder's folder cleanup jobs. The first test deletes a job's folder before
 * DeleteStructure runs and expects the job to end as finished. The second runs CreateJobs and
 * Clear on the test thread while a worker thread loops on GetNextFolder, and expects the worker
 * never to throw.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using GarbageCollection.Folder;
using Xunit;

namespace ImageProcessing_FM.Tests
{
    public class FolderCleanupTests
    {
        [Fact]
        public void CleanupOfARemovedFolderEndsWithoutAnError()
        {
            using (var host = new ServiceHost())
            {
                var gc = new GCFolder();
                string input = host.Dir("in");
                Directory.CreateDirectory(Path.Combine(input, "sub"));
                // The second path is never created, so the job list holds one existing folder and
                // one missing folder; the job is then looked up by its input path.
                gc.CreateJobs(new List<string> { input, Path.Combine(host.Root, "missing") });

                // The whole tree is removed before DeleteStructure runs, so the cleanup finds
                // nothing to delete and must still reach finished.
                Directory.Delete(input, true);
                gc.folders[input].DeleteStructure();
                Assert.Equal(Folder.jobStatus.finished, gc.folders[input].Status);
            }
        }

        [Fact]
        public void ClearWaitsWhileAWorkerLooksForTheNextFolder()
        {
            using (var host = new ServiceHost())
            {
                var gc = new GCFolder();
                var dirs = Enumerable.Range(0, 50).Select(i => host.Dir("d" + i)).ToList();
                Exception error = null;
                bool done = false;
                var worker = new Thread(() =>
                {
                    try { while (!done) gc.GetNextFolder(); }
                    catch (Exception ex) { error = ex; }
                });
                worker.Start();
                // Up to 200 rounds of refilling and clearing the 50 jobs overlap with the worker's
                // lookups. The loop ends early once the worker has caught an exception.
                for (int i = 0; i < 200 && error == null; i++)
                {
                    gc.CreateJobs(dirs);
                    gc.Clear();
                }
                done = true;
                worker.Join();
                Assert.Null(error);
            }
        }
    }
}
