/*
 * Runs a batch file named after the video from the current directory, with no console window, and
 * waits for it to finish. Failures to start it are appended with a timestamp to a log in the temp
 * folder. If the batch file is missing, a message box is shown instead.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;

namespace DOSBOXBATLauncher
{
    class Program
    {
        public static string nl = Environment.NewLine;
        public static string tempPath = Path.GetTempPath();
        public static string videoPath = Environment.CurrentDirectory;
        public static string video = "MoEVID";
        public static string ErrLog = tempPath + @"\" + video + "_ERR.LOG";
        public static string videoBAT = video + ".bat";
        /// <summary>
        /// Resolved against the working directory, so launching from another folder makes the file
        /// check fail.
        /// </summary>
        public static string batPath = Environment.CurrentDirectory + @"\" + videoBAT;
        static void Main(string[] args)
        {
            if (File.Exists(batPath))
            {
                Process exeProcess = new Process();
                try
                {
                    exeProcess.StartInfo.FileName = batPath;
                    // CreateNoWindow only takes effect when the shell is not used.
                    exeProcess.StartInfo.UseShellExecute = false;
                    exeProcess.StartInfo.CreateNoWindow = true;
                    exeProcess.Start();
                    // Blocks until the batch file exits.
                    exeProcess.WaitForExit();
                }
                catch (System.ComponentModel.Win32Exception ex)
                {
                    // Appending keeps earlier entries, and the file is created if absent.
                    using (StreamWriter sw = new StreamWriter(ErrLog, append: true))
                    {
                        sw.WriteLine("Error: " + DateTime.Now.ToString("MM/dd/yyyy, h:mm:ss tt") + " " + ex.Message);
                    }
                }
            }
            else
            {
                MessageBox.Show(videoBAT + " not found. Please reinstall.");
            }
        }
    }
}
