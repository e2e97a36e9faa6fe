/*
 * Keeps a queue of file paths waiting to be processed, accepting only .pdf and .zip files and
 * holding each back until ProcessingDelay seconds have passed since it was queued. Each queue
 * method locks the queue list, and that lock also guards the filesDelay map of enqueue times.
 * Paths enter through QueueAddFile, readiness is checked with QueueHasFile or QueueGetFilesCount,
 * and ready files are taken or peeked with QueueGetFile.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;


namespace Service.Core
{
  public class Folder
  {
    /// <summary>
    /// Pending files in insertion order; also the lock object for the queue methods.
    /// </summary>
    private List<Folder.QueueFile> queue = new List<Folder.QueueFile>();
    /// <summary>
    /// Time each path was queued, keyed by the exact path string; entries are added and removed
    /// together with their queue entries.
    /// </summary>
    private Dictionary<string, DateTime> filesDelay = new Dictionary<string, DateTime>();
    /// <summary>
    /// Seconds a queued file must wait before it counts as ready; zero makes files ready at once.
    /// </summary>
    private int processingDelay;

    public int ProcessingDelay
    {
      get
      {
        return this.processingDelay;
      }
      set
      {
        if (this.processingDelay == value)
          return;
        this.processingDelay = value;
      }
    }

    public bool QueueHasFile()
    {
      lock (this.queue)
      {
        foreach (Folder.QueueFile queueFile in this.queue)
        {
          // A file counts as ready if it has no recorded time or has waited at least
          // ProcessingDelay seconds; e.g. with a delay of 5, a file queued 3 seconds ago is
          // skipped.
          if (this.filesDelay.ContainsKey(queueFile.FilePath) && (DateTime.Now - this.filesDelay[queueFile.FilePath]).TotalSeconds < this.processingDelay)
            continue;
          return true;
        }
      }
      return false;
    }

    public bool QueueAddFile(string filePath)
    {
      lock (this.queue)
      {
        Folder.QueueFile queueFile = new Folder.QueueFile(filePath);
        // List.Contains uses QueueFile's IEquatable Equals, so "A.pdf" and "a.PDF" count as one
        // path; a duplicate returns false and keeps its original timer.
        if (!this.queue.Contains(queueFile))
        {
          string extension = Path.GetExtension(filePath).ToLower();
          // Extensions are lowercased first, so ".PDF" is accepted too; any other extension falls
          // through and returns false.
          switch (extension)
          {
            case ".pdf":
            case ".zip":
              this.filesDelay[filePath] = DateTime.Now;
              this.queue.Add(queueFile);
              return true;
          }
            
        }
      }
      return false;
    }

    public void QueueClear()
    {
      lock (this.queue)
      {
        this.queue.Clear();
        this.filesDelay.Clear();
      }
    }

    public int QueueGetFilesCount()
    {
      lock (this.queue)
      {
        int count = 0;
        foreach (Folder.QueueFile queueFile in this.queue)
        {
          // Uses the same readiness test as QueueHasFile, counting only files whose delay has
          // elapsed.
          if (!this.filesDelay.ContainsKey(queueFile.FilePath) || (DateTime.Now - this.filesDelay[queueFile.FilePath]).TotalSeconds >= this.processingDelay)
            ++count;
        }
        return count;
      }
    }

    public Folder.QueueFile QueueGetFile(bool peek)
    {
      lock (this.queue)
      {
        Folder.QueueFile found = null;
        foreach (Folder.QueueFile queueFile in this.queue)
        {
          // Takes the first ready entry in insertion order; unlike QueueHasFile, an entry with no
          // recorded time is never picked.
          if (this.filesDelay.ContainsKey(queueFile.FilePath) && (DateTime.Now - this.filesDelay[queueFile.FilePath]).TotalSeconds >= this.processingDelay)
          {
            found = queueFile;
            break;
          }
        }
        // With peek true the file stays queued; otherwise it and its timestamp are removed, so the
        // next call moves on to another ready file.
        if (!peek && found != null)
        {
          if (this.filesDelay.ContainsKey(found.FilePath))
            this.filesDelay.Remove(found.FilePath);
          this.queue.Remove(found);
        }
        return found;
      }
    }

    /// <summary>
    /// Wraps a path with a lowercase copy so equality ignores case; List.Contains and List.Remove
    /// reach these Equals methods through IEquatable.
    /// </summary>
    public class QueueFile : IEquatable<Folder.QueueFile>, IEquatable<string>
    {
      private string filePath = "";
      private string lowerFilePath = "";

      public QueueFile(string filePath)
      {
        this.filePath = filePath;
        this.lowerFilePath = filePath.ToLower();
      }

      public string FilePath
      {
        get
        {
          return this.filePath;
        }
      }

      public string LowerFilePath
      {
        get
        {
          return this.lowerFilePath;
        }
      }

      public bool Equals(Folder.QueueFile other)
      {
        return other.lowerFilePath == this.lowerFilePath;
      }

            public bool Equals(string other)
      {
        // Lowercases the raw string before comparing, so any casing of the stored path matches.
        return other.ToLower() == this.lowerFilePath;
      }
    }
  }
}
