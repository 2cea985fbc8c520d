/*
 * Launches a bundled ScummVM executable for one fixed game id, using a scummvm.ini kept beside
 * this launcher. The static fields build every path from the launcher's own folder before Main
 * runs. Main checks for the ini file first, then for the executable, and shows a message box if
 * either one is missing. Any failure while starting ScummVM is appended to error.log.
 */
using System;
using System.IO;
using System.Diagnostics;
using Microsoft.Win32;
using System.Reflection;
using System.Windows.Forms;

namespace ScummVMLauncher
{
    class Program
    {
        public static string assembPath = new Uri(Assembly.GetExecutingAssembly().EscapedCodeBase).AbsolutePath;
        /// <summary>
        /// AbsolutePath keeps percent-escapes, so every escaped character is turned back here.
        /// </summary>
        public static string gamePath = Uri.UnescapeDataString(Path.GetDirectoryName(assembPath));
        public static string svmNAME = @"kq6-win";
        /// <summary>
        /// Static initializers run in textual order, so these paths need gamePath to be set above
        /// them.
        /// </summary>
        public static string scummvmPath = gamePath + @"\ScummVM";
        public static string scummvm = scummvmPath + @"\scummvm.exe";
        public static string scummvmINI = gamePath + @"\scummvm.ini";

        static void Main(string[] args)
        {
            if (File.Exists(scummvmINI))
            {
                if (File.Exists(scummvm))
                {
                    try
                    {
                        Process p = new Process();
                        p.StartInfo.FileName = scummvm;
                        // The config path is relative, so it only points at the checked scummvmINI
                        // because WorkingDirectory is set to gamePath.
                        p.StartInfo.Arguments = @"--config=scummvm.ini " + svmNAME;
                        p.StartInfo.WorkingDirectory = gamePath;
                        // CreateNoWindow has no effect unless UseShellExecute is false.
                        p.StartInfo.UseShellExecute = false;
                        p.StartInfo.CreateNoWindow = true;
                        // Main returns without waiting, so the launcher exits while ScummVM keeps
                        // running.
                        p.Start();
                    }
                    catch (Exception ee)
                    {
                        // Opening in append mode adds one line per failure instead of overwriting
                        // earlier entries.
                        using (StreamWriter sw = new StreamWriter(gamePath + @"\error.log", true))
                        {
                            sw.WriteLine(ee.Message);
                        }
                    }
                }
                else
                {
                    MessageBox.Show("ScummVM not found. Please reinstall.");
                    return;
                }
            }
            else
            {
                MessageBox.Show("scummvm.ini not found. Please run configuration.");
            }
        }
    }
}
