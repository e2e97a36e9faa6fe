using System.Windows.Forms;

namespace ImageProcessing_FM
{
    /// <summary>
    /// The tags a job's file name, output folder and archive folder templates may hold (replaced by Main.NewName and Job).
    /// </summary>
    internal class Template
    {
        internal readonly string[] variablesForFile = { "%DATE%", "%TIME%", "%COUNTER%", "%ORIGNAME%", "%ORIGEXT%", "%JOB_NAME%", "%PROFILE%" };

        /// <summary>
        /// Folder templates take only these three tags, a subset of variablesForFile.
        /// </summary>
        internal readonly string[] variablesForFolder = { "%DATE%", "%JOB_NAME%", "%PROFILE%" };

        internal ContextMenuStrip NewContextMenuStrip(string[] variables)
        {
            var menu = new ContextMenuStrip();
            foreach (var variable in variables)
            {
                // One item per tag, in array order; no click handler is attached here.
                menu.Items.Add(variable);
            }
            return menu;
        }
    }
}
