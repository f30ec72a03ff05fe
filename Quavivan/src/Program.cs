/*
 * Starts the application as a single instance: a named mutex detects a running copy, whose window
 * is brought to the front instead. The first instance reads a developer switch from the arguments,
 * loads users and requires a login. It then shows the splash, loads texts and control groups from
 * DLLs in the Config folder, and runs the main form with the logged-in user.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using Common;
using U2000;
using Quavivan;

namespace Quavivan
{
    static class Program
    {
        [DllImport("User32.dll")] static extern bool ShowWindowAsync(IntPtr hWnd, int cmdShow);
        [DllImport("User32.dll")] static extern bool SetForegroundWindow(IntPtr hWnd);
        const int SW_SHOWNORMAL = 1;
        public static SplashFm fmSplash;

        [STAThread]
        static void Main(string[] args)
        {
            var mutex = new Mutex(false, "Quavivan");
            // A zero timeout tests the mutex without blocking; failure means another process owns
            // it.
            if (!mutex.WaitOne(0, false))
            {
                mutex.Close();
                mutex = null;
                var cur = Process.GetCurrentProcess();
                var fn = cur.MainModule.FileName;
                var ps = Process.GetProcessesByName(cur.ProcessName);
                foreach (var p in ps)
                {
                    // Only a process started from the same executable counts. The first such
                    // process that is not this one is restored and brought forward, and this
                    // instance exits either way.
                    if (p.MainModule.FileName != fn) continue;
                    if (p.Id != cur.Id)
                    {
                        ShowWindowAsync(p.MainWindowHandle, SW_SHOWNORMAL);     //This brings the current handle normally
                        SetForegroundWindow(p.MainWindowHandle);                //Brought to the front            
                        return;
                    }
                }
                return;
            }
            
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            fmSplash = new SplashFm(Imgs.Public.SplashOff);

            foreach (var arg in args)
                if (arg.ToLower().Trim().Equals("-devmode01"))
                    Gbl.SUPER = true;

            Gbl.LoadUsers();

            // A cancelled login ends the program before the splash appears.
            if (!Gbl.dlgLogin.ModelShow()) return;
            fmSplash.Show();
            RptPageUC.InitPaperSize();
            Txts.TxtsFile(true);

            var configPath = Application.StartupPath + "\\Config\\";
            if (Directory.Exists(configPath))
            {
                var files = Directory.GetFiles(configPath, "*.DLL");
                for (int i = 0; i < files.Length; i++)
                {
                    try
                    {
                        // A failing DLL reports its file name and error, and loading goes on with
                        // the next file.
                        Gbl.LoadCtrlGroups(files[i]);
                    }
                    catch (Exception ex)
                    {
                        gbl.MsgE(Path.GetFileName(files[i]), ex.Message);
                    }
                }
            }

            gbl.CurTitle = gbl.TitleOff;

            var main = new MainFm();
            // The main form and its chmCompounds share the same login user.
            main.login = main.chmCompounds.login = Gbl.dlgLogin.LoginUser;
            gbl.main = main;
            Application.Run(main);
            // Keeps the mutex reachable until Run returns, so it is not collected and released
            // while the main form is open.
            GC.KeepAlive(mutex);
        }
    }
}
