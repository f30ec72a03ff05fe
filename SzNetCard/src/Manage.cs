/*
 * Manage is a control with a trigger-style panel (ManageUC) and its method data (ManageData, one
 * int). A click on any radio button writes the chosen style straight into the data.
 * NotifyInstruChanged keeps the latest state so that PressKey can decide between starting,
 * stopping, or stopping and then restarting a run. Starting goes through a sampler when RetSampler
 * returns one, and otherwise through the OnCheckInstruReady and Sample events.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Common.ICtrls;

namespace SzNetCard
{
    class ManageUC : UserControl
    {
        RadioButton rbsmStartStop;
        RadioButton rbsmStartStart;
        RadioButton rbsmOnlyStart;
        GroupBox groupBox2;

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

        public ManageUC(Manage manage)
        {
            InitializeComponent();

            this.manage = manage;
        }

        /// <summary>
        /// Maps 0 and 1 to their buttons; any other value, including 2, checks rbsmStartStop.
        /// </summary>
        public void Show(int style)
        {
            if (style == 0) rbsmOnlyStart.Checked = true;
            else if (style == 1) rbsmStartStart.Checked = true;
            else rbsmStartStop.Checked = true;
        }

        /// <summary>
        /// Inverse of Show, returning 0, 1 or else 2. A stored 5 therefore comes back as 2 after
        /// one write-back.
        /// </summary>
        public int GetStyle()
        {
            if (rbsmOnlyStart.Checked) return 0;
            if (rbsmStartStart.Checked) return 1;
            return 2;
        }

        /// <summary>
        /// All three buttons share this handler. It copies the checked style into the method at
        /// once, with no separate adopt step.
        /// </summary>
        private void rbsmOnlyStart_Click(object sender, EventArgs e)
        {
            manage.DisplayMethodRefresh(false);
        }
    }

    public class Manage : Ctrl, IManage
    {
        /// <summary>
        /// Latest state from NotifyInstruChanged, which PressKey reads. It keeps its default value
        /// until the first notification arrives.
        /// </summary>
        private InstruState CurState;
        public Manage(string name)
        {
            Name = name;
            Display = new ManageUC(this);
            Method = new ManageData();
        }

        public override bool DisplayMethodRefresh(bool read)
        {
            ManageUC ucManage = Display as ManageUC;
            ManageData data = Method as ManageData;
            if (read) ucManage.Show(data.TriggerStyle);
            else data.TriggerStyle = ucManage.GetStyle();
            return true;
        }

        public string WaveScanCurCompound { get { return null; } }
        public bool WaveScanVisible { get { return false; } }
        public event CheckInstruReadyHandler OnCheckInstruReady;
        public event TriggerClick Sample;
        public event TriggerClick ViewBase;
        public event TriggerClick WaveScan;

        public override void NotifyInstruChanged(InstruState old, InstruState state)
        {
            CurState = state;
        }

        /// <summary>
        /// With a sampler, both the readiness check and the injection go through it. Without one,
        /// Sample(Begin) is raised only when an OnCheckInstruReady handler exists and returns true.
        /// </summary>
        private void StartSample()
        {
            Sampler sampler = RetSampler();
            if (sampler != null)
            {
                if (sampler.CheckInstruReady())
                    sampler.Pick_1_Inject();
            }
            else
            {
                if (OnCheckInstruReady != null && OnCheckInstruReady())
                    Sample(TriggerStyle.Begin);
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
                    if (CurState == InstruState.Process1 || CurState == InstruState.Wait)
                        StartSample();
                    break;
                case 1:
                    if (CurState == InstruState.WaveScan) return;
                    if (CurState == InstruState.Process0)
                    {
                        Sample(TriggerStyle.End);
                        // A new timer starts the next run 2400 ms after the stop is raised, not in
                        // the same key press.
                        System.Windows.Forms.Timer tmWait = new System.Windows.Forms.Timer();
                        tmWait.Tick += new EventHandler(tmWait_Tick);
                        tmWait.Interval = 2400;
                        tmWait.Enabled = true;
                    }
                    else StartSample();
                    break;
                case 2:
                    if (CurState == InstruState.WaveScan) return;
                    if (CurState == InstruState.Process1 || CurState == InstruState.Wait)
                        StartSample();
                    else Sample(TriggerStyle.End);
                    break;
            }
        }

        /// <summary>
        /// Disabling the sender first makes each timer fire only once.
        /// </summary>
        private void tmWait_Tick(object sender, EventArgs e)
        {
            (sender as Timer).Enabled = false;
            StartSample();
        }
    }

    class ManageData:IMethod
    {
        private int triggerStyle;
        public int TriggerStyle { get { return triggerStyle; } set { triggerStyle = value; } }
        /// <summary>
        /// New sets style 2, while a ManageData left without New or Read keeps 0.
        /// </summary>
        public void New()
        {
            TriggerStyle = 2;
        }
        /// <summary>
        /// One Int32 with no version number, and Read expects exactly that.
        /// </summary>
        public void Write(BinaryWriter bw)
        {
            bw.Write(TriggerStyle);
        }
        public void Read(BinaryReader br)
        {
            TriggerStyle = br.ReadInt32();
        }
    }
}
