/*
 * Holds the fields of one logged event or error and flattens them into a single
 * semicolon-separated line through FullDescription.
 */
namespace Service.Core
{
  public class ErrorRecord
  {
    public int TypeMessage { get; set; }

    public string DateTime { get; set; }

    public string ErrorKeyword { get; set; }

    public string ShortText { get; set; }

    public string InFilePath { get; set; }

    public string JobName { get; set; }

    public int Id { get; set; }

    public string Profile { get; set; }

    public string ErrorMessage { get; set; }

    public string Action { get; set; }

    public string EndFolderPath { get; set; }

    public string FullDescription
    {
      get
      {
        // TypeMessage is left out; e.g. DateTime "t" and Id 5 start the line with "[t];#5;", then
        // keyword, short text, message, action, input path, end folder, job name and profile
        // follow, each ending in ";", with null fields as empty text.
        return "[" + this.DateTime + "];#" + this.Id + ";" + this.ErrorKeyword + ";" + this.ShortText + ";" + this.ErrorMessage + ";" + this.Action + ";" + this.InFilePath + ";" + this.EndFolderPath + ";" + this.JobName + ";" + this.Profile + ";";
      }
    }
  }
}
