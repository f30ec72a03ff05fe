/*
 * MainFm is the MDI main window that hosts two instrument child windows and the tools around them.
 * The constructor sets the toolbar images and localised texts. Load reads the instrument bindings
 * into CCIs, wraps every control of every com protocol in a Ctrl, and loads each product that has
 * a bound control. The toolbar and menu open the instrument, log, user, backup and config forms,
 * most of them behind a login. Closing first tells backup and the bound products to close, then
 * writes CCIs back to the binding file.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;

namespace U2000on
{
    public partial class MainFm : Form
    {
        /// <summary>
        /// Shared list of every control wrapper from every com protocol, filled once in Main_Load
        /// and keyed by file_group_name, which is unique within the list.
        /// </summary>
        public static List<Common.MethodUC.Ctrl> Ctrls = new List<Common.MethodUC.Ctrl>();
        /// <summary>
        /// Control-to-instrument bindings: read from ConfigFile in Main_Load, consulted by IsConfig
        /// and at closing, and written back in Main_FormClosing.
        /// </summary>
        public static List<CtrlConfigItem> CCIs = new List<CtrlConfigItem>();
        public static BackupFm fmBackup = new BackupFm();
        private Common.AboutFm dlgAbout;
        private LogFm fmLog;
        private UsersFm fmUsers;
        private InsConfigFm dlgInsConfig;
        private InjectTimeFm dlgInjectTime;
        public bool IsValid => tslbSoftWare.IsValid(this, tsMain);
        private InstruFm fmInstru0 = new InstruFm();
        private InstruFm fmInstru1 = new InstruFm();
        /// <summary>
        /// Each line holds a control key and a 1-based instrument number, as "name|n" with n being
        /// 1 or 2.
        /// </summary>
        string ConfigFile = Application.StartupPath + @"\Config\仪器配置.txt";

        public MainFm()
        {
            InitializeComponent();
            Icon = Common.Imgs.GetIcon(Common.Imgs.OnMain.Manage);
            // Backup and inject-time buttons are shown only when Common.Gbl.Common is false.
            btnBackup.Visible = btnInjectTime.Visible = !Common.Gbl.Common;

            miHlpAbout.Image = Common.Imgs.Common.About;

            // Each instrument image overlays the action icon with a channel badge: Chnl1 for
            // fmInstru0 and Chnl2 for fmInstru1.
            btnInstru0.Image = Common.Imgs.Combine(Common.Imgs.OnMain.Instru, Common.Imgs.OnMain.Chnl1);
            btnInstru0Start.Image = Common.Imgs.Combine(Common.Imgs.OnMain.Start, Common.Imgs.OnMain.Chnl1);
            btnInstru0Stop.Image = Common.Imgs.Combine(Common.Imgs.OnMain.Stop, Common.Imgs.OnMain.Chnl1);
            btnInstru1.Image = Common.Imgs.Combine(Common.Imgs.OnMain.Instru, Common.Imgs.OnMain.Chnl2);
            btnInstru1Start.Image = Common.Imgs.Combine(Common.Imgs.OnMain.Start, Common.Imgs.OnMain.Chnl2);
            btnInstru1Stop.Image = Common.Imgs.Combine(Common.Imgs.OnMain.Stop, Common.Imgs.OnMain.Chnl2);
            btnWinHorz.Image = Common.Imgs.OnMain.WinHorz;
            btnWinVert.Image = Common.Imgs.OnMain.WinVert;
            btnLog.Image = Common.Imgs.OnMain.Log;
            btnBackup.Image = Common.Imgs.OnMain.Backup;
            btnInsConfig.Image = Common.Imgs.OnMain.InsConfig;
            btnInjectTime.Image = Common.Imgs.OnMain.InjTime;
            btnUsrManager.Image = Common.Imgs.OnMain.UsrManager;

            miWindow.Text = Common.Txts.OnMain.Window;
            miWinHorz.Text = btnWinHorz.Text = Common.Txts.OnMain.Horizontal;
            miWinVert.Text = btnWinVert.Text = Common.Txts.OnMain.Vertical;
            miHelp.Text = Common.Txts.Help.Help;
            miHlpAbout.Text = Common.Txts.Help.About;
            btnUsrManager.Text = Common.Txts.OnMain.UserManager;
            // Labels are 1-based ("1", "2") while the fields and CCIs use instrument indexes 0 and
            // 1.
            btnInstru0.Text = Common.Txts.OnMain.Instru + "1";
            btnInstru0Start.Text = btnInstru1Start.Text = Common.Txts.OnMain.Start;
            btnInstru0Stop.Text = btnInstru1Stop.Text = Common.Txts.OnMain.Stop;
            btnInstru1.Text = Common.Txts.OnMain.Instru + "2";
            btnLog.Text = Common.Txts.OnMain.Log;
            btnBackup.Text = Common.Txts.Backup.Backup;
            btnInsConfig.Text = Common.Txts.Common.InsConfig;
            btnInjectTime.Text = Common.Txts.ExpInfo.InjTime;
        }

        #region Load&Closing
        /// <summary>
        /// Returns false as soon as the control already has an instrument form. Otherwise it needs
        /// a binding with both the same key and the same 0-based index: a file line "k|2" is stored
        /// as instru 1, so IsConfig(ctrl, 1) is true and IsConfig(ctrl, 0) is false.
        /// </summary>
        public static bool IsConfig(LocalCtrl ctrl, int instru)
        {
            if (ctrl.fmInstru != null) return false;
            foreach (CtrlConfigItem ci in CCIs)
                if (ctrl.file_group_name == ci.name &&
                    instru == ci.instru)
                    return true;
            return false;
        }
        private void Main_Load(object sender, EventArgs e)
        {
            tslbSoftWare.DisplayStyle = ToolStripItemDisplayStyle.Image;

            if (File.Exists(ConfigFile))
            {
                StreamReader reader = null;
                // Any exception ends parsing silently and keeps the entries already added; finally
                // closes the reader whether or not reading succeeded.
                try
                {
                    reader = new StreamReader(ConfigFile);
                    char[] separator = new char[] { '|' };
                    while (!reader.EndOfStream)
                    {
                        string s = reader.ReadLine() ?? "";
                        // Example: "x:p.c | 2" splits into "x:p.c " and " 2", so the stored entry
                        // is ("x:p.c", 1). Lines that do not yield exactly two parts, that carry a
                        // number outside 1..2 or that have a blank name are skipped. Duplicate
                        // lines are not filtered.
                        string[] ss = s.Split(separator, StringSplitOptions.RemoveEmptyEntries);
                        if (ss.Length != 2) continue;
                        int instru = 0;
                        if (!int.TryParse(ss[1].Trim(), out instru) || instru < 1 || 2 < instru)
                            continue;
                        ss[0] = ss[0].Trim();
                        if (string.IsNullOrEmpty(ss[0])) continue;
                        CCIs.Add(new CtrlConfigItem(ss[0], instru - 1));
                    }
                }
                catch { }
                finally { if (reader != null) reader.Close(); }
            }

            foreach (Common.MethodUC.ComProtocol cp in Common.Gbl.ComProtocols)
            {
                Common.ICtrls.IProduct iProduct = cp.iComProtocol;
                List<Common.ICtrls.ICtrl> ls = Common.Gbl.AllCtrls(iProduct);
                bool isConfig = false;
                foreach (Common.ICtrls.ICtrl ic in ls)
                {
                    // The key has the form "file:product.control" and is lower-cased before it is
                    // compared with Ctrls and CCIs.
                    string fgn = cp.file + ":" + iProduct.Name + "." + ic.Name;
                    fgn = fgn.ToLower();
                    bool sameName = false;
                    // When a key repeats, an error naming the file is shown and the later control
                    // is skipped, so the first control with that key is kept.
                    for (int i = 0; i < Ctrls.Count; i++)
                        if (Ctrls[i].file_group_name == fgn)
                        {
                            U2000.gbl.MsgE(cp.file, Common.Txts.OnMain.CtrlSameName + "\n" +
                                iProduct.Name + "." + ic.Name);
                            sameName = true; break;
                        }
                    if (sameName) continue;

                    Common.MethodUC.Ctrl ctrl = null;
                    // The wrapper is picked by the first interface that matches in this order, so
                    // a control that implements both ISampler and IChannel becomes a CtrlSampler.
                    if (ic is Common.ICtrls.ISampler) ctrl = new CtrlSampler(ic);
                    else if (ic is Common.ICtrls.IChannel) ctrl = new CtrlChannel(ic);
                    else if (ic is Common.ICtrls.IManage) ctrl = new CtrlManage(ic);
                    else if (ic is Common.ICtrls.INotify) ctrl = new CtrlNotify(ic);
                    else if (ic is Common.ICtrls.IResult) ctrl = new CtrlResult(ic);
                    else ctrl = new CtrlOther(ic);
                    ctrl.file_group_name = fgn;
                    Ctrls.Add(ctrl);
                    // The control is added to the global list and to its protocol's own list;
                    // closing inspects the protocol list.
                    cp.Ctrls.Add(ctrl);
                    ic.OnWriteLog += Common.Gbl.WriteLogInsConfig;

                    // This check ignores the instrument index. Any binding with this key marks the
                    // whole product as in use.
                    if (!isConfig)
                        isConfig = CCIs.Exists(cci => cci.name == fgn);
                }
                iProduct.OnWriteLog += Common.Gbl.WriteLogInsConfig;
                // A product whose controls have no binding never gets Main_Load.
                if (isConfig) iProduct.Main_Load();
            }

            Text = U2000.gbl.SoftName + " " + U2000.gbl.TitleOn;
            lbCompany.Text = U2000.gbl.Company;

            fmBackup.Main_Load();

            // The two instrument forms become MDI children of this window here and keep the same
            // form objects for the window's lifetime.
            fmInstru0.MdiParent = this; fmInstru0.Name = fmInstru0.Text = Common.Txts.OnMain.Instru + "1";
            fmInstru1.MdiParent = this; fmInstru1.Name = fmInstru1.Text = Common.Txts.OnMain.Instru + "2";
        }

        /// <summary>
        /// Closes the splash form held by Program once the main window is first shown.
        /// </summary>
        private void MainFm_Shown(object sender, EventArgs e) { Program.fmSplash.Close(); }
        private void Main_FormClosing(object sender, FormClosingEventArgs e)
        {
            // If an earlier handler has already cancelled the close, nothing is shut down or
            // saved.
            if (e.Cancel) return;

            // Backup and every product in use are told to close before the bindings are saved.
            fmBackup.Main_FormClosing();
            foreach (Common.MethodUC.ComProtocol cp in Common.Gbl.ComProtocols)
            {
                Common.ICtrls.IProduct iProduct = cp.iComProtocol;
                // As at load, only a product with a bound control: an unused one would save its
                // never-loaded settings over those kept on disk.
                if (cp.Ctrls.Exists(c => CCIs.Exists(cci => cci.name == c.file_group_name)))
                    iProduct.Main_FormClosing();
            }

            // Overwrites the file with every CCIs entry in list order, turning the index back into
            // a 1-based number. Write errors are swallowed.
            StreamWriter writer = null;
            try
            {
                writer = new StreamWriter(ConfigFile);
                foreach (CtrlConfigItem ci in CCIs)
                    writer.WriteLine(ci.name + "|" + (ci.instru + 1));
            }
            catch { }
            finally { if (writer != null) writer.Close(); }
        }
        #endregion Load&Closing

        private void Main_KeyDown(object sender, KeyEventArgs e)
        {
            // Escape closes the active child if there is one. With no child it closes the main
            // window, which raises FormClosing.
            if (e.KeyCode == Keys.Escape)
                if (ActiveMdiChild != null) ActiveMdiChild.Close();
                else Close();
        }

        private void Main_MdiChildActivate(object sender, EventArgs e)
        {
            // Tiling is only offered while a child is active.
            btnWinHorz.Enabled = btnWinVert.Enabled = ActiveMdiChild != null;
            // Removing index 0 until one item remains keeps lbCompany, the strip's only designer
            // item. The active child's status items are then merged in, and with no active child
            // only lbCompany stays.
            if (ActiveMdiChild != null)
            {
                while (ssMain.Items.Count > 1) ssMain.Items.RemoveAt(0);
                (ActiveMdiChild as InstruFm).MergeStatusStrip(ssMain);
            }
            else while (ssMain.Items.Count > 1) ssMain.Items.RemoveAt(0);
        }

        private void miWindow_Click(object sender, EventArgs e)
        {
            // The same handler serves the menu items and the toolbar buttons. fmInstru0 is raised
            // first, then the tiling matching the sender is applied.
            fmInstru0.BringToFront();
            if (sender == miWinHorz || sender == btnWinHorz)
                LayoutMdi(MdiLayout.TileHorizontal);
            if (sender == miWinVert || sender == btnWinVert)
                LayoutMdi(MdiLayout.TileVertical);
        }

        private void miHelp_Click(object sender, EventArgs e)
        {
            if (sender == miHlpAbout)
            {
                // The About form is created once and reused. Its device example tab is hidden
                // unless SoftName is "N2000+".
                if (dlgAbout == null)
                {
                    dlgAbout = new Common.AboutFm();
                    if (U2000.gbl.SoftName != "N2000+")
                        dlgAbout.Hide_tpDevExample();
                }
                if (dlgAbout != null)
                    dlgAbout.ShowDialog(Common.Txts.About.AboutNewOn, Common.Txts.About.AboutDescriptOn);
            }
        }

        private void btnInstru_Click(object sender, EventArgs e)
        {
            if (sender == btnInstru0)
            {
                // Login is asked only when the window is hidden. A failed login returns before
                // Show, so the window stays closed. The user is copied to both the form and its
                // compounds before Channel_Login gets the index that matches this form.
                if (!fmInstru0.Visible)
                {
                    if (!Common.Gbl.dlgLogin.ModelShow(new int[] { -1, -2, 1 })) return;
                    fmInstru0.compounds.login =
                        fmInstru0.login = Common.Gbl.dlgLogin.LoginUser;
                    fmInstru0.Channel_Login(0);
                    fmInstru0.SetAnalyst();
                    fmInstru0.LoadUI();
                }
                // A window that is already open is just shown again, and if minimised it is
                // maximised.
                fmInstru0.Show();
                if (fmInstru0.WindowState == FormWindowState.Minimized)
                    fmInstru0.WindowState = FormWindowState.Maximized;
                fmInstru0.BringToFront();
            }
            if (sender == btnInstru1)
            {
                if (!fmInstru1.Visible)
                {
                    if (!Common.Gbl.dlgLogin.ModelShow(new int[] { -1, -2, 1 })) return;
                    fmInstru1.compounds.login =
                        fmInstru1.login = Common.Gbl.dlgLogin.LoginUser;
                    fmInstru1.Channel_Login(1);
                    fmInstru1.SetAnalyst();
                    fmInstru1.LoadUI();
                }
                fmInstru1.Show();
                if (fmInstru1.WindowState == FormWindowState.Minimized)
                    fmInstru1.WindowState = FormWindowState.Maximized;
                fmInstru1.BringToFront();
            }
            // Start and Stop go straight to that instrument's sampling handlers, with no login and
            // no check that its window is open.
            if (sender == btnInstru0Start) fmInstru0.sampleData.btnStart_Click(null, null);
            if (sender == btnInstru0Stop) fmInstru0.sampleData.btnStop_Click(null, null);
            if (sender == btnInstru1Start) fmInstru1.sampleData.btnStart_Click(null, null);
            if (sender == btnInstru1Stop) fmInstru1.sampleData.btnStop_Click(null, null);
        }

        private void btnLog_Click(object sender, EventArgs e)
        {
            if (fmLog == null) fmLog = new LogFm();
            // Login is required each time the log window is opened from hidden, and an open one is
            // only raised.
            if (!fmLog.Visible)
            {
                if (!Common.Gbl.dlgLogin.ModelShow(new int[] { -1 })) return;
                fmLog.login = Common.Gbl.dlgLogin.LoginUser;
                fmLog.Show();
            }
            else fmLog.BringToFront();
        }

        private void btnUsrManager_Click(object sender, EventArgs e)
        {
            if (fmUsers == null) fmUsers = new UsersFm();
            // User management is refused while the log or either instrument window is open.
            // Otherwise it needs a login and opens modally for that user.
            if ((fmLog != null && fmLog.Visible) || fmInstru0.Visible || fmInstru1.Visible)
                U2000.gbl.MsgEx(Common.Txts.OnMain.UserManager, Common.Txts.OnMain.ExitUserFirst);
            else
            {
                if (!Common.Gbl.dlgLogin.ModelShow(new int[] { -1, -2 })) return;
                fmUsers.ShowDialog(Common.Gbl.dlgLogin.LoginUser);
            }
        }

        private void tslbSoftWare_Click(object sender, EventArgs e)
        { Common.Txts.TxtsFile(false); }

        private void btnBackup_Click(object sender, EventArgs e)
        {
            // An open backup window is restored to normal size and raised. A hidden one needs a
            // login, whose user is handed to the form before it is shown.
            if (fmBackup.Visible)
            {
                fmBackup.WindowState = FormWindowState.Normal;
                fmBackup.BringToFront();
            }
            else
                if (Common.Gbl.dlgLogin.ModelShow(new int[] { -1 }))
                {
                    fmBackup.LoginUser = Common.Gbl.dlgLogin.LoginUser;
                    fmBackup.Show();
                }
        }

        private void btnInsConfig_Click(object sender, EventArgs e)
        {
            // Instrument configuration is refused while either instrument window is open. After
            // login the dialog is created once and reused.
            if (fmInstru0.Visible || fmInstru1.Visible)
                U2000.gbl.MsgEx(Common.Txts.Common.InsConfig,
                    Common.Txts.OnMain.ExitInstruFirst);
            else
            {
                if (!Common.Gbl.dlgLogin.ModelShow(new int[] { -1 })) return;
                if (dlgInsConfig == null) dlgInsConfig = new InsConfigFm();
                dlgInsConfig.ShowDialog();
            }
        }

        private void btnInjectTime_Click(object sender, EventArgs e)
        {
            // The inject-time dialog is created once and opens with no login.
            if (dlgInjectTime == null) dlgInjectTime = new InjectTimeFm();
            dlgInjectTime.ShowDialog();
        }
    }
}
