/*
 * Hosts one instrument window's result view: a chromatogram display (u20play), a wave-scan display
 * (w20play), a collapsible lower panel, and buttons that drive sampling, baseline viewing,
 * zeroing, wave scans and background loading through the window. InitInstruFm links the view to
 * the enclosing InstruFm, and most handlers need that link. OnInstruStateChanged takes each new
 * state, sets which buttons are enabled, and puts fresh per-channel sample or scan records on the
 * matching display. A background file is read by LoadBkGnd, and GetBkGnd marks the loaded records
 * as background and appends them.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using System.Drawing;

namespace U2000on
{
    public class SampleDataUC : Common.MethodUC.ItgResultUC
    {
        #region 生成窗口相应事件
        System.Windows.Forms.Button btnSetZero;
        #region Dispose
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion
        #region 生成的代码
        private System.Windows.Forms.Button btnAbort;
        private System.Windows.Forms.Button btnStop;
        private System.Windows.Forms.Button btnStart;
        private System.Windows.Forms.Button btnViewBase;
        private System.Windows.Forms.Button btnResult;
        public System.Windows.Forms.Button btnWaveScan;
        public System.Windows.Forms.Panel panel3;
        public System.Windows.Forms.Button btnBkGndChrom;

        private void InitializeComponent()
        {
            this.btnResult = new System.Windows.Forms.Button();
            this.btnSetZero = new System.Windows.Forms.Button();
            this.btnAbort = new System.Windows.Forms.Button();
            this.btnStop = new System.Windows.Forms.Button();
            this.btnStart = new System.Windows.Forms.Button();
            this.btnWaveScan = new System.Windows.Forms.Button();
            this.btnBkGndChrom = new System.Windows.Forms.Button();
            this.btnViewBase = new System.Windows.Forms.Button();
            this.panel3 = new System.Windows.Forms.Panel();
            this.panel5.SuspendLayout();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.panel3.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitter1
            // 
            this.splitter1.Location = new System.Drawing.Point(0, 468);
            // 
            // u20play
            // 
            this.u20play.Size = new System.Drawing.Size(708, 468);
            // 
            // w20play
            // 
            this.w20play.Size = new System.Drawing.Size(708, 468);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.btnResult);
            this.panel1.Controls.Add(this.btnWaveScan);
            this.panel1.Controls.Add(this.btnBkGndChrom);
            this.panel1.Controls.Add(this.panel3);
            this.panel1.Location = new System.Drawing.Point(708, 0);
            this.panel1.Size = new System.Drawing.Size(120, 468);
            this.panel1.Visible = true;
            // 
            // panel2
            // 
            this.panel2.Location = new System.Drawing.Point(0, 476);
            // 
            // btnAdopt
            // 
            this.btnAdopt.Location = new System.Drawing.Point(18, 42);
            this.btnAdopt.Size = new System.Drawing.Size(88, 28);
            // 
            // btnResult
            // 
            this.btnResult.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnResult.Location = new System.Drawing.Point(18, 420);
            this.btnResult.Name = "btnResult";
            this.btnResult.Size = new System.Drawing.Size(88, 28);
            this.btnResult.TabIndex = 0;
            this.btnResult.Text = "∨";
            this.btnResult.UseVisualStyleBackColor = true;
            this.btnResult.Click += new System.EventHandler(this.btnResult_Click);
            // 
            // btnWaveScan
            // 
            this.btnWaveScan.Location = new System.Drawing.Point(17, 232);
            this.btnWaveScan.Name = "btnWaveScan";
            this.btnWaveScan.Size = new System.Drawing.Size(89, 28);
            this.btnWaveScan.TabIndex = 0;
            this.btnWaveScan.Text = "WaveScan";
            this.btnWaveScan.UseVisualStyleBackColor = true;
            this.btnWaveScan.Click += new System.EventHandler(this.btnWaveScan_Click);
            // 
            // btnSetZero
            // 
            this.btnSetZero.Location = new System.Drawing.Point(8, 145);
            this.btnSetZero.Name = "btnSetZero";
            this.btnSetZero.Size = new System.Drawing.Size(88, 28);
            this.btnSetZero.TabIndex = 0;
            this.btnSetZero.Text = "SetZero";
            this.btnSetZero.UseVisualStyleBackColor = true;
            this.btnSetZero.Click += new System.EventHandler(this.btnSetZero_Click);
            // 
            // btnAbort
            // 
            this.btnAbort.Location = new System.Drawing.Point(8, 109);
            this.btnAbort.Name = "btnAbort";
            this.btnAbort.Size = new System.Drawing.Size(88, 28);
            this.btnAbort.TabIndex = 0;
            this.btnAbort.Text = "Abort";
            this.btnAbort.UseVisualStyleBackColor = true;
            this.btnAbort.Click += new System.EventHandler(this.btnAbort_Click);
            // 
            // btnStop
            // 
            this.btnStop.Location = new System.Drawing.Point(8, 74);
            this.btnStop.Name = "btnStop";
            this.btnStop.Size = new System.Drawing.Size(88, 28);
            this.btnStop.TabIndex = 0;
            this.btnStop.Text = "Stop";
            this.btnStop.UseVisualStyleBackColor = true;
            this.btnStop.Click += new System.EventHandler(this.btnStop_Click);
            // 
            // btnStart
            // 
            this.btnStart.Location = new System.Drawing.Point(8, 38);
            this.btnStart.Name = "btnStart";
            this.btnStart.Size = new System.Drawing.Size(88, 28);
            this.btnStart.TabIndex = 0;
            this.btnStart.Text = "Start";
            this.btnStart.UseVisualStyleBackColor = true;
            this.btnStart.Click += new System.EventHandler(this.btnStart_Click);
            // 
            // btnBkGndChrom
            // 
            this.btnBkGndChrom.Location = new System.Drawing.Point(18, 18);
            this.btnBkGndChrom.Name = "btnBkGndChrom";
            this.btnBkGndChrom.Size = new System.Drawing.Size(88, 28);
            this.btnBkGndChrom.TabIndex = 0;
            this.btnBkGndChrom.Text = "BkGndChrom";
            this.btnBkGndChrom.UseVisualStyleBackColor = true;
            this.btnBkGndChrom.Click += new System.EventHandler(this.btnBkGndChrom_Click);
            // 
            // btnViewBase
            // 
            this.btnViewBase.Location = new System.Drawing.Point(8, 3);
            this.btnViewBase.Name = "btnViewBase";
            this.btnViewBase.Size = new System.Drawing.Size(88, 28);
            this.btnViewBase.TabIndex = 0;
            this.btnViewBase.Text = "ViewBase";
            this.btnViewBase.UseVisualStyleBackColor = true;
            this.btnViewBase.Click += new System.EventHandler(this.btnViewBase_Click);
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.btnViewBase);
            this.panel3.Controls.Add(this.btnStop);
            this.panel3.Controls.Add(this.btnStart);
            this.panel3.Controls.Add(this.btnAbort);
            this.panel3.Controls.Add(this.btnSetZero);
            this.panel3.Location = new System.Drawing.Point(10, 51);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(107, 179);
            this.panel3.TabIndex = 1;
            // 
            // SampleDataUC
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7.0F, 14.0F);
            this.Name = "SampleDataUC";
            this.Size = new System.Drawing.Size(828, 737);
            this.panel5.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
        #endregion

        /// <summary>
        /// Only InitInstruFm sets this, and it stays null until then. Every handler except Start
        /// and Stop uses it without a null check, so InitInstruFm must run before the buttons are
        /// used.
        /// </summary>
        protected InstruFm fmInstru { get; set; }

        /// <summary>
        /// Climbs the parent chain to the nearest InstruFm. If the top is reached without one, the
        /// as cast leaves fmInstru null. The control must already have a parent, because the loop
        /// reads Parent on it.
        /// </summary>
        public void InitInstruFm()
        {
            Control c = this.Parent;
            while (!(c is InstruFm) && c.Parent != null) c = c.Parent;
            fmInstru = c as InstruFm;
        }

        /// <summary>
        /// Hold the records of the current run or baseline view and of the current wave scan, one
        /// per detector channel. OnInstruStateChanged replaces them.
        /// </summary>
        public System.Collections.Generic.List<Common.Data.U20> Samples { get; private set; }
        public System.Collections.Generic.List<Common.Data.W20> WaveScans { get; private set; }

        /// <summary>
        /// The background now on each display, kept so that a new load can remove it first.
        /// </summary>
        Common.Data.U20 BkGndU20;
        Common.Data.W20 BkGndW20;
        /// <summary>
        /// Created on first use and then kept, so its folder follows the last file picked.
        /// </summary>
        OpenFileDialog ofdBkGnd;

        public SampleDataUC()
        {
            InitializeComponent();
            this.Samples = new List<Common.Data.U20>();
            this.WaveScans = new List<Common.Data.W20>();

            u20play.picbox.dis.Single = false;
            w20play.picbox.dis.Single = false;

            u20play.lbNoiseDrift_CanShow = true;

            btnBkGndChrom.Text = Common.Txts.OnMain.BkGndChrom;
            btnViewBase.Text = Common.Txts.OnMain.ViewBase;
            btnStart.Text = Common.Txts.OnMain.StartSample;
            btnStop.Text = Common.Txts.OnMain.StopSample;
            btnAbort.Text = Common.Txts.OnMain.AbortSample;
            btnSetZero.Text = Common.Txts.OnMain.SetZero;
            btnWaveScan.Text = Common.Txts.OnMain.WaveScan;
            this.OnAdopt += new Common.MyHandler(SampleDataUC_OnAdopt);

            // With the idle state the method only sets the buttons and never reads fmInstru, which
            // is still null at this point.
            this.OnInstruStateChanged(Common.ICtrls.InstruState.Wait, Common.ICtrls.InstruState.Wait);

            //默认缩略窗口
            btnResult_Click(null, null);
        }

        /// <summary>
        /// Raised through OnAdopt; sets the chromatogram display's Must flag and returns no data.
        /// </summary>
        object[] SampleDataUC_OnAdopt(object[] paras)
        {
            u20play.picbox.dis.Must = true;
            return null;
        }

        /// <summary>
        /// Toggles the caption between ∨ and ∧. With ∨ the splitter and lower panel are shown; with
        /// ∧ they are hidden. The designer caption is ∨, so the constructor's call leaves the view
        /// collapsed, showing ∧.
        /// </summary>
        private void btnResult_Click(object sender, EventArgs e)
        {
            if (btnResult.Text == "∧") btnResult.Text = "∨";
            else btnResult.Text = "∧";

            this.splitter1.Visible = this.panel2.Visible = btnResult.Text == "∨";
        }

        /// <summary>
        /// Loads a chromatogram or wave-scan file as the background of the display that matches the
        /// current state, replacing the previous background of that kind.
        /// </summary>
        private void btnBkGndChrom_Click(object sender, EventArgs e)
        {
            if (ofdBkGnd == null)
            {
                ofdBkGnd = new OpenFileDialog();
                ofdBkGnd.InitialDirectory = System.Windows.Forms.Application.StartupPath + "\\Data\\";
            }

            ofdBkGnd.Title = btnBkGndChrom.Text;
            // The wave-scan state picks the wavelength-scan format. In every other state a
            // chromatogram is loaded.
            ofdBkGnd.Filter = (fmInstru.CurState != Common.ICtrls.InstruState.WaveScan ?
                "(*.NCH)|*.NCH" : "(*.W20)|*.W20");
            if (ofdBkGnd.ShowDialog() != DialogResult.OK) return;

            ofdBkGnd.InitialDirectory = System.IO.Path.GetDirectoryName(ofdBkGnd.FileName);

            //删除上次基线
            if (fmInstru.CurState != Common.ICtrls.InstruState.WaveScan)
            {
                // The old background leaves the display before the new file is read, so a repeated
                // load replaces it rather than adding a second one.
                u20play.DeleteU20(BkGndU20);
                BkGndU20 = null;
            }
            else
            {
                w20play.DeleteW20(BkGndW20);
                BkGndW20 = null;
            }

            //加载新基线
            fmInstru.ssRunAsync(Common.Txts.Common.Load + Common.Txts.Common.Chromatograph, LoadBkGnd, GetBkGnd, ofdBkGnd.FileName,
                fmInstru.CurState == Common.ICtrls.InstruState.WaveScan);
        }

        /// <summary>
        /// paras[0] is the file path and paras[1] the wave-scan flag given by the button handler.
        /// Returns a one-element array holding the loaded record, or null if loading fails. A wave
        /// scan also runs CreateAbsorbs with the scan display's sensor.
        /// </summary>
        object[] LoadBkGnd(System.ComponentModel.BackgroundWorker bgw, params object[] paras)
        {
            // The kind is the one chosen with the file, even if the state has changed since.
            if (!(bool)paras[1])
            {
                Common.Data.U20 u20 = new Common.Data.U20();
                if (!u20.Load(fmInstru.login, paras[0] as string)) return null;

                return new Common.Data.U20[] { u20 };
            }
            else
            {
                Common.Data.W20 w20 = new Common.Data.W20();
                if (w20.Load(paras[0] as string)) w20.CreateAbsorbs(w20play.Sensor);
                else return null;
                return new Common.Data.W20[] { w20 };
            }
        }

        /// <summary>
        /// Takes the array LoadBkGnd returns; a null from a failed load does nothing. Each
        /// chromatogram is smoothed, flagged as background, stored in BkGndU20 and appended. Each
        /// wave scan is flagged, stored in BkGndW20 and appended. The method returns null in every
        /// case.
        /// </summary>
        object[] GetBkGnd(params object[] paras)
        {
            if (paras == null) return null;
            for (int i = 0; i < paras.Length; i++)
            {
                if (paras[i] is Common.Data.U20)
                {
                    Common.Data.U20 u20 = paras[i] as Common.Data.U20;
                    u20.OriSmooth(true);
                    u20.IsBkGnd = true;
                    u20play.AppendU20(new Common.Data.U20[] { BkGndU20 = u20 });
                }
                else if (paras[i] is Common.Data.W20)
                {
                    Common.Data.W20 w20 = paras[i] as Common.Data.W20;
                    w20.IsBkGnd = true;
                    w20play.AppendW20(new Common.Data.W20[] { BkGndW20 = w20 });
                }
            }
            return null;
        }

        private void btnViewBase_Click(object sender, EventArgs e)
        {
            // Baseline viewing starts only from idle and stops only from the baseline view; in other states
            // the button does nothing.
            if (fmInstru.CurState == Common.ICtrls.InstruState.Wait) 
                fmInstru.TriggerViewBase(Common.ICtrls.TriggerStyle.Begin);
            else if (fmInstru.CurState == Common.ICtrls.InstruState.Process1)
                fmInstru.TriggerViewBase(Common.ICtrls.TriggerStyle.End);
        }

        /// <summary>
        /// Needs a shown window, at least one detector channel and a passed readiness check. When
        /// samplers exist, each is told to inject, and a failure is reported per sampler without
        /// stopping the rest; the sample itself is not triggered here. With no sampler the sample
        /// starts at once.
        /// </summary>
        public void btnStart_Click(object sender, EventArgs e)
        {
            if (fmInstru == null || !fmInstru.Visible) return;

            if (fmInstru.icChannels.Count == 0)
            {
                U2000.gbl.MsgE(Common.Txts.OnMain.StartSample, Common.Txts.OnMain.NoDetector);
                return;
            }

            if (!fmInstru.OnCheckInstruReady()) return;

            if (fmInstru.icSamplers.Count != 0)
                foreach (CtrlSampler c in fmInstru.icSamplers)
                    try { c.iSampler.Pick_1_Inject(); }
                    catch (Exception ex) { U2000.gbl.MsgE(c.iSampler.Name, ex.Message); }
            else
                fmInstru.TriggerSample(Common.ICtrls.TriggerStyle.Begin);
        }

        /// <summary>
        /// Ends the current sample; does nothing while the window is missing or hidden.
        /// </summary>
        public void btnStop_Click(object sender, EventArgs e)
        {
            if (fmInstru == null || !fmInstru.Visible) return;
            fmInstru.TriggerSample(Common.ICtrls.TriggerStyle.End);
        }

        private void btnAbort_Click(object sender, EventArgs e)
        {
            fmInstru.TriggerSample(Common.ICtrls.TriggerStyle.Abort);
        }

        private void btnSetZero_Click(object sender, EventArgs e)
        {
            // Zeroes every detector channel of the window, in list order.
            foreach (CtrlChannel channel in fmInstru.icChannels) channel.iChannel.SetZero();
        }

        private void btnWaveScan_Click(object sender, EventArgs e)
        {
            // Outside the wave-scan state this starts a scan. During a scan, a first scan with a
            // non-zero state is stopped; otherwise the scan is cancelled.
            if (fmInstru.CurState != Common.ICtrls.InstruState.WaveScan)
                fmInstru.TriggerWaveScan(Common.ICtrls.TriggerStyle.Begin);
            else if (WaveScans.Count != 0 && WaveScans[0].state != 0)
                fmInstru.TriggerWaveScan(Common.ICtrls.TriggerStyle.End);
            else
                fmInstru.TriggerWaveScan(Common.ICtrls.TriggerStyle.Exit);
        }

        /// <summary>
        /// Called before the instrument window changes state: sets the buttons for the new state
        /// and prepares the samples or scans that the new state records.
        /// </summary>
        public void OnInstruStateChanged(Common.ICtrls.InstruState oldState, Common.ICtrls.InstruState newState)
        {
            // Enabling by new state: Start and ViewBase in idle or baseline view, Stop and Abort
            // only during a run, SetZero and WaveScan in every state except a run. In the
            // wave-scan state, for example, only SetZero and WaveScan stay enabled.
            bool wait = newState == Common.ICtrls.InstruState.Wait;
            bool view = newState == Common.ICtrls.InstruState.Process1;
            bool run = newState == Common.ICtrls.InstruState.Process0;
            btnViewBase.Enabled = btnStart.Enabled = wait || view;
            btnStop.Enabled = btnAbort.Enabled = run;
            btnSetZero.Enabled = btnWaveScan.Enabled = !run;

            // A baseline view or a run records one sample per detector channel of the window,
            // named after the injection; the samples of the last run or view make way for them.
            if (view || run)
            {
                // Old records leave the display before the list is cleared; otherwise the display
                // would keep records this list no longer tracks.
                foreach (Common.Data.U20 u20 in Samples) u20play.DeleteU20(u20);
                Samples.Clear();
                foreach (CtrlChannel c in fmInstru.icChannels)
                {
                    Common.Data.U20 u20 = new Common.Data.U20();
                    u20.iChnl = c.iChannel;
                    u20.state = 1;
                    // Example: with injection title T and channels A and B the names are "T A" and
                    // "T B"; with one channel the name is just "T". Without injection info the
                    // generic sample text is used.
                    u20.name = u20.experiment_title = (fmInstru.CurInjectInfo != null ? fmInstru.CurInjectInfo.Title
                        : Common.Txts.OnMain.Sample) + (fmInstru.icChannels.Count > 1 ? " " + c.iChannel.Name : "");
                    u20.detector_unit = c.iChannel.DetectorUnit;
                    u20.analyse.argu.freq = c.iChannel.Frequence;
                    u20.method = fmInstru.CurMethod;
                    u20.background = fmInstru.DeductBkgnd;
                    // Started as an initialising analysis does, so the background is smoothed
                    // and deducted from the first point.
                    u20.OriSmooth(true);
                    Samples.Add(u20);
                }
                u20play.AppendU20(Samples.ToArray());
                ShowU20Play = true;
            }
            // A wave scan records one spectrum per channel on the scan display.
            if (newState == Common.ICtrls.InstruState.WaveScan)
            {
                foreach (Common.Data.W20 w20 in WaveScans) w20play.DeleteW20(w20);
                WaveScans.Clear();
                foreach (CtrlChannel c in fmInstru.icChannels)
                {
                    Common.Data.W20 w20 = new Common.Data.W20();
                    w20.iChnl = c.iChannel;
                    w20.state = 1;
                    w20.name = w20.experiment_title = Common.Txts.OnMain.WaveScan
                        + (fmInstru.icChannels.Count > 1 ? " " + c.iChannel.Name : "");
                    WaveScans.Add(w20);
                }
                w20play.AppendW20(WaveScans.ToArray());
                // While scanning, the chromatogram display is not the one shown and the panel
                // holding Start, Stop, Abort, SetZero and ViewBase is disabled.
                ShowU20Play = panel3.Enabled = false;
                btnWaveScan.Text = Common.Txts.OnMain.Scanning;
            }
        }

        /// <summary>
        /// Repaints only the display currently shown, chosen by ShowU20Play.
        /// </summary>
        public void DisInvalidate()
        {
            if (this.ShowU20Play) u20play.picbox.Invalidate();
            else w20play.picbox.Invalidate();
        }
    }
}
