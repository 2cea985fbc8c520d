/*
 * Runs a batch file from the current working directory as a hidden child process and waits for it
 * to finish. If the file is missing, a message box asks for a reinstall. If the process cannot
 * start, the error is appended with a timestamp to a log in the temp folder.
 */
using System;
using System.Windows;
using System.IO;
using System.Windows.Forms;
using System.Diagnostics;
using System.ComponentModel;
using System.Security.Permissions;


namespace DOSBOXBATLauncher
{
    class Program
    {

        public static string nl = Environment.NewLine;
        public static string tempPath = Path.GetTempPath();
        public static string videoPath = Environment.CurrentDirectory;
        public static string video = "MELSANO";
        public static string ErrLog = tempPath + "\\" + video + "_ERR.LOG";
        public static string videoBAT = "Melsano.bat";
        /// <summary>
        /// Resolved from the working directory at startup, not the executable's folder.
        /// </summary>
        public static string batPath = Environment.CurrentDirectory + "\\" + videoBAT;



        static void Main(string[] args)
        {
            if (File.Exists(batPath))

            {
                Process process = new Process();
                try
                {
                    process.StartInfo.FileName = batPath;
                    // CreateNoWindow only takes effect when UseShellExecute is false.
                    process.StartInfo.UseShellExecute = false;
                    process.StartInfo.CreateNoWindow = true;
                    process.Start();
                    process.WaitForExit();
                }
                catch (Win32Exception e)
                {
                    // Append mode keeps earlier log entries across runs.
                    using (StreamWriter sr1 = new StreamWriter(ErrLog, true))
                    {
                        sr1.WriteLine("Error: " + DateTime.Now.ToString("MM/dd/yyyy, h:mm:ss tt") + ' ' + e.Message);
                    };
                }
            }
            else
            {
                MessageBox.Show(videoBAT + " not found. Please reinstall.");
            }
        }
    }
}
