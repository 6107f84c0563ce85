/*
 * Launches the app: extends this process's PATH with a shared folder, turns on visual styles, then
 * runs the main acquisition window.
 */
using System;
using System.Windows.Forms;

namespace AVIacquisition
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        
        static void Main()
        {
            // Only this process's PATH changes, and it happens before any form is built.
            Environment.SetEnvironmentVariable("PATH", Environment.GetEnvironmentVariable("path") + ";C:\\Program Files\\Common Files\\Lumenera Corporation");
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new AVIAcquisition());
        }
    }
}
