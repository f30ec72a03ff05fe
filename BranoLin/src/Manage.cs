/*
 * Holds the settings panels for trigger style and a description, plus the logic behind a single
 * key press. ManageUC shows three radio buttons for the trigger style; any click makes Manage copy
 * the chosen index 0, 1 or 2 into ManageData. Manage.PressKey later reads that index together with
 * the instrument state last passed to NotifyInstruChanged, and decides whether to start a sample,
 * end a run, or end and restart it. Descript pairs DescriptUC with DescriptData, whose binary form
 * is a version int followed by fields chosen by InsStyle.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using Common;
using Common.ICtrls;

namespace BranoLin
{
    /// <summary>
    /// Panel for picking the trigger style; it holds no style of its own and passes every change to
    /// its Manage owner.
    /// </summary>
    class ManageUC : UserControl
    {
        RadioButton rbsmStartStop;
        RadioButton rbsmStartStart;
        RadioButton rbsmOnlyStart;
        GroupBox groupBox2;

        /// <summary>
        /// Owner set by the constructor; the click handler calls back into it.
        /// </summary>
        Manage manage;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// All three radio buttons share rbsmOnlyStart_Click, so any choice triggers the same copy
        /// into ManageData.
        /// </summary>
        private void InitializeComponent()
        {
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.rbsmStartStop = new System.Windows.Forms.RadioButton();
            this.rbsmStartStart = new System.Windows.Forms.RadioButton();
            this.rbsmOnlyStart = new System.Windows.Forms.RadioButton();
            this.groupBox2.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.rbsmStartStop);
            this.groupBox2.Controls.Add(this.rbsmStartStart);
            this.groupBox2.Controls.Add(this.rbsmOnlyStart);
            this.groupBox2.Location = new System.Drawing.Point(42, 31);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(178, 100);
            this.groupBox2.TabIndex = 34;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "触发方式";
            // 
            // rbsmStartStop
            // 
            this.rbsmStartStop.AutoSize = true;
            this.rbsmStartStop.Location = new System.Drawing.Point(19, 69);
            this.rbsmStartStop.Name = "rbsmStartStop";
            this.rbsmStartStop.Size = new System.Drawing.Size(85, 18);
            this.rbsmStartStop.TabIndex = 33;
            this.rbsmStartStop.TabStop = true;
            this.rbsmStartStop.Text = "开始 - 停止";
            this.rbsmStartStop.UseVisualStyleBackColor = true;
            this.rbsmStartStop.Click += new System.EventHandler(this.rbsmOnlyStart_Click);
            // 
            // rbsmStartStart
            // 
            this.rbsmStartStart.AutoSize = true;
            this.rbsmStartStart.Location = new System.Drawing.Point(19, 45);
            this.rbsmStartStart.Name = "rbsmStartStart";
            this.rbsmStartStart.Size = new System.Drawing.Size(85, 18);
            this.rbsmStartStart.TabIndex = 33;
            this.rbsmStartStart.TabStop = true;
            this.rbsmStartStart.Text = "开始 - 开始";
            this.rbsmStartStart.UseVisualStyleBackColor = true;
            this.rbsmStartStart.Click += new System.EventHandler(this.rbsmOnlyStart_Click);
            // 
            // rbsmOnlyStart
            // 
            this.rbsmOnlyStart.AutoSize = true;
            this.rbsmOnlyStart.Location = new System.Drawing.Point(19, 21);
            this.rbsmOnlyStart.Name = "rbsmOnlyStart";
            this.rbsmOnlyStart.Size = new System.Drawing.Size(61, 18);
            this.rbsmOnlyStart.TabIndex = 33;
            this.rbsmOnlyStart.TabStop = true;
            this.rbsmOnlyStart.Text = "仅开始";
            this.rbsmOnlyStart.UseVisualStyleBackColor = true;
            this.rbsmOnlyStart.Click += new System.EventHandler(this.rbsmOnlyStart_Click);
            // 
            // ManageUC
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.groupBox2);
            this.Font = new System.Drawing.Font("Tahoma", 9F);
            this.Name = "ManageUC";
            this.Size = new System.Drawing.Size(373, 316);
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.ResumeLayout(false);

        }

        /// <summary>
        /// The controls must exist before the Manage reference is used by a click, so
        /// InitializeComponent runs first.
        /// </summary>
        public ManageUC(Manage manage)
        {
            InitializeComponent();

            this.manage = manage;
        }

        /// <summary>
        /// Maps a stored style onto the buttons, 0 to only-start and 1 to start-start; any other
        /// value, such as 5, checks start-stop.
        /// </summary>
        public void Show(int style)
        {
            if (style == 0) rbsmOnlyStart.Checked = true;
            else if (style == 1) rbsmStartStart.Checked = true;
            else rbsmStartStop.Checked = true;
        }

        /// <summary>
        /// Inverse of Show, with start-stop as the fallback; a stored 5 therefore comes back as 2
        /// after Show and GetStyle.
        /// </summary>
        public int GetStyle()
        {
            if (rbsmOnlyStart.Checked) return 0;
            if (rbsmStartStart.Checked) return 1;
            return 2;
        }

        /// <summary>
        /// Passing false makes Manage read the buttons into ManageData rather than write the data
        /// to the buttons.
        /// </summary>
        private void rbsmOnlyStart_Click(object sender, EventArgs e)
        {
            manage.DisplayMethodRefresh(false);
        }
    }

    /// <summary>
    /// Control whose display is a DescriptUC and whose data is a DescriptData; both are created
    /// once in the constructor and cast back on each use.
    /// </summary>
    class Descript : Ctrl
    {
        public Descript(string name)
        {
            Name = name;
            Display = new DescriptUC(this);
            Method = new DescriptData();
        }

        /// <summary>
        /// The read flag is passed straight to the panel, which decides the copy direction; the
        /// result is always true.
        /// </summary>
        public override bool DisplayMethodRefresh(bool read)
        {
            (Display as DescriptUC).Refresh(read, Method as DescriptData);
            return true;
        }

        public override void View(Content content)
        {
            (Display as DescriptUC).View(content, Method as DescriptData);
        }
        public override void NotifyInstruChanged(InstruState old, InstruState state)
        {
            // The panel is disabled while the state is Process0 or WaveScan and enabled in every
            // other state.
            bool busy = (state == InstruState.Process0 || state == InstruState.WaveScan);
            (Display as DescriptUC).Set(!busy);
        }
    }

    /// <summary>
    /// Description settings whose stored and compared fields depend on InsStyle: 0 uses the Gc
    /// fields, 1 the Lc fields, 3 the Ce field, and 2 only the common items and Note.
    /// </summary>
    class DescriptData : IMethod
    {
        /// <summary>
        /// Starts at 1, so a fresh object uses the Lc branch in Write and SameAs.
        /// </summary>
        public int InsStyle = 1;
        public List<string> InsItems = new List<string>();
        public int GcSampler = 0;
        public List<string> GcSamplerItems = new List<string>();
        public int GcDetector = 0;
        public List<string> GcDetectorItems = new List<string>();
        public int GcColumnT = 0;
        public List<string> GcColumnTItems = new List<string>();

        public int LcGradient = 0;
        public int LcGradientCmpdN = 2;
        public List<string> LcGradientItems = new List<string>();
        public int LcDetector = 0;
        public List<string> LcDetectorItems = new List<string>();

        public int CeDetector = 0;
        public List<string> CeDetectorItems = new List<string>();

        public string Note = "";
        /// <summary>
        /// Resets every field to the same defaults as the initializers and empties the lists in
        /// place instead of replacing them.
        /// </summary>
        public void New()
        {
            InsStyle = 1;
            InsItems.Clear();
            GcSampler = 0;
            GcSamplerItems.Clear();
            GcDetector = 0;
            GcDetectorItems.Clear();
            GcColumnT = 0;
            GcColumnTItems.Clear();
            LcGradient = 0;
            LcGradientCmpdN = 2;
            LcGradientItems.Clear();
            LcDetector = 0;
            LcDetectorItems.Clear();
            CeDetector = 0;
            CeDetectorItems.Clear();
            Note = "";
        }

        public void Write(BinaryWriter bw)
        {
            // A version number of 0 is written first; Read parses the body only when it finds 0
            // here.
            bw.Write(0);
            bw.Write(InsStyle);
            bw.Write(InsItems.Count);
            for (int i = 0; i < InsItems.Count; i++)
                bw.Write(InsItems[i]);
            // Only the branch for the current InsStyle is written, so fields of the other styles
            // are not saved; an InsStyle of 2 or outside 0 to 3 adds nothing between the items and
            // Note.
            switch (InsStyle)
            {
                case 0:
                    bw.Write(GcSampler);
                    bw.Write(GcSamplerItems.Count);
                    for (int i = 0; i < GcSamplerItems.Count; i++)
                        bw.Write(GcSamplerItems[i]);
                    bw.Write(GcDetector);
                    bw.Write(GcDetectorItems.Count);
                    for (int i = 0; i < GcDetectorItems.Count; i++)
                        bw.Write(GcDetectorItems[i]);
                    bw.Write(GcColumnT);
                    bw.Write(GcColumnTItems.Count);
                    for (int i = 0; i < GcColumnTItems.Count; i++)
                        bw.Write(GcColumnTItems[i]);
                    break;
                case 1:
                    bw.Write(LcGradient);
                    bw.Write(LcGradientCmpdN);
                    bw.Write(LcGradientItems.Count);
                    for (int i = 0; i < LcGradientItems.Count; i++)
                        bw.Write(LcGradientItems[i]);
                    bw.Write(LcDetector);
                    bw.Write(LcDetectorItems.Count);
                    for (int i = 0; i < LcDetectorItems.Count; i++)
                        bw.Write(LcDetectorItems[i]);
                    break;
                case 2:
                    break;
                case 3:
                    bw.Write(CeDetector);
                    bw.Write(CeDetectorItems.Count);
                    for (int i = 0; i < CeDetectorItems.Count; i++)
                        bw.Write(CeDetectorItems[i]);
                    break;
            }
            // Note is always written last, after any style-specific block.
            bw.Write(Note);
        }

        public void Read(BinaryReader br)
        {
            int ver = br.ReadInt32();
            switch(ver)
            {
                case 0:
                    {
                        // Clearing first keeps loaded strings from being appended to earlier
                        // items, and leaves the fields of the inactive styles at their defaults.
                        New();
                        InsStyle = br.ReadInt32();
                        int count = br.ReadInt32();
                        for (int i = 0; i < count; i++)
                            InsItems.Add(br.ReadString());
                        // Reads back in the same order Write used; each list is a count followed
                        // by that many strings.
                        switch (InsStyle)
                        {
                            case 0:
                                GcSampler = br.ReadInt32();
                                count = br.ReadInt32();
                                for (int i = 0; i < count; i++)
                                    GcSamplerItems.Add(br.ReadString());
                                GcDetector = br.ReadInt32();
                                count = br.ReadInt32();
                                for (int i = 0; i < count; i++)
                                    GcDetectorItems.Add(br.ReadString());
                                GcColumnT = br.ReadInt32();
                                count = br.ReadInt32();
                                for (int i = 0; i < count; i++)
                                    GcColumnTItems.Add(br.ReadString());
                                break;
                            case 1:
                                LcGradient = br.ReadInt32();
                                LcGradientCmpdN = br.ReadInt32();
                                count = br.ReadInt32();
                                for (int i = 0; i < count; i++)
                                    LcGradientItems.Add(br.ReadString());
                                LcDetector = br.ReadInt32();
                                count = br.ReadInt32();
                                for (int i = 0; i < count; i++)
                                    LcDetectorItems.Add(br.ReadString());
                                break;
                            case 3:
                                CeDetector = br.ReadInt32();
                                count = br.ReadInt32();
                                for (int i = 0; i < count; i++)
                                    CeDetectorItems.Add(br.ReadString());
                                break;
                        }
                    }
                    break;
            }
            // Note is read whatever the version, matching its position at the end of Write.
            Note = br.ReadString();
        }

        /// <summary>
        /// Compares only what Write would save, the common fields plus the branch for this object's
        /// InsStyle, so a difference in an inactive style's fields still counts as equal.
        /// </summary>
        public bool SameAs(DescriptData data)
        {
            if (InsStyle != data.InsStyle) return false;
            if (!SameAs(InsItems, data.InsItems)) return false;
            switch (InsStyle)
            {
                case 0:
                    if (GcSampler != data.GcSampler) return false;
                    if (!SameAs(GcSamplerItems, data.GcSamplerItems)) return false;
                    if (GcDetector != data.GcDetector) return false;
                    if (!SameAs(GcDetectorItems, data.GcDetectorItems)) return false;
                    if (GcColumnT != data.GcColumnT) return false;
                    if (!SameAs(GcColumnTItems, data.GcColumnTItems)) return false;
                    break;
                case 1:
                    if (LcGradient != data.LcGradient) return false;
                    if (LcGradientCmpdN != data.LcGradientCmpdN) return false;
                    if (!SameAs(LcGradientItems, data.LcGradientItems)) return false;
                    if (LcDetector != data.LcDetector) return false;
                    if (!SameAs(LcDetectorItems, data.LcDetectorItems)) return false;
                    break;
                case 2:
                    break;
                case 3:
                    if (CeDetector != data.CeDetector) return false;
                    if (!SameAs(CeDetectorItems, data.CeDetectorItems)) return false;
                    break;
            }
            if (Note != data.Note) return false;
            return true;
        }

        /// <summary>
        /// Order matters and strings are compared ordinally: ["a","b"] against ["b","a"] fails at
        /// index 0, and two empty lists match.
        /// </summary>
        private bool SameAs(List<string> items1, List<string> items2)
        {
            if (items1.Count != items2.Count) return false;
            for (int i = 0; i < items1.Count; i++)
                if (items1[i] != items2[i]) return false;
            return true;
        }
    }

    /// <summary>
    /// Decides what a key press does, using the trigger style in ManageData and the last instrument
    /// state it was notified of, and raises the Sample event or drives a sampler.
    /// </summary>
    public class Manage : Ctrl, IManage
    {
        /// <summary>
        /// Backing delegates for the four events; the accessors below lock on this instance while
        /// adding or removing handlers.
        /// </summary>
        private CheckInstruReadyHandler checkInstruReady;
        private TriggerClick sample;
        private TriggerClick viewBase;
        private TriggerClick waveScan;
        /// <summary>
        /// Updated only by NotifyInstruChanged; PressKey reads it to choose its action.
        /// </summary>
        private InstruState CurState;
        public Manage(string name)
        {
            Name = name;
            Display = new ManageUC(this);
            Method = new ManageData();
        }

        /// <summary>
        /// With read true the stored style is shown on the buttons; with false the buttons' choice
        /// is saved, which is the path taken on every radio click.
        /// </summary>
        public override bool DisplayMethodRefresh(bool read)
        {
            ManageUC ucManage = Display as ManageUC;
            ManageData data = Method as ManageData;
            if (read) ucManage.Show(data.TriggerStyle);
            else data.TriggerStyle = ucManage.GetStyle();
            return true;
        }

        /// <summary>
        /// Fixed answers: there is never a current wave-scan compound and the wave scan is never
        /// reported as visible.
        /// </summary>
        public string WaveScanCurCompound { get { return null; } }
        public bool WaveScanVisible { get { return false; } }
        public event CheckInstruReadyHandler OnCheckInstruReady
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { checkInstruReady += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { checkInstruReady -= value; }
        }
        public event TriggerClick Sample
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { sample += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { sample -= value; }
        }
        public event TriggerClick ViewBase
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { viewBase += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { viewBase -= value; }
        }
        public event TriggerClick WaveScan
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { waveScan += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { waveScan -= value; }
        }

        /// <summary>
        /// Only records the new state, and never changes the display.
        /// </summary>
        public override void NotifyInstruChanged(InstruState old, InstruState state)
        {
            CurState = state;
        }

        /// <summary>
        /// Starts a sample by one of two routes, chosen by whether RetSampler returns a sampler.
        /// </summary>
        private void StartSample()
        {
            Sampler sampler = RetSampler();
            if (sampler != null)
            {
                // With a sampler, injection happens only if that sampler reports ready.
                if (sampler.CheckInstruReady())
                    sampler.Pick_1_Inject();
            }
            else
            {
                // Without a sampler, an OnCheckInstruReady handler must be attached and return
                // true before Sample is raised with Begin; with several handlers the multicast
                // call returns the last one's result.
                if (checkInstruReady != null && checkInstruReady())
                    sample(TriggerStyle.Begin);
            }
        }

        /// <summary>
        /// Style 0 only starts from a ready state, style 1 stops a run and restarts it, and
        /// style 2 toggles start and stop; a wave scan is ignored by styles 1 and 2.
        /// </summary>
        public void PressKey()
        {
            switch ((Method as ManageData).TriggerStyle)
            {
                case 0:
                    // Style 0 ignores presses in any state other than Process1 or Wait, for
                    // example Process0 or WaveScan.
                    if (CurState == InstruState.Process1 || CurState == InstruState.Wait)
                        StartSample();
                    break;
                case 1:
                    if (CurState == InstruState.WaveScan) return;
                    // A press during Process0 ends the run and schedules a new start; in other
                    // states, such as Wait, it starts immediately.
                    if (CurState == InstruState.Process0)
                    {
                        sample(TriggerStyle.End);
                        // A new one-shot Windows Forms timer is created on each such press; its
                        // tick runs on the UI thread and calls StartSample after 2400 ms.
                        System.Windows.Forms.Timer tmWait = new System.Windows.Forms.Timer();
                        tmWait.Tick += new EventHandler(tmWait_Tick);
                        tmWait.Interval = 2400;
                        tmWait.Enabled = true;
                    }
                    else StartSample();
                    break;
                case 2:
                    if (CurState == InstruState.WaveScan) return;
                    // In Process1 or Wait the press starts a sample; in any other state except
                    // WaveScan, such as Process0, it raises Sample with End.
                    if (CurState == InstruState.Process1 || CurState == InstruState.Wait)
                        StartSample();
                    else sample(TriggerStyle.End);
                    break;
            }
        }

        /// <summary>
        /// Disabling the sender first makes the timer fire once, so StartSample is called a single
        /// time per scheduled restart.
        /// </summary>
        private void tmWait_Tick(object sender, EventArgs e)
        {
            (sender as Timer).Enabled = false;
            StartSample();
        }
    }

    /// <summary>
    /// Stores the trigger style as 0 only-start, 1 start-start, or 2 start-stop, as ManageUC maps
    /// them.
    /// </summary>
    class ManageData:IMethod
    {
        private int triggerStyle;
        public int TriggerStyle { get { return triggerStyle; } set { triggerStyle = value; } }
        public void New()
        {
            // A new method defaults to start-stop.
            TriggerStyle = 2;
        }
        public void Write(BinaryWriter bw)
        {
            // The stored form is a single int with no version header, unlike DescriptData.
            bw.Write(TriggerStyle);
        }
        public void Read(BinaryReader br)
        {
            // The value is not range-checked; ManageUC.Show shows anything other than 0 or 1 as
            // start-stop.
            TriggerStyle = br.ReadInt32();
        }
    }
}
