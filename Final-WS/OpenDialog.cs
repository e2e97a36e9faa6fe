using System.Windows.Forms;

namespace ImageProcessing_FM
{
    internal class OpenDialog
    {
        /// <summary>
        /// Lets the user choose a folder, starting at path; the chosen folder, or null on cancel.
        /// </summary>
        internal string OpenFolderDialog(string path)
        {
            // Disposed on return; the dialog opens at path, and Cancel or closing returns null.
            using (var dialog = new FolderBrowserDialog { SelectedPath = path })
            {
                return dialog.ShowDialog() == DialogResult.OK ? dialog.SelectedPath : null;
            }
        }
    }
}
