namespace U2000on
{
    partial class InstruFm
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 组件设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(InstruFm));
            this.tcMain = new System.Windows.Forms.TabControl();
            this.tpExpInfo = new System.Windows.Forms.TabPage();
            this.tpMethod = new System.Windows.Forms.TabPage();
            this.tcMethod = new System.Windows.Forms.TabControl();
            this.tpInsConfig = new System.Windows.Forms.TabPage();
            this.insConfig = new Common.MethodUC.InsConfigUC();
            this.tpCompounds = new System.Windows.Forms.TabPage();
            this.compounds = new Common.MethodUC.CompoundsUC();
            this.tpCalculate = new System.Windows.Forms.TabPage();
            this.calculate = new Common.MethodUC.CalculateUC();
            this.tpGraphOpt = new System.Windows.Forms.TabPage();
            this.graphOpt = new Common.MethodUC.GraphOptUC();
            this.tpReportEdit = new System.Windows.Forms.TabPage();
            this.reportEdit = new Common.MethodUC.ReportEditUC();
            this.tpSampleData = new System.Windows.Forms.TabPage();
            this.ilMain = new System.Windows.Forms.ImageList(this.components);
            this.pnlMtdFile = new System.Windows.Forms.Panel();
            this.btnMethodSaveas = new System.Windows.Forms.Button();
            this.btnMethodSave = new System.Windows.Forms.Button();
            this.btnMethodOpen = new System.Windows.Forms.Button();
            this.btnMethodNew = new System.Windows.Forms.Button();
            this.timer = new System.Windows.Forms.Timer(this.components);
            this.pnlExpInfo = new System.Windows.Forms.Panel();
            this.btnExpInfoSaveas = new System.Windows.Forms.Button();
            this.btnExpInfoSave = new System.Windows.Forms.Button();
            this.btnExpInfoOpen = new System.Windows.Forms.Button();
            this.btnExpInfoNew = new System.Windows.Forms.Button();
            this.ssMain = new System.Windows.Forms.StatusStrip();
            this.ssSignal = new System.Windows.Forms.ToolStripStatusLabel();
            this.ssTime = new System.Windows.Forms.ToolStripStatusLabel();
            this.ssProgress = new System.Windows.Forms.ToolStripProgressBar();
            this.ssAction = new System.Windows.Forms.ToolStripStatusLabel();
            this.ssInfo = new System.Windows.Forms.ToolStripStatusLabel();
            this.bgwSS = new System.ComponentModel.BackgroundWorker();
            this.expInfo = new U2000on.ExpInfoUC();
            this.sampleData = new U2000on.SampleDataUC();
            this.tcMain.SuspendLayout();
            this.tpExpInfo.SuspendLayout();
            this.tpMethod.SuspendLayout();
            this.tcMethod.SuspendLayout();
            this.tpInsConfig.SuspendLayout();
            this.tpCompounds.SuspendLayout();
            this.tpCalculate.SuspendLayout();
            this.tpGraphOpt.SuspendLayout();
            this.tpReportEdit.SuspendLayout();
            this.tpSampleData.SuspendLayout();
            this.pnlMtdFile.SuspendLayout();
            this.pnlExpInfo.SuspendLayout();
            this.ssMain.SuspendLayout();
            this.SuspendLayout();
            // 
            // tcMain
            // 
            this.tcMain.Appearance = System.Windows.Forms.TabAppearance.Buttons;
            this.tcMain.Controls.Add(this.tpExpInfo);
            this.tcMain.Controls.Add(this.tpMethod);
            this.tcMain.Controls.Add(this.tpSampleData);
            this.tcMain.ImageList = this.ilMain;
            this.tcMain.ItemSize = new System.Drawing.Size(60, 40);
            this.tcMain.Location = new System.Drawing.Point(15, 52);
            this.tcMain.Name = "tcMain";
            this.tcMain.SelectedIndex = 0;
            this.tcMain.Size = new System.Drawing.Size(865, 600);
            this.tcMain.TabIndex = 0;
            this.tcMain.SelectedIndexChanged += new System.EventHandler(this.tcMain_SelectedIndexChanged);
            // 
            // tpExpInfo
            // 
            this.tpExpInfo.Controls.Add(this.expInfo);
            this.tpExpInfo.Location = new System.Drawing.Point(4, 44);
            this.tpExpInfo.Name = "tpExpInfo";
            this.tpExpInfo.Padding = new System.Windows.Forms.Padding(3);
            this.tpExpInfo.Size = new System.Drawing.Size(857, 552);
            this.tpExpInfo.TabIndex = 0;
            this.tpExpInfo.Text = "ExpInfo";
            this.tpExpInfo.UseVisualStyleBackColor = true;
            // 
            // tpMethod
            // 
            this.tpMethod.Controls.Add(this.tcMethod);
            this.tpMethod.Location = new System.Drawing.Point(4, 44);
            this.tpMethod.Name = "tpMethod";
            this.tpMethod.Padding = new System.Windows.Forms.Padding(0, 3, 0, 0);
            this.tpMethod.Size = new System.Drawing.Size(857, 552);
            this.tpMethod.TabIndex = 1;
            this.tpMethod.Text = "Method";
            this.tpMethod.UseVisualStyleBackColor = true;
            // 
            // tcMethod
            // 
            this.tcMethod.Appearance = System.Windows.Forms.TabAppearance.FlatButtons;
            this.tcMethod.Controls.Add(this.tpInsConfig);
            this.tcMethod.Controls.Add(this.tpCompounds);
            this.tcMethod.Controls.Add(this.tpCalculate);
            this.tcMethod.Controls.Add(this.tpGraphOpt);
            this.tcMethod.Controls.Add(this.tpReportEdit);
            this.tcMethod.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tcMethod.ItemSize = new System.Drawing.Size(60, 28);
            this.tcMethod.Location = new System.Drawing.Point(0, 3);
            this.tcMethod.Name = "tcMethod";
            this.tcMethod.SelectedIndex = 0;
            this.tcMethod.Size = new System.Drawing.Size(857, 549);
            this.tcMethod.TabIndex = 0;
            this.tcMethod.SelectedIndexChanged += new System.EventHandler(this.tcMethod_SelectedIndexChanged);
            // 
            // tpInsConfig
            // 
            this.tpInsConfig.BackColor = System.Drawing.Color.Transparent;
            this.tpInsConfig.Controls.Add(this.insConfig);
            this.tpInsConfig.Location = new System.Drawing.Point(4, 32);
            this.tpInsConfig.Name = "tpInsConfig";
            this.tpInsConfig.Size = new System.Drawing.Size(849, 513);
            this.tpInsConfig.TabIndex = 0;
            this.tpInsConfig.Text = "InsConfig";
            this.tpInsConfig.UseVisualStyleBackColor = true;
            // 
            // insConfig
            // 
            this.insConfig.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.insConfig.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.insConfig.Location = new System.Drawing.Point(45, 39);
            this.insConfig.Name = "insConfig";
            this.insConfig.Padding = new System.Windows.Forms.Padding(3, 6, 3, 3);
            this.insConfig.Size = new System.Drawing.Size(404, 275);
            this.insConfig.TabIndex = 0;
            // 
            // tpCompounds
            // 
            this.tpCompounds.Controls.Add(this.compounds);
            this.tpCompounds.Location = new System.Drawing.Point(4, 32);
            this.tpCompounds.Name = "tpCompounds";
            this.tpCompounds.Size = new System.Drawing.Size(849, 513);
            this.tpCompounds.TabIndex = 3;
            this.tpCompounds.Text = "Compounds";
            this.tpCompounds.UseVisualStyleBackColor = true;
            // 
            // compounds
            // 
            this.compounds.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.compounds.Location = new System.Drawing.Point(36, 37);
            this.compounds.Name = "compounds";
            this.compounds.Size = new System.Drawing.Size(536, 437);
            this.compounds.TabIndex = 0;
            // 
            // tpCalculate
            // 
            this.tpCalculate.Controls.Add(this.calculate);
            this.tpCalculate.Location = new System.Drawing.Point(4, 32);
            this.tpCalculate.Name = "tpCalculate";
            this.tpCalculate.Padding = new System.Windows.Forms.Padding(3);
            this.tpCalculate.Size = new System.Drawing.Size(849, 513);
            this.tpCalculate.TabIndex = 6;
            this.tpCalculate.Text = "Calculate";
            this.tpCalculate.UseVisualStyleBackColor = true;
            // 
            // calculate
            // 
            this.calculate.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.calculate.Location = new System.Drawing.Point(36, 29);
            this.calculate.Name = "calculate";
            this.calculate.Size = new System.Drawing.Size(584, 428);
            this.calculate.TabIndex = 0;
            // 
            // tpGraphOpt
            // 
            this.tpGraphOpt.Controls.Add(this.graphOpt);
            this.tpGraphOpt.Location = new System.Drawing.Point(4, 32);
            this.tpGraphOpt.Name = "tpGraphOpt";
            this.tpGraphOpt.Padding = new System.Windows.Forms.Padding(3);
            this.tpGraphOpt.Size = new System.Drawing.Size(849, 513);
            this.tpGraphOpt.TabIndex = 4;
            this.tpGraphOpt.Text = "GraphOpt";
            this.tpGraphOpt.UseVisualStyleBackColor = true;
            // 
            // graphOpt
            // 
            this.graphOpt.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.graphOpt.Location = new System.Drawing.Point(26, 37);
            this.graphOpt.Name = "graphOpt";
            this.graphOpt.Size = new System.Drawing.Size(549, 359);
            this.graphOpt.TabIndex = 0;
            // 
            // tpReportEdit
            // 
            this.tpReportEdit.Controls.Add(this.reportEdit);
            this.tpReportEdit.Location = new System.Drawing.Point(4, 32);
            this.tpReportEdit.Name = "tpReportEdit";
            this.tpReportEdit.Padding = new System.Windows.Forms.Padding(3);
            this.tpReportEdit.Size = new System.Drawing.Size(849, 513);
            this.tpReportEdit.TabIndex = 5;
            this.tpReportEdit.Text = "ReportEdit";
            this.tpReportEdit.UseVisualStyleBackColor = true;
            // 
            // reportEdit
            // 
            this.reportEdit.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.reportEdit.Location = new System.Drawing.Point(33, 32);
            this.reportEdit.Name = "reportEdit";
            this.reportEdit.Size = new System.Drawing.Size(640, 373);
            this.reportEdit.TabIndex = 0;
            // 
            // tpSampleData
            // 
            this.tpSampleData.Controls.Add(this.sampleData);
            this.tpSampleData.Location = new System.Drawing.Point(4, 44);
            this.tpSampleData.Name = "tpSampleData";
            this.tpSampleData.Padding = new System.Windows.Forms.Padding(3);
            this.tpSampleData.Size = new System.Drawing.Size(857, 552);
            this.tpSampleData.TabIndex = 2;
            this.tpSampleData.Text = "SampleData";
            this.tpSampleData.UseVisualStyleBackColor = true;
            // 
            // ilMain
            // 
            this.ilMain.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
            this.ilMain.ImageSize = new System.Drawing.Size(32, 32);
            this.ilMain.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // pnlMtdFile
            // 
            this.pnlMtdFile.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.pnlMtdFile.Controls.Add(this.btnMethodSaveas);
            this.pnlMtdFile.Controls.Add(this.btnMethodSave);
            this.pnlMtdFile.Controls.Add(this.btnMethodOpen);
            this.pnlMtdFile.Controls.Add(this.btnMethodNew);
            this.pnlMtdFile.Location = new System.Drawing.Point(618, 3);
            this.pnlMtdFile.Name = "pnlMtdFile";
            this.pnlMtdFile.Size = new System.Drawing.Size(362, 42);
            this.pnlMtdFile.TabIndex = 18;
            // 
            // btnMethodSaveas
            // 
            this.btnMethodSaveas.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            this.btnMethodSaveas.Image = ((System.Drawing.Image)(resources.GetObject("btnMethodSaveas.Image")));
            this.btnMethodSaveas.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.btnMethodSaveas.Location = new System.Drawing.Point(261, 0);
            this.btnMethodSaveas.Name = "btnMethodSaveas";
            this.btnMethodSaveas.Size = new System.Drawing.Size(80, 40);
            this.btnMethodSaveas.TabIndex = 0;
            this.btnMethodSaveas.Text = "Saveas";
            this.btnMethodSaveas.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnMethodSaveas.UseVisualStyleBackColor = true;
            this.btnMethodSaveas.Click += new System.EventHandler(this.btnMethod_Click);
            // 
            // btnMethodSave
            // 
            this.btnMethodSave.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            this.btnMethodSave.Image = ((System.Drawing.Image)(resources.GetObject("btnMethodSave.Image")));
            this.btnMethodSave.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.btnMethodSave.Location = new System.Drawing.Point(175, 0);
            this.btnMethodSave.Name = "btnMethodSave";
            this.btnMethodSave.Size = new System.Drawing.Size(80, 40);
            this.btnMethodSave.TabIndex = 0;
            this.btnMethodSave.Text = "Save";
            this.btnMethodSave.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnMethodSave.UseVisualStyleBackColor = true;
            this.btnMethodSave.Click += new System.EventHandler(this.btnMethod_Click);
            // 
            // btnMethodOpen
            // 
            this.btnMethodOpen.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            this.btnMethodOpen.Image = ((System.Drawing.Image)(resources.GetObject("btnMethodOpen.Image")));
            this.btnMethodOpen.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.btnMethodOpen.Location = new System.Drawing.Point(89, 0);
            this.btnMethodOpen.Name = "btnMethodOpen";
            this.btnMethodOpen.Size = new System.Drawing.Size(80, 40);
            this.btnMethodOpen.TabIndex = 0;
            this.btnMethodOpen.Text = "Open";
            this.btnMethodOpen.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnMethodOpen.UseVisualStyleBackColor = true;
            this.btnMethodOpen.Click += new System.EventHandler(this.btnMethod_Click);
            // 
            // btnMethodNew
            // 
            this.btnMethodNew.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            this.btnMethodNew.Image = ((System.Drawing.Image)(resources.GetObject("btnMethodNew.Image")));
            this.btnMethodNew.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.btnMethodNew.Location = new System.Drawing.Point(3, 0);
            this.btnMethodNew.Name = "btnMethodNew";
            this.btnMethodNew.Size = new System.Drawing.Size(80, 40);
            this.btnMethodNew.TabIndex = 0;
            this.btnMethodNew.Text = "New";
            this.btnMethodNew.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnMethodNew.UseVisualStyleBackColor = true;
            this.btnMethodNew.Click += new System.EventHandler(this.btnMethod_Click);
            // 
            // timer
            // 
            this.timer.Enabled = true;
            this.timer.Interval = 1000;
            this.timer.Tick += new System.EventHandler(this.timer_Tick);
            // 
            // pnlExpInfo
            // 
            this.pnlExpInfo.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.pnlExpInfo.Controls.Add(this.btnExpInfoSaveas);
            this.pnlExpInfo.Controls.Add(this.btnExpInfoSave);
            this.pnlExpInfo.Controls.Add(this.btnExpInfoOpen);
            this.pnlExpInfo.Controls.Add(this.btnExpInfoNew);
            this.pnlExpInfo.Location = new System.Drawing.Point(207, 3);
            this.pnlExpInfo.Name = "pnlExpInfo";
            this.pnlExpInfo.Size = new System.Drawing.Size(362, 42);
            this.pnlExpInfo.TabIndex = 19;
            // 
            // btnExpInfoSaveas
            // 
            this.btnExpInfoSaveas.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            this.btnExpInfoSaveas.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.btnExpInfoSaveas.Location = new System.Drawing.Point(261, 0);
            this.btnExpInfoSaveas.Name = "btnExpInfoSaveas";
            this.btnExpInfoSaveas.Size = new System.Drawing.Size(80, 40);
            this.btnExpInfoSaveas.TabIndex = 0;
            this.btnExpInfoSaveas.Text = "Saveas";
            this.btnExpInfoSaveas.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnExpInfoSaveas.UseVisualStyleBackColor = true;
            this.btnExpInfoSaveas.Click += new System.EventHandler(this.btnExpInfo_Click);
            // 
            // btnExpInfoSave
            // 
            this.btnExpInfoSave.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            this.btnExpInfoSave.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.btnExpInfoSave.Location = new System.Drawing.Point(175, 0);
            this.btnExpInfoSave.Name = "btnExpInfoSave";
            this.btnExpInfoSave.Size = new System.Drawing.Size(80, 40);
            this.btnExpInfoSave.TabIndex = 0;
            this.btnExpInfoSave.Text = "Save";
            this.btnExpInfoSave.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnExpInfoSave.UseVisualStyleBackColor = true;
            this.btnExpInfoSave.Click += new System.EventHandler(this.btnExpInfo_Click);
            // 
            // btnExpInfoOpen
            // 
            this.btnExpInfoOpen.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            this.btnExpInfoOpen.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.btnExpInfoOpen.Location = new System.Drawing.Point(89, 0);
            this.btnExpInfoOpen.Name = "btnExpInfoOpen";
            this.btnExpInfoOpen.Size = new System.Drawing.Size(80, 40);
            this.btnExpInfoOpen.TabIndex = 0;
            this.btnExpInfoOpen.Text = "Open";
            this.btnExpInfoOpen.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnExpInfoOpen.UseVisualStyleBackColor = true;
            this.btnExpInfoOpen.Click += new System.EventHandler(this.btnExpInfo_Click);
            // 
            // btnExpInfoNew
            // 
            this.btnExpInfoNew.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            this.btnExpInfoNew.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.btnExpInfoNew.Location = new System.Drawing.Point(3, 0);
            this.btnExpInfoNew.Name = "btnExpInfoNew";
            this.btnExpInfoNew.Size = new System.Drawing.Size(80, 40);
            this.btnExpInfoNew.TabIndex = 0;
            this.btnExpInfoNew.Text = "New";
            this.btnExpInfoNew.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnExpInfoNew.UseVisualStyleBackColor = true;
            this.btnExpInfoNew.Click += new System.EventHandler(this.btnExpInfo_Click);
            // 
            // ssMain
            // 
            this.ssMain.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ssMain.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ssSignal,
            this.ssTime,
            this.ssProgress,
            this.ssAction,
            this.ssInfo});
            this.ssMain.Location = new System.Drawing.Point(0, 559);
            this.ssMain.Name = "ssMain";
            this.ssMain.Size = new System.Drawing.Size(984, 23);
            this.ssMain.TabIndex = 20;
            this.ssMain.Text = "statusStrip1";
            // 
            // ssSignal
            // 
            this.ssSignal.AutoSize = false;
            this.ssSignal.Name = "ssSignal";
            this.ssSignal.Size = new System.Drawing.Size(160, 18);
            this.ssSignal.Text = "1.000";
            this.ssSignal.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // ssTime
            // 
            this.ssTime.AutoSize = false;
            this.ssTime.Name = "ssTime";
            this.ssTime.Size = new System.Drawing.Size(80, 18);
            this.ssTime.Text = "0.00min";
            this.ssTime.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // ssProgress
            // 
            this.ssProgress.Name = "ssProgress";
            this.ssProgress.Size = new System.Drawing.Size(100, 17);
            // 
            // ssAction
            // 
            this.ssAction.AutoSize = false;
            this.ssAction.Name = "ssAction";
            this.ssAction.Size = new System.Drawing.Size(120, 18);
            this.ssAction.Text = "Action";
            // 
            // ssInfo
            // 
            this.ssInfo.Name = "ssInfo";
            this.ssInfo.Size = new System.Drawing.Size(507, 18);
            this.ssInfo.Spring = true;
            this.ssInfo.Text = "Info";
            this.ssInfo.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // bgwSS
            // 
            this.bgwSS.WorkerReportsProgress = true;
            this.bgwSS.WorkerSupportsCancellation = true;
            this.bgwSS.DoWork += new System.ComponentModel.DoWorkEventHandler(this.bgwSS_DoWork);
            this.bgwSS.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.bgwSS_RunWorkerCompleted);
            this.bgwSS.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.bgwSS_ProgressChanged);
            // 
            // expInfo
            // 
            this.expInfo.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.expInfo.Location = new System.Drawing.Point(23, 25);
            this.expInfo.Name = "expInfo";
            this.expInfo.Size = new System.Drawing.Size(512, 444);
            this.expInfo.TabIndex = 0;
            // 
            // sampleData
            // 
            this.sampleData.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.sampleData.Location = new System.Drawing.Point(17, 17);
            this.sampleData.Name = "sampleData";
            this.sampleData.ShowU20Play = false;
            this.sampleData.Size = new System.Drawing.Size(717, 488);
            this.sampleData.TabIndex = 0;
            // 
            // InstruFm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(984, 582);
            this.Controls.Add(this.ssMain);
            this.Controls.Add(this.pnlExpInfo);
            this.Controls.Add(this.pnlMtdFile);
            this.Controls.Add(this.tcMain);
            this.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Name = "InstruFm";
            this.Padding = new System.Windows.Forms.Padding(0, 4, 0, 0);
            this.Text = "ChannelForm";
            this.Load += new System.EventHandler(this.InstruFm_Load);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.InstruFm_FormClosing);
            this.tcMain.ResumeLayout(false);
            this.tpExpInfo.ResumeLayout(false);
            this.tpMethod.ResumeLayout(false);
            this.tcMethod.ResumeLayout(false);
            this.tpInsConfig.ResumeLayout(false);
            this.tpCompounds.ResumeLayout(false);
            this.tpCalculate.ResumeLayout(false);
            this.tpGraphOpt.ResumeLayout(false);
            this.tpReportEdit.ResumeLayout(false);
            this.tpSampleData.ResumeLayout(false);
            this.pnlMtdFile.ResumeLayout(false);
            this.pnlExpInfo.ResumeLayout(false);
            this.ssMain.ResumeLayout(false);
            this.ssMain.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.OpenFileDialog ofdMTD;
        private System.Windows.Forms.SaveFileDialog sfdMTD;
        private System.Windows.Forms.TabControl tcMain;
        private System.Windows.Forms.TabPage tpExpInfo;
        private System.Windows.Forms.TabPage tpMethod;
        private System.Windows.Forms.TabPage tpSampleData;
        private System.Windows.Forms.TabControl tcMethod;
        private System.Windows.Forms.TabPage tpInsConfig;
        private System.Windows.Forms.TabPage tpCompounds;
        private System.Windows.Forms.TabPage tpGraphOpt;
        private System.Windows.Forms.TabPage tpReportEdit;
        private Common.MethodUC.GraphOptUC graphOpt;
        private Common.MethodUC.ReportEditUC reportEdit;
        private System.Windows.Forms.TabPage tpCalculate;
        private Common.MethodUC.CalculateUC calculate;
        public System.Windows.Forms.Panel pnlMtdFile;
        private System.Windows.Forms.Button btnMethodSaveas;
        private System.Windows.Forms.Button btnMethodSave;
        private System.Windows.Forms.Button btnMethodOpen;
        private System.Windows.Forms.Button btnMethodNew;
        private System.Windows.Forms.Timer timer;
        public System.Windows.Forms.Panel pnlExpInfo;
        private System.Windows.Forms.Button btnExpInfoSaveas;
        private System.Windows.Forms.Button btnExpInfoSave;
        private System.Windows.Forms.Button btnExpInfoOpen;
        private System.Windows.Forms.Button btnExpInfoNew;
        public SampleDataUC sampleData;
        private System.Windows.Forms.StatusStrip ssMain;
        private System.Windows.Forms.ToolStripProgressBar ssProgress;
        private System.Windows.Forms.ToolStripStatusLabel ssAction;
        private System.Windows.Forms.ToolStripStatusLabel ssInfo;
        private System.ComponentModel.BackgroundWorker bgwSS;
        public Common.MethodUC.InsConfigUC insConfig;
        public Common.MethodUC.CompoundsUC compounds;
        private System.Windows.Forms.ToolStripStatusLabel ssSignal;
        private System.Windows.Forms.ToolStripStatusLabel ssTime;
        public ExpInfoUC expInfo;
        private System.Windows.Forms.ImageList ilMain;
    }
}
