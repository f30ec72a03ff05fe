/*
 * Drives one instrument channel as an MDI child window. It gathers the controllers configured for
 * the channel, wires their events to this form, and runs a state machine (Wait, Process1 for
 * baseline viewing, Process0 for sampling, WaveScan) that gates every start and stop request
 * behind a security delay. Channel data arrives through OnGetData, OnGetScan and OnGetAuxi into
 * the sample objects held by sampleData. A one-second timer runs Tick, which refreshes the visible
 * page and, depending on state, hands heavy processing to bgwSS through ssRunAsync; the completion
 * handler then calls a finish callback on the UI thread. Per-user method and experiment-info files
 * are remembered in a Config .ui file, read by LoadUI and rewritten by SaveUI on close.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.ComponentModel;
using Common;
using Common.ICtrls;
using Common.Data;
using Common.Display;
using Common.MethodUC;
using U20 = Common.Data.U20;
using W20 = Common.Data.W20;
using Arc = Common.Data.Archive;
using Common.UserMgr;
using gbl = U2000.gbl;

namespace U2000on
{
    //仪器通道界面
    public partial class InstruFm : Form
    {
        /// <summary>
        /// Current user. GetUserFile, SetUserFile, SetAnalyst and end dereference it, so it must be
        /// set before LoadUI, SaveUI or the end of a sampling run; Title alone tolerates null.
        /// </summary>
        public User login;
        /// <summary>
        /// Called after each experiment-info New or Open, so the analyst label shows the logged-in
        /// user rather than whatever the opened file held.
        /// </summary>
        public void SetAnalyst() { expInfo.lbAnalystV.Text = login.UI.ToString(); }

        /// <summary>
        /// Backing field of CurState; it changes only through that setter, so every change notifies
        /// listeners and resets dtStateChged.
        /// </summary>
        InstruState curState = InstruState.Wait;    //当前仪器状态, 既是状态机
        /// <summary>
        /// Start of the security window. Each trigger method compares the seconds elapsed since
        /// this time with insConfig.SecuritySeconds; with SecuritySeconds 5 and a change 3 seconds
        /// ago, the request returns false and changes nothing.
        /// </summary>
        DateTime dtStateChged = DateTime.Now;	    //仪器状态变化时间，用于满足系统安全设定秒数
        /// <summary>
        /// Setting the current value does nothing, so listeners and the timestamp are touched only
        /// on a real change. Every listener receives the old and new values before curState is
        /// assigned, so any code that reads CurState during a notification still sees the old
        /// state.
        /// </summary>
        public InstruState CurState
        {
            get { return curState; }
            set
            {
                if (value == curState) return;
                insConfig.OnInstruStateChanged(curState, value);
                String ctrlName = "";
                // ctrlName is taken before the call, so a failing NotifyInstruChanged is reported
                // under its controller's name; one controller's exception is shown and the
                // remaining controllers are still notified.
                foreach (Ctrl ctrl in Ctrls) {
                    try	{
                        ctrlName = ctrl.iCtrl.Name;
                        ctrl.iCtrl.NotifyInstruChanged(curState, value);
                    } catch (Exception ex) { gbl.MsgE(ctrlName, "NotifyInstruChanged:\n" + ex.Message); }
                }
                foreach (ICtrl ctrl in iCtrls) {
                    // Each controller display is refreshed with true on every state change, the
                    // same call CouldSave makes once its checks with false have passed.
                    try { ctrl.DisplayMethodRefresh(true); }
                    catch (Exception ex) { gbl.MsgE(Txts.Common.InsConfig + "." + ctrl.Name, ex.Message); }
                }
                // sampleData is told last. The stored state and its timestamp follow, after all
                // listeners have run.
                sampleData.OnInstruStateChanged(curState, value);
                curState = value;
                dtStateChged = DateTime.Now;
            }
        }

        /// <summary>
        /// Backing field of CurMethod. It is null until Channel_Login, and WinRefresh, Tick and
        /// CouldSave dereference the property without a check.
        /// </summary>
        Method curMethod;
        public Method CurMethod
        {
            get { return curMethod; }
            // Only the instrument-config page is refreshed at once. The other method pages pick up
            // the new method through WinRefresh, and only when their tab is visible. A null value
            // throws here.
            set
            {
                curMethod = value;
                insConfig.ShowPart(curMethod.InsConfig);
            }
        }
        /// <summary>
        /// Builds a blank method. Each controller that exposes an IMethod resets it through New,
        /// every equipped controller is registered in the method's InsConfig, and the integration
        /// result is seeded with Clone() results of sampleData's defaults rather than the default
        /// objects themselves. Channel_Login, the New button and every load attempt in MethodOpen
        /// all start from this.
        /// </summary>
        private Method NewMethod()
        {
            Method method = new Method();
            foreach (Ctrl ctrl in Ctrls) {
                IMethod iMethod = ctrl.iCtrl.Method;
                if (iMethod != null) iMethod.New();
            }
            method.InsConfig.ctrls.AddRange(Ctrls);
            for (int i = 0; i < sampleData.DftResultCIs.Count; i++)
                method.ItgResult.Result.Add(sampleData.DftResultCIs[i].Clone());
            return method;
        }

        /// <summary>
        /// Holds the controller list registered in each method's InsConfig.
        /// </summary>
        private MyPrintDoc docPrint = new MyPrintDoc();
        /// <summary>
        /// Lines of the form user|file from the .ui file whose file ends in .ei; mfs holds those
        /// ending in .mtd. SaveUI writes both back.
        /// </summary>
        private List<String> eis = new List<String>();
        private List<String> mfs = new List<String>();
        /// <summary>
        /// Controllers equipped for this channel, in the priority order set by UserLogin. That
        /// order is also the order of Instru_Login calls and of tabs on the instrument-config page.
        /// </summary>
        public List<Ctrl> Ctrls = new List<Ctrl>();
        /// <summary>
        /// Interfaces of Ctrls in the same order, rebuilt by UserLogin and handed out by
        /// OnRetInstruCtrls.
        /// </summary>
        private List<ICtrl> iCtrls = new List<ICtrl>();

        /// <summary>
        /// Archive text of the experiment info. OnCheckInstruReady captures it, OnGetNetTime may
        /// replace it with a network time, end attaches it to saved samples, and it is cleared when
        /// a run finishes or is aborted.
        /// </summary>
        public String sExpInfo { get; set; }
        /// <summary>
        /// Reads Config\&lt;form name&gt;.ui. A line is kept only when it splits into exactly two
        /// non-empty fields and the named file exists. It is then filed by a case-insensitive
        /// extension check, so "u1|x.MTD" goes to mfs, while a line naming any other kind of file
        /// is dropped and disappears at the next SaveUI. Without the .ui file nothing is opened,
        /// and the method from Channel_Login stays.
        /// </summary>
        public void LoadUI()
        {
            eis.Clear();
            mfs.Clear();
            String file = Application.StartupPath + "\\Config\\" + Name + ".ui";
            if (File.Exists(file)) {
                StreamReader sr = new StreamReader(file);
                while (!sr.EndOfStream) {
                    // The whole trimmed line is stored, not the trimmed fields, so GetUserFile
                    // later compares the user name exactly as written before the bar.
                    String line = sr.ReadLine().Trim(); // User Exp/Mtd
                    String[] fields = line.Split('|');
                    if (fields.Length != 2) continue;
                    String name = fields[0].Trim();
                    String mf = fields[1].Trim();
                    if (string.IsNullOrEmpty(name) || string.IsNullOrEmpty(mf)) continue;
                    if (!File.Exists(mf)) continue;
                    if (mf.ToLower().EndsWith(".ei")) eis.Add(line);
                    if (mf.ToLower().EndsWith(".mtd")) mfs.Add(line);
                } sr.Close();
                // GetUserFile returns "" when the user has no entry. MethodOpen("") then finds no file and
                // starts a blank method without showing a dialog, because only null opens the
                // dialog.
                String ei = GetUserFile(eis);
                String mtd = GetUserFile(mfs);
                // Experiment info is opened before the analyst label is set, so the label reflects
                // the login and not the file.
                expInfo.Open(ei);
                SetAnalyst();
                MethodOpen(mtd);
            }
        }
        /// <summary>
        /// Updates the current user's two entries with the files now open, then rewrites the whole
        /// .ui file: all .ei lines first, then all .mtd lines. Other users' entries are kept. A
        /// user with no method file is stored as "name|", which LoadUI later skips because the
        /// second field is empty.
        /// </summary>
        public void SaveUI()
        {
            SetUserFile(eis, expInfo.ExpInfoFile);
            SetUserFile(mfs, MethodFile);
            String file = Application.StartupPath + "\\Config\\" + Name + ".ui";
            StreamWriter sw = new StreamWriter(file);
            for (int i = 0; i < eis.Count; i++) sw.WriteLine(eis[i]);
            for (int i = 0; i < mfs.Count; i++) sw.WriteLine(mfs[i]);
            sw.Close();
        }
        /// <summary>
        /// Returns the file of the first entry whose user field equals login.name, compared exactly
        /// and case-sensitively, or "" when there is none.
        /// </summary>
        String GetUserFile(List<String> items)
        {
            for (int i = 0; i < items.Count; i++) {
                String[] fields = items[i].Split('|');
                if (fields.Length != 2) continue;
                if (fields[0] == login.name) return fields[1];
            } return "";
        }
        /// <summary>
        /// Keeps one entry per user in the list. Malformed lines are removed, the first entry of
        /// the current user is remembered, and later ones are removed; j-- stops the next item from
        /// being skipped after each removal. For ["u1|a", "bad", "u1|b"] and file c, the result is
        /// ["u1|c"].
        /// </summary>
        void SetUserFile(List<String> items, String file)
        {
            int i = -1;
            for (int j = 0; j < items.Count; j++) {
                String[] fields = items[j].Split('|');
                if (fields.Length != 2) { items.RemoveAt(j--); continue; }
                // The else binds to the inner if, so only a second or later match for the same
                // user is removed.
                if (fields[0] == login.name) if (i == -1) i = j; else items.RemoveAt(j--);
            }
            String s = login.name + "|" + file;
            if (i == -1) items.Add(s); else items[i] = s;
        }
        /// <summary>
        /// The Method and SampleData tabs both show the method file; only the experiment-info tab
        /// shows its own file.
        /// </summary>
        private void Title()
        {
            Text = (login != null ? login.Text : "") + " " + Name + ": "
                + (tcMain.SelectedTab == tpExpInfo ? expInfo.ExpInfoFile : MethodFile);
        }
        /// <summary>
        /// Pushes the current method's parts into the visible page only. Hidden pages are refreshed
        /// when their tab is selected, because both tab controls call this on every change.
        /// </summary>
        private void WinRefresh()
        {
            Title();
            if (tcMain.SelectedTab == tpMethod) {
                if (tcMethod.SelectedTab == tpInsConfig) insConfig.ShowPart(CurMethod.InsConfig);
                if (tcMethod.SelectedTab == tpCompounds) compounds.ShowPart(CurMethod.Compounds);
                if (tcMethod.SelectedTab == tpCalculate) {
                    // CurNames is cleared and refilled in place with the named peaks of the sample
                    // now in the player. With no current sample, it is left empty before the
                    // Calculate page is shown.
                    List<String> items = CurMethod.Calculate.CurNames; items.Clear();
                    if (sampleData.u20play.CurU20 != null)
                        foreach (U2000.analysis.peak pk in sampleData.u20play.CurU20.RltPeaks)
                            if (!string.IsNullOrEmpty(pk.name)) items.Add(pk.name);
                    calculate.ShowPart(CurMethod.Calculate);
                }
                if (tcMethod.SelectedTab == tpGraphOpt) graphOpt.ShowPart(CurMethod.GraphOpt);
                if (tcMethod.SelectedTab == tpReportEdit) reportEdit.ShowPart(CurMethod.ReportEdit);
            }
            if (tcMain.SelectedTab == tpSampleData) sampleData.ShowPart(CurMethod.ItgResult);
        }
        /// <summary>
        /// Shows the object selected in the chromatogram display in the player with "?" as unit; a
        /// selection of another type arrives as null.
        /// </summary>
        private void u20OnSelectionChanged(Object current)
        {
            sampleData.u20play.SetSignal(current as Common.Data.U20, "?");
        }
        private void w20OnSelectionChanged(Object current)
        {
            sampleData.w20play.SetSignal(current as W20, "?");
        }
        /// <summary>
        /// Runs on the worker thread from bgwSS_DoWork. Each U20 goes through manual execution,
        /// peak preparation, calculation and Make in that order, and each W20 builds its
        /// absorbances from the scan player's sensor. Objects are processed in place and returned
        /// as the same references. Parameters of any other type are left out, so the result can be
        /// shorter than the input.
        /// </summary>
        object[] ProcessSample(System.ComponentModel.BackgroundWorker bgw, params object[] paras)
        {
            List<Object> results = new List<Object>();
            for (int i = 0; i < paras.Length; i++) {
                if (paras[i] is U20) {
                    U20 u20 = paras[i] as U20;
                    u20.Manual_Execute();
                    u20.PrepareRltPeaks();
                    u20.Calculate();
                    u20.Make(true);
                    results.Add(u20);
                }
                else if (paras[i] is W20) {
                    W20 w20 = paras[i] as W20;
                    w20.CreateAbsorbs(sampleData.w20play.Sensor);
                    results.Add(w20);
                }
            }
            return results.ToArray();
        }
        /// <summary>
        /// Finish callback, run on the UI thread. With exactly one item that sample is shown;
        /// otherwise the player's current sample is shown. Each sample's made result is then passed
        /// to every result controller bound to the sample's channel. The display is invalidated
        /// even when paras is null.
        /// </summary>
        object[] ShowResult(params object[] paras)
        {
            if (paras != null) {
                Common.Data.U20 u20 = paras.Length == 1 ? paras[0] as Common.Data.U20 : sampleData.u20play.CurU20;
                if (u20 != null) sampleData.ShowPart(u20.method.ItgResult);
                sampleData.ShowResult(u20);
                try {
                    for (int i = 0; i < paras.Length; i++) {
                        u20 = paras[i] as Common.Data.U20;
                        foreach (CtrlResult ctrlResult in icResults)
                            if (ctrlResult.iResult.Channel == u20.iChnl)
                                ctrlResult.iResult.ShowResultPeaks(Gbl.Make(u20));
                    }
                } catch { }
            }
            sampleData.DisInvalidate();
            return null;
        }

        /// <summary>
        /// Starts one background job at a time. While bgwSS is busy the request is dropped after a
        /// message box, and its finish callback never runs, so timer-driven callers check IsBusy
        /// first. The action text set here stays until the completion handler clears it.
        /// </summary>
        public void ssRunAsync(String action, MyBkgndHandler work, MyHandler finish, params Object[] paras)
        {
            if (bgwSS.IsBusy) {
                MessageBox.Show(Txts.Common.SysBusy);
                return;
            }
            ShowStatus(action, null, 0);
            bgwSS.RunWorkerAsync(new BgwArgu(action, work, finish, paras));
        }

        #region 关键接口
        /// <summary>
        /// Typed views over Ctrls, filled by UserLogin and read by LinkCtrls, Tick, CheckHardAlive
        /// and the data handlers. icManage holds at most one controller.
        /// </summary>
        public List<CtrlSampler> icSamplers { get; set; }
        public List<CtrlOther> icOthers { get; set; }
        public List<CtrlChannel> icChannels { get; set; }
        public CtrlManage icManage { get; set; }
        public List<CtrlNotify> icNotifies { get; set; }
        public List<CtrlResult> icResults { get; set; }
        #endregion
        /// <summary>
        /// Rebuilds the controller set for channel No in a fixed order: other devices, samplers,
        /// channels, only the first manage controller, notifiers, then result controllers. The
        /// typed lists are cleared in place and refilled from Ctrls, so they always match it.
        /// </summary>
        private void UserLogin() //下面Login要按优先级
        {
            Ctrls.Clear();
            Ctrls.AddRange(Equip(typeof(CtrlOther)));
            Ctrls.AddRange(Equip(typeof(CtrlSampler)));
            Ctrls.AddRange(Equip(typeof(CtrlChannel)));
            List<Ctrl> ctrlManages = Equip(typeof(CtrlManage));
            if (ctrlManages.Count != 0) Ctrls.Add(ctrlManages[0]);
            Ctrls.AddRange(Equip(typeof(CtrlNotify)));
            Ctrls.AddRange(Equip(typeof(CtrlResult)));
            iCtrls.Clear();
            foreach (Ctrl ctrl in Ctrls) iCtrls.Add(ctrl.iCtrl);

            icSamplers.Clear();
            icOthers.Clear();
            icChannels.Clear();
            icManage = null;
            icNotifies.Clear();
            icResults.Clear();
            foreach (Ctrl ctrl in Ctrls) {
                if (ctrl is CtrlSampler) icSamplers.Add(ctrl as CtrlSampler);
                if (ctrl is CtrlOther) icOthers.Add(ctrl as CtrlOther);
                if (ctrl is CtrlChannel) icChannels.Add(ctrl as CtrlChannel);
                if (ctrl is CtrlManage) this.icManage = ctrl as CtrlManage;
                if (ctrl is CtrlNotify) icNotifies.Add(ctrl as CtrlNotify);
                if (ctrl is CtrlResult) icResults.Add(ctrl as CtrlResult);
            }

            // Wires events and logs each controller in only after the typed lists are filled,
            // because LinkCtrls walks icSamplers, icChannels and icManage.
            LinkCtrls(true, null);

            // The wave-scan button is shown only when a manage controller exists and allows wave
            // scans.
            sampleData.btnWaveScan.Visible = icManage != null ? icManage.iManage.WaveScanVisible : false;
        }
        /// <summary>
        /// Selects from MainFm.Ctrls every controller whose runtime type is the given type or
        /// derives from it and that MainFm.IsConfig accepts for this channel, keeping MainFm's
        /// order.
        /// </summary>
        private List<Ctrl> Equip(Type type)
        {
            List<Ctrl> result = new List<Ctrl>();
            foreach (LocalCtrl ctrl in MainFm.Ctrls) {
                if (!type.IsInstanceOfType(ctrl)) continue;
                if (!MainFm.IsConfig(ctrl, No)) continue;
                result.Add(ctrl);
            }
            return result;
        }

        /// <summary>
        /// Channel number. Equip reads it, so Channel_Login sets it before UserLogin.
        /// </summary>
        private int No;
        /// <summary>
        /// Prepares the window for a channel: controllers, then a blank method, then the
        /// sample-data page. CurMethod must exist before the tab refresh because WinRefresh
        /// dereferences it. The handler is called directly because SelectedIndexChanged does not
        /// fire when the index is already 2.
        /// </summary>
        public void Channel_Login(int channel)
        {
            No = channel;
            UserLogin();

            CurMethod = NewMethod();

            tcMain.SelectedIndex = 2;
            tcMain_SelectedIndexChanged(null, null);
        }

        /// <summary>
        /// Builds the designer controls, then adds everything that depends on runtime resources or
        /// shared state.
        /// </summary>
        public InstruFm() {
            InitializeComponent();
            Icon = Imgs.GetIcon(Imgs.OnMain.Instru0);
            // Both file panels sit in the same spot; tcMain_SelectedIndexChanged shows at most one
            // of them.
            pnlExpInfo.Location = pnlMtdFile.Location;
            // The window's status items are moved to the host's strip by MergeStatusStrip, so this
            // strip stays hidden.
            ssMain.Visible = false;
            ssAction.Text = ssInfo.Text = "";

            insConfig.Dock = DockStyle.Fill;
            // The typed lists must exist before UserLogin, which clears them rather than creating
            // them.
            icSamplers = new List<CtrlSampler>();
            icOthers = new List<CtrlOther>();
            icChannels = new List<CtrlChannel>();
            icNotifies = new List<CtrlNotify>();
            icResults = new List<CtrlResult>();

            btnExpInfoNew.Image = Imgs.Combine(Imgs.Common.New, Imgs.OnMain.ExpInfo0);
            btnExpInfoOpen.Image = Imgs.Combine(Imgs.Common.Open, Imgs.OnMain.ExpInfo0);
            btnExpInfoSave.Image = Imgs.Combine(Imgs.Common.Save, Imgs.OnMain.ExpInfo0);
            btnExpInfoSaveas.Image = Imgs.Combine(Imgs.Common.Saveas, Imgs.OnMain.ExpInfo0);
            btnMethodNew.Image = Imgs.Combine(Imgs.Common.New, Imgs.Common.Method0);
            btnMethodOpen.Image = Imgs.Combine(Imgs.Common.Open, Imgs.Common.Method0);
            btnMethodSave.Image = Imgs.Combine(Imgs.Common.Save, Imgs.Common.Method0);
            btnMethodSaveas.Image = Imgs.Combine(Imgs.Common.Saveas, Imgs.Common.Method0);

            tpExpInfo.Text = Txts.ExpInfo.ExpInfo;
            tpMethod.Text = Txts.Common.Method;
            btnExpInfoNew.Text = btnMethodNew.Text = Txts.Common.New;
            btnExpInfoOpen.Text = btnMethodOpen.Text = Txts.Common.Open;
            btnExpInfoSave.Text = btnMethodSave.Text = Txts.Common.Save;
            btnExpInfoSaveas.Text = btnMethodSaveas.Text = Txts.Common.Saveas;
            tpInsConfig.Text = Txts.Common.InsConfig;
            tpCompounds.Text = Txts.Compounds.Compounds;
            tpCalculate.Text = Txts.Calculate.Calculate;
            tpGraphOpt.Text = Txts.GraphOpt.GraphOpt;
            tpReportEdit.Text = Txts.ReportEdit.ReportEdit;
            tpSampleData.Text = Txts.OnMain.SampleData;
            // These are static fields of U20, so they point to the grids of the most recently
            // constructed window.
            Common.Data.U20.gvItgGlobal = sampleData.gvItgGlobal;
            Common.Data.U20.gvItgTimeProg = sampleData.gvItgTimeProg;
            Common.Data.U20.gvItgManual = sampleData.gvItgManual;
            Common.Data.U20.gvCmpds = compounds.gvCmpds;
            Common.Data.U20.gvCalibLevels = compounds.gvCalibLevels;
            Common.Data.U20.gvResult = sampleData.gvResult;
            tcMain.Dock = expInfo.Dock = compounds.Dock = calculate.Dock
                = graphOpt.Dock = reportEdit.Dock = sampleData.Dock = DockStyle.Fill;
            // Selecting a curve in either display loads it into the matching player.
            sampleData.u20play.picbox.dis.OnSelectionChanged += new SelectionChanged(u20OnSelectionChanged);
            sampleData.w20play.picbox.dis.OnSelectionChanged += new SelectionChanged(w20OnSelectionChanged);
        }
        /// <summary>
        /// ilMain starts empty. Images are added in the order ExpInfo, Method, Sample, so indexes
        /// 0, 1 and 2 match the three tabs.
        /// </summary>
        private void InstruFm_Load(object sender, EventArgs e)
        {
            ilMain.Images.Add(Imgs.OnMain.ExpInfo);
            ilMain.Images.Add(Imgs.Common.Method);
            ilMain.Images.Add(Imgs.OnMain.Sample);
            tpExpInfo.ImageIndex = 0;
            tpMethod.ImageIndex = 1;
            tpSampleData.ImageIndex = 2;
            expInfo.InitInstruFm();
            sampleData.InitInstruFm();
        }
        /// <summary>
        /// Closing is handled only when this window is the active MDI child; otherwise the close
        /// goes ahead untouched. When handled, the close is always cancelled and the window is only
        /// hidden, so it can be shown again later. It is refused while sampling or scanning;
        /// otherwise samples and scans are dropped, controllers are unlinked, and the per-user
        /// files are saved.
        /// </summary>
        private void InstruFm_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (MdiParent.ActiveMdiChild != this) return;
            e.Cancel = true;
            if (CurState == InstruState.Process0 || CurState == InstruState.WaveScan) {
                gbl.MsgEx(Name, Txts.OnMain.StopFirst);
                return;
            }
            sampleData.Samples.Clear();
            sampleData.WaveScans.Clear();
            sampleData.u20play.ClearU20s();
            sampleData.w20play.picbox.dis.ClearItems();
            LinkCtrls(false, e);
            Visible = false;
            // Set after LinkCtrls unlinks, so controllers already detached receive no state notification
            // for this change.
            CurState = InstruState.Wait;
            SaveUI();
        }

        /// <summary>
        /// Inserting each item into the host strip removes it from ssMain, because a ToolStripItem
        /// has only one owner. Items keep their order at positions 0 to 4.
        /// </summary>
        public void MergeStatusStrip(StatusStrip strip)
        {
            strip.Items.Insert(0, ssSignal);
            strip.Items.Insert(1, ssTime);
            strip.Items.Insert(2, ssProgress);
            // The window's own strip is hidden, so its status and error texts show there too.
            strip.Items.Insert(3, ssAction);
            strip.Items.Insert(4, ssInfo);
        }

        /// <summary>
        /// Only the file panel of the selected page is shown, and neither is shown on the
        /// sample-data page.
        /// </summary>
        private void tcMain_SelectedIndexChanged(object sender, EventArgs e)
        {
            pnlExpInfo.Visible = tcMain.SelectedTab == tpExpInfo;
            pnlMtdFile.Visible = tcMain.SelectedTab == tpMethod;
            WinRefresh();
        }
        private void tcMethod_SelectedIndexChanged(object sender, EventArgs e)
        {
            WinRefresh();
        }

        #region ExpInfoMethod
        /// <summary>
        /// One handler for the four experiment-info buttons, told apart by sender. The title is
        /// refreshed afterwards because New and Open change the file it shows.
        /// </summary>
        private void btnExpInfo_Click(object sender, EventArgs e)
        {
            if (sender == btnExpInfoNew)    { expInfo.New(); SetAnalyst(); }
            if (sender == btnExpInfoOpen)   { expInfo.Open(null); SetAnalyst(); }
            if (sender == btnExpInfoSave)   expInfo.Save();
            if (sender == btnExpInfoSaveas) expInfo.Saveas();
            Title();
        }
        /// <summary>
        /// One handler for the four method buttons. Save without a file name re-enters this method
        /// as Save As, which runs CouldSave a second time.
        /// </summary>
        private void btnMethod_Click(object sender, EventArgs e)
        {
            if (sender == btnMethodNew)
            {
                // The file name is cleared before the new method is set, so the title no longer
                // shows the old file.
                MethodFile = "";
                CurMethod = NewMethod();
                WinRefresh();
            }
            if (sender == btnMethodOpen) MethodOpen();
            if (sender == btnMethodSave)
            {
                if (!CouldSave()) return;
                if (string.IsNullOrEmpty(MethodFile)) btnMethod_Click(btnMethodSaveas, null);
                else
                {
                    gbl.Save(CurMethod.MtdWrite, MethodFile);
                    Gbl.WriteLogFile(Txts.Common.File, Txts.Common.Save + Txts.Common.Method, MethodFile);
                }
            }
            if (sender == btnMethodSaveas)
            {
                if (!CouldSave()) return;
                // The dialog is created once and reused; its starting folder is taken once from
                // the current method file, or from the Data folder.
                if (sfdMTD == null) {
                    sfdMTD = new SaveFileDialog();
                    sfdMTD.Title = Txts.Common.Save + Txts.Common.Method;
                    sfdMTD.Filter = "(*.MTD)|*.MTD";
                    sfdMTD.InitialDirectory = File.Exists(MethodFile) ? Path.GetDirectoryName(MethodFile) : Application.StartupPath + "\\Data\\";
                }
                if (sfdMTD.ShowDialog() != DialogResult.OK) return;
                // MethodFile takes the chosen name before the save, and the dialog's next starting
                // folder becomes that file's folder.
                sfdMTD.InitialDirectory = Path.GetDirectoryName(MethodFile = sfdMTD.FileName);
                gbl.Save(CurMethod.MtdWrite, MethodFile);
                Gbl.WriteLogFile(Txts.Common.File, Txts.Common.Save + Txts.Common.Method, MethodFile);
                Title();
            }
        }
        #region Method
        /// <summary>
        /// Decides whether the method may be saved. When not sampling or scanning, each controller
        /// display is first asked with false; one false refuses the save, and only when all pass is
        /// each asked again with true. Then the visible page is checked for edits not yet adopted:
        /// on the Compounds page with its Adopt button enabled, the message lists Compounds and the
        /// save is refused. The instrument-config page has no adopt check.
        /// </summary>
        bool CouldSave()
        {
            if (CurState != InstruState.Process0 && CurState != InstruState.WaveScan) {
                foreach (ICtrl ctrl in iCtrls)
                    if (!ctrl.DisplayMethodRefresh(false)) return false;
                foreach (ICtrl ctrl in iCtrls) ctrl.DisplayMethodRefresh(true);
            }
            string msg = "";
            if (tcMain.SelectedTab == tpSampleData && sampleData.btnAdopt.Enabled)
                msg += "\n" + Txts.ItgResult.ItgResult;
            if (tcMain.SelectedTab == tpMethod) {
                if (tcMethod.SelectedTab == tpCompounds && compounds.btnAdopt.Enabled)
                    msg += "\n" + Txts.Compounds.Compounds;
                if (tcMethod.SelectedTab == tpCalculate && calculate.btnAdopt.Enabled)
                    msg += "\n" + Txts.Calculate.Calculate;
                if (tcMethod.SelectedTab == tpGraphOpt && graphOpt.btnAdopt.Enabled)
                    msg += "\n" + Txts.GraphOpt.GraphOpt;
                if (tcMethod.SelectedTab == tpReportEdit && reportEdit.btnAdopt.Enabled)
                    msg += "\n" + Txts.ReportEdit.ReportEdit;
            }
            if (string.IsNullOrEmpty(msg)) return true;
            gbl.MsgEx(Txts.Common.Method, Txts.Common.NoAdoptPage + msg);
            return false;
        }
        /// <summary>
        /// Opens a method file. null shows the open dialog, and cancelling leaves the current
        /// method untouched. "" or a missing file gives a blank method with no file name.
        /// </summary>
        private void MethodOpen(String file = null)
        {
            if (file == null)
            {
                if (ofdMTD == null) {
                    ofdMTD = new OpenFileDialog();
                    ofdMTD.Title = Txts.Common.Open + Txts.Common.Method;
                    ofdMTD.Filter = "(*.MTD)|*.MTD";
                    ofdMTD.InitialDirectory = File.Exists(MethodFile) ? Path.GetDirectoryName(MethodFile) : Application.StartupPath + "\\Data\\";
                }
                if (ofdMTD.ShowDialog() != DialogResult.OK) return;
                ofdMTD.InitialDirectory = Path.GetDirectoryName(file = ofdMTD.FileName);
            }
            Method method;
            // Each attempt loads into a fresh NewMethod. After a failed load, file becomes null
            // and File.Exists(null) is false, so the next pass ends with a blank method and file
            // "". The loop therefore runs at most twice.
            while (true)
            {
                method = NewMethod();
                if (!File.Exists(file)) { file = ""; break; }
                if (gbl.Load(method.MtdRead, file, Txts.Common.Load + Txts.Common.Method)) break;
                file = null;
            }
            MethodFile = file;
            CurMethod = method;
            // The open is logged even when the result is a blank method with an empty file name.
            Gbl.WriteLogFile(Txts.Common.File, Txts.Common.Open + Txts.Common.Method, MethodFile);
            WinRefresh();
        }
        #endregion
        /// <summary>
        /// Path of the current method, or "" when it has none. Title, SaveUI, the save dialogs and
        /// end read it.
        /// </summary>
        public String MethodFile = "";
        #endregion

        #region Tick
        /// <summary>
        /// Periodic work runs when process_tick, tested before its increment, has reached this
        /// value. Starting from 0, the test first passes on the eleventh one-second tick, after
        /// which the counter returns to 0.
        /// </summary>
        private const int ProcessTick = 10;   //仅除较费时工作
        /// <summary>
        /// Ticks left before the status texts are cleared. ShowStatus sets it, and a failed
        /// background job sets it to 3; 0 means the text stays.
        /// </summary>
        private int tmrInstruTicks = 0;    //单位为每秒
        private int process_tick = 0;      //将除较费时的工作放进去
        /// <summary>
        /// When set, end adds its file to each saved sample's audit trail.
        /// </summary>
        public U2000.analysis.Background DeductBkgnd;
        /// <summary>
        /// Tick is called from here with sender and arguments passed through unchanged.
        /// </summary>
        private void timer_Tick(object sender, EventArgs e) { Tick(sender, e); }
        /// <summary>
        /// Runs on the worker thread. The results are wrapped with the finish callback so the
        /// completion handler can call it on the UI thread. An exception from work is not caught
        /// here and reaches the completion handler as e.Error.
        /// </summary>
        private void bgwSS_DoWork(object sender, DoWorkEventArgs e)
        {
            if (!(e.Argument is BgwArgu)) return;
            BgwArgu argu = e.Argument as BgwArgu;
            Object[] results = argu.work(sender as BackgroundWorker, argu.paras);
            e.Result = new BgwArgu(null, null, argu.finish, results);
        }
        private void bgwSS_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            ssProgress.Value = Math.Min(100, e.ProgressPercentage);
        }
        /// <summary>
        /// On error the message is shown for 3 ticks and the finish callback is not called.
        /// Otherwise the status is cleared, and the callback receives the work's results.
        /// </summary>
        private void bgwSS_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            ssProgress.Value = 0;
            if (e.Error != null) {
                ssInfo.Text = e.Error.Message;
                tmrInstruTicks = 3;
                return;            
            }
            ShowStatus(null, null, 0);
            if (!(e.Result is BgwArgu)) return;
            BgwArgu argu = e.Result as BgwArgu;
            if (argu.finish != null) argu.finish(argu.paras);
        }
        /// <summary>
        /// Timer body, skipped while the window is hidden or minimized or the main form reports it
        /// is not valid. The timer is switched off during the body and back on in finally, so
        /// message boxes raised inside, which pump messages, cannot start a nested tick.
        /// </summary>
        void Tick(object sender, EventArgs e)
        {
            if (!Visible || WindowState == FormWindowState.Minimized
                || !(MdiParent as MainFm).IsValid) return;
            try {
                timer.Enabled = false;
                CheckHardAlive();
                if (tcMain.SelectedTab == tpMethod) {
                    if (tcMethod.SelectedTab == tpInsConfig) {
                        if (insConfig != null) insConfig.RefreshAdopt(); }
                    else if (tcMethod.SelectedTab == tpCompounds) { compounds.RefreshAdopt(); }
                    else if (tcMethod.SelectedTab == tpCalculate) { calculate.RefreshAdopt(); }
                    else if (tcMethod.SelectedTab == tpGraphOpt) { graphOpt.RefreshAdopt(); }
                    else if (tcMethod.SelectedTab == tpReportEdit) { reportEdit.RefreshAdopt(); }
                }
                if (tcMain.SelectedTab == tpSampleData) sampleData.RefreshAdopt();
                // Every tick points each sample at the current method and the displays at its
                // graph options, so a newly opened method takes effect within one tick.
                foreach (U20 u20 in sampleData.Samples) u20.method = CurMethod;
                sampleData.u20play.picbox.dis.opt = sampleData.w20play.picbox.dis.opt
                    = CurMethod.GraphOpt;
                switch (this.CurState) {
                case InstruState.Wait:
                    // In Wait, a changed method part triggers full reanalysis and reprocessing of
                    // the loaded samples.
                    if (CurMethod.IccChanged) {
                        foreach (U20 u20 in sampleData.Samples) u20.Analysis(true, false);
                        ssRunAsync(Txts.Common.Process, ProcessSample, ShowResult, sampleData.Samples.ToArray());
                    }
                    break;
                // Baseline viewing: each tick smooths the raw data and shows the first sample in
                // mV, and every eleventh tick the noise and drift text is rebuilt. A sample's name
                // is added in brackets only when there are several samples, and "..." stands in
                // until its base test succeeds.
                case InstruState.Process1:	//检测之前的预加载
                    foreach (U20 u20 in sampleData.Samples) u20.OriSmooth(false);
                    foreach (U20 u20 in sampleData.Samples) u20.detector_unit = u20.iChnl.DetectorUnit;
                    if (sampleData.Samples.Count != 0) sampleData.u20play.SetSignal(sampleData.Samples[0], "mV");
                    if (process_tick++ >= ProcessTick) {
                        String noise_drift = null;
                        foreach (U20 u20 in sampleData.Samples)
                            noise_drift += (sampleData.Samples.Count == 1 ? "" : "[" + u20.name + "]")
                                + (u20.BaseTest() ? u20.BaseNoiseDrift : "...");
                        sampleData.u20play.lbNoiseDrift.Text = noise_drift;
                        process_tick = 0;
                    }
                    if (tcMain.SelectedTab == tpSampleData && sampleData.Samples.Count != 0
                        && sampleData.Samples[0].state != 0) sampleData.DisInvalidate();
                    break;
                case InstruState.Process0:	//检测-定量/定性分析过程
                    // After an adoption, all samples are fully reanalysed, and process_tick is set
                    // so the test below resets it to 0 and processing starts on this same tick.
                    // Otherwise only incremental analysis runs.
                    if (CurMethod.ItgResult.AdoptChanged) {
                        foreach (U20 u20 in sampleData.Samples) u20.Analysis(true, false);
                        process_tick = ProcessTick;
                    } else {
                        foreach (U20 u20 in sampleData.Samples) u20.Analysis(false, false);
                    }
                    if (CurMethod.IccChanged || process_tick++ >= ProcessTick) { //重置积分
                        process_tick = 0;
                    }
                    // The display is redrawn by the timer only on ticks without processing,
                    // because ShowResult invalidates it when processing finishes.
                    if (tcMain.SelectedTab == tpSampleData && process_tick != 0
                        && sampleData.Samples.Count != 0
                        && sampleData.Samples[0].state != 0) sampleData.DisInvalidate();
                    // The run ends itself once the first sample's elapsed minutes pass the
                    // injection's end time. If the end is refused within the security window, the
                    // test repeats on the next tick. The return skips the rest of the tick, though
                    // finally still restarts the timer.
                    if (sampleData.Samples.Count != 0 && CurInjectInfo != null
                        && CurInjectInfo.EndTime > 0
                        && CurInjectInfo.EndTime < sampleData.Samples[0].analyse.Minutes)
                    {
                        TriggerSample(TriggerStyle.End);
                        return;
                    }
                    // A period whose previous processing still runs is skipped, so the timer raises
                    // no busy message.
                    if (process_tick == 0 && !bgwSS.IsBusy)
                        ssRunAsync(Txts.Common.Process, ProcessSample, ShowResult, sampleData.Samples.ToArray());
                    break;
                case InstruState.WaveScan:	//扫描-
                    // Scans are processed every eleventh tick when the worker is free, with no
                    // finish callback.
                    if (process_tick++ >= ProcessTick && !bgwSS.IsBusy) {
                        ssRunAsync(Txts.Common.Process, ProcessSample, null, sampleData.WaveScans.ToArray());
                        process_tick = 0;
                    }
                    if (tcMain.SelectedTab == tpSampleData && sampleData.WaveScans.Count != 0
                        && sampleData.WaveScans[0].state != 0) sampleData.DisInvalidate();
                    break;
                }
                // Cleared after each tick, so each adoption triggers the full reanalysis in
                // Process0 once.
                CurMethod.AdoptChanged = false;
                if (tmrInstruTicks > 0) {
                    if (--tmrInstruTicks <= 0)
                        ShowStatus(null, null, 0);
                }
            } catch (Exception ex) { ssAction.Text = "Tick:"; ssInfo.Text = ex.Message; return; }
            finally { timer.Enabled = true; }
        }
        #endregion
        #region 状态栏显示仪器的状态
        /// <summary>
        /// Shows every channel's latest value with three decimals and its unit, separated by
        /// commas; values 1.2345 and 0.5 give "1.235 mV, 0.500 AU" for units mV and AU. The elapsed
        /// time of the first sample is shown except in Wait.
        /// </summary>
        private void CheckHardAlive()
        {
            String s = "";
            foreach (CtrlChannel channel in icChannels)
                s += (string.IsNullOrEmpty(s) ? "" : ", ") + channel.CurValue.ToString("0.000 ") + channel.iChannel.DetectorUnit;
            ssSignal.Text = s;
            ssTime.Text = CurState == InstruState.Wait ? "" : sampleData.Samples.Count == 0 ? ""
                : sampleData.Samples[0].analyse.Minutes.ToString("0.000 min");
        }
        #endregion

        #region 处理仪器的接口
        /// <summary>
        /// Enters baseline viewing, but only from Wait and only after the security delay.
        /// </summary>
        private bool ViewBaseBegin()
        {
            TimeSpan ts = DateTime.Now.Subtract(dtStateChged);
            if (ts.TotalSeconds < insConfig.SecuritySeconds) return false;
            if (CurState != InstruState.Wait) return false;
            CurState = InstruState.Process1;
            return true;
        }
        /// <summary>
        /// Leaves baseline viewing. Setting each sample's state to 0 stops OnGetData from appending
        /// to it.
        /// </summary>
        private bool ViewBaseEnd()
        {
            TimeSpan ts = DateTime.Now.Subtract(dtStateChged);
            if (ts.TotalSeconds < insConfig.SecuritySeconds) return false;
            if (CurState != InstruState.Process1) return false;
            foreach (U20 u20 in sampleData.Samples) u20.state = 0;
            CurState = InstruState.Wait;
            return true;
        }
        /// <summary>
        /// Called by samplers and the manage controller before an injection. Refuses while sampling
        /// or scanning, while any controller is locking (naming it in a message), or when the
        /// experiment info does not pass its check. On success the experiment-info archive is
        /// captured with the current time.
        /// </summary>
        public bool OnCheckInstruReady() {
            if (CurState == InstruState.Process0 || CurState == InstruState.WaveScan) return false;
            foreach (LocalCtrl ctrl in Ctrls) if (ctrl.IsLocking) {
                gbl.MsgEx(Txts.OnMain.Sample, ctrl.file_group_name + ":\n" + Txts.OnMain.CtrlLocking);
                return false;
            }
            sExpInfo = expInfo.CheckExpInfo() ? expInfo.data.ToArchive(DateTime.Now, null) : null;
            return sExpInfo != null;
        }
        /// <summary>
        /// Hands out the live list itself, not a copy.
        /// </summary>
        private List<ICtrl> OnRetInstruCtrls() { return iCtrls; }
        /// <summary>
        /// Used to choose save and export folders; 0 when there is no injection info.
        /// </summary>
        public int CurInjectCounter { get {
            return CurInjectInfo != null ? CurInjectInfo.Counter : 0; } }
        public IInjectInfo CurInjectInfo;
        /// <summary>
        /// Stores the Clone() result rather than the sampler's own object. When a network time
        /// style is set, OnGetNetTime may later replace sExpInfo, after sampling has already begun.
        /// </summary>
        private bool OnInjectFinish(IInjectInfo injInfo) {
            CurInjectInfo = injInfo != null ? injInfo.Clone() : null;
            if (InjTimeStyle != 0)
                InjectTimeFm.GetTime(InjTimeStyle, OnGetNetTime);
            return SampleBegin();
        }
        public static int InjTimeStyle { get; set; }
        /// <summary>
        /// On error, the archive captured by the readiness check is kept.
        /// </summary>
        private void OnGetNetTime(DateTime dateTime, String address, String error) {
            if (!string.IsNullOrEmpty(error)) return;
            sExpInfo = expInfo.data.ToArchive(dateTime, address);
        }

        /// <summary>
        /// Starts sampling after the security delay, while visible and not already sampling or
        /// scanning, so Wait and Process1 can both go straight to Process0. Experiment-info and
        /// method New and Open are disabled until end enables them again; Save stays available.
        /// </summary>
        private bool SampleBegin()
        {
            try	{
                TimeSpan ts = DateTime.Now.Subtract(dtStateChged);
                if (ts.TotalSeconds < insConfig.SecuritySeconds) return false;
                if (!Visible) return false;
                if (CurState == InstruState.Process0 || CurState == InstruState.WaveScan) return false;
                CurState = InstruState.Process0;
                expInfo.Enabled = btnExpInfoNew.Enabled = btnExpInfoOpen.Enabled
                    = btnMethodNew.Enabled = btnMethodOpen.Enabled = false;
                return true;
            }
            catch (Exception ex)
            {
                gbl.MsgE(Txts.OnMain.StartSample, ex.Message);
                return false;
            }
        }
        /// <summary>
        /// Called by the manage controller and by Tick when the end time passes; any other style
        /// returns false.
        /// </summary>
        public bool TriggerSample(TriggerStyle style)
        {
            if (style == TriggerStyle.Begin) return SampleBegin();
            if (style == TriggerStyle.End) return SampleEnd();
            if (style == TriggerStyle.Abort) return SampleAbort();
            return false;
        }
        /// <summary>
        /// A normal end: only from Process0 after the security delay; samples are saved when the
        /// program has a dog.
        /// </summary>
        private bool SampleEnd()
        {
            TimeSpan ts = DateTime.Now.Subtract(dtStateChged);
            if (ts.TotalSeconds < insConfig.SecuritySeconds) return false;
            if (CurState != InstruState.Process0) return false;
            return end(true);
        }
        /// <summary>
        /// A user abort: same checks as a normal end, but nothing is saved.
        /// </summary>
        private bool SampleAbort() //用户中断
        {
            TimeSpan ts = DateTime.Now.Subtract(dtStateChged);
            if (ts.TotalSeconds < insConfig.SecuritySeconds) return false;
            if (CurState != InstruState.Process0) return false;
            foreach (U20 u20 in sampleData.Samples) u20.state = 0;
            return end(false);
        }
        /// <summary>
        /// Finishes a run. Collection stops at once for every sample and the disabled buttons
        /// return. With stop true and HasDog, each sample is saved under a unique name, logged,
        /// reanalysed and processed, and ProcessEnd later returns the state to Wait. Otherwise the
        /// abort is logged and Wait is set at once. The result is true either way.
        /// </summary>
        bool end(bool stop)
        {
            foreach (U20 u20 in sampleData.Samples) u20.state = 0; //防止积分
            expInfo.Enabled = btnExpInfoNew.Enabled = btnExpInfoOpen.Enabled
                    = btnMethodNew.Enabled = btnMethodOpen.Enabled = true;
            if (U2000.gbl.HasDog && stop)
            {
                foreach (U20 u20 in sampleData.Samples) {
                    try {
                        String path = expInfo.GetSavePath(CurInjectCounter);
                        if (!path.EndsWith("\\")) path = path + "\\";
                        String name = u20.name;
                        String file = path + name + ".NCH";
                        // Finds a free name by suffix: if S1.NCH exists, S1(2).NCH is tried, then
                        // S1(3).NCH, and so on.
                        for (int i = 2; File.Exists(file); name = u20.name + "(" + i++ + ")", file = path + name + ".NCH") ;
                        u20.operator_name = login.name;
                        u20.U2000_sample = login.UI;
                        u20.Current = login;
                        u20.U2000_expinfo = sExpInfo;
                        u20.method = CurMethod;
                        u20.detection_method_name = MethodFile;
                        u20.SetMake();
                        u20.path = path;
                        u20.name = name;
                        Arc archive = new Arc();
                        archive.method = CurMethod;
                        archive.text = login.Text;
                        archive.uRank = login.rank;
                        AuditItem item = new AuditItem();
                        item.item = Txts.OffMain.SampleFinish; item.reason = MethodFile;
                        archive.ais.Add(item);
                        if (DeductBkgnd != null)
                        {
                            item = new AuditItem();
                            item.item = Txts.ExpInfo.DeductBkgnd; item.reason = DeductBkgnd.file;
                            archive.ais.Add(item);
                        }
                        u20.archives.Add(archive);
                        // Exports run only when the sample itself was saved. A failure for one
                        // sample is shown, and the other samples are still handled.
                        if (u20.Save()) {
                            if (expInfo.data.ExportDat) {
                                path = expInfo.GetExportDatPath(CurInjectCounter);
                                if (!path.EndsWith("\\")) path = path + "\\";
                                file = path + name + ".dat";
                                // Each point is written as two 32-bit integers, the value times
                                // 1000 and then 0, so 8 bytes per point. Convert.ToInt32 rounds
                                // halves to even: 1.2345 gives 1234.5, which is written as 1234.
                                using (FileStream fs = new FileStream(file, FileMode.Create)) {
                                    using (BinaryWriter w = new BinaryWriter(fs)) {
                                        for (int i = 0; i < u20.ordinate_values.Count; i++) {
                                            w.Write(Convert.ToInt32(u20.ordinate_values[i] * 1000));
                                            w.Write(0);
                                        }
                                    }
                                }
                            }
                            if (expInfo.data.ExportTxt) {
                                path = expInfo.GetExportTxtPath(CurInjectCounter);
                                if (!path.EndsWith("\\")) path = path + "\\";
                                file = path + name + ".TXT";
                                u20.ExportTXT(file);
                            }
                        }
                    } catch (Exception ex) { gbl.MsgE(Txts.OnMain.Sample + ": " + u20.name, ex.Message); }
                }
                // Only samples that collected data are logged with their saved bytes and, when
                // auto backup is checked, queued for backup.
                foreach (U20 u20 in sampleData.Samples)
                {
                    if (u20.ordinate_values.Count != 0) {
                        Gbl.WriteLog(LogItemStyle.BinaryData, Txts.OnMain.Sample, u20.experiment_title,
                            u20.fullname, u20.SaveBytes);
                        if (MainFm.fmBackup.cbAutoBackup.Checked)
                            MainFm.fmBackup.Append(u20.fullname);
                    }
                }
                // Final analysis pass before the closing background processing.
                foreach (U20 u20 in sampleData.Samples) u20.Analysis(false, true);
                // Earlier processing still running finishes first: its worker clears IsBusy through
                // this thread, so the final processing of this run's samples is started from its completion.
                U20[] samples = sampleData.Samples.ToArray();
                Action process = () => ssRunAsync(Txts.Common.Process, ProcessSample, ProcessEnd, samples);
                if (bgwSS.IsBusy) {
                    // next starts as null so the anonymous method can refer to itself and
                    // unsubscribe, which makes it run only once.
                    RunWorkerCompletedEventHandler next = null;
                    next = delegate { bgwSS.RunWorkerCompleted -= next; process(); };
                    bgwSS.RunWorkerCompleted += next;
                }
                else process();
            }
            else
            {
                Gbl.WriteLog(LogItemStyle.BinaryData, Txts.OnMain.AbortSample, null, null, null);
                CurInjectInfo = null;
                CurState = InstruState.Wait;
                sExpInfo = null;
            }
            return true;
        }
        public static bool ExportTXTOnEnd;
        /// <summary>
        /// Finish callback of the closing processing, so the state stays Process0, and new starts
        /// are refused, until it runs. Samples with fewer than 100 points are neither printed nor
        /// exported. Afterwards the injection info and experiment archive are dropped and the state
        /// returns to Wait.
        /// </summary>
        object[] ProcessEnd(params object[] paras)
        {
            ShowResult(paras);
            if (CurInjectInfo != null && CurInjectInfo.Print)
                for (int i = 0; i < paras.Length; i++) {
                    U20 u20 = paras[i] as U20;
                    if (u20.ordinate_values.Count < 100) continue;
                    u20.InitEiIc();
                    u20.Print(Txts.OnMain.Sample, u20.experiment_title, u20.fullname);
                }
            if (ExportTXTOnEnd)
                for (int i = 0; i < paras.Length; i++) {
                    U20 u20 = paras[i] as U20;
                    if (u20.ordinate_values.Count < 100) continue; u20.ExportTXT();
                }
            CurInjectInfo = null;
            CurState = InstruState.Wait;
            sExpInfo = null;
            return null;
        }

        /// <summary>
        /// Allowed from any state other than WaveScan. The previous state is kept in sampleData.Tag
        /// so WaveScanExit can return to it.
        /// </summary>
        private bool WaveScanBegin()
        {
            TimeSpan ts = DateTime.Now.Subtract(dtStateChged);
            if (ts.TotalSeconds < insConfig.SecuritySeconds) return false;
            if (CurState == InstruState.WaveScan) return false;
            sampleData.Tag = CurState;
            CurState = InstruState.WaveScan;
            return true;
        }
        public bool TriggerWaveScan(TriggerStyle style)
        {
            if (style == TriggerStyle.Begin) return WaveScanBegin();
            if (style == TriggerStyle.End) return WaveScanEnd();
            if (style == TriggerStyle.Exit) return WaveScanExit();
            return false;
        }
        /// <summary>
        /// Saves the scans only when the first one is still collecting. Each scan stops collecting
        /// and is saved under a unique .w20 name; one scan's error is shown and the others
        /// continue. The state stays WaveScan until Exit, and process_tick is set so the next tick
        /// processes the scans if the worker is free.
        /// </summary>
        private bool WaveScanEnd()
        {
            TimeSpan ts = DateTime.Now.Subtract(dtStateChged);
            if (ts.TotalSeconds < insConfig.SecuritySeconds) return false;
            if (CurState != InstruState.WaveScan) return false;
            if (sampleData.WaveScans.Count == 0 || sampleData.WaveScans[0].state == 0) return false;
            foreach(W20 w20 in sampleData.WaveScans)
            try {
                w20.state = 0;
                String path = expInfo.GetSavePath(CurInjectCounter);
                if (!path.EndsWith("\\")) path = path + "\\";
                String name = w20.name;
                String file = path + name + ".w20";
                for (int i = 2; File.Exists(file); name = w20.name + "(" + i++ + ")", file = path + name + ".w20") ;
                w20.name = name;
                w20.path = path;
                if (w20.Save()) sampleData.DisInvalidate();
            } catch (Exception ex) { gbl.MsgE(Txts.OnMain.WaveScan + ": " + w20.name, ex.Message); }
            process_tick = ProcessTick;
            sampleData.btnWaveScan.Text = Txts.OnMain.ExitScan;
            sampleData.DisInvalidate();
            return true;
        }
        /// <summary>
        /// Stops collecting, restores the chromatogram player and panel, and returns to the state
        /// saved by WaveScanBegin through the CurState setter, so listeners are notified.
        /// </summary>
        private bool WaveScanExit()
        {
            TimeSpan ts = DateTime.Now.Subtract(dtStateChged);
            if (ts.TotalSeconds < insConfig.SecuritySeconds) return false;
            if (CurState != InstruState.WaveScan) return false;
            foreach (W20 wavescan in sampleData.WaveScans) wavescan.state = 0;
            sampleData.ShowU20Play = sampleData.panel3.Enabled = true;
            CurState = (InstruState)sampleData.Tag;
            sampleData.btnBkGndChrom.Text = Txts.OnMain.BkGndChrom;
            sampleData.btnWaveScan.Text = Txts.OnMain.WaveScan;
            return true;
        }

        /// <summary>
        /// Records an auxiliary value only during baseline or sampling, and only for samples that
        /// are collecting and already hold data. Each signal gets one curve per sample, created on
        /// first use. Each value is tied to the index of the last main data point: with 250 points
        /// it is stored at 249.
        /// </summary>
        private void OnGetAuxi(IAuxiSignal iAuxiSignal, float value)
        {
            if (CurState != InstruState.Process1 && CurState != InstruState.Process0) return;
            foreach (U20 u20 in sampleData.Samples) if (u20.state != 0 && u20.ordinate_values.Count != 0) {
                Common.Data.ShowCurve curve = null;
                for (int i = 0; i < u20.scAuxis.Count; i++) if (u20.scAuxis[i].iAuxiSignal == iAuxiSignal)
                        { curve = u20.scAuxis[i]; break; }
                if (curve == null) {
                        curve = new Common.Data.ShowCurve(false);
                        curve.iAuxiSignal = iAuxiSignal; curve.style = iAuxiSignal.Style;
                        curve.name = iAuxiSignal.Name; curve.unit = iAuxiSignal.Unit;
                        u20.scAuxis.Add(curve);
                }
                curve.auxNs.Add(u20.ordinate_values.Count - 1); curve.values.Add(value);
                curve.maxV = Math.Max(curve.maxV, value);
            }
        }
        /// <summary>
        /// Empty batches are ignored, since values[0] is read below. The whole batch is appended to
        /// each collecting sample on this channel, and the first value becomes the channel's
        /// current reading for the status bar.
        /// </summary>
        private void OnGetData(IChannel iChannel, params float[] values)
        {
            if (values.Length == 0) return; 
            foreach (U20 u20 in sampleData.Samples) if (u20.state != 0 && u20.iChnl == iChannel) u20.ordinate_values.AddRange(values);
            foreach(CtrlChannel ctrlChannel in icChannels)
                if (ctrlChannel.iChannel == iChannel) ctrlChannel.CurValue = values[0];
        }
        /// <summary>
        /// As OnGetData, but for wave-scan points, which go to the collecting scans of the channel.
        /// </summary>
        private void OnGetScan(IChannel iChannel, float wave, float value)
        {
            foreach (W20 w20 in sampleData.WaveScans) if (w20.state != 0   && w20.iChnl == iChannel) w20.AddValue(wave, value);
            foreach (CtrlChannel ctrlChannel in icChannels) if (ctrlChannel.iChannel == iChannel) ctrlChannel.CurValue = value;
        }
        /// <summary>
        /// Links or unlinks every controller. The instrument-config tabs are cleared either way and
        /// rebuilt only when linking. Removing a new delegate instance works because delegates
        /// compare equal by target and method. If any controller throws, the error names it and the
        /// sampler, channel and manage wiring below is skipped.
        /// </summary>
        private void LinkCtrls(bool link, FormClosingEventArgs e)
        {
            ICtrl iCtrl = null;
            try {
                TabControl.TabPageCollection tpcs = insConfig.tcInsConfig.TabPages;
                tpcs.Clear();
                foreach (LocalCtrl ctrl in Ctrls) {
                    iCtrl = ctrl.iCtrl; //用以界面显示
                    if (link) iCtrl.OnGetAuxi += new GetAuxiHandler(OnGetAuxi);
                    else iCtrl.OnGetAuxi -= new GetAuxiHandler(OnGetAuxi);
                    if (link) iCtrl.OnRetInstruCtrls += OnRetInstruCtrls;
                    else iCtrl.OnRetInstruCtrls -= OnRetInstruCtrls;
                    if (link) iCtrl.OnInstruShowStatus += ShowStatus;
                    else iCtrl.OnInstruShowStatus -= ShowStatus;
                    if (link) {
                        Control display = iCtrl.Display;
                        if (display != null) {
                            TabPage page = new TabPage(iCtrl.Name);
                            page.Controls.Add(display);
                            display.Dock = DockStyle.Fill;
                            insConfig.InitImageList();
                            if (ctrl is CtrlSampler) page.ImageIndex = insConfig.idxSampler;
                            else if (ctrl is CtrlManage) page.ImageIndex = insConfig.idxManage;
                            else if (ctrl is CtrlOther ) page.ImageIndex = insConfig.idxOther;
                            else if (ctrl is CtrlChannel) page.ImageIndex = insConfig.idxDetector;
                            else if (ctrl is CtrlNotify) page.ImageIndex = insConfig.idxNotify;
                            else if (ctrl is CtrlResult) page.ImageIndex = insConfig.idxResult;
                            tpcs.Add(page);
                        }
                    }
                    // Login or closing is called after the controller's events are wired, so its
                    // handlers are in place when it starts.
                    if (link) ctrl.Instru_Login(this);
                    else ctrl.Instru_Closing(e);
                }
            } catch (Exception ex) {
                gbl.MsgE(link ? "Instru_Login" : "Instru_Closing", iCtrl.Name + ":\n" + ex.Message);
                return;
            }
            foreach (CtrlSampler sampler in icSamplers) {
                ISampler _sampler = sampler.iSampler;
                if (link) _sampler.OnCheckInstruReady += new CheckInstruReadyHandler(OnCheckInstruReady);
                else _sampler.OnCheckInstruReady -= new CheckInstruReadyHandler(OnCheckInstruReady);
                if (link) _sampler.OnInjectFinish += OnInjectFinish;
                else _sampler.OnInjectFinish -= OnInjectFinish;
            }
            foreach (CtrlChannel channel in icChannels) {
                IChannel _channel = channel.iChannel;
                if (link) _channel.OnGetData += new GetDataHandler(OnGetData);
                else _channel.OnGetData -= new GetDataHandler(OnGetData);
                if (link) _channel.OnGetScan += new GetScanHandler(OnGetScan);
                else _channel.OnGetScan -= new GetScanHandler(OnGetScan);
            }
            if (icManage != null) {
                IManage manage = icManage.iManage;
                if (link) manage.OnCheckInstruReady += OnCheckInstruReady;
                else manage.OnCheckInstruReady -= OnCheckInstruReady;
                if (link) manage.ViewBase += TriggerViewBase;
                else manage.ViewBase -= TriggerViewBase;
                if (link) manage.Sample += TriggerSample;
                else manage.Sample -= TriggerSample;
                if (link) manage.WaveScan += TriggerWaveScan;
                else manage.WaveScan -= TriggerWaveScan;
            }
        }
        /// <summary>
        /// Entry from the manage controller for baseline viewing; styles other than Begin and End
        /// return false.
        /// </summary>
        public bool TriggerViewBase(TriggerStyle style)
        {
            if (style == TriggerStyle.Begin) return ViewBaseBegin(); 
            if (style == TriggerStyle.End) return ViewBaseEnd(); 
            return false;
        }
        #endregion

        /// <summary>
        /// Does nothing before the window handle exists. Invoke runs the update on the UI thread
        /// and waits for it, so controllers and the worker may call this. seconds sets the
        /// countdown after which Tick clears the texts; 0 leaves them until the next call.
        /// </summary>
        private void ShowStatus(String action, String expression, int seconds)
        {
            if (!Created) return;
            Invoke(new EventHandler(delegate
            {
                ssAction.Text = action; ssInfo.Text = expression;
                tmrInstruTicks = seconds;
            }));
        }
    }
}
