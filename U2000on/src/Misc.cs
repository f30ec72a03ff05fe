/*
 * Holds experiment details with a versioned binary format and a pipe-delimited archive string,
 * backup settings kept in shared static fields and read back one line at a time, the program entry
 * point that allows only one running copy, and a callback signature for a network-time lookup.
 * ExpInfo.Write always emits layout tag 1, while Read accepts tag 0 or tag 1. Main either brings
 * an existing copy's window forward or shows the splash screen, loads texts, users and control
 * groups from Config, and then runs the main form.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using Common;

namespace U2000on
{
    /// <summary>
    /// 实验相关信息
    /// </summary>
    public class ExpInfo
    {
        /// <summary>
        /// 课题名称
        /// </summary>
        public string Project = "";
        /// <summary>
        /// 分析室
        /// </summary>
        public string Department = "";
        /// <summary>
        /// 分析者
        /// </summary>
        public string Analyst = "";
        /// <summary>
        /// 备注
        /// </summary>
        public string Summary = "";
        /// <summary>
        /// 文件保存路径
        /// </summary>
        public string SavePath = Application.StartupPath + @"\Data\%M %D\";
        /// <summary>
        /// 是否自动扣除背景
        /// </summary>
        public bool DeductBase = false;
        /// <summary>
        /// 背景谱文件
        /// </summary>
        public string BaseFile = "";
        /// <summary>
        /// 是否导出.DAT文件
        /// </summary>
        public bool ExportDat = false;
        /// <summary>
        /// .DAT文件导出目录
        /// </summary>
        public string ExportDatDir = Application.StartupPath + "\\Export\\";
        /// <summary>
        /// 是否导出TXT格式数据文件
        /// </summary>
        public bool ExportTxt = false;
        /// <summary>
        /// TXT格式数据文件导出目录
        /// </summary>
        public string ExportTxtDir = Application.StartupPath + "\\Export\\";

        /// <summary>
        /// 读取IO流
        /// </summary>
        /// <param name="br"></param>
        public void Read(BinaryReader br)
        {
            // The leading integer picks the field layout. Tag 0 carries seven fields; the four
            // export fields are then left as they were, usually their defaults. Any other tag
            // reads nothing more and leaves every field unchanged, though the stream has already
            // moved past the four-byte tag.
            int tag = br.ReadInt32();
            switch (tag)
            {
                case 0:
                    Project = br.ReadString();
                    Department = br.ReadString();
                    Analyst = br.ReadString();
                    Summary = br.ReadString();
                    SavePath = br.ReadString();
                    DeductBase = br.ReadBoolean();
                    BaseFile = br.ReadString();
                    break;
                case 1:
                    Project = br.ReadString();
                    Department = br.ReadString();
                    Analyst = br.ReadString();
                    Summary = br.ReadString();
                    SavePath = br.ReadString();
                    DeductBase = br.ReadBoolean();
                    BaseFile = br.ReadString();
                    ExportDat = br.ReadBoolean();
                    ExportDatDir = br.ReadString();
                    ExportTxt = br.ReadBoolean();
                    ExportTxtDir = br.ReadString();
                    break;
            }
        }
        /// <summary>
        /// 写入IO流
        /// </summary>
        /// <param name="bw"></param>
        public void Write(BinaryWriter bw)
        {
            // Tag 1 matches the case 1 branch of Read, so the order of the writes below must match
            // that branch exactly. BinaryWriter.Write(string) throws on null, so none of these
            // string fields may be null.
            bw.Write(1);
            bw.Write(Project);
            bw.Write(Department);
            bw.Write(Analyst);
            bw.Write(Summary);
            bw.Write(SavePath);
            bw.Write(DeductBase);
            bw.Write(BaseFile);
            bw.Write(ExportDat);
            bw.Write(ExportDatDir);
            bw.Write(ExportTxt);
            bw.Write(ExportTxtDir);
        }

        /// <summary>
        /// 转换为存档格式
        /// </summary>
        /// <param name="dateTime">日期</param>
        /// <param name="address">地点</param>
        /// <returns>存档格式字符串</returns>
        public string ToArchive(DateTime dateTime, string address)
        {
            // Each entry is label|value, and entries are joined by "|&+". For example, Project "A"
            // and Department "B" start the string as "label|A|&+label|B|&+".
            string s = Txts.ExpInfo.Project + "|" + Project + "|&+"
                + Txts.ExpInfo.Department + "|" + Department + "|&+"
                + Txts.ExpInfo.Analyst + "|" + Analyst + "|&+";
            // With no address, the date and time are formatted as long date and time strings of
            // dateTime as passed. With an address, dateTime is first converted to local time, and
            // the address is appended after it.
            if (string.IsNullOrEmpty(address))
                s += Txts.ExpInfo.InjTime + "|" + dateTime.ToLongDateString() + " " + dateTime.ToLongTimeString() + "|&+";
            else s += Txts.ExpInfo.InjTime + "|" + dateTime.ToLocalTime() + " " + address + "|&+";
            // Summary gets no trailing separator, so the string ends here unless the background
            // entry follows.
            s += Txts.ExpInfo.Summary + "|" + Summary;
            // The background entry is added only when deduction is on and a file is named; an
            // empty BaseFile with DeductBase true adds nothing.
            if (DeductBase && !string.IsNullOrEmpty(BaseFile))
                s += "|&+" + Txts.ExpInfo.DeductBkgnd + "|" + BaseFile;

            return s;
        }
    }
    /// <summary>
    /// 备份设置存档
    /// </summary>
    class BackupARC : ArcRW
    {
        /// <summary>
        /// 目标地址
        /// </summary>
        public static string target = "http://127.0.0.1/";
        /// <summary>
        /// 备份文件存储目录
        /// </summary>
        public static string folder = "";
        /// <summary>
        /// 备份文件列表
        /// </summary>
        public static List<string> files = new List<string>();

        /// <summary>
        /// 档案文件名
        /// </summary>
        public override string arc_file
        {
            // The archive path is always Config\Backup.arc under the startup directory, whatever
            // the current directory is.
            get { return Application.StartupPath + "\\Config\\Backup.arc"; }
        }
        /// <summary>
        /// 写入档案文件
        /// </summary>
        /// <param name="sw">StreamWriter</param>
        public override void Write(StreamWriter sw)
        {
            // The base class writes its part first. The two tagged lines follow, then one untagged
            // line for each backup file.
            base.Write(sw);
            sw.WriteLine("Target: " + target);
            sw.WriteLine("Folder: " + folder);
            for (int i = 0; i < files.Count; i++) sw.WriteLine(files[i]);
        }
        /// <summary>
        /// 读取档案文件
        /// </summary>
        /// <param name="line">档案文件中的行</param>
        public override void Read(string line)
        {
            // Read runs once for each archive line. Lines are trimmed before the tags are matched,
            // and the match is case-sensitive. Any non-blank line without either tag is added to
            // files, and files is not cleared here, so reading the archive twice leaves duplicate
            // entries.
            base.Read(line);
            line = line.Trim();
            if (String.IsNullOrEmpty(line)) return;
            string tag = "Target:";
            // Text after the tag is trimmed as well, so "Folder:  D:\Bak " gives folder "D:\Bak".
            if (line.StartsWith(tag)) target = line.Remove(0, tag.Length).Trim();
            else
            {
                tag = "Folder:";
                if (line.StartsWith(tag)) folder = line.Remove(0, tag.Length).Trim();
                else files.Add(line);
            }
        }
    }

    /// <summary>
    /// 程序启动类
    /// </summary>
    static class Program
    {
        #region 获取是否已经启动
        /// <summary>
        /// This value is passed to ShowWindowAsync to restore the other copy's window to normal
        /// size.
        /// </summary>
        private const int WS_SHOWNORMAL = 1;
        [System.Runtime.InteropServices.DllImport("User32.dll", CharSet = System.Runtime.InteropServices.CharSet.Auto)]
        private static extern bool ShowWindowAsync(IntPtr hWnd, int cmdShow);
        [System.Runtime.InteropServices.DllImport("User32.dll", CharSet = System.Runtime.InteropServices.CharSet.Auto)]
        private static extern bool SetForegroundWindow(IntPtr hWnd);
        #endregion
        /// <summary>
        /// 启动界面
        /// </summary>
        public static SplashFm fmSplash;
        /// <summary>
        /// 应用程序的主入口点。
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            bool allowed;
            // The mutex is named, so it is shared across processes. WaitOne with a zero timeout
            // returns at once and is true only when no other process owns the mutex.
            Mutex mutex = new Mutex(false, "U2000on");
            allowed = mutex.WaitOne(0, false);
            if (!allowed)
            {
                // For a second copy, the handle is released and the other process is found by
                // matching its executable path with a different Id; its window is restored and
                // brought forward. If no process matches, Main simply ends.
                mutex.Close(); mutex = null;
                Process current = Process.GetCurrentProcess();
                string exeFile = current.MainModule.FileName;
                Process[] ps = Process.GetProcessesByName(current.ProcessName);
                foreach (Process p in ps)
                    if (p.MainModule.FileName == exeFile && p.Id != current.Id)
                    {
                        ShowWindowAsync(p.MainWindowHandle, WS_SHOWNORMAL);
                        SetForegroundWindow(p.MainWindowHandle);
                        return;
                    }
            }
            else
            {
                Application.EnableVisualStyles();
                Application.SetCompatibleTextRenderingDefault(false);
                foreach (string s in args)
                    if (s.ToLower().Trim().Equals("-super01")) Gbl.SUPER = true;
                // The splash screen is shown before the slower loading steps below, so it stays
                // visible while they run.
                fmSplash = new SplashFm(Imgs.Public.SplashOn);
                fmSplash.Show();
                Common.RptPageUC.InitPaperSize();
                Common.Txts.TxtsFile(true);
                Gbl.LoadUsers();
                string configDir = Application.StartupPath + "\\Config\\";
                if (Directory.Exists(configDir))
                {
                    // Each DLL in Config is passed to Gbl.LoadCtrlGroups. If one fails, an error
                    // naming that file is shown and loading goes on with the next file.
                    string[] files = Directory.GetFiles(configDir, "*.DLL");
                    foreach (string file in files)
                        try { Gbl.LoadCtrlGroups(file); }
                        catch (Exception e) { U2000.gbl.MsgE(Path.GetFileName(file), e.Message); }
                }
                // The title and the global reference to the main form are set before
                // Application.Run, which blocks until that form closes.
                U2000.gbl.CurTitle = U2000.gbl.TitleOn;
                MainFm mf = new MainFm(); U2000.gbl.main = mf;
                Application.Run(mf);
                // The mutex stays reachable until the main form closes, so no second copy starts meanwhile.
                GC.KeepAlive(mutex);
            }
        }
    }

    /// <summary>
    /// 获取网络时间完成处理
    /// </summary>
    /// <param name="dateTime">获取到的时间</param>
    /// <param name="address">地点</param>
    /// <param name="error">错误信息</param>
    public delegate void GetNetTimeHandler(DateTime dateTime, string address, string error);
}
