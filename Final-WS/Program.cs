/*
 * Enables visual styles and runs the manager's main window until it closes, on a single-threaded
 * apartment thread.
 */
using System;
using System.Windows.Forms;

namespace ImageProcessing_FM
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.Run(new MainForm());
        }
    }
}
