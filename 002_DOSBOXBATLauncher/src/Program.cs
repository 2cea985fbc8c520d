/*
 * Runs a batch file from the current working directory with no window and waits until it ends. If
 * the process can't be started, a timestamped line is appended to a log in the temp folder. If the
 * batch file is absent, a message box is shown instead.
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
        public static string video = "DAYS2";
        public static string ErrLog = tempPath+"\\"+video + "_ERR.LOG";
        public static string videoBAT = "Days.bat";
        public static string batPath = Environment.CurrentDirectory + "\\" + videoBAT ;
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
                    // Blocks until the batch exits, so the launcher lives as long as the batch
                    // does.
                    process.WaitForExit();

                    
                }
                catch (System.ComponentModel.Win32Exception ex)
                {
                    // Appends, so repeated failures build up in the log.
                    using (StreamWriter errLog = new StreamWriter(ErrLog, true))
                    {
                        errLog.WriteLine("Error: " + DateTime.Now.ToString("MM/dd/yyyy, h:mm:ss tt") + " " + ex.Message);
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
