/*
 * Moves one input file through staged processing: copy into a per-job temp folder and optionally
 * into an archive, run image processing through JobsDispatcher, copy the result to the output
 * folder, then delete the source. The constructor resolves the output and archive folders from
 * templates and sets Status to Collected. Each ProcessOneStep call advances Status from Collected
 * through Archived and Processed to Finished, or to Stopped on failure. Failures are stored
 * through the Error setter, which increments CountAttempts, while each successful stage sets it
 * back to zero. Events collects ErrorRecords under a lock for the job's owner to read.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using Service.Core.Properties;

namespace Service.Core
{
public class Job
  {
    /// <summary>
    /// Log entries produced by this job; writes go through AddRecordToLog, which locks the list.
    /// </summary>
    internal List<ErrorRecord> Events = new List<ErrorRecord>();
    private int _maxAttempts;
    private int _waitingTime;
    private string _error;
    internal DateTime AllowedStartTime;

    internal string JobName { get; set; }

    internal int Id { get; set; }

    internal string InputFolder { get; set; }

    internal string OutputFolder { get; set; }

    internal string FilePath { get; set; }

    internal string CurrentFileName { get; set; }

    internal string Template { get; set; }

    internal DateTime DateAndTime { get; set; }

    internal bool UseArchiveFolder { get; set; }

    internal string ArchiveFolder { get; set; }

    internal string ErrorsFolder { get; set; }

    internal int MaxAttempts
    {
      get
      {
        // Zero or negative configured values fall back to a single attempt.
        if (this._maxAttempts > 0)
          return this._maxAttempts;
        return 1;
      }
      set
      {
        this._maxAttempts = value;
      }
    }

    internal int WaitingTime
    {
      get
      {
        // Zero or negative configured values fall back to 10.
        if (this._waitingTime > 0)
          return this._waitingTime;
        return 10;
      }
      set
      {
        this._waitingTime = value;
      }
    }

    internal int CountAttempts { get; set; }

    /// <summary>
    /// Substituted for %COUNTER% in NewName; the constructor sets it to -1.
    /// </summary>
    internal int Counter { get; set; }

    internal bool Unlock { get; set; }

    internal string PathTriggerFile { get; set; }

    /// <summary>
    /// Names this job's own temp subfolder, so two jobs on files with the same name work in
    /// separate folders.
    /// </summary>
    private string Guid { get; set; }

    /// <summary>
    /// Stamps the record with the current time in the current culture and this job's Id; in this
    /// class typeMessage 1 marks errors and 2 marks events.
    /// </summary>
    private void AddRecordToLog(int typeMessage, string errorKeyword, string shortText, string inFile, string jobName, string profile, string errorMessage, string action, string endFolder)
    {
      lock (this.Events)
        this.Events.Add(new ErrorRecord()
        {
          TypeMessage = typeMessage,
          DateTime = DateTime.Now.ToString(CultureInfo.CurrentCulture),
          ErrorKeyword = errorKeyword,
          ShortText = shortText,
          InFilePath = inFile,
          JobName = jobName,
          Id = this.Id,
          Profile = profile,
          ErrorMessage = errorMessage,
          Action = action,
          EndFolderPath = endFolder
        });
    }

    /// <summary>
    /// Expands each %...% tag in template, then replaces characters invalid in file names, and
    /// optionally in paths, with underscores. Example: template "%ORIGNAME%_%DATE%.%ORIGEXT%" with
    /// fullName "scan.pdf" gives "scan_" plus today's date as yyyy.MM.dd plus ".pdf". Tags are
    /// replaced in the array's order, and unknown tags are left as written.
    /// </summary>
    private string NewName(string fullName = "", string template = "", bool checkFileName = true, bool checkPath = false)
    {
      foreach (string tag in new string[]
      {
        "%DATE%",
        "%TIME%",
        "%COUNTER%",
        "%ORIGNAME%",
        "%ORIGEXT%",
        "%JOB_NAME%",
        "%PROFILE%"
      })
      {
        switch (tag)
        {
          case "%DATE%":
            template = template.Replace(tag, DateTime.Now.ToString("yyyy.MM.dd"));
            break;
          case "%ORIGEXT%":
            // Extension without its dot, e.g. "pdf" from "scan.pdf"; empty when fullName has no
            // extension.
            template = template.Replace(tag, Path.GetExtension(fullName).Replace(".", ""));
            break;
          case "%ORIGNAME%":
            template = template.Replace(tag, Path.GetFileNameWithoutExtension(fullName));
            break;
          case "%PROFILE%":
            template = template.Replace(tag, this.Profile);
            break;
          case "%TIME%":
            template = template.Replace(tag, DateTime.Now.ToString("HH.mm.ss.fff"));
            break;
          case "%COUNTER%":
            template = template.Replace(tag, this.Counter.ToString());
            break;
          case "%JOB_NAME%":
            template = template.Replace(tag, this.JobName);
            break;
        }
      }
      // Path separators are invalid file-name characters, so with checkFileName a template like
      // "a/b" becomes "a_b", a single file name.
      if (checkFileName)
        template = Path.GetInvalidFileNameChars().Aggregate(template, (current, invalidChar) => current.Replace(invalidChar.ToString(), "_"));
      if (checkPath)
        template = Path.GetInvalidPathChars().Aggregate(template, (current, invalidChar) => current.Replace(invalidChar.ToString(), "_"));
      return template;
    }

    /// <summary>
    /// Takes the same fields as AddRecordToLog but returns the formatted line instead of storing
    /// it; ProcessOneStep writes it into the .err file.
    /// </summary>
    private string FullErrorRecord(int typeMessage, string errorKeyword, string shortText, string inFile, string jobName, string profile, string errorMessage, string action, string endFolder)
    {
      return new ErrorRecord()
      {
        TypeMessage = typeMessage,
        DateTime = DateTime.Now.ToString(CultureInfo.CurrentCulture),
        ErrorKeyword = errorKeyword,
        ShortText = shortText,
        InFilePath = inFile,
        JobName = jobName,
        Id = this.Id,
        Profile = profile,
        ErrorMessage = errorMessage,
        Action = action,
        EndFolderPath = endFolder
      }.FullDescription;
    }

    internal string Error
    {
      get
      {
        return this._error;
      }
      set
      {
        // Every assignment counts as one attempt, even if the same text is assigned again.
        this._error = value;
        ++this.CountAttempts;
      }
    }

    internal bool Working { get; set; }

    internal Job.JobStatus Status { get; set; }

    internal string Profile { get; set; }

    internal Job(string jobName, string inputFolder, string filePath, string outputFolder, string template, bool keepSubfolderStructureForOutFolder, bool useArchiveFolder, string pathArchiveFolder, bool keepSubfolderStructureForArchive, string pathToErrorsFolder, int maxAttempts, int waitingTime, string profile, bool unlock, string pathTriggerFile)
    {
      this.InputFolder = inputFolder;
      this.OutputFolder = outputFolder;
      this.PathTriggerFile = pathTriggerFile;
      this.FilePath = filePath;
      this.CurrentFileName = Path.GetFileName(filePath);
      this.DateAndTime = File.GetLastWriteTime(filePath);
      this.Template = template;
      this.UseArchiveFolder = useArchiveFolder;
      this.ErrorsFolder = pathToErrorsFolder;
      this.Profile = profile;
      this.MaxAttempts = maxAttempts;
      this.WaitingTime = waitingTime;
      this.JobName = jobName;
      this.Unlock = unlock;
      // Mirrors the file's subfolder below inputFolder under the archive root: e.g. input In, file
      // In\a\x.pdf and archive root Arc give Arc\a. The match is a plain, case-sensitive string
      // replace.
      if (keepSubfolderStructureForArchive)
      {
        string archiveRoot = Main.NewName("", pathArchiveFolder, profile, jobName, false, true);
        this.ArchiveFolder = Path.GetDirectoryName(filePath.Replace(inputFolder, archiveRoot));
        Main.TryCreateDirectory(this.ArchiveFolder, true, false);
      }
      else
        this.ArchiveFolder = Main.NewName("", pathArchiveFolder, profile, jobName, false, true);
      this.Counter = -1;
      // Output gets the same subfolder mirroring as the archive above.
      if (keepSubfolderStructureForOutFolder)
      {
        string outputRoot = Main.NewName("", outputFolder, profile, jobName, false, true);
        this.OutputFolder = Path.GetDirectoryName(filePath.Replace(inputFolder, outputRoot));
        Main.TryCreateDirectory(this.OutputFolder, true, false);
      }
      else
      {
        this.OutputFolder = Main.NewName("", outputFolder, profile, jobName, false, true);
      }
      // Every job starts at Collected, the first stage ProcessOneStep handles.
      this.Status = Job.JobStatus.Collected;
      this.Working = false;
      this._error = "";
      // Trim strips braces, though NewGuid().ToString() produces none in its default format.
      this.Guid = System.Guid.NewGuid().ToString().Trim('{', '}');
    }

    /// <summary>
    /// A file counts as locked when it can't be opened for writing; any exception, including a
    /// missing file or denied access, returns true.
    /// </summary>
    public static bool IsLocked(string filePath)
    {
      try
      {
        FileStream fileStream = File.Open(filePath, FileMode.Open, FileAccess.Write);
        fileStream.Close();
        return false;
      }
      catch
      {
        return true;
      }
    }

    /// <summary>
    /// The three status blocks run in order within one call, so a job that copies, processes and
    /// publishes cleanly reaches Finished in a single call. A failure either returns early or
    /// leaves Status at the stage a later call resumes from.
    /// </summary>
    internal void ProcessOneStep()
    {
      string filePath = this.FilePath;
      // Per-job working folder under the system temp path; the source copy goes here and the
      // processed output into its result subfolder.
      string tempFolder = Path.Combine(Path.GetTempPath(), "GalviVel", Resources.AppName, this.Guid);
      string resultFolder = Path.Combine(tempFolder, "result");
      string inFile = Path.Combine(tempFolder, Path.GetFileName(filePath));
      // Without a template the output keeps the source file name; otherwise NewName expands the
      // template against the current file name.
      string outName = string.IsNullOrWhiteSpace(this.Template) ? Path.GetFileName(filePath) : this.NewName(this.CurrentFileName, this.Template);
      if (outName == null)
        outName = "";
      string outFile = Path.Combine(resultFolder, outName);
      // If Main.CreateDirectoryForFile reports failure for the result folder, the attempt is
      // recorded through Error and no stage runs.
      if (!Main.CreateDirectoryForFile(outFile, false))
      {
        this.Error = Resources.FolderNotExist;
        return;
      }
      if (this.Status == Job.JobStatus.Collected)
      {
        if (File.Exists(filePath))
        {
          try
          {
            // Clears a read-only flag so the write-open lock test below and the final delete can
            // succeed; a failure here records an attempt, but the lock test still runs.
            if ((File.GetAttributes(filePath) & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
              File.SetAttributes(filePath, FileAttributes.Normal);
          }
          catch
          {
            this.Error = Resources.FileIsBlocked;
          }
        }
        // A locked source leaves Status at Collected, so a later call retries the copy.
        if (Job.IsLocked(filePath))
        {
          this.Error = Resources.FileIsBlocked;
        }
        else
        {
          try
          {
            // Overwrite is on so that retrying this stage doesn't fail on a copy left by an
            // earlier attempt.
            File.Copy(this.FilePath, inFile, true);
            this.AddRecordToLog(2, "EVENT", Resources.eventCopied, this.FilePath, this.JobName, this.Profile, "Ok", "", tempFolder);
            this.CountAttempts = 0;
          }
          catch (Exception ex)
          {
            this.Error = ex.Message;
            return;
          }
          if (this.UseArchiveFolder)
          {
            string archivePath = Path.Combine(this.ArchiveFolder, this.CurrentFileName);
            try
            {
              string eventText = Resources.eventCopied;
              // An existing archive copy is made writable first so File.Copy can replace it, and
              // the logged event reports the overwrite instead.
              if (File.Exists(archivePath))
              {
                eventText = Resources.FileIsOverwritten;
                File.SetAttributes(archivePath, FileAttributes.Normal);
              }
              if (Main.TryCreateDirectory(this.ArchiveFolder, true, false))
              {
                File.Copy(filePath, archivePath, true);
                this.AddRecordToLog(2, "EVENT", eventText, this.FilePath, this.JobName, this.Profile, "Ok", "", this.ArchiveFolder);
                this.Status = Job.JobStatus.Archived;
                this.CountAttempts = 0;
              }
              else
              {
                // An archive folder that can't be created stops the job without going through
                // Error, so CountAttempts is not increased.
                this.Status = Job.JobStatus.Stopped;
                this.AddRecordToLog(1, "ERROR", Resources.FolderNotExist + ": " + this.ArchiveFolder, this.FilePath, this.JobName, this.Profile, "", "", "");
              }
            }
            catch (Exception ex)
            {
              this.Error = ex.Message;
              return;
            }
          }
          else
          {
            // Without archiving, the job goes straight to processing in this same call.
            this.Status = Job.JobStatus.Archived;
            this.CountAttempts = 0;
          }
        }
      }
      if (this.Status == Job.JobStatus.Archived)
      {
        try
        {
          bool failed = false;
          string error = "";
          try
          {
            // ImageProcess reads the temp copy and writes outFile; a false result and an exception
            // both mark the job failed and Stopped.
            if (!JobsDispatcher.ImageProcess(inFile, outFile, this.Profile, out error))
            {
              // The reported action depends on whether the errors folder already exists at this
              // point.
              string shortText = Directory.Exists(this.ErrorsFolder) ? Resources.MovedToErrorFolder : Resources.FileIsSkipped;
              this.AddRecordToLog(1, "ERROR", Resources.strErrorProcessing + ". " + error, this.FilePath, this.JobName, this.Profile, shortText, "", "");
              failed = true;
              this.Status = Job.JobStatus.Stopped;
            }
          }
          catch (Exception ex)
          {
            failed = true;
            error = ex.Message;
            this.Status = Job.JobStatus.Stopped;
            this.AddRecordToLog(1, "ERROR", Resources.strErrorProcessing, this.FilePath, this.JobName, this.Profile, ex.Message, string.IsNullOrWhiteSpace(this.ErrorsFolder) ? "" : Resources.MovedToErrorFolder, this.ErrorsFolder);
          }
          if (failed)
          {
            // Without an errors folder the source file stays where it is.
            if (string.IsNullOrWhiteSpace(this.ErrorsFolder))
            {
              this.Status = Job.JobStatus.Stopped;
            }
            else
            {
              // The source file itself is moved, not the temp copy; an existing file of the same
              // name is deleted first because File.Move does not overwrite.
              string errorFilePath = Path.Combine(this.ErrorsFolder, Path.GetFileName(this.FilePath));
              Main.TryCreateDirectory(this.ErrorsFolder, true, false);
              bool overwritten = false;
              if (File.Exists(errorFilePath))
              {
                overwritten = true;
                File.SetAttributes(errorFilePath, FileAttributes.Normal);
                File.Delete(errorFilePath);
              }
              File.Move(this.FilePath, Path.Combine(this.ErrorsFolder, Path.GetFileName(this.FilePath)));
              if (overwritten)
                this.AddRecordToLog(2, "EVENT", Resources.FileIsOverwritten, this.FilePath, this.JobName, this.Profile, "Ok", "", this.ErrorsFolder);
              this.Status = Job.JobStatus.Stopped;
              // Writes a .err file beside the moved file, e.g. Errors\x.pdf gets Errors\x.err
              // holding the full error line.
              Job.CreateErrFile(errorFilePath, new List<string>()
              {
                this.FullErrorRecord(1, "ERROR", Resources.strErrorProcessing, this.FilePath, this.JobName, this.Profile, error, Resources.MovedToErrorFolder, this.ErrorsFolder)
              });
            }
          }
          else
          {
            // Processing still counts as successful when Unlock is false; a license error is
            // logged next to the processed event.
            if (!this.Unlock)
              this.AddRecordToLog(1, "ERROR", Resources.LicenseIsInvalid, this.FilePath, this.JobName, this.Profile, Resources.LicenseIsInvalid, "", "");
            this.AddRecordToLog(2, "EVENT", Resources.strProcessed, this.FilePath, this.JobName, this.Profile, "Ok", "", "");
            this.Status = Job.JobStatus.Processed;
            this.CountAttempts = 0;
          }
        }
        catch (Exception ex)
        {
          // Catches failures while moving to the errors folder; Status is already Stopped here, so
          // only an attempt is recorded.
          this.Error = ex.Message;
          return;
        }
      }
      if (this.Status == Job.JobStatus.Processed)
      {
        if (Main.TryCreateDirectory(this.OutputFolder, true, false))
        {
          bool overwritten = false;
          try
          {
            // With Autonumber on, an existing target gets a numbered name instead of being
            // replaced, so it is never reported as overwritten; the empty catch keeps this check
            // from failing the stage.
            overwritten = !JobsDispatcher.Autonumber && File.Exists(Path.Combine(this.OutputFolder, Path.GetFileName(outFile)));
          }
          catch
          {
          }
          if (this.CopyFile(outFile, Path.Combine(this.OutputFolder, Path.GetFileName(outFile)), JobsDispatcher.Autonumber))
            this.AddRecordToLog(2, "EVENT", overwritten ? Resources.FileIsOverwritten : Resources.eventCopied, this.FilePath, this.JobName, this.Profile, "Ok", "", this.OutputFolder);
          else
          {
            this.Status = Job.JobStatus.Stopped;
            this.Error = Resources.FileNotExist;
          }
        }
        else
        {
          this.Status = Job.JobStatus.Stopped;
          this.Error = Resources.FolderNotExist + ": " + this.OutputFolder;
        }
        // The source is deleted only after the result was copied, so a failed copy or missing
        // output folder leaves the original in place.
        if (this.Status != Job.JobStatus.Stopped)
        {
          try
          {
            File.Delete(this.FilePath);
            this.AddRecordToLog(2, "EVENT", Resources.eventDeleted, this.FilePath, this.JobName, this.Profile, "Ok", "", "");
            this.Status = Job.JobStatus.Finished;
            this.CountAttempts = 0;
          }
          catch (Exception ex)
          {
            this.Status = Job.JobStatus.Stopped;
            this.Error = ex.Message;
          }
        }
      }
    }

    /// <summary>
    /// With autoNumber and an existing target, tries name(1).ext, name(2).ext and so on until the
    /// probed name is not found; e.g. if out.pdf and out(1).pdf exist, the copy goes to out(2).pdf.
    /// Returns false only when the copy itself throws.
    /// </summary>
    private bool CopyFile(string inFile, string outFile, bool autoNumber)
    {
      if (autoNumber && File.Exists(outFile))
      {
        int number = 0;
        string path;
        do
        {
          ++number;
          path = Path.Combine(Path.GetDirectoryName(outFile), Path.GetFileNameWithoutExtension(outFile) + "(" + number + ")" + Path.GetExtension(outFile));
        }
        while (File.Exists(Path.Combine(inFile, path)));
        outFile = path;
      }
      if (!Directory.Exists(Path.GetDirectoryName(outFile)))
        Directory.CreateDirectory(Path.GetDirectoryName(outFile));
      try
      {
        File.Copy(inFile, outFile, true);
        return true;
      }
      catch (Exception ex)
      {
        // The copy error is logged here; the caller then sets the job to Stopped with a
        // FileNotExist error.
        this.AddRecordToLog(1, "ERROR", ex.Message, this.FilePath, this.JobName, this.Profile, "", "", "");
        return false;
      }
    }

    /// <summary>
    /// Replaces any .err file next to parentFile with a new one holding one line per error; a blank
    /// parentFile writes nothing.
    /// </summary>
    private static void CreateErrFile(string parentFile, IEnumerable<string> errors)
    {
      if (string.IsNullOrWhiteSpace(parentFile))
        return;
      string path = Path.Combine(Path.GetDirectoryName(parentFile), Path.GetFileNameWithoutExtension(parentFile) + ".err");
      if (File.Exists(path))
        File.Delete(path);
      // The file is created first so it exists even when errors is empty.
      File.Create(path).Dispose();
      foreach (string error in errors)
        File.AppendAllText(path, error + Environment.NewLine);
    }

    /// <summary>
    /// ProcessOneStep has no stage for Stopped or Finished, so a job in either state does nothing
    /// on further calls.
    /// </summary>
    internal enum JobStatus
    {
      Collected,
      Stopped,
      Archived,
      Processed,
      Finished,
    }
  }
}
