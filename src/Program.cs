/*
 * Entry point of the updater. It allows only one running instance and builds the update form from
 * three command-line directory arguments. If that fails for any reason, it starts another program
 * in the startup directory instead.
 */
using System;
using System.Windows.Forms;
using System.Threading;
using System.Diagnostics;

namespace AutoUpdate
{
    static class Program
    {
        /// <summary>
        /// 应用程序的主入口点。
        /// </summary>
        [STAThread]
        static void Main(string[] args) 
        {
			bool createdNew;
			// The named mutex is owned by the first instance, so a later instance sees createdNew
			// as false and exits at once.
			Mutex mutex = new Mutex(true, Application.ProductName, out createdNew);
			if (!createdNew)
				return;

			Application.EnableVisualStyles();
			Application.SetCompatibleTextRenderingDefault(false);
        
            try
            {
                // Needs at least three arguments, each lowercased and trimmed. With fewer, an
                // exception is thrown, and the catch below turns it into a call to startProcess.
                string local_dir = args[0].ToLower().Trim();
                string temp_dir = args[1].ToLower().Trim();
                string sys_dir = args[2].ToLower().Trim();
                Application.Run(new FrmUpdate(local_dir, temp_dir, sys_dir));

            }
            catch (Exception)
            {
                startProcess();
            }			
            mutex.ReleaseMutex();
		}

        public static void startProcess()
        {
            try
            {
                // The child runs without a window and with redirected streams, is not waited on,
                // and any failure to start it is swallowed.
                Process bProcess = new Process();
                bProcess.StartInfo.FileName = "rougou.exe";
                bProcess.StartInfo.Arguments = "3";
                bProcess.StartInfo.WorkingDirectory = Application.StartupPath;
                bProcess.StartInfo.UseShellExecute = false;
                bProcess.StartInfo.CreateNoWindow = true;
                bProcess.StartInfo.RedirectStandardInput = true;
                bProcess.StartInfo.RedirectStandardOutput = true;
                bProcess.StartInfo.RedirectStandardError = true;
                bProcess.Start();
            }
            catch (Exception)
            {
            }
        }
    }
}
