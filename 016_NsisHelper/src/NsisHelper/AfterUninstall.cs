/*
 * Looks for afterUninstall.bat beside the executing assembly and, if it exists, runs it hidden and
 * waits for it to exit. Run discards every exception, so no failure reaches its caller.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Windows;

namespace NsisHelper
{
    class AfterUninstall
    {
        public void Run()
        {
            try
            {
                RunAfterUninstallBat();
            }
            catch (Exception)
            {
            }
        }

        private void RunAfterUninstallBat()
        {
            var processDirectory = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            var afterUninstallPath = Path.Combine(processDirectory, "afterUninstall.bat");
            if (!File.Exists(afterUninstallPath))
                return;

            try
            {
                Execute(afterUninstallPath);
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
                return;
            }
        }

        static void Execute(string batFile)
        {
            ProcessStartInfo process = new ProcessStartInfo();
            process.FileName = batFile;
            Process proc = new Process();
            proc.StartInfo = process;

            proc.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
            // Shell execution lets the .bat open through its file association instead of being
            // started as an executable.
            proc.StartInfo.UseShellExecute = true;
            proc.StartInfo.CreateNoWindow = true;
            proc.Start();
            // Run returns only after the script has finished.
            proc.WaitForExit();
        }
    }
}
