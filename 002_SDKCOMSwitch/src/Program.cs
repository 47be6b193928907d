using System;
using System.Diagnostics;
using System.Windows.Forms;

namespace SDK_COM_Switch
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new Form1());
        }

        /// <summary>
        /// Registers the COM server DLL with regsvr32 and waits for it. Without showMessage the
        /// run is silent (/s). Returns true on failure.
        /// </summary>
        public static bool Register_Dll(string dllPath, bool showMessage)
        {
            return RunRegsvr32((showMessage ? "" : "/s ") + "\"" + dllPath + "\"");
        }

        /// <summary>
        /// Unregisters the COM server DLL with regsvr32 /u and waits for it. Returns true on failure.
        /// </summary>
        public static bool Unregister_Dll(string dllPath)
        {
            return RunRegsvr32("/u /s \"" + dllPath + "\"");
        }

        private static bool RunRegsvr32(string arguments)
        {
            // Started without the shell, so that regsvr32.exe is looked up on PATH.
            using (Process process = Process.Start(new ProcessStartInfo("regsvr32.exe", arguments) { UseShellExecute = false }))
            {
                process.WaitForExit();
                return process.ExitCode != 0;
            }
        }
    }
}
