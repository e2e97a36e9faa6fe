/*
 * Appends one line of text to a log file, creating the file when it is missing. A blank path, a
 * failed Main.CreateDirectoryForFile check or any write error makes the call return without
 * writing anything.
 */
using System.IO;

namespace Service.Core
{
internal static class Log
  {
    internal static void AddRecord(string pathLog, string error)
    {
      if (string.IsNullOrWhiteSpace(pathLog) || !Main.CreateDirectoryForFile(pathLog, true))
        return;
      if (File.Exists(pathLog))
      {
        try
        {
          // Disposing the writer also closes the FileStream it wraps, so the stream needs no using
          // of its own.
          FileStream stream = new FileStream(pathLog, FileMode.Append, FileAccess.Write);
          using (StreamWriter streamWriter = new StreamWriter(stream))
          {
            streamWriter.WriteLine(error);
            streamWriter.Close();
          }
        }
        catch
        {
        }
      }
      else
      {
        try
        {
          FileStream stream = new FileStream(pathLog, FileMode.Create, FileAccess.Write);
          using (StreamWriter streamWriter = new StreamWriter(stream))
          {
            streamWriter.WriteLine(error);
            streamWriter.Close();
          }
        }
        catch
        {
        }
      }
    }
  }
}
