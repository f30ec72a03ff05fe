/*
 * Runs the offline main window: chromatograms and spectra are loaded, processed and drawn in tabs,
 * the method of the selected chromatogram is edited and reapplied, reports are previewed and
 * printed, and each user's window environment and each file's display state are kept between
 * sessions. Long jobs go through ssRunAsync, which runs a work routine such as LoadChroms,
 * ApplyMethod or CreatePreview on bgwSS and then hands its results to a finish routine such as
 * GetChroms or FinishPreview in the completed handler. CurU20 and chmMethod hold the selected
 * chromatogram and the method object its editors change, and WinRefresh redraws only the visible
 * tab from them. The report content routines share the cursor fields ni, ppi, ri, item_no and
 * page_no, which Preview and beginPrint reset before the first page. Main_Load wires U20's static
 * grids, the user environment and the instrument tabs, and Main_FormClosing saves the environment
 * list and then the display states.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Printing;
using System.Windows.Forms;

namespace Quavivan
{
    /// <summary>
    /// 离线主窗口
    /// </summary>
    public partial class MainFm : Form
    {
        /// <summary>
        /// Archive of per-file display states; its entries are read and written through the static
        /// DisLgARC.dlItems list and matched by lower-cased path.
        /// </summary>
        private DisLgARC arcDisLg = new DisLgARC();
        /// <summary>
        /// A separate worker for loading that archive, so the load does not occupy bgwSS, which
        /// ssRunAsync allows only one job at a time.
        /// </summary>
        private BackgroundWorker bgwDisLg = new BackgroundWorker();
        /// <summary>
        /// One report page: draws on g inside margin for page pgno and returns true when the whole
        /// report has been placed, or false when another page is needed.
        /// </summary>
        private delegate bool RptContent(Graphics g, Rectangle margin, int pgno, Common.UserMgr.User login);
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Lines of the form user|environment-file read by LoadUI; SaveUI updates this user's line
        /// and writes the list back with the other users' lines kept.
        /// </summary>
        private List<string> usrUIs = new List<string>();
        /// <summary>
        /// Path of the current environment file; empty after New or when no file matched, which
        /// sends Save on to Save As.
        /// </summary>
        private string wiFile = "";
        /// <summary>
        /// Created with the form and shown from the help menu with the login user.
        /// </summary>
        private InstallQualifyFm dlgIQ = new InstallQualifyFm();
        /// <summary>
        /// Prints the paged reports through the beginPrint and printPage callbacks.
        /// </summary>
        private Common.Data.MyPrintDoc docPrint = new Common.Data.MyPrintDoc();

        #region 成员

        /// <summary>
        /// 用于人机界面数据同步的Method
        /// 1.人机界面显示人机界面数据
        /// 2.人机界面数据应用到显示数据
        /// </summary>
        private Common.Data.Method chmMethod;

        /// <summary>
        /// 当前净谱图
        /// </summary>
        private Common.Data.U20 CurU20;

        /// <summary>
        /// Delegate for chmBackup.ShowBackupStatus, created in the constructor.
        /// </summary>
        private Common.Data.ShowBackupInfoHandler sbiHandler;
        /// <summary>
        /// The logged-in user; Main_Load reads its Text and LoadUI its name, so it has to be set
        /// before the window loads. It is also passed to loading, saving, previews and page
        /// headers.
        /// </summary>
        public Common.UserMgr.User login;
        /// <summary>
        /// Status message countdown in timer ticks: ChromSave sets 3 and tmrMain_Tick lowers it
        /// once per tick, clearing the labels when it reaches 0.
        /// </summary>
        private int tmrMainTicks;
        /// <summary>
        /// The file dialogs below are created on first use and kept, so each reopens in the folder
        /// of the last file chosen.
        /// </summary>
        private OpenFileDialog ofdU20;
        private DATParaFm dlgDATPara;
        private TxtFm dlgTxt;
        private OpenFileDialog ofdMTD;
        private SaveFileDialog sfdMTD;
        private OpenFileDialog ofdWI;
        private SaveFileDialog sfdWI;
        private Common.AboutFm dlgAbout;
        private OpenFileDialog ofdW20;

        /// <summary>
        /// Page margins, filled by MyPrinter.GetPageRect through ref in Preview and beginPrint and
        /// passed to every content routine.
        /// </summary>
        private Rectangle margin;
        /// <summary>
        /// Number of the next page to draw; Preview and printPage pass it to the content delegate
        /// and then increment it.
        /// </summary>
        private int page_no;
        /// <summary>
        /// Section index inside a report, 0 to 9; a content routine returns false without advancing
        /// it when a section does not fit, so the next page retries that section.
        /// </summary>
        private int item_no;
        /// <summary>
        /// Index of the next file line or spectrum to place; kept across pages so a long list
        /// resumes where it stopped.
        /// </summary>
        private int ni;
        /// <summary>
        /// Table position handed by ref to MyPrinter.Table together with ri; set to 0 on the first
        /// page of a table report.
        /// </summary>
        private int ppi;
        private int ri;
        /// <summary>
        /// Table parts built on page 0 by CombRltContent and SummaryContent from their grids, then
        /// read page by page.
        /// </summary>
        private List<Common.Data.PrintPart> ppsCombRlt;
        private List<Common.Data.PrintPart> ppsSummary;
        /// <summary>
        /// Compound loop position, used only by SstContent and kept across page breaks.
        /// </summary>
        private int cmpdn;
        private int cmpdi;
        /// <summary>
        /// Content routine chosen by miReport_Click for the current report style and called by
        /// printPage for every page.
        /// </summary>
        private RptContent dpContent;

        #endregion

        #region 操作

        /// <summary>
        /// 构造功能窗口
        /// </summary>
        public MainFm()
        {
            // Creates the designer controls and wires their events; everything below changes those
            // controls, so it has to come after.
            InitializeComponent();

            #region ICommon

            // When this flag is set, some tabs and the audit checkbox are removed before any event
            // wiring.
            if (Common.Gbl.Common)
            {
                tcMain.TabPages.Remove(tpViewOriginal);
                tcMain.TabPages.Remove(tpSpectrum);
                tcMain.TabPages.Remove(tpEvaluate);
                tcCurChrom.TabPages.Remove(tpChmArchSignUser);
                tcCurChrom.TabPages.Remove(tpChmBackup);
                chmRptEdit.cbAudit.Visible = false;
            }

            #endregion

            Icon = Common.Imgs.GetIcon(Common.Imgs.OffMainGnl.Offline);

            #region 报告

            // Adding the panel to the form's own Controls takes it out of viewPrint, so it can sit
            // over the tab strip instead of inside the print tab.
            Controls.Add(viewPrint.pnlReport);
            // The report panel is placed at the top right of the main tab control and brought to
            // the front. It is shown only while the print tab is active.
            viewPrint.pnlReport.Left = tcMain.Right - viewPrint.pnlReport.Width;
            viewPrint.pnlReport.Top = tcMain.Top;
            viewPrint.pnlReport.BringToFront();

            #endregion

            #region 给质检备份提供接口

            // ShowBackupInfo calls this delegate through Invoke, so backup status reaches
            // chmBackup on the UI thread.
            sbiHandler = new Common.Data.ShowBackupInfoHandler(chmBackup.ShowBackupStatus);

            #endregion

            #region 图标

            // Menu items take the images ending in 0 and toolbar buttons the ones without it; the
            // method buttons combine an action image with the method image.
            miChmOpen.Image = Common.Imgs.Common.Open0;
            miChmSave.Image = Common.Imgs.Common.Save0;
            miChmSaveas.Image = Common.Imgs.Common.Saveas0;
            miChmSaveAll.Image = Common.Imgs.Common.Saveall0;
            miChmCloseAll.Image = Common.Imgs.Common.Closeall0;

            miRptPreview.Image = Common.Imgs.Common.Preview0;
            miRptPrint.Image = Common.Imgs.Common.Print0;

            miHlpAbout.Image = Common.Imgs.Common.About;

            btnChmOverlap.Image = Common.Imgs.OffMainGnl.Overlap;
            btnChmOpen.Image = Common.Imgs.Common.Open;
            btnChmSave.Image = Common.Imgs.Common.Save;
            btnChmSaveas.Image = Common.Imgs.Common.Saveas;
            btnChmSaveAll.Image = Common.Imgs.Common.Saveall;
            btnChmCloseAll.Image = Common.Imgs.Common.Closeall;

            btnMtdDefault.Image = Common.Imgs.Combine(new Image[] { Common.Imgs.OffMainGnl.Default, Common.Imgs.Common.Method0 });
            btnMtdImport.Image = Common.Imgs.Combine(new Image[] { Common.Imgs.OffMainGnl.Import, Common.Imgs.Common.Method0 });
            btnMtdExport.Image = Common.Imgs.Combine(new Image[] { Common.Imgs.OffMainGnl.Export, Common.Imgs.Common.Method0 });
            btnMtdApplyAll.Image = Common.Imgs.Combine(new Image[] { Common.Imgs.OffMainGnl.Applyall, Common.Imgs.Common.Method0 });

            btnRptPreview.Image = Common.Imgs.Common.Preview;
            btnRptPrint.Image = Common.Imgs.Common.Print;

            btnEnvOpen.Image = Common.Imgs.Combine(new Image[] { Common.Imgs.Common.Open, Common.Imgs.OffMainGnl.Envrn });
            btnEnvSave.Image = Common.Imgs.Combine(new Image[] { Common.Imgs.Common.Save, Common.Imgs.OffMainGnl.Envrn });
            btnOpenSpec.Image = Common.Imgs.Combine(new Image[] { Common.Imgs.Common.Open, Common.Imgs.OffMainGnl.Spec });

            #endregion

            #region 语言

            // Replaces the designer texts with Common.Txts strings; chained assignments give a
            // menu item and its toolbar button the same text.
            miChrom.Text = Common.Txts.Common.Chromatograph;
            btnChmOverlap.Text = miChmOverlap.Text = Common.Txts.OffMain.Overlap;
            btnChmOpen.Text = miChmOpen.Text = Common.Txts.Common.Open;
            btnChmSave.Text = miChmSave.Text = Common.Txts.Common.Save;
            btnChmSaveas.Text = miChmSaveas.Text = Common.Txts.Common.Saveas;
            btnChmSaveAll.Text = miChmSaveAll.Text = Common.Txts.OffMain.SaveAll;
            btnChmCloseAll.Text = miChmCloseAll.Text = Common.Txts.OffMain.CloseAll;

            // Tool tips join a verb and a noun, for example Open followed by Chromatograph.
            btnChmOpen.ToolTipText = Common.Txts.Common.Open + Common.Txts.Common.Chromatograph;
            btnChmSave.ToolTipText = Common.Txts.Common.Save + Common.Txts.Common.Chromatograph;
            btnChmSaveas.ToolTipText = Common.Txts.Common.Saveas + Common.Txts.Common.Chromatograph;
            btnChmSaveAll.ToolTipText = Common.Txts.OffMain.SaveAllChm;
            btnChmCloseAll.ToolTipText = Common.Txts.OffMain.CloseAllChm;
            miChmDATPara.Text = Common.Txts.OffMain.DATPara;
            miChmTXT.Text = Common.Txts.OffMain.TXT + Common.Txts.OffMain.Format;
            miChmExport.Text = Common.Txts.OffMain.Export;

            miMethod.Text = Common.Txts.Common.Method;
            btnMtdDefault.Text = miMtdDefault.Text = Common.Txts.Common.Default;
            btnMtdImport.Text = miMtdImport.Text = Common.Txts.OffMain.Import;
            btnMtdExport.Text = miMtdExport.Text = Common.Txts.OffMain.Export;
            btnMtdApplyAll.Text = miMtdApplyAll.Text = Common.Txts.OffMain.ApplyAll;

            btnMtdDefault.ToolTipText = Common.Txts.Common.Default + Common.Txts.Common.Method;
            btnMtdImport.ToolTipText = Common.Txts.OffMain.Import + Common.Txts.Common.Method;
            btnMtdExport.ToolTipText = Common.Txts.OffMain.Export + Common.Txts.Common.Method;
            btnMtdApplyAll.ToolTipText = Common.Txts.OffMain.ApplyAllChm;

            miReport.Text = Common.Txts.ViewPrint.Report;
            btnRptPreview.Text = miRptPreview.Text = Common.Txts.ViewPrint.Preview;
            btnRptPrint.Text = miRptPrint.Text = Common.Txts.ViewPrint.Print;
            miRptPrinter.Text = Common.Txts.ViewPrint.Printer;

            miHelp.Text = Common.Txts.Help.Help;
            miHlpIQ.Text = Common.Txts.Help.IQ;
            miHlpAbout.Text = Common.Txts.Help.About;

            miEnviron.Text = Common.Txts.OffMain.Environ;
            miEnvNew.Text = Common.Txts.OffMain.EnvNew;
            btnEnvOpen.ToolTipText = miEnvOpen.Text = Common.Txts.OffMain.EnvLoad;
            btnEnvSave.ToolTipText = miEnvSave.Text = Common.Txts.OffMain.EnvSave;
            miEnvSaveas.Text = Common.Txts.OffMain.EnvSaveas;
            btnEnvOpen.Text = Common.Txts.Common.Open;
            btnEnvSave.Text = Common.Txts.Common.Save;
            // The label shows the heading and a line break; the environment file name is appended
            // when LoadUI or an environment command loads or saves one.
            lbEnvFile.Text = Common.Txts.OffMain.Environ + ":\n";

            tpCurChrom.Text = Common.Txts.OffMain.CurChrom;
            tpChmExpInfo.Text = Common.Txts.ExpInfo.ExpInfo;
            tpChmInsConfig.Text = Common.Txts.Common.InsConfig;
            tpChmCompounds.Text = Common.Txts.Compounds.Compounds;
            tpChmItgRlt.Text = Common.Txts.ItgResult.ItgResult;
            tpChmCalculate.Text = Common.Txts.Calculate.Calculate;
            tpChmGraphOpt.Text = Common.Txts.GraphOpt.GraphOpt;
            tpChmRptEdit.Text = Common.Txts.ReportEdit.ReportEdit;
            tpViewOriginal.Text = Common.Txts.Backup.ViewOriginal;

            tpChmArchSignUser.Text = Common.Txts.OffMain.ArchSignUser;

            tpChromatographs.Text = Common.Txts.Common.Chromatograph;
            tpCombRlt.Text = Common.Txts.OffMain.CombResult;
            tpSummary.Text = Common.Txts.OffMain.Summary;
            tpEvaluate.Text = Common.Txts.OffMain.Evaluate;
            tpSpectrum.Text = btnOpenSpec.Text = Common.Txts.OffMain.Spectrum;
            tpGraphOpt.Text = Common.Txts.GraphOpt.GraphOpt;
            tpViewPrint.Text = Common.Txts.ViewPrint.Preview;
            tpChmBackup.Text = Common.Txts.Backup.CheckBackup;
            #endregion

            #region 鼠标滚轮

            // Only these two picture pages get the extra wheel scrolling of tpEiIc_MouseWheel.
            tpChmExpInfo.MouseWheel += tpEiIc_MouseWheel;
            tpChmInsConfig.MouseWheel += tpEiIc_MouseWheel;

            #endregion

            #region Dock

            // All views fill their tab pages, so the designer locations and sizes of these views
            // stop mattering at run time.
            display.Dock = waveScan.Dock =
            chmCompounds.Dock = chmCalculate.Dock = chmItgResult.Dock = chmGraphOpt.Dock = chmRptEdit.Dock = chmArchSignUser.Dock =
            combRlt.Dock = summary.Dock = evaluate.Dock = graphOpt.Dock = viewPrint.Dock = viewOriginal.Dock = DockStyle.Fill;
            #endregion

            #region Chm发生变化

            // Each method editor asks chmMethod_OnCanWrite before it allows an edit, and the reply
            // is an array holding one boolean.
            chmCompounds.OnCanWrite += chmMethod_OnCanWrite;
            chmCalculate.OnCanWrite += chmMethod_OnCanWrite;
            chmItgResult.OnCanWrite += chmMethod_OnCanWrite;
            chmGraphOpt.OnCanWrite += chmMethod_OnCanWrite;
            chmRptEdit.OnCanWrite += chmMethod_OnCanWrite;
            // Adopting in Compounds or Calculate reprocesses CurU20 with no finish step; adopting
            // in the integration tab, or loading an archive, reprocesses and then refreshes;
            // report edits only rebuild images.
            chmCompounds.OnAdopt += chmCmpdsCalcu_OnAdopt;
            chmCalculate.OnAdopt += chmCmpdsCalcu_OnAdopt;
            chmItgResult.OnAdopt += chmItgResult_OnAdopt;
            chmRptEdit.OnAdopt += chmReportEdit_OnAdopt;
            // The archive image tree is set up before its load event is hooked, and a loaded
            // archive takes the same path as adopting integration results.
            chmArchSignUser.Init_tvArchiveImages();
            chmArchSignUser.OnLoadArch += chmItgResult_OnAdopt;
            // Adopting on the graph options tab recolours the chromatogram and spectrum displays.
            graphOpt.OnAdopt += graphOpt_OnAdopt;

            // Gives the editors a method before any chromatogram is selected; selecting one
            // replaces it with that chromatogram's own method.
            chmMethod = NewMethod();

            #endregion

            #region Chroms

            display.picbox.dis.Single = false;
            // Selecting a chromatogram updates CurU20 and chmMethod, and closing one stores its
            // display state in the archive.
            display.picbox.dis.OnSelectionChanged += displaySelectChanged;
            display.picbox.dis.OnClosingItem += displayOnClosingItem;

            // Column changes in the result views redraw the window through _DoWinRefresh, whose
            // signature returns object[].
            combRlt.OnClmsChanged += _DoWinRefresh;
            summary.OnClmsChanged += _DoWinRefresh;

            // Summary and evaluation both take combRlt's digit column settings as defaults and are
            // linked to its grid.
            summary.DefaultRltCIs = combRlt.DigitCIs;
            summary.LinkCombView = combRlt.gv;

            evaluate.OnClmsChanged += _DoWinRefresh;
            // Evaluation asks OnUpdateCmpds for the peak names of all loaded chromatograms.
            evaluate.OnUpdateCmpds += OnUpdateCmpds;
            evaluate.DefaultRltCIs = combRlt.DigitCIs;
            evaluate.LinkCombView = combRlt.gv;
            #endregion

            #region 光谱

            waveScan.picbox.dis.Single = false;
            #endregion

            // Files chosen in viewOriginal load through viewBackup_OnOpenFile, which also picks
            // the tab to show afterwards.
            viewOriginal.OnOpenFile += viewBackup_OnOpenFile;

            // Sets up the enabled state of the commands and the report style for the tab that is
            // initially selected.
            tcMain_SelectedIndexChanged(null, null);//初始化界面
        }

        /// <summary>
        /// Ignores u20s and redraws the window.
        /// </summary>
        private void DoWinRefresh(params object[] u20s)
        {
            WinRefresh();
        }

        /// <summary>
        /// Ignores its arguments and returns null, for handlers that must return object[].
        /// </summary>
        private object[] _DoWinRefresh(params object[] u20s)
        {
            WinRefresh();
            return null;
        }

        /// <summary>
        /// 刷新窗口
        /// </summary>
        private void WinRefresh()
        {
            // Refreshing stops early when the software label check fails.
            bool b = tslbSoftWare.IsValid(this, tsMain);
            if (!b) return;

            // The current-chromatogram tab is captioned with the selected file name, or the
            // default caption when nothing is selected; this happens whatever tab is showing.
            tpCurChrom.Text = CurU20 != null ? System.IO.Path.GetFileName(CurU20.fullname) : Common.Txts.OffMain.CurChrom;

            // Only the visible tab is rebuilt; hidden ones catch up when selected, because both
            // tab controls call WinRefresh on selection change.
            if (tcMain.SelectedTab == tpCurChrom)
            {
                // Experiment info and instrument configuration show images built by
                // CreateEiIcImages; with no chromatogram the picture is set to null.
                if (tcCurChrom.SelectedTab == tpChmExpInfo)
                    chmExpInfo.Image = CurU20?.EiImage;
                else if (tcCurChrom.SelectedTab == tpChmInsConfig)
                    chmInsConfig.Image = CurU20?.IcImage;
                else if (tcCurChrom.SelectedTab == tpChmCompounds)
                    chmCompounds.ShowPart(chmMethod.Compounds);
                else if (tcCurChrom.SelectedTab == tpChmCalculate)
                {
                    // 获得 CurNames
                    List<string> curNames = chmMethod.Calculate.CurNames;
                    // CurNames is the method's own list, which is refilled in place with the named
                    // peaks of the current chromatogram each time this tab is refreshed.
                    curNames.Clear();
                    if (CurU20 != null)
                        foreach (U2000.analysis.peak peak in CurU20.RltPeaks)
                            if (!string.IsNullOrEmpty(peak.name))
                                curNames.Add(peak.name);

                    // The editor is shown after CurNames is refilled, so its peak choices match
                    // the current chromatogram.
                    chmCalculate.ShowPart(chmMethod.Calculate);
                }
                else if (tcCurChrom.SelectedTab == tpChmItgRlt)
                {
                    // The integration view draws with the method's graph options, set before the
                    // chromatogram is appended and drawn.
                    chmItgResult.u20play.picbox.dis.opt = chmMethod.GraphOpt;
                    // The integration view is cleared when there is no current chromatogram or a
                    // different one is selected. If the same chromatogram is still shown, the
                    // clear is skipped, which keeps the view from being rebuilt.
                    if (CurU20 == null || CurU20 != chmItgResult.u20play.CurU20)
                        chmItgResult.u20play.ClearU20s();
                    chmItgResult.u20play.AppendU20(CurU20);
                    chmItgResult.u20play.picbox.Invalidate();
                    // After the graph, the editor shows the method's integration settings and then
                    // the result table of CurU20.
                    chmItgResult.ShowPart(chmMethod.ItgResult);
                    chmItgResult.ShowResult(CurU20);
                }
                else if (tcCurChrom.SelectedTab == tpChmGraphOpt)
                    chmGraphOpt.ShowPart(chmMethod.GraphOpt);
                else if (tcCurChrom.SelectedTab == tpChmRptEdit)
                    chmRptEdit.ShowPart(chmMethod.ReportEdit);
                else if (tcCurChrom.SelectedTab == tpChmArchSignUser)
                    chmArchSignUser.ShowInfos(CurU20);
                else if (tcCurChrom.SelectedTab == tpChmBackup)
                    chmBackup.ShowBackupInfo(CurU20);
                else if (tcCurChrom.SelectedTab.Tag != null)
                {
                    // Instrument tabs inserted in Main_Load carry their ICtrl in Tag; only those
                    // that also implement IResult get result peaks.
                    Common.ICtrls.IResult result = tcCurChrom.SelectedTab.Tag as Common.ICtrls.IResult;
                    if (result != null)
                        result.ShowResultPeaks(Common.Gbl.Make(CurU20));
                }
            }
            else if (tcMain.SelectedTab == tpChromatographs)
                display.picbox.Invalidate();
            else if (tcMain.SelectedTab == tpCombRlt)
                combRlt.ShowResults(display.AllU20s, CurU20);
            else if (tcMain.SelectedTab == tpSummary)
            {
                // Without the General flag the summary is given no chromatograms, so it shows no
                // rows.
                if (U2000.gbl.General)
                    summary.ShowSummary(display.AllU20s, CurU20);
                else
                    summary.ShowSummary(new Common.Data.U20[0], null);// 不能放 null，要不会一直被刷新
            }
            else if (tcMain.SelectedTab == tpEvaluate)
            {
                // Evaluation follows the same General rule as the summary.
                if (U2000.gbl.General)
                    evaluate.ShowSST(display.AllU20s, CurU20);
                else
                    evaluate.ShowSST(new Common.Data.U20[0], null);
            }
            else if (tcMain.SelectedTab == tpGraphOpt)
                graphOpt.ShowPart(mpOpt);
            else if (tcMain.SelectedTab == tpViewPrint)
                viewPrint.ShowPart(mpVP);
        }

        /// <summary>
        /// 新建默认方法
        /// </summary>
        private Common.Data.Method NewMethod()
        {
            // Used for the editors' first method, for each chromatogram loaded, and for the
            // Default command.
            Common.Data.Method rlt = new Common.Data.Method();
            // Every new method gets clones of the default result columns, so the methods of
            // different chromatograms do not share column objects.
            for (int i = 0; i < chmItgResult.DftResultCIs.Count; i++)
                rlt.ItgResult.Result.Add(chmItgResult.DftResultCIs[i].Clone());
            return rlt;
        }

        /// <summary>
        /// 保存 净谱图修改时间
        /// </summary>
        void SaveDisLg()
        {
            // If the background load of display states is still running, nothing is saved, so a
            // half-loaded archive is not written back. In that case the display is not cleared
            // either.
            if (bgwDisLg.IsBusy) return;

            // Clearing the display closes every chromatogram, which records its state through
            // displayOnClosingItem before the archive is saved.
            display.ClearU20s();
            // Called from Main_FormClosing after SaveUI; by this point the open chromatograms have
            // been closed and recorded.
            arcDisLg.Save();
        }

        /// <summary>
        /// 调入最近修改时间
        /// </summary>
        void LoadDisLg()
        {
            // The handler is attached each time this method is called. It is called once, from the
            // load event.
            bgwDisLg.DoWork += bgwDisLg_DoWork;
            // The archive loads on a worker thread while Main_Load goes on; SaveDisLg skips saving
            // if this is still running.
            bgwDisLg.RunWorkerAsync();
        }
        private void bgwDisLg_DoWork(object sender, DoWorkEventArgs e)
        {
            // Runs off the UI thread and fills the archive entries.
            arcDisLg.Load();
        }

        /// <summary>
        /// 使要获得某个色谱图的信息
        /// </summary>
        public void OnGetChroms(params Common.Data.U20[] u20s)
        {
            // Called by GetChroms before the chromatograms are added to the display; a
            // chromatogram with no saved entry keeps its TempToSave unchanged.
            for (int i = 0; i < u20s.Length; i++)
            {
                // For example A.NCH matches a saved entry a.nch in the same folder; the first
                // match wins.
                for (int j = 0; j < DisLgARC.dlItems.Count; j++)
                {
                    // Saved entries are matched by the lower-cased full path; the path itself is
                    // stored as it is, since the load checks that the file exists (Mono does not fold case).
                    if (DisLgARC.dlItems[j].file.ToLower() == u20s[i].fullname.ToLower())//用原始文件名路径判断是否是这个IT
                    {
                        // The stored display state is cloned, so later changes to a chromatogram
                        // do not alter the archived entry until it is closed again.
                        u20s[i].TempToSave = DisLgARC.dlItems[j].disLg.Clone();
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// 关闭色谱图时记录显示状态
        /// </summary>
        private object[] displayOnClosingItem(params object[] paras)
        {
            // Raised by the display for each chromatogram it closes, with that chromatogram first
            // in paras; anything else is ignored.
            Common.Data.U20 u20 = paras[0] as Common.Data.U20;
            if (u20 == null) return null;

            DisLgItem item = null;
            for (int i = 0; i < DisLgARC.dlItems.Count; i++)
            {
                if (DisLgARC.dlItems[i].file.ToLower() == u20.fullname.ToLower())
                {
                    item = DisLgARC.dlItems[i];
                    break;
                }
            }
            // An existing entry for the file is updated in place; otherwise a new one is added.
            // This keeps at most one entry per lower-cased path.
            if (item == null) item = new DisLgItem();
            // The entry records when the file was last closed and the display state the
            // chromatogram held then.
            item.time = DateTime.Now;
            item.file = u20.fullname;
            item.disLg = u20.TempToSave;
            // Contains is true for a reused entry, so only a new one is appended.
            if (!DisLgARC.dlItems.Contains(item))
                DisLgARC.dlItems.Add(item);
            return null;
        }

        /// <summary>
        /// 所有色谱图的峰名
        /// </summary>
        private object[] OnUpdateCmpds(params object[] paras)
        {
            // Collects peak names across all loaded chromatograms in display order; a name found
            // in several files appears several times, and unnamed peaks are skipped.
            List<string> names = new List<string>();
            Common.Data.U20[] u20s = display.AllU20s;
            for (int i = 0; i < u20s.Length; i++)
            {
                Common.Data.U20 u20 = u20s[i];
                for (int j = 0; j < u20.RltPeaks.Count; j++)
                {
                    // The using block disposes each peak after its name is read.
                    using (U2000.analysis.peak peak = u20.RltPeaks[j] as U2000.analysis.peak)
                    {
                        if (!string.IsNullOrEmpty(peak.name))
                            names.Add(peak.name);
                    }
                }
            }
            // Returned to the evaluation view, which asked for it through OnUpdateCmpds.
            return names.ToArray();
        }

        /// <summary>
        /// 后台调入色谱图
        /// </summary>
        private object[] LoadChroms(System.ComponentModel.BackgroundWorker bgw, params object[] paras)
        {
            // Runs on bgwSS with the chosen file paths; each file is loaded, analysed and
            // calculated, and only files that pass both checks reach the returned array.
            float progress = 0;
            // Each file gets an equal share of 100%, divided into six steps. For example, with 4
            // files each file is 25% and each step about 4.17%.
            float subProgress = 100f / paras.Length;
            // Six progress steps per file: one before loading and one after each of load,
            // analysis, manual execute, peak preparation and calculation.
            float perProgress = subProgress / 6f;
            List<Common.Data.U20> u20s = new List<Common.Data.U20>();

            for (int i = 0; i < paras.Length; i++)
            {
                Common.Data.U20 u20 = new Common.Data.U20();
                u20.method = NewMethod();

                progress += perProgress;
                bgw.ReportProgress((int)progress);
                // A fresh default method is attached before loading, so every chromatogram begins
                // from the default result columns.
                if (!u20.Load(login, paras[i] as string))
                {
                    // A file that fails to load still adds its whole share, so the bar moves on.
                    // Because earlier steps were already added, the total can go above 100;
                    // ProgressChanged caps the value at 100.
                    progress += subProgress;
                    bgw.ReportProgress((int)progress);
                    continue;
                }
                progress += perProgress;
                bgw.ReportProgress((int)progress);
                // Analysis runs on the freshly loaded data with the default method; a failure
                // drops the file the same way a load failure does.
                if (!u20.Analysis(true, true))
                {
                    progress += subProgress;
                    bgw.ReportProgress((int)progress);
                    continue;
                }
                progress += perProgress;
                bgw.ReportProgress((int)progress);
                // After analysis come manual integration steps, result peaks, calculations,
                // Make(true) and the experiment and instrument images used by WinRefresh.
                u20.Manual_Execute();
                progress += perProgress;
                bgw.ReportProgress((int)progress);
                u20.PrepareRltPeaks();
                progress += perProgress;
                bgw.ReportProgress((int)progress);
                u20.Calculate();
                progress += perProgress;
                bgw.ReportProgress((int)progress);
                u20.Make(true);
                u20.CreateEiIcImages();
                u20s.Add(u20);
            }
            return u20s.ToArray();
        }

        /// <summary>
        /// 显示调入的色谱图
        /// </summary>
        private object[] GetChroms(params object[] paras)
        {
            // The as cast depends on the array's runtime type: the U20[] that LoadChroms builds
            // with ToArray passes, while an object[] holding chromatograms would give null.
            Common.Data.U20[] u20s = paras as Common.Data.U20[];
            // Saved display states are attached before the chromatograms reach the display.
            OnGetChroms(u20s);
            display.AppendU20(u20s);
            // Each chromatogram gets the ShowBackupInfo callback, which passes backup status on
            // only for the selected one.
            for (int i = 0; i < u20s.Length; i++)
                u20s[i].Set(new Common.Data.ShowBackupInfoHandler(ShowBackupInfo));
            return null;
        }

        /// <summary>
        /// 后台调入光谱图
        /// </summary>
        private object[] LoadSpecs(System.ComponentModel.BackgroundWorker bgw, params object[] paras)
        {
            // Runs on bgwSS with spectrum file paths; files that fail to load are skipped and the
            // rest are returned.
            float progress = 0;
            // Each spectrum file gets two steps: loading and building absorbances. With 5 files
            // that is 20% per file and 10% per step.
            float subProgress = 100f / paras.Length;
            float perProgress = subProgress / 2f;
            List<Common.Data.W20> w20s = new List<Common.Data.W20>();

            for (int i = 0; i < paras.Length; i++)
            {
                Common.Data.W20 w20 = new Common.Data.W20();
                progress += perProgress;
                bgw.ReportProgress((int)progress);
                if (!w20.Load(paras[i] as string))
                {
                    progress += subProgress;
                    bgw.ReportProgress((int)progress);
                    continue;
                }
                progress += perProgress;
                bgw.ReportProgress((int)progress);
                // Absorbances are built for the detector the spectrum view has selected at the
                // time of loading.
                w20.CreateAbsorbs(waveScan.Sensor);
                w20s.Add(w20);
            }
            return w20s.ToArray();
        }

        /// <summary>
        /// 显示调入的光谱图
        /// </summary>
        private object[] GetSpecs(params object[] paras)
        {
            // As in GetChroms, the cast relies on LoadSpecs returning a W20[]; the spectra are
            // added to those already shown.
            waveScan.AppendW20(paras as Common.Data.W20[]);
            return null;
        }

        /// <summary>
        /// 当前色谱图改变
        /// </summary>
        private void displaySelectChanged(object current)
        {
            // current is whatever the display reports as selected; anything that is not a U20
            // leaves CurU20 null.
            CurU20 = current as Common.Data.U20;
            display.SetSignal(CurU20, null);
            // The editable method points to the selected chromatogram's own method object, so
            // edits on the method tabs change that chromatogram directly. With nothing selected,
            // the previous method is kept.
            if (CurU20 != null) chmMethod = CurU20.method;
            WinRefresh();
        }

        /// <summary>
        /// 是否可以修改方法
        /// </summary>
        private object[] chmMethod_OnCanWrite(params object[] paras)
        {
            // Method edits are allowed only when a chromatogram is selected and it grants write
            // access. The single boolean in the result array tells the caller whether to go ahead.
            if (CurU20 == null) return new object[] { false };
            // A chromatogram without write rights shows a message and refuses the edit.
            if (!CurU20.rWrite)
            {
                U2000.gbl.MsgEx(Common.Txts.Common.Method, Common.Txts.OffMain.NoWriteRight);
                return new object[] { false };
            }
            return new object[] { true };
        }

        /// <summary>
        /// 鼠标滚轮
        /// </summary>
        private void tpEiIc_MouseWheel(object sender, MouseEventArgs e)
        {
            // Example: Value 590, Maximum 1000, LargeChange 400 gives min(600, 601) = 600; the
            // next turn gives min(610, 601) = 601, the last position.
            var tp = sender as TabPage;
            // After the page's own scroll, a downward wheel turn scrolls 10 pixels more while the
            // vertical scrollbar is visible, stopping where the last screenful shows.
            if (tp.VerticalScroll.Visible && e.Delta < 0)
            {
                tp.VerticalScroll.Value = Math.Min(tp.VerticalScroll.Value + 10, tp.VerticalScroll.Maximum - tp.VerticalScroll.LargeChange + 1);
                tp.Invalidate();
            }
        }

        /// <summary>
        /// 执行一个后台工作
        /// 状态栏显示action、progress，对话框禁用，任务栏进度条显示progress
        /// 执行完显示info、关闭对话框、任务栏归零
        /// </summary>
        public void ssRunAsync(string action, Common.MyBkgndHandler work, Common.MyHandler finish, params object[] paras)
        {
            // Only one background job can run at a time. A second request is refused with a
            // message instead of being queued.
            if (bgwSS.IsBusy)
            {
                // A second request is dropped, and its finish routine never runs.
                MessageBox.Show(Common.Txts.Common.SysBusy);
                return;
            }
            // The status bar shows the action name while the job runs; ssInfo is cleared so an
            // older error message does not remain.
            ssAction.Text = action;
            ssInfo.Text = null;
            // The work routine, finish routine and arguments travel together to bgwSS_DoWork.
            bgwSS.RunWorkerAsync(new Common.BgwArgu(action, work, finish, paras));
        }

        /// <summary>
        /// 保存 CurU20中的 TempToSave
        /// </summary>
        bool ChromSave(Common.Data.U20 u20)
        {
            // Returns true only when the save dialog reports success; each refusal below returns
            // false.
            if (u20 == null) return false;
            if (!u20.rWrite)
            {
                U2000.gbl.MsgEx(u20.name, Common.Txts.OffMain.NoWriteRight);
                return false;
            }
            // Without the General flag nothing is saved. A message stays in the status bar for
            // three timer ticks, which is about 3 seconds at a 1000 ms interval.
            if (!U2000.gbl.General)
            {
                ssAction.Text = Common.Txts.Common.Save;
                ssInfo.Text = U2000.txts.U2000.NoLock;
                tmrMainTicks = 3;
                return false;
            }
            // The save dialog is created once per chromatogram and then reused.
            if (u20.fmSave == null) u20.fmSave = new ChmSaveFm();
            // The dialog is given the login user and the chromatogram; a successful save refreshes
            // the window so the tab caption and views follow.
            bool b = (u20.fmSave as ChmSaveFm).ShowDialog(login, u20);
            if (b)
                WinRefresh();

            return b;
        }

        /// <summary>
        /// 异步显示备份数据面板
        /// </summary>
        private void ShowBackupInfo(Common.Data.U20 u20)
        {
            // Backup information is shown only for the chromatogram that is currently selected.
            // The call is marshalled to the UI thread through Invoke.
            if (u20 != CurU20) return;
            // Invoke waits until chmBackup has shown the status before the calling thread
            // continues.
            this.Invoke(sbiHandler, new object[] { u20 });
        }

        /// <summary>
        /// 调入备份图
        /// </summary>
        private void viewBackup_OnOpenFile(params string[] files)
        {
            // As with the Open command, the display is cleared first unless Overlap is checked.
            if (!miChmOverlap.Checked) display.ClearU20s();
            // AfterGetChroms, unlike GetChroms, also switches tabs once the files are shown.
            ssRunAsync(Common.Txts.Common.Load + Common.Txts.Common.Chromatograph, LoadChroms, AfterGetChroms, files);
        }

        /// <summary>
        /// 调入色谱图后
        /// </summary>
        private object[] AfterGetChroms(params object[] paras)
        {
            // paras is what LoadChroms returned, so its length counts chromatograms that loaded,
            // not files chosen; with none loaded the chromatogram list tab is selected.
            GetChroms(paras);
            // A single file opens the current-chromatogram tab; several files open the list of all
            // chromatograms.
            tcMain.SelectedTab = paras.Length == 1 ? tpCurChrom : tpChromatographs;
            if (paras.Length == 1)
            {
                // If the first sub-tab is still experiment info, that means no instrument tabs
                // were inserted ahead of it, and the integration tab is chosen. Otherwise the
                // first inserted instrument tab is shown.
                if (tcCurChrom.TabPages[0] == tpChmExpInfo)
                    tcCurChrom.SelectedTab = tpChmItgRlt;
                else
                    tcCurChrom.SelectedIndex = 0;
            }
            return null;
        }

        /// <summary>
        /// 当前图形配置
        /// </summary>
        Common.MethodUC.GraphOpt mpOpt { get { return graphOpt.D; } }

        /// <summary>
        /// 当前报告打印
        /// </summary>
        ViewPrint mpVP { get { return viewPrint.D; } }

        /// <summary>
        /// 应用窗口信息
        /// </summary>
        private void ApplyWinInfo(WinInfo wi)
        {
            // Pushes a saved or new environment into the controls; used by LoadUI, New and Open.
            // The menu item and the toolbar button share the Overlap state.
            miChmOverlap.Checked = btnChmOverlap.Checked = wi.Overlap;
            combRlt.SetCurrentCIs(wi.CombRltCIs);
            summary.SetCurComCIs(wi.SmyComCIs);
            summary.CurRltCIs = wi.SmyRltCIs;
            summary.ViewStyle = wi.SmyViewStyle;
            // OpenSST loads the evaluation file named in the environment.
            evaluate.OpenSST(wi.SstFile);
            // The sensor is written as text into the spectrum view's box.
            waveScan.tbSensor.Text = wi.Sensor.ToString();
            graphOpt.ShowPart(wi.GraphOpt);
            // Applying the graph options also recolours the open chromatograms and spectra, and
            // forces the display to redraw.
            graphOpt_OnAdopt();
            viewPrint.ShowPart(wi.ViewPrint);
            viewPrint.SetScaleStyle(wi.ScaleStyle);
            // Each combo box is emptied and refilled from the saved list before its text is set.
            viewOriginal.cbTarget.Items.Clear();
            for (int i = 0; i < wi.Targets.Count; i++)
                viewOriginal.cbTarget.Items.Add(wi.Targets[i]);
            viewOriginal.cbTarget.Text = wi.Target;
            viewOriginal.cbFolder.Items.Clear();
            for (int i = 0; i < wi.Folders.Count; i++)
                viewOriginal.cbFolder.Items.Add(wi.Folders[i]);
            viewOriginal.cbFolder.Text = wi.Folder;
            viewOriginal.cbFilter.Items.Clear();
            for (int i = 0; i < wi.Filters.Count; i++)
                viewOriginal.cbFilter.Items.Add(wi.Filters[i]);
            viewOriginal.cbFilter.Text = wi.Filter;
            viewOriginal.dtpDateFrom.Value = wi.dtFrom;
            viewOriginal.dtpDateTo.Value = wi.dtTo;
            viewOriginal.cbIncludeSub.Checked = wi.IncludeSub;
            viewOriginal.lbDownFolderV.Text = wi.DownFolder;
            viewOriginal.lbStatus.Text = "";
            // Redraws the visible tab with the new column, colour and print settings.
            WinRefresh();
        }

        /// <summary>
        /// 当前窗口信息
        /// </summary>
        private WinInfo GetWinInfo()
        {
            // Reads the same controls ApplyWinInfo writes, so saving and then loading an
            // environment gives back these settings.
            WinInfo wi = new WinInfo();
            wi.Overlap = miChmOverlap.Checked;
            wi.CombRltCIs = combRlt.CurrentCIs;
            wi.SmyComCIs = summary.CurComCIs;
            wi.SmyRltCIs = summary.CurRltCIs;
            wi.SmyViewStyle = summary.ViewStyle;
            wi.SstFile = evaluate.SstFile;
            wi.Sensor = waveScan.Sensor;
            // The graph options and page settings come from the D properties of graphOpt and
            // viewPrint, through mpOpt and mpVP.
            wi.GraphOpt = mpOpt;
            wi.ViewPrint = mpVP;
            wi.ScaleStyle = viewPrint.ScaleStyle;
            // Lists are cleared first so they hold exactly the combo items, in combo order.
            wi.Targets.Clear();
            for (int i = 0; i < viewOriginal.cbTarget.Items.Count; i++)
                wi.Targets.Add(viewOriginal.cbTarget.Items[i] as string);
            wi.Target = viewOriginal.cbTarget.Text;
            wi.Folders.Clear();
            for (int i = 0; i < viewOriginal.cbFolder.Items.Count; i++)
                wi.Folders.Add(viewOriginal.cbFolder.Items[i] as string);
            wi.Folder = viewOriginal.cbFolder.Text;
            wi.Filters.Clear();
            for (int i = 0; i < viewOriginal.cbFilter.Items.Count; i++)
                wi.Filters.Add(viewOriginal.cbFilter.Items[i] as string);
            wi.Filter = viewOriginal.cbFilter.Text;
            wi.dtFrom = viewOriginal.dtpDateFrom.Value;
            wi.dtTo = viewOriginal.dtpDateTo.Value;
            wi.IncludeSub = viewOriginal.cbIncludeSub.Checked;
            wi.DownFolder = viewOriginal.lbDownFolderV.Text;
            return wi;
        }

        /// <summary>
        /// 调入用户窗口环境
        /// </summary>
        private void LoadUI()
        {
            // The list of user environments is a fixed file under Config in the startup folder;
            // without it the window keeps its defaults.
            string uiFile = Application.StartupPath + "\\Config\\离线.ui";
            if (!System.IO.File.Exists(uiFile)) return;//假如UI文件不存在
            System.IO.StreamReader reader = new System.IO.StreamReader(uiFile);

            while (!reader.EndOfStream)
            {
                // The whole line is trimmed before splitting and each field is trimmed again; for
                // example 'user1 | env1.WI' gives user1 and env1.WI.
                string line = reader.ReadLine().Trim();
                string[] vs = line.Split(new char[] { '|' });
                // Each line has the form user|environment-file. Lines without exactly two parts,
                // with an empty field, or pointing to a missing file are dropped, and are then
                // left out when the file is rewritten.
                if (vs.Length != 2) continue;
                string user = vs[0].Trim();
                string usr_wi = vs[1].Trim();
                if (string.IsNullOrEmpty(user) || string.IsNullOrEmpty(usr_wi)) continue;
                if (!System.IO.File.Exists(usr_wi)) continue;

                // Valid lines of every user are kept so SaveUI can write them back.
                usrUIs.Add(line);
                // The last valid line for the login name decides which environment is used.
                if (login.name == user) wiFile = usr_wi;
            }
            reader.Close();

            // When no environment matches, wiFile is still empty and the window keeps its designer
            // defaults.
            if (!System.IO.File.Exists(wiFile)) return;
            WinInfo wi = new WinInfo();
            // If the environment file cannot be read the window keeps its defaults and the label
            // shows no file name.
            if (!U2000.gbl.Load(new U2000.ReadB(wi.Read), wiFile)) return;
            ApplyWinInfo(wi);
            lbEnvFile.Text = Common.Txts.OffMain.Environ + ":\n" + System.IO.Path.GetFileName(wiFile);
        }

        /// <summary>
        /// 保存用户窗口环境
        /// </summary>
        private void SaveUI()
        {
            int i_usr = -1;
            // Removes malformed lines and extra lines for this user, keeping the first one. The
            // index is moved back after each removal so no entry is skipped.
            for (int n = 0; n < usrUIs.Count; n++)
            {
                string[] vs = usrUIs[n].Split(new char[] { '|' });
                if (vs.Length != 2) usrUIs.RemoveAt(n--);
                else if (login.name == vs[0])
                {
                    if (i_usr == -1) i_usr = n;
                    else usrUIs.RemoveAt(n--);
                }
            }

            string usr = login.name + "|" + wiFile;
            // The user's line is replaced with the current environment file, which may be empty
            // after choosing New, or is added if the user had none.
            if (i_usr == -1) usrUIs.Add(usr);
            else usrUIs[i_usr] = usr;

            string uiFile = Application.StartupPath + "\\Config\\离线.ui";
            // The StreamWriter replaces the whole file with the list.
            System.IO.StreamWriter writer = new System.IO.StreamWriter(uiFile);
            foreach (string line in usrUIs)
                writer.WriteLine(line);
            writer.Close();
        }
        #endregion

        #region 控件事件

        #region 窗口
        /// <summary>
        /// 消息处理
        /// </summary>
        protected override void WndProc(ref Message m)
        {
            // Every message goes to Common.Gbl.WndProc first, then to the normal form handling.
            Common.Gbl.WndProc(m);
            base.WndProc(ref m);
        }

        /// <summary>
        /// 载入完成
        /// </summary>
        private void Main_Load(object sender, EventArgs e)
        {
            #region 窗体属性
            // Title, company and user come from the global settings and the login.
            Text = U2000.gbl.SoftName + " " + U2000.gbl.TitleOff;
            lbCompany.Text = U2000.gbl.Company;
            lbUser.Text = login.Text;
            // The software label shows only its image.
            tslbSoftWare.DisplayStyle = ToolStripItemDisplayStyle.Image;
            #endregion

            // Shares this window's grid views through static fields on U20. They must be set
            // before any chromatogram is loaded or processed.
            Common.Data.U20.gvItgGlobal = chmItgResult.gvItgGlobal;
            Common.Data.U20.gvItgTimeProg = chmItgResult.gvItgTimeProg;
            Common.Data.U20.gvItgManual = chmItgResult.gvItgManual;
            Common.Data.U20.gvCmpds = chmCompounds.gvCmpds;
            Common.Data.U20.gvCalibLevels = chmCompounds.gvCalibLevels;
            Common.Data.U20.gvResult = chmItgResult.gvResult;

            // The user environment is loaded before the display-state archive and before the
            // instrument tabs are inserted.
            LoadUI();

            // Starts the background load of saved display states.
            LoadDisLg();

            #region 仪器插入到界面
            // Counts inserted tabs so each new one goes after the previous one, ahead of the
            // built-in sub-tabs.
            int instrCnt = 0;
            // Protocols are taken from Common.Gbl.ComProtocols in their stored order.
            foreach (Common.MethodUC.ComProtocol comProtocol in Common.Gbl.ComProtocols)
            {

                Common.ICtrls.IProduct iinstrument = comProtocol.iComProtocol;
                // Protocols with no offline controls add no tabs.
                if (iinstrument.OffCtrls == null)
                    continue;
                foreach (Common.ICtrls.ICtrl ictrl in iinstrument.OffCtrls)
                {
                    // The tab takes the control's name as caption and hosts its Display control.
                    TabPage tp = new TabPage(ictrl.Name);
                    tp.Tag = ictrl;
                    tp.Controls.Add(ictrl.Display);
                    // Instrument tabs are inserted at the front of the sub-tabs, in protocol
                    // order. The instrument control is kept in Tag, which WinRefresh uses to show
                    // result peaks.
                    tcCurChrom.TabPages.Insert(instrCnt++, tp);
                }
            }
            #endregion
        }
        
        /// <summary>
        /// 主窗口关闭
        /// </summary>
        private void Main_FormClosing(object sender, FormClosingEventArgs e)
        {
            // The environment list is written first; SaveDisLg then closes all chromatograms and
            // saves their display states. Closing is not cancelled here.
            SaveUI();
            SaveDisLg();
        }

        /// <summary>
        /// 主窗口按键
        /// </summary>
        private void Main_KeyDown(object sender, KeyEventArgs e)
        {
            // KeyPreview is on, so Escape closes the window from any control, going through
            // FormClosing.
            if (e.KeyCode == Keys.Escape) Close();
        }

        /// <summary>
        /// 功能窗口切换
        /// </summary>
        private void tcMain_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Method commands only work on the current-chromatogram tab.
            miMtdDefault.Enabled = miMtdImport.Enabled = miMtdExport.Enabled = miMtdApplyAll.Enabled =
                btnMtdDefault.Enabled = btnMtdImport.Enabled = btnMtdExport.Enabled = btnMtdApplyAll.Enabled =
                tcMain.SelectedTab == tpCurChrom;

            // The open-spectrum button and its separator show only on the spectrum tab.
            toolStripSeparator8.Visible = btnOpenSpec.Visible = tcMain.SelectedTab == tpSpectrum;

            viewPrint.pnlReport.Visible = tcMain.SelectedTab == tpViewPrint;

            // Tabs with no case here, such as graph options, print preview and viewOriginal, keep
            // the previous report style, so previewing from the print tab reports on the last data
            // tab shown.
            if (tcMain.SelectedTab == tpCurChrom)
                viewPrint.SetReportStyle(ReportStyle.ChromCur);
            else if (tcMain.SelectedTab == tpChromatographs)
                viewPrint.SetReportStyle(ReportStyle.ChromAll);
            else if (tcMain.SelectedTab == tpCombRlt)
                viewPrint.SetReportStyle(ReportStyle.CombRlt);
            else if (tcMain.SelectedTab == tpSummary)
                viewPrint.SetReportStyle(ReportStyle.Summary);
            else if (tcMain.SelectedTab == tpEvaluate)
                viewPrint.SetReportStyle(ReportStyle.Evaluate);
            else if (tcMain.SelectedTab == tpSpectrum)
                viewPrint.SetReportStyle(ReportStyle.SpecComb);

            WinRefresh();
        }

        /// <summary>
        /// Changing the sub-tab redraws its content from CurU20 and chmMethod.
        /// </summary>
        private void tcCurChrom_SelectedIndexChanged(object sender, EventArgs e)
        {
            WinRefresh();
        }

        /// <summary>
        /// 仪器配置
        /// </summary>
        private void tpInsConfig_MouseEnter(object sender, EventArgs e)
        {
            // Focusing the page on mouse entry lets it take MouseWheel events, which go to the
            // focused control.
            tpChmInsConfig.Focus();
        }

        private void tpExpInfo_MouseEnter(object sender, EventArgs e)
        {
            tpChmExpInfo.Focus();
        }

        /// <summary>
        /// 定时
        /// </summary>
        private void tmrMain_Tick(object sender, EventArgs e)
        {
            // Once per tick, RefreshAdopt is called on the visible method part or option tab.
            if (tcMain.SelectedTab == tpCurChrom)
            {
                // Only the first control on the selected sub-tab is checked. Sub-tabs whose first
                // control is not a method part are skipped.
                if (tcCurChrom.SelectedTab.Controls[0] is Common.MethodUC.mPartUC mp)
                    mp.RefreshAdopt();
            }
            else if (tcMain.SelectedTab == tpGraphOpt)
                graphOpt.RefreshAdopt();
            else if (tcMain.SelectedTab == tpViewPrint)
                viewPrint.RefreshAdopt();

            // Counts down the status message time set by ChromSave. Both labels are cleared when
            // the count reaches zero.
            if (tmrMainTicks > 0)
            {
                --tmrMainTicks;
                if (tmrMainTicks <= 0)
                    ssAction.Text = ssInfo.Text = "";
            }
        }
        #endregion

        #region 色谱图
        /// <summary>
        /// 色谱图操作
        /// </summary>
        private void miChrom_Click(object sender, EventArgs e)
        {
            #region Overlap
            // One handler serves every chromatogram menu item and toolbar button; each block
            // compares sender, so only the matching block runs.
            if (sender == miChmOverlap || sender == btnChmOverlap)
                miChmOverlap.Checked = btnChmOverlap.Checked =
                    !miChmOverlap.Checked;
            #endregion

            #region Open
            if (sender == miChmOpen || sender == btnChmOpen)
            {
                // The dialog is built once, allows several files of the listed formats, and starts
                // in the Data folder.
                if (ofdU20 == null)
                {
                    ofdU20 = new OpenFileDialog();
                    ofdU20.Title = Common.Txts.Common.Open + Common.Txts.Common.Chromatograph;
                    ofdU20.Filter = "(*.NCH)|*.NCH|(*.CDF)|*.CDF|(N2000.DAT)|*.DAT|(*.TXT)|*.TXT";
                    ofdU20.Multiselect = true;
                    ofdU20.InitialDirectory = Application.StartupPath + "\\Data\\";
                }
                if (ofdU20.ShowDialog() != DialogResult.OK)
                    return;
                // The next Open starts in the folder of the files just chosen.
                ofdU20.InitialDirectory = System.IO.Path.GetDirectoryName(ofdU20.FileName);

                if (!miChmOverlap.Checked) display.ClearU20s();
                // Files load on bgwSS and GetChroms adds them without changing the tab.
                ssRunAsync(Common.Txts.Common.Load + Common.Txts.Common.Chromatograph, LoadChroms, GetChroms, ofdU20.FileNames);
            }
            #endregion

            #region Save
            // Save works on the selected chromatogram only.
            if (sender == miChmSave || sender == btnChmSave)
                ChromSave(CurU20);
            #endregion

            #region Saveas
            if (sender == miChmSaveas || sender == btnChmSaveas)
            {
                // Path and name are kept so they can be put back if the save dialog is cancelled
                // or fails, since the dialog may already have changed them.
                if (CurU20 == null) return;
                string path = CurU20.path;
                string name = CurU20.name;
                if (!ChromSave(CurU20))
                {
                    CurU20.path = path;
                    CurU20.name = name;
                }
            }
            #endregion

            #region SaveAll
            if (sender == miChmSaveAll || sender == btnChmSaveAll)
            {
                Common.Data.U20[] u20s = display.AllU20s;
                // Each chromatogram goes through ChromSave in turn, so each may show its own
                // dialog or message.
                for (int i = 0; i < u20s.Length; i++)
                    ChromSave(u20s[i]);
            }
            #endregion

            #region CloseAll
            // Closing all raises OnClosingItem for each chromatogram, so their display states are
            // recorded.
            if (sender == miChmCloseAll || sender == btnChmCloseAll)
                display.ClearU20s();
            #endregion

            #region DATPara
            if (sender == miChmDATPara)
            {
                if (dlgDATPara == null)
                    dlgDATPara = new DATParaFm();
                // The parameter dialogs are built once and are given the cursor position.
                dlgDATPara.ShowDialog(Cursor.Position);
            }
            #endregion

            #region TXT
            if (sender == miChmTXT)
            {
                if (dlgTxt == null) dlgTxt = new TxtFm();
                dlgTxt.ShowDialog(Cursor.Position);
            }
            #endregion

            #region Export
            // Export works on the selected chromatogram only and does nothing without one.
            if (sender == miEptCDF)
            {
                if (CurU20 == null) return;
                CurU20.ExportCDF();
            }
            if (sender == miEptTXT)
            {
                if (CurU20 == null) return;
                CurU20.ExportTXT();
            }
            #endregion
        }

        /// <summary>
        /// 按照 人机界面 修改 CurChrom
        /// </summary>
        private object[] chmCmpdsCalcu_OnAdopt(params object[] paras)
        {
            // Reprocesses CurU20 with no finish routine, so the window is not refreshed
            // afterwards.
            if (CurU20 != null)
                ssRunAsync(Common.Txts.Common.Process, ApplyMethod, null, CurU20);
            return null;
        }
        /// <summary>
        /// Also handles OnLoadArch, so a loaded archive is reprocessed the same way.
        /// </summary>
        private object[] chmItgResult_OnAdopt(params object[] paras)
        {
            // Forces the integration view to redraw once the background processing has finished.
            if (CurU20 == null) return null;//空指针
            chmItgResult.u20play.picbox.dis.Must = true;
            ssRunAsync(Common.Txts.Common.Process, ApplyMethod, ApplyFinish, CurU20);
            return null;
        }
        /// <summary>
        /// Runs on the UI thread without reprocessing the chromatogram.
        /// </summary>
        private object[] chmReportEdit_OnAdopt(params object[] paras)
        {
            if (CurU20 != null)
            {
                // After report settings change, the configuration tables are cleared so the images
                // are rebuilt with those settings.
                CurU20.IcTables.Clear();
                CurU20.CreateEiIcImages();
            }
            return null;
        }

        /// <summary>
        /// 修改显示画法，命名方法
        /// </summary>
        private object[] graphOpt_OnAdopt(params object[] paras)
        {
            // Both displays share the same option object from graphOpt.
            display.picbox.dis.opt = waveScan.picbox.dis.opt = mpOpt;
            // For example, 3 colours with 5 chromatograms recolour chromatograms 0 to 2, while 3
            // and 4 keep their colours.
            Color[] cs = mpOpt.Colors;
            Common.Data.U20[] u20s = display.AllU20s;
            Common.Data.W20[] w20s = waveScan.AllW20s;
            // Only as many chromatograms and spectra as there are colours receive one; any beyond
            // that keep their current colour.
            for (int i = 0; i < cs.Length; i++)
            {
                if (i < u20s.Length) u20s[i].MultiColor = cs[i];
                if (i < w20s.Length) w20s[i].MultiColor = cs[i];
            }
            display.picbox.dis.Must = true;
            return null;
        }
        #endregion

        #region 方法
        /// <summary>
        /// 方法操作
        /// </summary>
        private void miMethod_Click(object sender, EventArgs e)
        {
            #region Default
            // Commands here act on chmMethod; they are enabled only while the current-chromatogram
            // tab is showing.
            if (sender == miMtdDefault || sender == btnMtdDefault)
            {
                // The new default method replaces chmMethod even when no chromatogram is selected.
                chmMethod = NewMethod();

                if (CurU20 != null)
                {
                    // The new default method replaces the current chromatogram's method object, so
                    // later edits on the method tabs apply to it.
                    CurU20.method = chmMethod;
                    ssRunAsync(Common.Txts.Common.Process, ApplyMethod, ApplyFinish, CurU20);
                }
                else
                    WinRefresh();
            }
            #endregion

            #region Import
            if (sender == miMtdImport || sender == btnMtdImport)
            {
                if (ofdMTD == null)
                {
                    ofdMTD = new OpenFileDialog();
                    ofdMTD.Title = Common.Txts.Common.Open + Common.Txts.Common.Method;
                    ofdMTD.Filter = "(*.MTD)|*.MTD";
                    ofdMTD.InitialDirectory = Application.StartupPath + "\\Data\\";
                }
                if (ofdMTD.ShowDialog() != DialogResult.OK)
                    return;
                ofdMTD.InitialDirectory = System.IO.Path.GetDirectoryName(ofdMTD.FileName);

                // The file is read into a fresh Method, so a failed read leaves chmMethod as it
                // was.
                Common.Data.Method mtd = new Common.Data.Method();
                if (!U2000.gbl.Load(new U2000.ReadB(mtd.MtdRead), ofdMTD.FileName, ofdMTD.Title)) return;

                // The imported object itself becomes the chromatogram's method, unlike Apply All,
                // which copies into existing methods with From.
                chmMethod = mtd;
                if (CurU20 != null)
                {
                    CurU20.method = chmMethod;

                    ssRunAsync(Common.Txts.Common.Process, ApplyMethod, ApplyFinish, CurU20);
                }
                else
                    WinRefresh();
            }
            #endregion

            #region Export
            if (sender == miMtdExport || sender == btnMtdExport)
            {
                // Export and Apply All are refused while the visible method tab still has changes
                // that have not been adopted. In that case the Adopt button is enabled and the tab
                // is named in the message.
                if (!MethodAdopted()) return;

                if (sfdMTD == null)
                {
                    sfdMTD = new SaveFileDialog();
                    sfdMTD.Title = Common.Txts.Common.Save + Common.Txts.Common.Method;
                    sfdMTD.Filter = "(*.MTD)|*.MTD";
                    sfdMTD.InitialDirectory = Application.StartupPath + "\\Data\\";
                }
                if (sfdMTD.ShowDialog() != DialogResult.OK)
                    return;
                sfdMTD.InitialDirectory = System.IO.Path.GetDirectoryName(sfdMTD.FileName);

                // Writes chmMethod through its MtdWrite routine to the chosen file.
                U2000.gbl.Save(new U2000.WriteB(chmMethod.MtdWrite), sfdMTD.FileName);
            }
            #endregion

            #region ApplyAll
            if (sender == miMtdApplyAll || sender == btnMtdApplyAll)
            {
                if (!MethodAdopted()) return;

                List<Common.Data.U20> u20s = new List<Common.Data.U20>();
                // Chromatograms are taken by index from the display list.
                for (int i = 0; i < display.ListCount; i++)
                {
                    Common.Data.U20 u20 = display.RetU20(i);
                    if (u20 == CurU20)
                        continue;
                    // The other chromatograms copy the editor's method through From, which keeps
                    // each one's own method object. The current chromatogram is skipped because it
                    // already holds chmMethod.
                    u20.method.From(chmMethod);
                    u20s.Add(u20);
                }
                // Nothing is processed when the current chromatogram is the only one.
                if (u20s.Count != 0)
                    ssRunAsync(Common.Txts.Common.Process, ApplyMethod, ApplyFinish, u20s.ToArray());
            }
            #endregion
        }

        /// <summary>
        /// Checks only the visible method sub-tab, so pending edits on other sub-tabs are not
        /// found; outside the current-chromatogram tab it returns true.
        /// </summary>
        private bool MethodAdopted()
        {
            string msg = "";
            if (tcMain.SelectedTab == tpCurChrom)
            {
                if (tcCurChrom.SelectedTab == tpChmCompounds && chmCompounds.btnAdopt.Enabled)
                    msg += "\n" + Common.Txts.Compounds.Compounds;
                else if (tcCurChrom.SelectedTab == tpChmCalculate && chmCalculate.btnAdopt.Enabled)
                    msg += "\n" + Common.Txts.Calculate.Calculate;
                else if (tcCurChrom.SelectedTab == tpChmItgRlt && chmItgResult.btnAdopt.Enabled)
                    msg += "\n" + Common.Txts.ItgResult.ItgResult;
                else if (tcCurChrom.SelectedTab == tpChmGraphOpt && chmGraphOpt.btnAdopt.Enabled)
                    msg += "\n" + Common.Txts.GraphOpt.GraphOpt;
                else if (tcCurChrom.SelectedTab == tpChmRptEdit && chmRptEdit.btnAdopt.Enabled)
                    msg += "\n" + Common.Txts.ReportEdit.ReportEdit;
            }
            if (!string.IsNullOrEmpty(msg))
            {
                // The message names the tab; returning false stops the command.
                U2000.gbl.MsgEx(Common.Txts.Common.Method, Common.Txts.Common.NoAdoptPage + msg);
                return false;
            }
            return true;
        }
        #endregion

        #region 报告
        /// <summary>
        /// 报告操作
        /// </summary>
        private void miReport_Click(object sender, EventArgs e)
        {
            // Preview and print are decided by sender; the printer item is handled at the end.
            bool preview = sender == miRptPreview || sender == btnRptPreview;     //预览
            bool print = sender == miRptPrint || sender == btnRptPrint;       //打印
            if (preview || print)
            {
                if (tcMain.SelectedTab == tpViewPrint)
                {
                    // Before a preview or print from the print tab, the source view is refreshed
                    // so its table matches the chromatograms that are currently loaded.
                    switch (viewPrint.ReportStyle)
                    {
                        case ReportStyle.CombRlt: combRlt.ShowResults(display.AllU20s, CurU20); break;
                        case ReportStyle.Summary: summary.ShowSummary(display.AllU20s, CurU20); break;
                        case ReportStyle.Evaluate: evaluate.ShowSST(display.AllU20s, CurU20); break;
                    }
                }
            }

            if (preview)
            {
                // Switching to the print tab fires tcMain_SelectedIndexChanged, which leaves the
                // report style as it was.
                tcMain.SelectedTab = tpViewPrint;
                // CreatePreview runs on bgwSS with no arguments, and FinishPreview shows the
                // bitmaps it returns.
                ssRunAsync(Common.Txts.Common.Process, CreatePreview, FinishPreview);
            }

            if (print)
            {
                // Only evaluation reports pass a file name to the print document.
                string file = "";
                dpContent = null;
                switch (viewPrint.ReportStyle)
                {
                    // Chromatogram reports are printed through each chromatogram's own Print call,
                    // not through the shared paged document.
                    case ReportStyle.ChromCur:
                        if (CurU20 != null)
                            CurU20.Print(Common.Txts.Common.Chromatograph, "", CurU20.fullname);
                        return;
                    case ReportStyle.ChromAll:
                        {
                            Common.Data.U20[] u20s = display.AllU20s;
                            for (int i = 0; i < u20s.Length; i++)
                                u20s[i].Print(Common.Txts.Common.Chromatograph, "", u20s[i].fullname);
                        }
                        return;
                    case ReportStyle.SpecSingle:
                        dpContent = SpecSingleContent;
                        break;
                    case ReportStyle.SpecComb:
                        dpContent = SpecCombContent;
                        break;
                    case ReportStyle.CombRlt:
                        dpContent = CombRltContent;
                        break;
                    case ReportStyle.Summary:
                        // Without the General flag, summary and evaluation reports are not
                        // printed.
                        if (!U2000.gbl.General) return;
                        dpContent = SummaryContent;
                        break;
                    case ReportStyle.Evaluate:
                        if (!U2000.gbl.General) return;
                        dpContent = SstContent;
                        file = evaluate.SstFile;
                        break;
                }

                // Prints with the current page settings and report style name, with beginPrint and
                // printPage as callbacks.
                docPrint.Print(mpVP.Page, beginPrint, printPage, viewPrint.sReportStyle, "", file);
            }

            if (sender == miRptPrinter)
            {
                // After a printer is chosen, the handler runs again as if Print had been clicked.
                if (Common.Gbl.dlgPrint.ShowDialog() == DialogResult.OK)
                    miReport_Click(miRptPrint, null);// 这里有点拙劣，方法里面调用放回调函数
            }
        }
        #endregion

        #region 环境
        /// <summary>
        /// 环境操作
        /// </summary>
        private void miEnviron_Click(object sender, EventArgs e)
        {
            #region New
            if (sender == miEnvNew)
            {
                // New resets the window to the defaults of a fresh WinInfo and drops the file
                // name.
                WinInfo wi = new WinInfo();
                wiFile = "";
                ApplyWinInfo(wi);
                // wiFile was just cleared, so the label shows only the heading.
                lbEnvFile.Text = Common.Txts.OffMain.Environ + ":\n" + System.IO.Path.GetFileName(wiFile);
            }
            #endregion

            #region Load
            if (sender == miEnvOpen || sender == btnEnvOpen)
            {
                if (ofdWI == null)
                {
                    ofdWI = new OpenFileDialog();
                    ofdWI.Title = Common.Txts.OffMain.EnvLoad;
                    ofdWI.Filter = "(*.WI)|*.WI";
                    ofdWI.InitialDirectory = Application.StartupPath + "\\Data\\";
                }
                if (ofdWI.ShowDialog() != DialogResult.OK)
                    return;
                ofdWI.InitialDirectory = System.IO.Path.GetDirectoryName(ofdWI.FileName);

                WinInfo wi = new WinInfo();
                // A failed read leaves wiFile and the window unchanged.
                if (!U2000.gbl.Load(new U2000.ReadB(wi.Read), ofdWI.FileName, ofdWI.Title)) return;

                // wiFile changes only after a successful read.
                wiFile = ofdWI.FileName;

                ApplyWinInfo(wi);
                lbEnvFile.Text = Common.Txts.OffMain.Environ + ":\n" + System.IO.Path.GetFileName(wiFile);
            }
            #endregion

            #region Save
            if (sender == miEnvSave || sender == btnEnvSave)
            {
                // An environment that has never been saved has no file name, so the request goes
                // to Save As.
                if (string.IsNullOrEmpty(wiFile))
                {
                    miEnviron_Click(miEnvSaveas, null);
                    return;
                }
                // The current window state is written over the open environment file.
                WinInfo wi = GetWinInfo();
                U2000.gbl.Save(new U2000.WriteB(wi.Write), wiFile);
            }
            #endregion

            #region Saveas
            if (sender == miEnvSaveas)
            {
                if (sfdWI == null)
                {
                    sfdWI = new SaveFileDialog();
                    sfdWI.Title = Common.Txts.OffMain.EnvSave;
                    sfdWI.Filter = "(*.WI)|*.WI";
                    sfdWI.InitialDirectory = Application.StartupPath + "\\Data\\";
                }
                if (sfdWI.ShowDialog() != DialogResult.OK)
                    return;
                sfdWI.InitialDirectory = System.IO.Path.GetDirectoryName(sfdWI.FileName);

                WinInfo wi = GetWinInfo();
                // wiFile and the label change only if the file was written.
                if (!U2000.gbl.Save(new U2000.WriteB(wi.Write), sfdWI.FileName)) return;

                wiFile = sfdWI.FileName;
                lbEnvFile.Text = Common.Txts.OffMain.Environ + ":\n" + System.IO.Path.GetFileName(wiFile);//显示环境名称
            }
            #endregion
        }
        #endregion

        #region 帮助
        /// <summary>
        /// 帮助操作
        /// </summary>
        private void miHelp_Click(object sender, EventArgs e)
        {
            // The IQ dialog is given the login user.
            if (sender == miHlpIQ) dlgIQ.ShowDialog(login);
            if (sender == miHlpAbout)
            {
                if (dlgAbout == null)
                {
                    dlgAbout = new Common.AboutFm();
                    // The example tab in the About dialog is shown only for one software name. The
                    // dialog is created once and reused.
                    if (U2000.gbl.SoftName != "N2000+")
                        dlgAbout.Hide_tpDevExample();
                }
                if(dlgAbout!=null)
                    dlgAbout.ShowDialog(Common.Txts.About.AboutNewOff, Common.Txts.About.AboutDescriptOff);
            }
        }
        #endregion

        /// <summary>
        /// 调入光谱图
        /// </summary>
        private void btnOpenSpec_Click(object sender, EventArgs e)
        {
            // Spectra are added through GetSpecs without clearing the spectrum view; the Overlap
            // setting is not checked here.
            if (ofdW20 == null)
            {
                ofdW20 = new OpenFileDialog();
                ofdW20.Title = Common.Txts.Common.Open + Common.Txts.OffMain.Spectrum;
                ofdW20.Filter = "(*.W20)|*.W20";
                ofdW20.Multiselect = true;
                ofdW20.InitialDirectory = Application.StartupPath + "\\Data\\";
            }
            if (ofdW20.ShowDialog() != DialogResult.OK)
                return;
            ofdW20.InitialDirectory = System.IO.Path.GetDirectoryName(ofdW20.FileName);
            ssRunAsync(Common.Txts.Common.Load + Common.Txts.OffMain.Spectrum, LoadSpecs, GetSpecs, ofdW20.FileNames);
        }

        /// <summary>
        /// 后台操作
        /// </summary>
        private void bgwSS_DoWork(object sender, DoWorkEventArgs e)
        {
            // Runs on the worker thread; anything other than a BgwArgu ends the job with no
            // result.
            if (!(e.Argument is Common.BgwArgu)) return;

            Common.BgwArgu ba = e.Argument as Common.BgwArgu;
            // The work routine gets bgwSS so it can report progress.
            object[] rlts = ba.work.Invoke(bgwSS, ba.paras);
            // The finish callback and the worker's results are packed into the Result so the
            // completed handler can run the callback on the UI thread.
            e.Result = new Common.BgwArgu(null, null, ba.finish, rlts);
        }
        /// <summary>
        /// 进度改变
        /// </summary>
        private void bgwSS_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // Progress is capped at 100 because the failure paths in the worker routines can add a
            // file's share on top of steps already counted.
            ssProgress.Value = Math.Min(100, e.ProgressPercentage);
        }
        /// <summary>
        /// 结束后台操作
        /// </summary>
        private void bgwSS_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // After an error the action text and progress bar are left as they are, and the finish
            // callback is not run.
            if (e.Error != null)
            {
                // The exception message is shown in the status bar.
                ssInfo.Text = e.Error.Message;
            }
            else
            {
                ssAction.Text = null;
                // If DoWork returned early because the argument was the wrong type, there is no
                // result to finish, and the progress bar is not reset.
                if (!(e.Result is Common.BgwArgu)) return;
                Common.BgwArgu ba = e.Result as Common.BgwArgu;
                if (ba.finish != null) ba.finish(ba.paras);
                // The bar is reset after the finish routine, if there is one, has run.
                ssProgress.Value = 0;
            }
        }

        private void tslbSoftWare_Click(object sender, EventArgs e)
        {
            Common.Txts.TxtsFile(false);
        }

        /// <summary>
        /// The splash form held by Program is closed once the main window is first shown.
        /// </summary>
        private void MainFm_Shown(object sender, EventArgs e)
        {
            Program.fmSplash.Close();
        }

        /// <summary>
        /// 方法
        /// </summary>
        private object[] ApplyMethod(System.ComponentModel.BackgroundWorker bgw, params object[] paras)
        {
            // Runs on bgwSS with the chromatograms to reprocess under their current methods; there
            // is no load step. Example: with 3 chromatograms each has 33.3%, about 5.56% per step,
            // and the bar reads 33 after the first.
            float progress = 0;
            // Five processing steps each add one sixth of a file's share, and the sixth part is
            // added before the images are rebuilt. A failed analysis adds the full share and skips
            // the rest.
            float subProgress = 100f / paras.Length;                // 工作完成进度所占份数
            float perProgress = subProgress / 6f;				// 单项进度所占份数
            
            for (int i = 0; i < paras.Length; i++)
            {
                Common.Data.U20 u20 = paras[i] as Common.Data.U20;

                progress += perProgress;
                bgw.ReportProgress((int)progress);

                // A failed analysis skips the rest for that chromatogram, so its images are not
                // rebuilt.
                if (!u20.Analysis(true, true))
                {
                    progress += subProgress;
                    bgw.ReportProgress((int)progress);
                    continue;
                }
                progress += perProgress;
                bgw.ReportProgress((int)progress);
                u20.Manual_Execute();
                progress += perProgress;
                bgw.ReportProgress((int)progress);
                u20.PrepareRltPeaks();
                progress += perProgress;
                bgw.ReportProgress((int)progress);
                u20.Calculate();
                progress += perProgress;
                bgw.ReportProgress((int)progress);
                u20.Make(true);
                progress += perProgress;
                bgw.ReportProgress((int)progress);
                // The instrument-configuration tables are cleared so CreateEiIcImages builds them
                // again from the updated method.
                u20.IcTables.Clear();
                u20.CreateEiIcImages();
            }

            // Returns null, so the finish routine gets no results.
            return null;
        }
        /// <summary>
        /// Ignores its arguments and redraws the visible tab with the new results.
        /// </summary>
        private object[] ApplyFinish(params object[] paras)
        {
            WinRefresh();
            return null;
        }
        /// <summary>
        /// 进入 异步 创建图像界面
        /// </summary>
        private object[] CreatePreview(System.ComponentModel.BackgroundWorker bgw, params object[] paras)
        {
            // Runs on bgwSS: builds preview pages as bitmaps for the current report style and
            // returns them in a one-element array.
            switch (viewPrint.ReportStyle)
            {
                case ReportStyle.SpecSingle:
                case ReportStyle.SpecComb:
                    // An empty display gives no preview. Returning null makes FinishPreview hand
                    // null to ShowReport.
                    if (waveScan.picbox.dis.Count == 0) return null;
                    break;
                default:
                    if (display.picbox.dis.Count == 0) return null;
                    break;
            }
            List<Bitmap> bitmaps = new List<Bitmap>();

            // Progress goes straight to 100 before drawing.
            bgw.ReportProgress(100);

            switch (viewPrint.ReportStyle)
            {
                // Chromatogram reports come as ready-made pages from each chromatogram's Preview;
                // other styles are drawn by Preview with a content routine.
                case ReportStyle.ChromCur:
                    // Only reached when the display holds at least one chromatogram. CurU20 is
                    // still dereferenced here without a null check.
                    List<Bitmap> bitmaps_CurU20 = CurU20.Preview(login);
                    for (int i = 0; i < bitmaps_CurU20.Count; i++)
                        bitmaps.Add(bitmaps_CurU20[i]);
                    break;
                case ReportStyle.ChromAll:
                    // All chromatograms are previewed in display order, their pages one after
                    // another.
                    Common.Data.U20[] u20s = display.AllU20s;
                    for (int i = 0; i < u20s.Length; i++)
                    {
                        List<Bitmap> bm = u20s[i].Preview(login);
                        for (int j = 0; j < bm.Count; j++)
                            bitmaps.Add(bm[j]);
                    }
                    break;
                default:
                    // preview stays null for summary and evaluation without the General flag.
                    RptContent preview = null;
                    switch (viewPrint.ReportStyle)
                    {
                        case ReportStyle.SpecSingle:
                            preview = SpecSingleContent;
                            break;
                        case ReportStyle.SpecComb:
                            preview = SpecCombContent;
                            break;
                        case ReportStyle.CombRlt:
                            preview = CombRltContent;
                            break;
                        case ReportStyle.Summary:
                            if (U2000.gbl.General) preview = SummaryContent;
                            break;
                        case ReportStyle.Evaluate:
                            if (U2000.gbl.General) preview = SstContent;
                            break;
                    }
                    List<Bitmap> bitmaps_Preview = Preview(preview, login);
                    for (int i = 0; i < bitmaps_Preview.Count; i++)
                        bitmaps.Add(bitmaps_Preview[i]);
                    break;
            }
            return new object[] { bitmaps };
        }
        private object[] FinishPreview(params object[] paras)
        {
            // A null result from CreatePreview reaches here as a null paras array. Any other
            // result is a single-element array holding the bitmap list.
            if (paras == null)
            {
                viewPrint.ShowReport(null);
            }
            else
            {
                viewPrint.ShowReport(paras[0] as List<Bitmap>);
            }
            return null;
        }
        /// <summary>
        /// 产生报告预览图
        /// </summary>
        private List<Bitmap> Preview(RptContent rptContent, Common.UserMgr.User login)
        {
            // Bitmaps take the page size, and margin is filled by the same call. Example: content
            // that needs 3 pages returns false, false, true, giving 3 bitmaps numbered 0 to 2.
            Rectangle pageRect = Common.Data.MyPrinter.GetPageRect(mpVP.Page, ref margin);
            // Preview and printing share the cursor fields, so they have to be zeroed here as
            // well. A preview left half finished by an exception would otherwise carry its
            // position into the next run.
            ni = ppi = ri = item_no = page_no = 0;

            List<Bitmap> bmps = new List<Bitmap>();
            bool more;
            do
            {
                Bitmap bmp = new Bitmap(pageRect.Width, pageRect.Height);
                Graphics g = Graphics.FromImage(bmp);
                more = false;
                if (rptContent != null)
                    more = !rptContent(g, margin, page_no++, login);
                // When no content delegate is chosen (Summary or Evaluate with General off), a
                // single page with the UpgradeLock message is drawn.
                if (rptContent == null)
                    Common.Data.MyPrinter.String(g, Common.Txts.ViewPrint.UpgradeLock, new Font("Tahoma", 20f), Color.Black, 50f, 50f);
                // The Graphics is released after each page; the bitmap is kept for the preview.
                g.Dispose();
                bmps.Add(bmp);
            } while (more);
            return bmps;
        }
        /// <summary>
        /// Prints each spectrum in turn with its own title, optional system information, file line
        /// and graph; sections 4 to 9 draw nothing. Header and footer appear on every page.
        /// </summary>
        bool SpecSingleContent(Graphics g, Rectangle margin, int pgno, Common.UserMgr.User login)
        {
            g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.SingleBitPerPixelGridFit;
            Common.RptPage rptPage = mpVP.Page;
            Common.Data.MyPrinter.HeaderFooter(g, rptPage, margin, pgno, login);

            // y is the next free line and each MyPrinter call moves it down through ref; a false
            // result means that item did not fit.
            float y = margin.Top + 5;

            Common.Data.W20[] w20s = waveScan.AllW20s;
            while (ni < w20s.Length)
            {
                Common.Data.W20 w20 = w20s[ni];

                // item_no walks a fixed list of report sections. Returning false while inside a
                // section leaves item_no and ni unchanged, so the next page starts again at that
                // same section for the same spectrum.
                while (item_no < 10)
                {
                    switch (item_no)
                    {
                        case 0:
                            {
                                // Checks that the title height plus 10 pixels still fits above the
                                // bottom margin before drawing it. If not, the page ends and the
                                // title moves to the next page.
                                if (y + g.MeasureString(w20.experiment_title, rptPage.TitleFont).Height + 10f > margin.Bottom) return false;
                                Common.Data.MyPrinter.Title(g, rptPage, margin, w20.experiment_title, ref y);
                            }
                            break;
                        case 1:
                            {
                                // System information repeats for each spectrum when enabled.
                                if (rptPage.SysInfo)
                                    if (!Common.Data.MyPrinter.SysInfo(g, rptPage, margin, ref y))
                                        return false;
                            }
                            break;
                        case 2:
                            {
                                if (!Common.Data.MyPrinter.String(g, rptPage, margin, ref y, Common.Txts.Common.File + ":", w20.fullname)) return false;
                            }
                            break;
                        case 3:
                            {
                                if (!Common.Data.MyPrinter.SpecGraph(g, mpOpt, mpVP.GraphSize, margin, ref y,
                                    null, -1, w20)) return false;
                                // Leaves 10 pixels below each graph.
                                y += 10;
                            }
                            break;
                    }
                    item_no++;
                }
                // Once every section of a spectrum has been placed, the section index goes back to
                // 0 and the next spectrum begins.
                item_no = 0;
                ni++;
            }
            return true;
        }
        /// <summary>
        /// Prints one combined report: title and system information on the first page, the file
        /// list, then one graph of all spectra.
        /// </summary>
        bool SpecCombContent(Graphics g, Rectangle margin, int pgno, Common.UserMgr.User login)
        {
            g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.SingleBitPerPixelGridFit;
            Common.RptPage rptPage = mpVP.Page;
            Common.Data.MyPrinter.HeaderFooter(g, rptPage, margin, pgno, login);

            float y = margin.Top + 5;

            // An empty title falls back to the default spectrum caption.
            string title = mpVP.SpecCombTitle;
            if (string.IsNullOrEmpty(title)) title = Common.Txts.ViewPrint.SpecComb;
            // The title and system info are drawn only on page 0, so later pages begin at the
            // first section that has not yet been placed.
            if (pgno == 0)
                Common.Data.MyPrinter.Title(g, rptPage, margin, title, ref y);

            if (pgno == 0 && rptPage.SysInfo)
                if (!Common.Data.MyPrinter.SysInfo(g, rptPage, margin, ref y))
                    return false;

            Common.Data.W20[] w20s = waveScan.AllW20s;
            // The section loop runs to 10 although only sections 0 and 1 draw.
            while (item_no < 10)
            {
                switch (item_no)
                {
                    case 0:
                        // ni is advanced in place, so a file list that overflows continues on the
                        // next page after the last line that was printed.
                        for (; ni < w20s.Length; ni++)
                        {
                            if (!Common.Data.MyPrinter.String(g, rptPage, margin, ref y, Common.Txts.Common.File + ":", w20s[ni].fullname))
                                return false;
                        }
                        break;
                    case 1:
                        // The graph uses the spectrum display's current disChain entry and
                        // selected index.
                        Common.Display.W20Dis picbox = waveScan.picbox.dis as Common.Display.W20Dis;
                        if (!Common.Data.MyPrinter.SpecGraph(g, mpOpt, mpVP.GraphSize, margin, ref y,
                            picbox.disChain.Current, picbox.CurIndex, w20s)) return false;
                        break;
                }
                item_no++;
            }
            return true;
        }
        /// <summary>
        /// Prints the combined results: title, system information and table parts on the first
        /// page, then the file list, the optional graph and table kind 0.
        /// </summary>
        bool CombRltContent(Graphics g, Rectangle margin, int pgno, Common.UserMgr.User login)
        {
            g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.SingleBitPerPixelGridFit;
            Common.RptPage rptPage = mpVP.Page;
            Common.Data.MyPrinter.HeaderFooter(g, rptPage, margin, pgno, login);

            float y = margin.Top + 5;

            if (pgno == 0)
            {
                string title = mpVP.CombRltTitle;
                if (string.IsNullOrEmpty(title)) title = Common.Txts.OffMain.CombResult;
                Common.Data.MyPrinter.Title(g, rptPage, margin, title, ref y);

                // The table parts are built once, on page 0, using the page Graphics for text
                // measurement. ri starts at -1, which is the value the Table routine is given
                // before its first row.
                ppsCombRlt = get_ppsGrid(g, rptPage.ValueFont, combRlt.gv);
                ppi = 0;
                ri = -1;
            }

            if (pgno == 0 && rptPage.SysInfo)
                if (!Common.Data.MyPrinter.SysInfo(g, rptPage, margin, ref y))
                    return false;

            // File lines list every loaded chromatogram, resuming at ni on later pages.
            Common.Data.U20[] u20s = display.AllU20s;
            while (item_no < 10)
            {
                switch (item_no)
                {
                    case 0:
                        for (; ni < u20s.Length; ni++)
                        {
                            if (!Common.Data.MyPrinter.String(g, rptPage, margin, ref y, Common.Txts.Common.File + ":", u20s[ni].fullname)) return false;
                        }
                        break;
                    case 1:
                        // With ShowGraph off the graph section is skipped.
                        if (!mpVP.ShowGraph) break;
                        Common.Display.U20Dis disU20 = display.picbox.dis as Common.Display.U20Dis;
                        // The graph follows the chromatogram display's current disChain entry,
                        // auxStyle and selected index.
                        if (!Common.Data.MyPrinter.ChmGraph(g, mpOpt, mpVP.GraphSize, margin, ref y, disU20.disChain.Current,
                            disU20.auxStyle, disU20.CurIndex, display.AllU20s)) return false;
                        break;
                    case 2:
                        // The first argument selects the table kind: 0 for combined results, 1 for
                        // summary, 2 for system suitability. ppi and ri are passed by reference so
                        // a table that runs past the page continues on the next one.
                        if (!Common.Data.MyPrinter.Table(0, g, mpVP.Page, margin, ppsCombRlt, ref ppi, ref ri, ref y)) return false;
                        break;
                }
                item_no++;
            }
            return true;
        }
        /// <summary>
        /// Same layout as CombRltContent, using the summary grid and table kind 1.
        /// </summary>
        bool SummaryContent(Graphics g, Rectangle margin, int pgno, Common.UserMgr.User login)
        {
            g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.SingleBitPerPixelGridFit;
            Common.RptPage rptPage = mpVP.Page;
            Common.Data.MyPrinter.HeaderFooter(g, rptPage, margin, pgno, login);

            float y = margin.Top + 5;

            if (pgno == 0)
            {
                string title = mpVP.SummaryTitle;
                if (string.IsNullOrEmpty(title)) title = Common.Txts.OffMain.Summary;
                Common.Data.MyPrinter.Title(g, rptPage, margin, title, ref y);

                // Summary table parts are rebuilt on every first page, from the summary grid as it
                // stands.
                ppsSummary = get_ppsGrid(g, rptPage.ValueFont, summary.gv);
                ppi = 0;
                ri = -1;
            }

            if (pgno == 0 && rptPage.SysInfo)
                if (!Common.Data.MyPrinter.SysInfo(g, rptPage, margin, ref y))
                    return false;

            Common.Data.U20[] u20s = display.AllU20s;
            while (item_no < 10)
            {
                switch (item_no)
                {
                    case 0:
                        for (; ni < u20s.Length; ni++)
                        {
                            if (!Common.Data.MyPrinter.String(g, rptPage, margin, ref y, Common.Txts.Common.File + ":", u20s[ni].fullname)) return false;
                        }
                        break;
                    case 1:
                        if (!mpVP.ShowGraph) break;
                        Common.Display.U20Dis disU20 = display.picbox.dis as Common.Display.U20Dis;
                        if (!Common.Data.MyPrinter.ChmGraph(g, mpOpt, mpVP.GraphSize, margin, ref y, disU20.disChain.Current,
                            disU20.auxStyle, disU20.CurIndex, display.AllU20s)) return false;
                        break;
                    case 2:
                        if (!Common.Data.MyPrinter.Table(1, g, mpVP.Page, margin, ppsSummary, ref ppi, ref ri, ref y)) return false;
                        break;
                }
                item_no++;
            }
            return true;
        }
        /// <summary>
        /// Prints the evaluation: file list, the evaluation file line, optional graph, then for
        /// each compound a heading with its mark and a table of kind 2.
        /// </summary>
        bool SstContent(Graphics g, Rectangle margin, int pgno, Common.UserMgr.User login)
        {
            g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.SingleBitPerPixelGridFit;
            Common.RptPage rptPage = mpVP.Page;
            Common.Data.MyPrinter.HeaderFooter(g, rptPage, margin, pgno, login);

            float y = margin.Top + 5;

            if (pgno == 0)
            {
                string title = mpVP.SstTitle;
                if (string.IsNullOrEmpty(title)) title = Common.Txts.OffMain.Evaluate;
                Common.Data.MyPrinter.Title(g, rptPage, margin, title, ref y);

                // Clears each compound's cached table parts so they are rebuilt with the current
                // page's Graphics and fonts. Without this, a stale layout from an earlier run
                // would be reused.
                for (int i = 0; i < evaluate.sstCmpds.Cmpds.Count; i++)
                    evaluate.sstCmpds.Cmpds[i].pps = null;
                ppi = 0;
                ri = -1;
                // cmpdn is the compound index and cmpdi is the sub-step within a compound. Both
                // are reset only on page 0 so they can survive page breaks.
                cmpdn = cmpdi = 0;
            }
            if (pgno == 0 && rptPage.SysInfo)
                if (!Common.Data.MyPrinter.SysInfo(g, rptPage, margin, ref y))
                    return false;

            Common.Data.U20[] u20s = display.AllU20s;
            while (item_no < 10)
            {
                switch (item_no)
                {
                    case 0:
                        for (; ni < u20s.Length; ni++)
                        {
                            if (!Common.Data.MyPrinter.String(g, rptPage, margin, ref y, Common.Txts.Common.File + ":", u20s[ni].fullname)) return false;
                        }
                        break;
                    case 1:
                        // Names the evaluation file the results come from.
                        if (!Common.Data.MyPrinter.String(g, rptPage, margin, ref y, Common.Txts.Common.File + ":", evaluate.SstFile)) return false;
                        break;
                    case 2:
                        if (!mpVP.ShowGraph) break;
                        Common.Display.U20Dis disU20 = display.picbox.dis as Common.Display.U20Dis;
                        if (!Common.Data.MyPrinter.ChmGraph(g, mpOpt, mpVP.GraphSize, margin, ref y, disU20.disChain.Current,
                            disU20.auxStyle, disU20.CurIndex, display.AllU20s)) return false;
                        break;
                    case 3:
                        // cmpdn moves on only after a compound's heading and table have both been
                        // placed.
                        for (; cmpdn < evaluate.sstCmpds.Cmpds.Count; cmpdn++)
                        {
                            SstCmpd cmpd = evaluate.sstCmpds.Cmpds[cmpdn];
                            // The table parts for a compound are built lazily the first time that
                            // compound is reached. After that they are kept, so a compound split
                            // across pages is not rebuilt.
                            if (cmpd.pps == null) cmpd.pps = get_ppsSST(g, rptPage.ValueFont);
                            while (cmpdi < 10)
                            {
                                switch (cmpdi)
                                {
                                    case 0:
                                        // The heading gives the compound name in brackets and its
                                        // result mark.
                                        if (!Common.Data.MyPrinter.String(g, rptPage, margin, ref y, Common.Txts.Calculate.Compound + "[" + cmpd.Name + "]", Common.Txts.OffMain.CmpdRlt + ": " + cmpd.Mark)) return false;
                                        break;
                                    case 1:
                                        // ppi and ri are shared by all compounds and are not reset
                                        // between them. The Table routine has to leave them ready
                                        // for the next compound once one table is finished.
                                        if (!Common.Data.MyPrinter.Table(2, g, mpVP.Page, margin, cmpd.pps, ref ppi, ref ri, ref y)) return false;
                                        break;
                                }
                                cmpdi++;
                            }
                            // After a compound's heading and table are done, the sub-step goes
                            // back to 0 for the next compound.
                            cmpdi = 0;
                        }
                        break;
                    default: break;
                }
                item_no++;
            }
            return true;
        }

        /// <summary>
        /// Runs at the start of a print job; only margin is kept from GetPageRect here.
        /// </summary>
        private void beginPrint(object sender, PrintEventArgs e)
        {
            Common.Data.MyPrinter.GetPageRect(mpVP.Page, ref margin);
            // Resets every report cursor before the first page. Without this, a second print would
            // resume where the previous preview or print stopped, because Preview and printing
            // share the same fields.
            ni = ppi = ri = item_no = page_no = 0;
        }

        private void printPage(object sender, PrintPageEventArgs e)
        {
            // Each call prints one page; the content delegate returns true when everything fits,
            // so HasMorePages is its negation. The cursors ni, ppi, ri, item_no and page_no carry
            // over between pages and are reset only in beginPrint.
            e.HasMorePages = !dpContent(e.Graphics, margin, page_no++, login);
        }

        #endregion

        #region 设计器

        /// <summary>
        /// components holds tmrMain, so disposing the form disposes the timer.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer-built controls; the menu items and toolbar buttons of a group share one Click
        /// handler, which tells them apart by sender.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainFm));
            ssMain = new StatusStrip();
            ssProgress = new ToolStripProgressBar();
            ssAction = new ToolStripStatusLabel();
            ssInfo = new ToolStripStatusLabel();
            lbCompany = new ToolStripStatusLabel();
            lbUser = new ToolStripStatusLabel();
            tsMain = new ToolStrip();
            btnChmOverlap = new ToolStripButton();
            toolStripSeparator7 = new ToolStripSeparator();
            btnChmOpen = new ToolStripButton();
            btnChmSave = new ToolStripButton();
            btnChmSaveas = new ToolStripButton();
            btnChmSaveAll = new ToolStripButton();
            btnChmCloseAll = new ToolStripButton();
            toolStripSeparator5 = new ToolStripSeparator();
            tslbSoftWare = new Common.MyToolLabel();
            btnMtdDefault = new ToolStripButton();
            btnMtdImport = new ToolStripButton();
            btnMtdExport = new ToolStripButton();
            btnMtdApplyAll = new ToolStripButton();
            toolStripSeparator1 = new ToolStripSeparator();
            btnRptPreview = new ToolStripButton();
            btnRptPrint = new ToolStripButton();
            toolStripSeparator8 = new ToolStripSeparator();
            btnEnvSave = new ToolStripButton();
            btnEnvOpen = new ToolStripButton();
            lbEnvFile = new ToolStripLabel();
            btnOpenSpec = new ToolStripButton();
            msMain = new MenuStrip();
            miChrom = new ToolStripMenuItem();
            miChmOverlap = new ToolStripMenuItem();
            toolStripSeparator4 = new ToolStripSeparator();
            miChmOpen = new ToolStripMenuItem();
            miChmSave = new ToolStripMenuItem();
            miChmSaveas = new ToolStripMenuItem();
            miChmSaveAll = new ToolStripMenuItem();
            miChmCloseAll = new ToolStripMenuItem();
            toolStripSeparator11 = new ToolStripSeparator();
            miChmDATPara = new ToolStripMenuItem();
            miChmTXT = new ToolStripMenuItem();
            toolStripSeparator3 = new ToolStripSeparator();
            miChmExport = new ToolStripMenuItem();
            miEptCDF = new ToolStripMenuItem();
            miMethod = new ToolStripMenuItem();
            miMtdDefault = new ToolStripMenuItem();
            miMtdImport = new ToolStripMenuItem();
            miMtdExport = new ToolStripMenuItem();
            miMtdApplyAll = new ToolStripMenuItem();
            miReport = new ToolStripMenuItem();
            miRptPreview = new ToolStripMenuItem();
            miRptPrint = new ToolStripMenuItem();
            toolStripSeparator2 = new ToolStripSeparator();
            miRptPrinter = new ToolStripMenuItem();
            miEnviron = new ToolStripMenuItem();
            miEnvNew = new ToolStripMenuItem();
            miEnvOpen = new ToolStripMenuItem();
            miEnvSave = new ToolStripMenuItem();
            miEnvSaveas = new ToolStripMenuItem();
            miHelp = new ToolStripMenuItem();
            miHlpIQ = new ToolStripMenuItem();
            toolStripSeparator10 = new ToolStripSeparator();
            miHlpAbout = new ToolStripMenuItem();
            tcMain = new TabControl();
            tpCurChrom = new TabPage();
            tcCurChrom = new TabControl();
            tpChmExpInfo = new TabPage();
            chmExpInfo = new PictureBox();
            tpChmInsConfig = new TabPage();
            chmInsConfig = new PictureBox();
            tpChmCompounds = new TabPage();
            chmCompounds = new Common.MethodUC.CompoundsUC();
            tpChmCalculate = new TabPage();
            chmCalculate = new Common.MethodUC.CalculateUC();
            tpChmItgRlt = new TabPage();
            chmItgResult = new Common.MethodUC.ItgResultUC();
            tpChmGraphOpt = new TabPage();
            chmGraphOpt = new Common.MethodUC.GraphOptUC();
            tpChmRptEdit = new TabPage();
            chmRptEdit = new Common.MethodUC.ReportEditUC();
            tpChmArchSignUser = new TabPage();
            chmArchSignUser = new ArchSignUserUC();
            tpChmBackup = new TabPage();
            chmBackup = new BackupUC();
            tpChromatographs = new TabPage();
            display = new Common.DisU20UC();
            tpCombRlt = new TabPage();
            combRlt = new CombRltUC();
            tpSummary = new TabPage();
            summary = new SummaryUC();
            tpEvaluate = new TabPage();
            evaluate = new EvaluateUC();
            tpSpectrum = new TabPage();
            waveScan = new Common.DisW20UC();
            tpGraphOpt = new TabPage();
            graphOpt = new GraphOptUC();
            tpViewPrint = new TabPage();
            viewPrint = new ViewPrintUC();
            tpViewOriginal = new TabPage();
            viewOriginal = new ViewOriginalUC();
            tmrMain = new System.Windows.Forms.Timer(components);
            bgwSS = new BackgroundWorker();
            miEptTXT = new ToolStripMenuItem();
            ssMain.SuspendLayout();
            tsMain.SuspendLayout();
            msMain.SuspendLayout();
            tcMain.SuspendLayout();
            tpCurChrom.SuspendLayout();
            tcCurChrom.SuspendLayout();
            tpChmExpInfo.SuspendLayout();
            ((ISupportInitialize)chmExpInfo).BeginInit();
            tpChmInsConfig.SuspendLayout();
            ((ISupportInitialize)chmInsConfig).BeginInit();
            tpChmCompounds.SuspendLayout();
            tpChmCalculate.SuspendLayout();
            tpChmItgRlt.SuspendLayout();
            tpChmGraphOpt.SuspendLayout();
            tpChmRptEdit.SuspendLayout();
            tpChmArchSignUser.SuspendLayout();
            tpChmBackup.SuspendLayout();
            tpChromatographs.SuspendLayout();
            tpCombRlt.SuspendLayout();
            tpSummary.SuspendLayout();
            tpEvaluate.SuspendLayout();
            tpSpectrum.SuspendLayout();
            tpGraphOpt.SuspendLayout();
            tpViewPrint.SuspendLayout();
            tpViewOriginal.SuspendLayout();
            SuspendLayout();
            // 
            // ssMain
            // 
            ssMain.Font = new Font("Tahoma", 9F, FontStyle.Regular, GraphicsUnit.Point, 0);
            ssMain.Items.AddRange(new ToolStripItem[] {
                ssProgress,
                ssAction,
                ssInfo,
                lbCompany,
                lbUser});
            ssMain.Location = new Point(0, 740);
            ssMain.Name = "ssMain";
            ssMain.Padding = new Padding(1, 0, 16, 0);
            ssMain.Size = new Size(1184, 22);
            ssMain.TabIndex = 6;
            ssMain.Text = "statusStrip1";
            // 
            // ssProgress
            // 
            ssProgress.Name = "ssProgress";
            ssProgress.Size = new Size(100, 16);
            // 
            // ssAction
            // 
            ssAction.AutoSize = false;
            ssAction.Name = "ssAction";
            ssAction.Size = new Size(120, 17);
            ssAction.Text = "Action";
            // 
            // ssInfo
            // 
            ssInfo.Name = "ssInfo";
            ssInfo.Size = new Size(514, 17);
            ssInfo.Spring = true;
            ssInfo.Text = "Info";
            ssInfo.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // lbCompany
            // 
            lbCompany.AutoSize = false;
            lbCompany.Name = "lbCompany";
            lbCompany.Size = new Size(400, 17);
            lbCompany.Text = "Company";
            // 
            // lbUser
            // 
            lbUser.Name = "lbUser";
            lbUser.Size = new Size(31, 17);
            lbUser.Text = "User";
            // 
            // tsMain
            // 
            tsMain.Font = new Font("Tahoma", 9F, FontStyle.Regular, GraphicsUnit.Point, 0);
            tsMain.GripStyle = ToolStripGripStyle.Hidden;
            tsMain.ImageScalingSize = new Size(32, 32);
            tsMain.Items.AddRange(new ToolStripItem[] {
                btnChmOverlap,
                toolStripSeparator7,
                btnChmOpen,
                btnChmSave,
                btnChmSaveas,
                btnChmSaveAll,
                btnChmCloseAll,
                toolStripSeparator5,
                tslbSoftWare,
                btnMtdDefault,
                btnMtdImport,
                btnMtdExport,
                btnMtdApplyAll,
                toolStripSeparator1,
                btnRptPreview,
                btnRptPrint,
                toolStripSeparator8,
                btnEnvSave,
                btnEnvOpen,
                lbEnvFile,
                btnOpenSpec});
            tsMain.Location = new Point(0, 24);
            tsMain.Name = "tsMain";
            tsMain.Size = new Size(1184, 56);
            tsMain.TabIndex = 5;
            tsMain.Text = "toolStrip1";
            // 
            // btnChmOverlap
            // 
            btnChmOverlap.Image = (Image)resources.GetObject("btnChmOverlap.Image");
            btnChmOverlap.ImageTransparentColor = Color.Magenta;
            btnChmOverlap.Margin = new Padding(4, 1, 0, 2);
            btnChmOverlap.Name = "btnChmOverlap";
            btnChmOverlap.Size = new Size(52, 53);
            btnChmOverlap.Text = "Overlap";
            btnChmOverlap.TextImageRelation = TextImageRelation.ImageAboveText;
            btnChmOverlap.Click += new EventHandler(miChrom_Click);
            // 
            // toolStripSeparator7
            // 
            toolStripSeparator7.Name = "toolStripSeparator7";
            toolStripSeparator7.Size = new Size(6, 56);
            // 
            // btnChmOpen
            // 
            btnChmOpen.Image = (Image)resources.GetObject("btnChmOpen.Image");
            btnChmOpen.ImageTransparentColor = Color.Magenta;
            btnChmOpen.Name = "btnChmOpen";
            btnChmOpen.Size = new Size(41, 53);
            btnChmOpen.Text = "Open";
            btnChmOpen.TextImageRelation = TextImageRelation.ImageAboveText;
            btnChmOpen.Click += new EventHandler(miChrom_Click);
            // 
            // btnChmSave
            // 
            btnChmSave.Image = (Image)resources.GetObject("btnChmSave.Image");
            btnChmSave.ImageTransparentColor = Color.Magenta;
            btnChmSave.Name = "btnChmSave";
            btnChmSave.Size = new Size(37, 53);
            btnChmSave.Text = "Save";
            btnChmSave.TextImageRelation = TextImageRelation.ImageAboveText;
            btnChmSave.Click += new EventHandler(miChrom_Click);
            // 
            // btnChmSaveas
            // 
            btnChmSaveas.Image = (Image)resources.GetObject("btnChmSaveas.Image");
            btnChmSaveas.ImageTransparentColor = Color.Magenta;
            btnChmSaveas.Name = "btnChmSaveas";
            btnChmSaveas.Size = new Size(48, 53);
            btnChmSaveas.Text = "Saveas";
            btnChmSaveas.TextImageRelation = TextImageRelation.ImageAboveText;
            btnChmSaveas.Visible = false;
            btnChmSaveas.Click += new EventHandler(miChrom_Click);
            // 
            // btnChmSaveAll
            // 
            btnChmSaveAll.Image = (Image)resources.GetObject("btnChmSaveAll.Image");
            btnChmSaveAll.ImageTransparentColor = Color.Magenta;
            btnChmSaveAll.Name = "btnChmSaveAll";
            btnChmSaveAll.Size = new Size(49, 53);
            btnChmSaveAll.Text = "SaveAll";
            btnChmSaveAll.TextImageRelation = TextImageRelation.ImageAboveText;
            btnChmSaveAll.Click += new EventHandler(miChrom_Click);
            // 
            // btnChmCloseAll
            // 
            btnChmCloseAll.Image = (Image)resources.GetObject("btnChmCloseAll.Image");
            btnChmCloseAll.ImageTransparentColor = Color.Magenta;
            btnChmCloseAll.Name = "btnChmCloseAll";
            btnChmCloseAll.Size = new Size(51, 53);
            btnChmCloseAll.Text = "CloseAll";
            btnChmCloseAll.TextImageRelation = TextImageRelation.ImageAboveText;
            btnChmCloseAll.Click += new EventHandler(miChrom_Click);
            // 
            // toolStripSeparator5
            // 
            toolStripSeparator5.Name = "toolStripSeparator5";
            toolStripSeparator5.Size = new Size(6, 56);
            // 
            // tslbSoftWare
            // 
            tslbSoftWare.Alignment = ToolStripItemAlignment.Right;
            tslbSoftWare.AutoSize = false;
            tslbSoftWare.ImageScaling = ToolStripItemImageScaling.None;
            tslbSoftWare.Name = "tslbSoftWare";
            tslbSoftWare.Size = new Size(200, 53);
            tslbSoftWare.Text = "(U2000)";
            tslbSoftWare.TextImageRelation = TextImageRelation.ImageAboveText;
            tslbSoftWare.Click += new EventHandler(tslbSoftWare_Click);
            // 
            // btnMtdDefault
            // 
            btnMtdDefault.Image = (Image)resources.GetObject("btnMtdDefault.Image");
            btnMtdDefault.ImageTransparentColor = Color.Magenta;
            btnMtdDefault.Name = "btnMtdDefault";
            btnMtdDefault.Size = new Size(50, 53);
            btnMtdDefault.Text = "Default";
            btnMtdDefault.TextImageRelation = TextImageRelation.ImageAboveText;
            btnMtdDefault.Click += new EventHandler(miMethod_Click);
            // 
            // btnMtdImport
            // 
            btnMtdImport.Image = (Image)resources.GetObject("btnMtdImport.Image");
            btnMtdImport.ImageTransparentColor = Color.Magenta;
            btnMtdImport.Name = "btnMtdImport";
            btnMtdImport.Size = new Size(48, 53);
            btnMtdImport.Text = "Import";
            btnMtdImport.TextImageRelation = TextImageRelation.ImageAboveText;
            btnMtdImport.Click += new EventHandler(miMethod_Click);
            // 
            // btnMtdExport
            // 
            btnMtdExport.Image = (Image)resources.GetObject("btnMtdExport.Image");
            btnMtdExport.ImageTransparentColor = Color.Magenta;
            btnMtdExport.Name = "btnMtdExport";
            btnMtdExport.Size = new Size(47, 53);
            btnMtdExport.Text = "Export";
            btnMtdExport.TextImageRelation = TextImageRelation.ImageAboveText;
            btnMtdExport.Click += new EventHandler(miMethod_Click);
            // 
            // btnMtdApplyAll
            // 
            btnMtdApplyAll.Image = (Image)resources.GetObject("btnMtdApplyAll.Image");
            btnMtdApplyAll.ImageTransparentColor = Color.Magenta;
            btnMtdApplyAll.Name = "btnMtdApplyAll";
            btnMtdApplyAll.Size = new Size(53, 53);
            btnMtdApplyAll.Text = "ApplyAll";
            btnMtdApplyAll.TextImageRelation = TextImageRelation.ImageAboveText;
            btnMtdApplyAll.Click += new EventHandler(miMethod_Click);
            // 
            // toolStripSeparator1
            // 
            toolStripSeparator1.Name = "toolStripSeparator1";
            toolStripSeparator1.Size = new Size(6, 56);
            // 
            // btnRptPreview
            // 
            btnRptPreview.Image = (Image)resources.GetObject("btnRptPreview.Image");
            btnRptPreview.ImageTransparentColor = Color.Magenta;
            btnRptPreview.Name = "btnRptPreview";
            btnRptPreview.Size = new Size(54, 53);
            btnRptPreview.Text = "Preview";
            btnRptPreview.TextImageRelation = TextImageRelation.ImageAboveText;
            btnRptPreview.Click += new EventHandler(miReport_Click);
            // 
            // btnRptPrint
            // 
            btnRptPrint.Image = (Image)resources.GetObject("btnRptPrint.Image");
            btnRptPrint.ImageTransparentColor = Color.Magenta;
            btnRptPrint.Name = "btnRptPrint";
            btnRptPrint.Size = new Size(36, 53);
            btnRptPrint.Text = "Print";
            btnRptPrint.TextImageRelation = TextImageRelation.ImageAboveText;
            btnRptPrint.Click += new EventHandler(miReport_Click);
            // 
            // toolStripSeparator8
            // 
            toolStripSeparator8.Name = "toolStripSeparator8";
            toolStripSeparator8.Size = new Size(6, 56);
            // 
            // btnEnvSave
            // 
            btnEnvSave.Alignment = ToolStripItemAlignment.Right;
            btnEnvSave.Image = (Image)resources.GetObject("btnEnvSave.Image");
            btnEnvSave.ImageTransparentColor = Color.Magenta;
            btnEnvSave.Name = "btnEnvSave";
            btnEnvSave.Size = new Size(37, 53);
            btnEnvSave.Text = "Save";
            btnEnvSave.TextImageRelation = TextImageRelation.ImageAboveText;
            btnEnvSave.Click += new EventHandler(miEnviron_Click);
            // 
            // btnEnvOpen
            // 
            btnEnvOpen.Alignment = ToolStripItemAlignment.Right;
            btnEnvOpen.Image = (Image)resources.GetObject("btnEnvOpen.Image");
            btnEnvOpen.ImageTransparentColor = Color.Magenta;
            btnEnvOpen.Name = "btnEnvOpen";
            btnEnvOpen.Size = new Size(41, 53);
            btnEnvOpen.Text = "Open";
            btnEnvOpen.TextImageRelation = TextImageRelation.ImageAboveText;
            btnEnvOpen.Click += new EventHandler(miEnviron_Click);
            // 
            // lbEnvFile
            // 
            lbEnvFile.Alignment = ToolStripItemAlignment.Right;
            lbEnvFile.Name = "lbEnvFile";
            lbEnvFile.Size = new Size(24, 53);
            lbEnvFile.Text = "File";
            // 
            // btnOpenSpec
            // 
            btnOpenSpec.Image = (Image)resources.GetObject("btnOpenSpec.Image");
            btnOpenSpec.ImageTransparentColor = Color.Magenta;
            btnOpenSpec.Name = "btnOpenSpec";
            btnOpenSpec.Size = new Size(68, 53);
            btnOpenSpec.Text = "OpenSpec";
            btnOpenSpec.TextImageRelation = TextImageRelation.ImageAboveText;
            btnOpenSpec.Click += new EventHandler(btnOpenSpec_Click);
            // 
            // msMain
            // 
            msMain.Font = new Font("Tahoma", 9F, FontStyle.Regular, GraphicsUnit.Point, 0);
            msMain.Items.AddRange(new ToolStripItem[] {
                miChrom,
                miMethod,
                miReport,
                miEnviron,
                miHelp});
            msMain.Location = new Point(0, 0);
            msMain.Name = "msMain";
            msMain.Padding = new Padding(7, 2, 0, 2);
            msMain.Size = new Size(1184, 24);
            msMain.TabIndex = 4;
            msMain.Text = "menuStrip1";
            // 
            // miChrom
            // 
            miChrom.DropDownItems.AddRange(new ToolStripItem[] {
                miChmOverlap,
                toolStripSeparator4,
                miChmOpen,
                miChmSave,
                miChmSaveas,
                miChmSaveAll,
                miChmCloseAll,
                toolStripSeparator11,
                miChmDATPara,
                miChmTXT,
                toolStripSeparator3,
                miChmExport});
            miChrom.Name = "miChrom";
            miChrom.Size = new Size(54, 20);
            miChrom.Text = "Chrom";
            // 
            // miChmOverlap
            // 
            miChmOverlap.Name = "miChmOverlap";
            miChmOverlap.Size = new Size(152, 22);
            miChmOverlap.Text = "Overlap";
            miChmOverlap.Click += new EventHandler(miChrom_Click);
            // 
            // toolStripSeparator4
            // 
            toolStripSeparator4.Name = "toolStripSeparator4";
            toolStripSeparator4.Size = new Size(149, 6);
            // 
            // miChmOpen
            // 
            miChmOpen.Name = "miChmOpen";
            miChmOpen.Size = new Size(152, 22);
            miChmOpen.Text = "Open";
            miChmOpen.Click += new EventHandler(miChrom_Click);
            // 
            // miChmSave
            // 
            miChmSave.Name = "miChmSave";
            miChmSave.Size = new Size(152, 22);
            miChmSave.Text = "Save";
            miChmSave.Click += new EventHandler(miChrom_Click);
            // 
            // miChmSaveas
            // 
            miChmSaveas.Name = "miChmSaveas";
            miChmSaveas.Size = new Size(152, 22);
            miChmSaveas.Text = "Saveas";
            miChmSaveas.Click += new EventHandler(miChrom_Click);
            // 
            // miChmSaveAll
            // 
            miChmSaveAll.Name = "miChmSaveAll";
            miChmSaveAll.Size = new Size(152, 22);
            miChmSaveAll.Text = "SaveAll";
            miChmSaveAll.Click += new EventHandler(miChrom_Click);
            // 
            // miChmCloseAll
            // 
            miChmCloseAll.Name = "miChmCloseAll";
            miChmCloseAll.Size = new Size(152, 22);
            miChmCloseAll.Text = "CloseAll";
            miChmCloseAll.Click += new EventHandler(miChrom_Click);
            // 
            // toolStripSeparator11
            // 
            toolStripSeparator11.Name = "toolStripSeparator11";
            toolStripSeparator11.Size = new Size(149, 6);
            // 
            // miChmDATPara
            // 
            miChmDATPara.Name = "miChmDATPara";
            miChmDATPara.Size = new Size(152, 22);
            miChmDATPara.Text = "DATPara";
            miChmDATPara.Click += new EventHandler(miChrom_Click);
            // 
            // miChmTXT
            // 
            miChmTXT.Name = "miChmTXT";
            miChmTXT.Size = new Size(152, 22);
            miChmTXT.Text = "TXT1";
            miChmTXT.Click += new EventHandler(miChrom_Click);
            // 
            // toolStripSeparator3
            // 
            toolStripSeparator3.Name = "toolStripSeparator3";
            toolStripSeparator3.Size = new Size(149, 6);
            // 
            // miChmExport
            // 
            miChmExport.DropDownItems.AddRange(new ToolStripItem[] {
                miEptCDF,
                miEptTXT});
            miChmExport.Name = "miChmExport";
            miChmExport.Size = new Size(152, 22);
            miChmExport.Text = "Export";
            // 
            // miEptCDF
            // 
            miEptCDF.Name = "miEptCDF";
            miEptCDF.Size = new Size(152, 22);
            miEptCDF.Text = "AIA.CDF";
            miEptCDF.Click += new EventHandler(miChrom_Click);
            // 
            // miMethod
            // 
            miMethod.DropDownItems.AddRange(new ToolStripItem[] {
                miMtdDefault,
                miMtdImport,
                miMtdExport,
                miMtdApplyAll});
            miMethod.Name = "miMethod";
            miMethod.Size = new Size(61, 20);
            miMethod.Text = "Method";
            // 
            // miMtdDefault
            // 
            miMtdDefault.Name = "miMtdDefault";
            miMtdDefault.Size = new Size(116, 22);
            miMtdDefault.Text = "Default";
            miMtdDefault.Click += new EventHandler(miMethod_Click);
            // 
            // miMtdImport
            // 
            miMtdImport.Name = "miMtdImport";
            miMtdImport.Size = new Size(116, 22);
            miMtdImport.Text = "Import";
            miMtdImport.Click += new EventHandler(miMethod_Click);
            // 
            // miMtdExport
            // 
            miMtdExport.Name = "miMtdExport";
            miMtdExport.Size = new Size(116, 22);
            miMtdExport.Text = "Export";
            miMtdExport.Click += new EventHandler(miMethod_Click);
            // 
            // miMtdApplyAll
            // 
            miMtdApplyAll.Name = "miMtdApplyAll";
            miMtdApplyAll.Size = new Size(116, 22);
            miMtdApplyAll.Text = "ApplyAll";
            miMtdApplyAll.Click += new EventHandler(miMethod_Click);
            // 
            // miReport
            // 
            miReport.DropDownItems.AddRange(new ToolStripItem[] {
                miRptPreview,
                miRptPrint,
                toolStripSeparator2,
                miRptPrinter});
            miReport.Name = "miReport";
            miReport.Size = new Size(56, 20);
            miReport.Text = "Report";
            // 
            // miRptPreview
            // 
            miRptPreview.Name = "miRptPreview";
            miRptPreview.Size = new Size(117, 22);
            miRptPreview.Text = "Preview";
            miRptPreview.Click += new EventHandler(miReport_Click);
            // 
            // miRptPrint
            // 
            miRptPrint.Name = "miRptPrint";
            miRptPrint.Size = new Size(117, 22);
            miRptPrint.Text = "Print";
            miRptPrint.Click += new EventHandler(miReport_Click);
            // 
            // toolStripSeparator2
            // 
            toolStripSeparator2.Name = "toolStripSeparator2";
            toolStripSeparator2.Size = new Size(114, 6);
            // 
            // miRptPrinter
            // 
            miRptPrinter.Name = "miRptPrinter";
            miRptPrinter.Size = new Size(117, 22);
            miRptPrinter.Text = "Printer";
            miRptPrinter.Click += new EventHandler(miReport_Click);
            // 
            // miEnviron
            // 
            miEnviron.DropDownItems.AddRange(new ToolStripItem[] {
                miEnvNew,
                miEnvOpen,
                miEnvSave,
                miEnvSaveas});
            miEnviron.Name = "miEnviron";
            miEnviron.Size = new Size(59, 20);
            miEnviron.Text = "Environ";
            // 
            // miEnvNew
            // 
            miEnvNew.Name = "miEnvNew";
            miEnvNew.Size = new Size(111, 22);
            miEnvNew.Text = "New";
            miEnvNew.Click += new EventHandler(miEnviron_Click);
            // 
            // miEnvOpen
            // 
            miEnvOpen.Name = "miEnvOpen";
            miEnvOpen.Size = new Size(111, 22);
            miEnvOpen.Text = "Open";
            miEnvOpen.Click += new EventHandler(miEnviron_Click);
            // 
            // miEnvSave
            // 
            miEnvSave.Name = "miEnvSave";
            miEnvSave.Size = new Size(111, 22);
            miEnvSave.Text = "Save";
            miEnvSave.Click += new EventHandler(miEnviron_Click);
            // 
            // miEnvSaveas
            // 
            miEnvSaveas.Name = "miEnvSaveas";
            miEnvSaveas.Size = new Size(111, 22);
            miEnvSaveas.Text = "Saveas";
            miEnvSaveas.Click += new EventHandler(miEnviron_Click);
            // 
            // miHelp
            // 
            miHelp.DropDownItems.AddRange(new ToolStripItem[] {
                miHlpIQ,
                toolStripSeparator10,
                miHlpAbout});
            miHelp.Name = "miHelp";
            miHelp.Size = new Size(43, 20);
            miHelp.Text = "Help";
            // 
            // miHlpIQ
            // 
            miHlpIQ.Name = "miHlpIQ";
            miHlpIQ.Size = new Size(108, 22);
            miHlpIQ.Text = "IQ";
            miHlpIQ.Click += new EventHandler(miHelp_Click);
            // 
            // toolStripSeparator10
            // 
            toolStripSeparator10.Name = "toolStripSeparator10";
            toolStripSeparator10.Size = new Size(105, 6);
            // 
            // miHlpAbout
            // 
            miHlpAbout.Name = "miHlpAbout";
            miHlpAbout.Size = new Size(108, 22);
            miHlpAbout.Text = "About";
            miHlpAbout.Click += new EventHandler(miHelp_Click);
            // 
            // tcMain
            // 
            tcMain.Appearance = TabAppearance.FlatButtons;
            tcMain.Controls.Add(tpCurChrom);
            tcMain.Controls.Add(tpChromatographs);
            tcMain.Controls.Add(tpCombRlt);
            tcMain.Controls.Add(tpSummary);
            tcMain.Controls.Add(tpEvaluate);
            tcMain.Controls.Add(tpSpectrum);
            tcMain.Controls.Add(tpGraphOpt);
            tcMain.Controls.Add(tpViewPrint);
            tcMain.Controls.Add(tpViewOriginal);
            tcMain.Dock = DockStyle.Fill;
            tcMain.ItemSize = new Size(64, 30);
            tcMain.Location = new Point(0, 80);
            tcMain.Name = "tcMain";
            tcMain.Padding = new Point(0, 0);
            tcMain.SelectedIndex = 0;
            tcMain.Size = new Size(1184, 660);
            tcMain.TabIndex = 7;
            tcMain.SelectedIndexChanged += new EventHandler(tcMain_SelectedIndexChanged);
            // 
            // tpCurChrom
            // 
            tpCurChrom.Controls.Add(tcCurChrom);
            tpCurChrom.Location = new Point(4, 34);
            tpCurChrom.Name = "tpCurChrom";
            tpCurChrom.Padding = new Padding(0, 3, 0, 0);
            tpCurChrom.Size = new Size(1176, 622);
            tpCurChrom.TabIndex = 1;
            tpCurChrom.Text = "CurChrom";
            tpCurChrom.UseVisualStyleBackColor = true;
            // 
            // tcCurChrom
            // 
            tcCurChrom.Appearance = TabAppearance.Buttons;
            tcCurChrom.Controls.Add(tpChmExpInfo);
            tcCurChrom.Controls.Add(tpChmInsConfig);
            tcCurChrom.Controls.Add(tpChmCompounds);
            tcCurChrom.Controls.Add(tpChmCalculate);
            tcCurChrom.Controls.Add(tpChmItgRlt);
            tcCurChrom.Controls.Add(tpChmGraphOpt);
            tcCurChrom.Controls.Add(tpChmRptEdit);
            tcCurChrom.Controls.Add(tpChmArchSignUser);
            tcCurChrom.Controls.Add(tpChmBackup);
            tcCurChrom.Dock = DockStyle.Fill;
            tcCurChrom.ItemSize = new Size(60, 26);
            tcCurChrom.Location = new Point(0, 3);
            tcCurChrom.Name = "tcCurChrom";
            tcCurChrom.SelectedIndex = 0;
            tcCurChrom.Size = new Size(1176, 619);
            tcCurChrom.TabIndex = 0;
            tcCurChrom.SelectedIndexChanged += new EventHandler(tcCurChrom_SelectedIndexChanged);
            // 
            // tpChmExpInfo
            // 
            tpChmExpInfo.AutoScroll = true;
            tpChmExpInfo.Controls.Add(chmExpInfo);
            tpChmExpInfo.Location = new Point(4, 30);
            tpChmExpInfo.Name = "tpChmExpInfo";
            tpChmExpInfo.Size = new Size(1168, 585);
            tpChmExpInfo.TabIndex = 0;
            tpChmExpInfo.Text = "ExpInfo";
            tpChmExpInfo.UseVisualStyleBackColor = true;
            tpChmExpInfo.MouseEnter += new EventHandler(tpExpInfo_MouseEnter);
            // 
            // chmExpInfo
            // 
            chmExpInfo.BackColor = Color.White;
            chmExpInfo.BorderStyle = BorderStyle.FixedSingle;
            chmExpInfo.Location = new Point(0, 0);
            chmExpInfo.Name = "chmExpInfo";
            chmExpInfo.Size = new Size(552, 436);
            chmExpInfo.SizeMode = PictureBoxSizeMode.AutoSize;
            chmExpInfo.TabIndex = 0;
            chmExpInfo.TabStop = false;
            chmExpInfo.MouseEnter += new EventHandler(tpExpInfo_MouseEnter);
            // 
            // tpChmInsConfig
            // 
            tpChmInsConfig.AutoScroll = true;
            tpChmInsConfig.Controls.Add(chmInsConfig);
            tpChmInsConfig.Location = new Point(4, 30);
            tpChmInsConfig.Name = "tpChmInsConfig";
            tpChmInsConfig.Size = new Size(1168, 585);
            tpChmInsConfig.TabIndex = 1;
            tpChmInsConfig.Text = "InsConfig";
            tpChmInsConfig.UseVisualStyleBackColor = true;
            tpChmInsConfig.MouseEnter += new EventHandler(tpInsConfig_MouseEnter);
            // 
            // chmInsConfig
            // 
            chmInsConfig.BackColor = Color.White;
            chmInsConfig.BorderStyle = BorderStyle.FixedSingle;
            chmInsConfig.Location = new Point(0, 0);
            chmInsConfig.Name = "chmInsConfig";
            chmInsConfig.Size = new Size(198, 436);
            chmInsConfig.SizeMode = PictureBoxSizeMode.AutoSize;
            chmInsConfig.TabIndex = 1;
            chmInsConfig.TabStop = false;
            chmInsConfig.MouseEnter += new EventHandler(tpInsConfig_MouseEnter);
            // 
            // tpChmCompounds
            // 
            tpChmCompounds.Controls.Add(chmCompounds);
            tpChmCompounds.Location = new Point(4, 30);
            tpChmCompounds.Name = "tpChmCompounds";
            tpChmCompounds.Size = new Size(1168, 585);
            tpChmCompounds.TabIndex = 3;
            tpChmCompounds.Text = "Compounds";
            tpChmCompounds.UseVisualStyleBackColor = true;
            // 
            // chmCompounds
            // 
            chmCompounds.Font = new Font("Tahoma", 9F, FontStyle.Regular, GraphicsUnit.Point, 0);
            chmCompounds.Location = new Point(28, 34);
            chmCompounds.Name = "chmCompounds";
            chmCompounds.Size = new Size(581, 467);
            chmCompounds.TabIndex = 0;
            // 
            // tpChmCalculate
            // 
            tpChmCalculate.Controls.Add(chmCalculate);
            tpChmCalculate.Location = new Point(4, 30);
            tpChmCalculate.Name = "tpChmCalculate";
            tpChmCalculate.Size = new Size(1168, 585);
            tpChmCalculate.TabIndex = 4;
            tpChmCalculate.Text = "Calculate";
            tpChmCalculate.UseVisualStyleBackColor = true;
            // 
            // chmCalculate
            // 
            chmCalculate.Font = new Font("Tahoma", 9F, FontStyle.Regular, GraphicsUnit.Point, 0);
            chmCalculate.Location = new Point(29, 22);
            chmCalculate.Name = "chmCalculate";
            chmCalculate.Size = new Size(534, 480);
            chmCalculate.TabIndex = 0;
            // 
            // tpChmItgRlt
            // 
            tpChmItgRlt.Controls.Add(chmItgResult);
            tpChmItgRlt.Location = new Point(4, 30);
            tpChmItgRlt.Name = "tpChmItgRlt";
            tpChmItgRlt.Size = new Size(1168, 585);
            tpChmItgRlt.TabIndex = 2;
            tpChmItgRlt.Text = "ItgResult";
            tpChmItgRlt.UseVisualStyleBackColor = true;
            // 
            // chmItgResult
            // 
            chmItgResult.Font = new Font("Tahoma", 9F, FontStyle.Regular, GraphicsUnit.Point, 0);
            chmItgResult.Location = new Point(20, 18);
            chmItgResult.Name = "chmItgResult";
            chmItgResult.ShowU20Play = false;
            chmItgResult.Size = new Size(553, 472);
            chmItgResult.TabIndex = 0;
            // 
            // tpChmGraphOpt
            // 
            tpChmGraphOpt.Controls.Add(chmGraphOpt);
            tpChmGraphOpt.Location = new Point(4, 30);
            tpChmGraphOpt.Name = "tpChmGraphOpt";
            tpChmGraphOpt.Size = new Size(1168, 585);
            tpChmGraphOpt.TabIndex = 5;
            tpChmGraphOpt.Text = "GraphOpt";
            tpChmGraphOpt.UseVisualStyleBackColor = true;
            // 
            // chmGraphOpt
            // 
            chmGraphOpt.Font = new Font("Tahoma", 9F, FontStyle.Regular, GraphicsUnit.Point, 0);
            chmGraphOpt.Location = new Point(29, 37);
            chmGraphOpt.Name = "chmGraphOpt";
            chmGraphOpt.Size = new Size(575, 359);
            chmGraphOpt.TabIndex = 0;
            // 
            // tpChmRptEdit
            // 
            tpChmRptEdit.Controls.Add(chmRptEdit);
            tpChmRptEdit.Location = new Point(4, 30);
            tpChmRptEdit.Name = "tpChmRptEdit";
            tpChmRptEdit.Size = new Size(1168, 585);
            tpChmRptEdit.TabIndex = 6;
            tpChmRptEdit.Text = "RptEdit";
            tpChmRptEdit.UseVisualStyleBackColor = true;
            // 
            // chmRptEdit
            // 
            chmRptEdit.Font = new Font("Tahoma", 9F, FontStyle.Regular, GraphicsUnit.Point, 0);
            chmRptEdit.Location = new Point(59, 43);
            chmRptEdit.Name = "chmRptEdit";
            chmRptEdit.Size = new Size(558, 360);
            chmRptEdit.TabIndex = 0;
            // 
            // tpChmArchSignUser
            // 
            tpChmArchSignUser.Controls.Add(chmArchSignUser);
            tpChmArchSignUser.Location = new Point(4, 30);
            tpChmArchSignUser.Name = "tpChmArchSignUser";
            tpChmArchSignUser.Size = new Size(1168, 585);
            tpChmArchSignUser.TabIndex = 7;
            tpChmArchSignUser.Text = "ArchSignUser";
            tpChmArchSignUser.UseVisualStyleBackColor = true;
            // 
            // chmArchSignUser
            // 
            chmArchSignUser.Font = new Font("Tahoma", 9F);
            chmArchSignUser.Location = new Point(18, 23);
            chmArchSignUser.Name = "chmArchSignUser";
            chmArchSignUser.Size = new Size(759, 601);
            chmArchSignUser.TabIndex = 0;
            // 
            // tpChmBackup
            // 
            tpChmBackup.Controls.Add(chmBackup);
            tpChmBackup.Location = new Point(4, 30);
            tpChmBackup.Name = "tpChmBackup";
            tpChmBackup.Padding = new Padding(3);
            tpChmBackup.Size = new Size(1168, 585);
            tpChmBackup.TabIndex = 8;
            tpChmBackup.Text = "Backup";
            tpChmBackup.UseVisualStyleBackColor = true;
            // 
            // chmBackup
            // 
            chmBackup.Font = new Font("Tahoma", 9F);
            chmBackup.Location = new Point(6, 6);
            chmBackup.Name = "chmBackup";
            chmBackup.Size = new Size(741, 303);
            chmBackup.TabIndex = 12;
            // 
            // tpChromatographs
            // 
            tpChromatographs.Controls.Add(display);
            tpChromatographs.Location = new Point(4, 34);
            tpChromatographs.Name = "tpChromatographs";
            tpChromatographs.Size = new Size(1176, 622);
            tpChromatographs.TabIndex = 0;
            tpChromatographs.Text = "Chromatographs";
            tpChromatographs.UseVisualStyleBackColor = true;
            // 
            // display
            // 
            display.Font = new Font("Tahoma", 9F, FontStyle.Regular, GraphicsUnit.Point, 0);
            display.Location = new Point(32, 38);
            display.Name = "display";
            display.Size = new Size(509, 359);
            display.TabIndex = 0;
            // 
            // tpCombRlt
            // 
            tpCombRlt.Controls.Add(combRlt);
            tpCombRlt.Location = new Point(4, 34);
            tpCombRlt.Name = "tpCombRlt";
            tpCombRlt.Size = new Size(1176, 622);
            tpCombRlt.TabIndex = 2;
            tpCombRlt.Text = "CombRlt";
            tpCombRlt.UseVisualStyleBackColor = true;
            // 
            // combRlt
            // 
            combRlt.Font = new Font("Tahoma", 9F, FontStyle.Regular, GraphicsUnit.Point, 0);
            combRlt.Location = new Point(43, 29);
            combRlt.Name = "combRlt";
            combRlt.Size = new Size(549, 381);
            combRlt.TabIndex = 0;
            // 
            // tpSummary
            // 
            tpSummary.Controls.Add(summary);
            tpSummary.Location = new Point(4, 34);
            tpSummary.Name = "tpSummary";
            tpSummary.Size = new Size(1176, 622);
            tpSummary.TabIndex = 3;
            tpSummary.Text = "Summary";
            tpSummary.UseVisualStyleBackColor = true;
            // 
            // summary
            // 
            summary.Font = new Font("Tahoma", 9F, FontStyle.Regular, GraphicsUnit.Point, 0);
            summary.Location = new Point(41, 23);
            summary.Name = "summary";
            summary.Size = new Size(622, 447);
            summary.TabIndex = 0;
            summary.ViewStyle = 0;
            // 
            // tpEvaluate
            // 
            tpEvaluate.Controls.Add(evaluate);
            tpEvaluate.Location = new Point(4, 34);
            tpEvaluate.Name = "tpEvaluate";
            tpEvaluate.Size = new Size(1176, 622);
            tpEvaluate.TabIndex = 8;
            tpEvaluate.Text = "Evaluate";
            tpEvaluate.UseVisualStyleBackColor = true;
            // 
            // evaluate
            // 
            evaluate.Font = new Font("Tahoma", 9F, FontStyle.Regular, GraphicsUnit.Point, 0);
            evaluate.Location = new Point(51, 37);
            evaluate.Name = "evaluate";
            evaluate.Size = new Size(559, 363);
            evaluate.TabIndex = 0;
            // 
            // tpSpectrum
            // 
            tpSpectrum.Controls.Add(waveScan);
            tpSpectrum.Location = new Point(4, 34);
            tpSpectrum.Name = "tpSpectrum";
            tpSpectrum.Padding = new Padding(3);
            tpSpectrum.Size = new Size(1176, 622);
            tpSpectrum.TabIndex = 7;
            tpSpectrum.Text = "Spectrum";
            tpSpectrum.UseVisualStyleBackColor = true;
            // 
            // waveScan
            // 
            waveScan.Font = new Font("Tahoma", 9F, FontStyle.Regular, GraphicsUnit.Point, 0);
            waveScan.Location = new Point(58, 55);
            waveScan.Name = "waveScan";
            waveScan.Size = new Size(564, 359);
            waveScan.TabIndex = 0;
            // 
            // tpGraphOpt
            // 
            tpGraphOpt.Controls.Add(graphOpt);
            tpGraphOpt.Location = new Point(4, 34);
            tpGraphOpt.Name = "tpGraphOpt";
            tpGraphOpt.Size = new Size(1176, 622);
            tpGraphOpt.TabIndex = 5;
            tpGraphOpt.Text = "GraphOpt";
            tpGraphOpt.UseVisualStyleBackColor = true;
            // 
            // graphOpt
            // 
            graphOpt.Font = new Font("Tahoma", 9F, FontStyle.Regular, GraphicsUnit.Point, 0);
            graphOpt.Location = new Point(35, 59);
            graphOpt.Name = "graphOpt";
            graphOpt.Size = new Size(700, 359);
            graphOpt.TabIndex = 0;
            // 
            // tpViewPrint
            // 
            tpViewPrint.Controls.Add(viewPrint);
            tpViewPrint.Location = new Point(4, 34);
            tpViewPrint.Name = "tpViewPrint";
            tpViewPrint.Size = new Size(1176, 622);
            tpViewPrint.TabIndex = 6;
            tpViewPrint.Text = "ViewPrint";
            tpViewPrint.UseVisualStyleBackColor = true;
            // 
            // viewPrint
            // 
            viewPrint.Font = new Font("Tahoma", 9F, FontStyle.Regular, GraphicsUnit.Point, 0);
            viewPrint.Location = new Point(17, 20);
            viewPrint.Name = "viewPrint";
            viewPrint.Size = new Size(779, 432);
            viewPrint.TabIndex = 0;
            // 
            // tpViewOriginal
            // 
            tpViewOriginal.Controls.Add(viewOriginal);
            tpViewOriginal.Location = new Point(4, 34);
            tpViewOriginal.Name = "tpViewOriginal";
            tpViewOriginal.Padding = new Padding(3);
            tpViewOriginal.Size = new Size(1176, 622);
            tpViewOriginal.TabIndex = 9;
            tpViewOriginal.Text = "ViewOriginal";
            tpViewOriginal.UseVisualStyleBackColor = true;
            // 
            // viewOriginal
            // 
            viewOriginal.Font = new Font("Tahoma", 9F);
            viewOriginal.Location = new Point(44, 50);
            viewOriginal.Name = "viewOriginal";
            viewOriginal.Size = new Size(556, 376);
            viewOriginal.TabIndex = 0;
            // 
            // tmrMain
            // 
            tmrMain.Enabled = true;
            tmrMain.Interval = 1000;
            tmrMain.Tick += new EventHandler(tmrMain_Tick);
            // 
            // bgwSS
            // 
            bgwSS.WorkerReportsProgress = true;
            bgwSS.WorkerSupportsCancellation = true;
            bgwSS.DoWork += new DoWorkEventHandler(bgwSS_DoWork);
            bgwSS.RunWorkerCompleted += new RunWorkerCompletedEventHandler(bgwSS_RunWorkerCompleted);
            bgwSS.ProgressChanged += new ProgressChangedEventHandler(bgwSS_ProgressChanged);
            // 
            // miEptTXT
            // 
            miEptTXT.Name = "miEptTXT";
            miEptTXT.Size = new Size(152, 22);
            miEptTXT.Text = "Text";
            miEptTXT.Click += new EventHandler(miChrom_Click);
            // 
            // MainFm
            // 
            AutoScaleDimensions = new SizeF(7F, 14F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(1184, 762);
            Controls.Add(tcMain);
            Controls.Add(ssMain);
            Controls.Add(tsMain);
            Controls.Add(msMain);
            Font = new Font("Tahoma", 9F, FontStyle.Regular, GraphicsUnit.Point, 0);
            KeyPreview = true;
            Name = "MainFm";
            StartPosition = FormStartPosition.CenterScreen;
            Load += new EventHandler(Main_Load);
            Shown += new EventHandler(MainFm_Shown);
            FormClosing += new FormClosingEventHandler(Main_FormClosing);
            KeyDown += new KeyEventHandler(Main_KeyDown);
            ssMain.ResumeLayout(false);
            ssMain.PerformLayout();
            tsMain.ResumeLayout(false);
            tsMain.PerformLayout();
            msMain.ResumeLayout(false);
            msMain.PerformLayout();
            tcMain.ResumeLayout(false);
            tpCurChrom.ResumeLayout(false);
            tcCurChrom.ResumeLayout(false);
            tpChmExpInfo.ResumeLayout(false);
            tpChmExpInfo.PerformLayout();
            ((ISupportInitialize)chmExpInfo).EndInit();
            tpChmInsConfig.ResumeLayout(false);
            tpChmInsConfig.PerformLayout();
            ((ISupportInitialize)chmInsConfig).EndInit();
            tpChmCompounds.ResumeLayout(false);
            tpChmCalculate.ResumeLayout(false);
            tpChmItgRlt.ResumeLayout(false);
            tpChmGraphOpt.ResumeLayout(false);
            tpChmRptEdit.ResumeLayout(false);
            tpChmArchSignUser.ResumeLayout(false);
            tpChmBackup.ResumeLayout(false);
            tpChromatographs.ResumeLayout(false);
            tpCombRlt.ResumeLayout(false);
            tpSummary.ResumeLayout(false);
            tpEvaluate.ResumeLayout(false);
            tpSpectrum.ResumeLayout(false);
            tpGraphOpt.ResumeLayout(false);
            tpViewPrint.ResumeLayout(false);
            tpViewOriginal.ResumeLayout(false);
            ResumeLayout(false);
            PerformLayout();
        }

        private StatusStrip ssMain;
        private ToolStripStatusLabel ssAction;
        private ToolStrip tsMain;
        private ToolStripButton btnChmOpen;
        private ToolStripButton btnChmSave;
        private ToolStripButton btnChmSaveas;
        private ToolStripButton btnRptPreview;
        private ToolStripButton btnRptPrint;
        private ToolStripSeparator toolStripSeparator5;
        /// <summary>
        /// Checked by WinRefresh through IsValid before any view is redrawn.
        /// </summary>
        private Common.MyToolLabel tslbSoftWare;
        private MenuStrip msMain;
        private ToolStripMenuItem miReport;
        private ToolStripMenuItem miRptPreview;
        private ToolStripMenuItem miRptPrint;
        private ToolStripMenuItem miHelp;
        private ToolStripMenuItem miHlpAbout;
        private ToolStripMenuItem miChrom;
        private ToolStripMenuItem miChmOpen;
        private ToolStripMenuItem miChmSave;
        private ToolStripMenuItem miChmExport;
        private ToolStripMenuItem miChmSaveas;
        private ToolStripSeparator toolStripSeparator2;
        private ToolStripMenuItem miRptPrinter;
        private TabControl tcMain;
        private TabPage tpChromatographs;
        private TabPage tpCurChrom;
        private TabPage tpCombRlt;
        private TabPage tpSummary;
        private TabPage tpGraphOpt;
        private TabPage tpViewPrint;
        private ViewPrintUC viewPrint;
        private TabControl tcCurChrom;
        private TabPage tpChmExpInfo;
        private TabPage tpChmInsConfig;
        private TabPage tpChmItgRlt;
        private TabPage tpChmCompounds;
        private TabPage tpChmCalculate;
        private TabPage tpChmGraphOpt;
        private TabPage tpChmRptEdit;
        /// <summary>
        /// Holds all loaded chromatograms; its AllU20s feed the results, reports and Save All.
        /// </summary>
        private Common.DisU20UC display;
        /// <summary>
        /// This namespace's GraphOptUC, the graph options tab whose D is mpOpt.
        /// </summary>
        private GraphOptUC graphOpt;
        /// <summary>
        /// Graph option editor bound to chmMethod.GraphOpt on the method sub-tab.
        /// </summary>
        private Common.MethodUC.GraphOptUC chmGraphOpt;
        private Common.MethodUC.ReportEditUC chmRptEdit;
        private PictureBox chmExpInfo;
        private PictureBox chmInsConfig;
        private Common.MethodUC.CalculateUC chmCalculate;
        private Common.MethodUC.ItgResultUC chmItgResult;
        private CombRltUC combRlt;
        private SummaryUC summary;
        private ToolStripButton btnChmSaveAll;
        private ToolStripMenuItem miChmSaveAll;
        private ToolStripButton btnMtdDefault;
        private ToolStripButton btnMtdImport;
        private ToolStripButton btnMtdExport;
        private ToolStripButton btnMtdApplyAll;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripMenuItem miMethod;
        private ToolStripMenuItem miMtdDefault;
        private ToolStripMenuItem miMtdImport;
        private ToolStripMenuItem miMtdExport;
        private ToolStripMenuItem miMtdApplyAll;
        private System.Windows.Forms.Timer tmrMain;
        private ToolStripStatusLabel ssInfo;
        private ToolStripStatusLabel lbCompany;
        private ToolStripMenuItem miChmDATPara;
        private ToolStripMenuItem miChmTXT;
        private ToolStripSeparator toolStripSeparator3;
        private ToolStripButton btnChmOverlap;
        private ToolStripSeparator toolStripSeparator7;
        private ToolStripMenuItem miChmOverlap;
        private ToolStripSeparator toolStripSeparator4;
        private ToolStripProgressBar ssProgress;
        /// <summary>
        /// The single worker behind ssRunAsync; it reports progress, and its completion runs the
        /// finish routine.
        /// </summary>
        private BackgroundWorker bgwSS;
        private TabPage tpSpectrum;
        private ToolStripMenuItem miEnviron;
        private ToolStripMenuItem miEnvOpen;
        private ToolStripMenuItem miEnvSave;
        private TabPage tpEvaluate;
        private EvaluateUC evaluate;
        private ToolStripButton btnChmCloseAll;
        private ToolStripMenuItem miChmCloseAll;
        private ToolStripSeparator toolStripSeparator8;
        private ToolStripButton btnEnvOpen;
        private ToolStripButton btnEnvSave;
        private ToolStripMenuItem miEnvSaveas;
        private ToolStripButton btnOpenSpec;
        /// <summary>
        /// Spectrum view whose Sensor decides which absorbances are built when spectra load.
        /// </summary>
        private Common.DisW20UC waveScan;
        private ToolStripMenuItem miHlpIQ;
        private ToolStripSeparator toolStripSeparator10;
        private ToolStripMenuItem miEptCDF;
        private ToolStripStatusLabel lbUser;
        private TabPage tpChmArchSignUser;
        public Common.MethodUC.CompoundsUC chmCompounds;
        private ToolStripSeparator toolStripSeparator11;
        private TabPage tpChmBackup;
        private TabPage tpViewOriginal;
        private ViewOriginalUC viewOriginal;
        private ToolStripLabel lbEnvFile;
        private ToolStripMenuItem miEnvNew;
        private ArchSignUserUC chmArchSignUser;
        private BackupUC chmBackup;
        private ToolStripMenuItem miEptTXT;

        #endregion
    }
}
