namespace U2000on
{
    partial class LogFm
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LogFm));
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.tspbLog = new System.Windows.Forms.ToolStripProgressBar();
            this.ssAction = new System.Windows.Forms.ToolStripStatusLabel();
            this.ssInfo = new System.Windows.Forms.ToolStripStatusLabel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.pnlQuery = new System.Windows.Forms.Panel();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOK = new System.Windows.Forms.Button();
            this.lbTo = new System.Windows.Forms.Label();
            this.lbFrom = new System.Windows.Forms.Label();
            this.dtpTo = new System.Windows.Forms.DateTimePicker();
            this.dtpFrom = new System.Windows.Forms.DateTimePicker();
            this.gvLog = new System.Windows.Forms.DataGridView();
            this.clmDateTime = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.clmLogStyle = new System.Windows.Forms.DataGridViewImageColumn();
            this.clmUser = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.clmOperate = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.clmNote1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.clmNote2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.cmsLog = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.miRptPrint = new System.Windows.Forms.ToolStripMenuItem();
            this.miSample = new System.Windows.Forms.ToolStripMenuItem();
            this.tsMain = new System.Windows.Forms.ToolStrip();
            this.btnPrint = new System.Windows.Forms.ToolStripButton();
            this.btnInsConfig2 = new System.Windows.Forms.ToolStripButton();
            this.btnFile = new System.Windows.Forms.ToolStripButton();
            this.btnInsConfig = new System.Windows.Forms.ToolStripButton();
            this.btnRptPrint = new System.Windows.Forms.ToolStripButton();
            this.btnSample = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.btnQuery = new System.Windows.Forms.ToolStripButton();
            this.btnStop = new System.Windows.Forms.ToolStripButton();
            this.bgw = new System.ComponentModel.BackgroundWorker();
            this.statusStrip1.SuspendLayout();
            this.panel1.SuspendLayout();
            this.pnlQuery.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gvLog)).BeginInit();
            this.cmsLog.SuspendLayout();
            this.tsMain.SuspendLayout();
            this.SuspendLayout();
            // 
            // statusStrip1
            // 
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tspbLog,
            this.ssAction,
            this.ssInfo});
            this.statusStrip1.Location = new System.Drawing.Point(0, 709);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Size = new System.Drawing.Size(1103, 22);
            this.statusStrip1.TabIndex = 2;
            this.statusStrip1.Text = "statusStrip1";
            // 
            // tspbLog
            // 
            this.tspbLog.Name = "tspbLog";
            this.tspbLog.Size = new System.Drawing.Size(100, 16);
            // 
            // ssAction
            // 
            this.ssAction.AutoSize = false;
            this.ssAction.Name = "ssAction";
            this.ssAction.Size = new System.Drawing.Size(120, 17);
            this.ssAction.Text = "Action";
            // 
            // ssInfo
            // 
            this.ssInfo.Name = "ssInfo";
            this.ssInfo.Size = new System.Drawing.Size(866, 17);
            this.ssInfo.Spring = true;
            this.ssInfo.Text = "Info";
            this.ssInfo.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.pnlQuery);
            this.panel1.Controls.Add(this.gvLog);
            this.panel1.Controls.Add(this.tsMain);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Padding = new System.Windows.Forms.Padding(4);
            this.panel1.Size = new System.Drawing.Size(1103, 709);
            this.panel1.TabIndex = 3;
            // 
            // pnlQuery
            // 
            this.pnlQuery.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlQuery.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.pnlQuery.Controls.Add(this.btnCancel);
            this.pnlQuery.Controls.Add(this.btnOK);
            this.pnlQuery.Controls.Add(this.lbTo);
            this.pnlQuery.Controls.Add(this.lbFrom);
            this.pnlQuery.Controls.Add(this.dtpTo);
            this.pnlQuery.Controls.Add(this.dtpFrom);
            this.pnlQuery.Location = new System.Drawing.Point(616, 63);
            this.pnlQuery.Name = "pnlQuery";
            this.pnlQuery.Size = new System.Drawing.Size(318, 134);
            this.pnlQuery.TabIndex = 5;
            this.pnlQuery.Visible = false;
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(111, 90);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 26);
            this.btnCancel.TabIndex = 6;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnQuerys_Click);
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(210, 90);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 26);
            this.btnOK.TabIndex = 6;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnQuerys_Click);
            // 
            // lbTo
            // 
            this.lbTo.AutoSize = true;
            this.lbTo.Location = new System.Drawing.Point(15, 46);
            this.lbTo.Name = "lbTo";
            this.lbTo.Size = new System.Drawing.Size(22, 14);
            this.lbTo.TabIndex = 5;
            this.lbTo.Text = "To";
            // 
            // lbFrom
            // 
            this.lbFrom.AutoSize = true;
            this.lbFrom.Location = new System.Drawing.Point(15, 18);
            this.lbFrom.Name = "lbFrom";
            this.lbFrom.Size = new System.Drawing.Size(34, 14);
            this.lbFrom.TabIndex = 5;
            this.lbFrom.Text = "From";
            // 
            // dtpTo
            // 
            this.dtpTo.DropDownAlign = System.Windows.Forms.LeftRightAlignment.Right;
            this.dtpTo.Location = new System.Drawing.Point(70, 42);
            this.dtpTo.Name = "dtpTo";
            this.dtpTo.Size = new System.Drawing.Size(160, 22);
            this.dtpTo.TabIndex = 4;
            // 
            // dtpFrom
            // 
            this.dtpFrom.DropDownAlign = System.Windows.Forms.LeftRightAlignment.Right;
            this.dtpFrom.Location = new System.Drawing.Point(70, 14);
            this.dtpFrom.Name = "dtpFrom";
            this.dtpFrom.Size = new System.Drawing.Size(160, 22);
            this.dtpFrom.TabIndex = 4;
            // 
            // gvLog
            // 
            this.gvLog.AllowUserToAddRows = false;
            this.gvLog.AllowUserToDeleteRows = false;
            this.gvLog.AllowUserToResizeRows = false;
            this.gvLog.BorderStyle = System.Windows.Forms.BorderStyle.None;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.gvLog.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.gvLog.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.gvLog.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.clmDateTime,
            this.clmLogStyle,
            this.clmUser,
            this.clmOperate,
            this.clmNote1,
            this.clmNote2});
            this.gvLog.ContextMenuStrip = this.cmsLog;
            this.gvLog.Location = new System.Drawing.Point(12, 79);
            this.gvLog.Name = "gvLog";
            this.gvLog.ReadOnly = true;
            this.gvLog.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            this.gvLog.RowTemplate.Height = 23;
            this.gvLog.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.gvLog.Size = new System.Drawing.Size(416, 266);
            this.gvLog.TabIndex = 6;
            this.gvLog.Sorted += new System.EventHandler(this.gvLog_Sorted);
            // 
            // clmDateTime
            // 
            this.clmDateTime.HeaderText = "DateTime";
            this.clmDateTime.Name = "clmDateTime";
            this.clmDateTime.ReadOnly = true;
            this.clmDateTime.Width = 200;
            // 
            // clmLogStyle
            // 
            this.clmLogStyle.HeaderText = "LogStyle";
            this.clmLogStyle.Name = "clmLogStyle";
            this.clmLogStyle.ReadOnly = true;
            this.clmLogStyle.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.clmLogStyle.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            // 
            // clmUser
            // 
            this.clmUser.HeaderText = "User";
            this.clmUser.Name = "clmUser";
            this.clmUser.ReadOnly = true;
            // 
            // clmOperate
            // 
            this.clmOperate.HeaderText = "Operate";
            this.clmOperate.Name = "clmOperate";
            this.clmOperate.ReadOnly = true;
            this.clmOperate.Width = 120;
            // 
            // clmNote1
            // 
            this.clmNote1.HeaderText = "Note1";
            this.clmNote1.Name = "clmNote1";
            this.clmNote1.ReadOnly = true;
            this.clmNote1.Width = 120;
            // 
            // clmNote2
            // 
            this.clmNote2.HeaderText = "Note2";
            this.clmNote2.Name = "clmNote2";
            this.clmNote2.ReadOnly = true;
            this.clmNote2.Width = 400;
            // 
            // cmsLog
            // 
            this.cmsLog.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.miRptPrint,
            this.miSample});
            this.cmsLog.Name = "cmsLog";
            this.cmsLog.Size = new System.Drawing.Size(123, 48);
            this.cmsLog.Opened += new System.EventHandler(this.cmsLog_Opened);
            // 
            // miRptPrint
            // 
            this.miRptPrint.Name = "miRptPrint";
            this.miRptPrint.Size = new System.Drawing.Size(122, 22);
            this.miRptPrint.Text = "RptPrint";
            this.miRptPrint.Click += new System.EventHandler(this.miLog_Click);
            // 
            // miSample
            // 
            this.miSample.Name = "miSample";
            this.miSample.Size = new System.Drawing.Size(122, 22);
            this.miSample.Text = "Sample";
            this.miSample.Click += new System.EventHandler(this.miLog_Click);
            // 
            // tsMain
            // 
            this.tsMain.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.tsMain.ImageScalingSize = new System.Drawing.Size(32, 32);
            this.tsMain.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.btnPrint,
            this.btnInsConfig2,
            this.btnFile,
            this.btnInsConfig,
            this.btnRptPrint,
            this.btnSample,
            this.toolStripSeparator1,
            this.btnQuery,
            this.btnStop});
            this.tsMain.Location = new System.Drawing.Point(4, 4);
            this.tsMain.Name = "tsMain";
            this.tsMain.Size = new System.Drawing.Size(1095, 56);
            this.tsMain.TabIndex = 2;
            this.tsMain.Text = "toolStrip1";
            this.tsMain.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.tsMain_ItemClicked);
            // 
            // btnPrint
            // 
            this.btnPrint.AutoSize = false;
            this.btnPrint.Image = ((System.Drawing.Image)(resources.GetObject("btnPrint.Image")));
            this.btnPrint.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnPrint.Margin = new System.Windows.Forms.Padding(4, 1, 0, 2);
            this.btnPrint.Name = "btnPrint";
            this.btnPrint.Size = new System.Drawing.Size(60, 53);
            this.btnPrint.Text = "Print";
            this.btnPrint.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            // 
            // btnInsConfig2
            // 
            this.btnInsConfig2.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.btnInsConfig2.AutoSize = false;
            this.btnInsConfig2.Checked = true;
            this.btnInsConfig2.CheckState = System.Windows.Forms.CheckState.Checked;
            this.btnInsConfig2.Image = ((System.Drawing.Image)(resources.GetObject("btnInsConfig2.Image")));
            this.btnInsConfig2.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnInsConfig2.Margin = new System.Windows.Forms.Padding(4, 1, 0, 2);
            this.btnInsConfig2.Name = "btnInsConfig2";
            this.btnInsConfig2.Size = new System.Drawing.Size(60, 53);
            this.btnInsConfig2.Text = "InsConfig2";
            this.btnInsConfig2.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.btnInsConfig2.Visible = false;
            // 
            // btnFile
            // 
            this.btnFile.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.btnFile.AutoSize = false;
            this.btnFile.Checked = true;
            this.btnFile.CheckState = System.Windows.Forms.CheckState.Checked;
            this.btnFile.Image = ((System.Drawing.Image)(resources.GetObject("btnFile.Image")));
            this.btnFile.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnFile.Margin = new System.Windows.Forms.Padding(4, 1, 0, 2);
            this.btnFile.Name = "btnFile";
            this.btnFile.Size = new System.Drawing.Size(60, 53);
            this.btnFile.Text = "File";
            this.btnFile.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            // 
            // btnInsConfig
            // 
            this.btnInsConfig.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.btnInsConfig.AutoSize = false;
            this.btnInsConfig.Checked = true;
            this.btnInsConfig.CheckState = System.Windows.Forms.CheckState.Checked;
            this.btnInsConfig.Image = ((System.Drawing.Image)(resources.GetObject("btnInsConfig.Image")));
            this.btnInsConfig.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnInsConfig.Margin = new System.Windows.Forms.Padding(4, 1, 0, 2);
            this.btnInsConfig.Name = "btnInsConfig";
            this.btnInsConfig.Size = new System.Drawing.Size(60, 53);
            this.btnInsConfig.Text = "InsConfig";
            this.btnInsConfig.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            // 
            // btnRptPrint
            // 
            this.btnRptPrint.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.btnRptPrint.AutoSize = false;
            this.btnRptPrint.Checked = true;
            this.btnRptPrint.CheckState = System.Windows.Forms.CheckState.Checked;
            this.btnRptPrint.Image = ((System.Drawing.Image)(resources.GetObject("btnRptPrint.Image")));
            this.btnRptPrint.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnRptPrint.Margin = new System.Windows.Forms.Padding(4, 1, 0, 2);
            this.btnRptPrint.Name = "btnRptPrint";
            this.btnRptPrint.Size = new System.Drawing.Size(60, 53);
            this.btnRptPrint.Text = "RptPrint";
            this.btnRptPrint.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            // 
            // btnSample
            // 
            this.btnSample.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.btnSample.AutoSize = false;
            this.btnSample.Checked = true;
            this.btnSample.CheckState = System.Windows.Forms.CheckState.Checked;
            this.btnSample.Image = ((System.Drawing.Image)(resources.GetObject("btnSample.Image")));
            this.btnSample.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnSample.Margin = new System.Windows.Forms.Padding(2, 1, 0, 2);
            this.btnSample.Name = "btnSample";
            this.btnSample.Size = new System.Drawing.Size(60, 53);
            this.btnSample.Text = "Sample";
            this.btnSample.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 56);
            // 
            // btnQuery
            // 
            this.btnQuery.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.btnQuery.AutoSize = false;
            this.btnQuery.Image = ((System.Drawing.Image)(resources.GetObject("btnQuery.Image")));
            this.btnQuery.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnQuery.Name = "btnQuery";
            this.btnQuery.Size = new System.Drawing.Size(60, 53);
            this.btnQuery.Text = "Query";
            this.btnQuery.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            // 
            // btnStop
            // 
            this.btnStop.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.btnStop.AutoSize = false;
            this.btnStop.Image = ((System.Drawing.Image)(resources.GetObject("btnStop.Image")));
            this.btnStop.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnStop.Name = "btnStop";
            this.btnStop.Size = new System.Drawing.Size(60, 53);
            this.btnStop.Text = "Stop";
            this.btnStop.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            // 
            // bgw
            // 
            this.bgw.WorkerReportsProgress = true;
            this.bgw.WorkerSupportsCancellation = true;
            this.bgw.DoWork += new System.ComponentModel.DoWorkEventHandler(this.bgw_DoWork);
            this.bgw.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.bgw_RunWorkerCompleted);
            this.bgw.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.bgw_ProgressChanged);
            // 
            // LogFm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1103, 731);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.statusStrip1);
            this.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.KeyPreview = true;
            this.Name = "LogFm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "LogFm";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.LogFm_FormClosing);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.LogFm_KeyDown);
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.pnlQuery.ResumeLayout(false);
            this.pnlQuery.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gvLog)).EndInit();
            this.cmsLog.ResumeLayout(false);
            this.tsMain.ResumeLayout(false);
            this.tsMain.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.StatusStrip statusStrip1;
        private System.Windows.Forms.ToolStripProgressBar tspbLog;
        private System.Windows.Forms.ToolStripStatusLabel ssAction;
        private System.Windows.Forms.ToolStripStatusLabel ssInfo;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.ToolStrip tsMain;
        private System.Windows.Forms.ToolStripButton btnPrint;
        private System.Windows.Forms.ToolStripButton btnQuery;
        private System.Windows.Forms.ToolStripButton btnInsConfig2;
        private System.Windows.Forms.ToolStripButton btnFile;
        private System.Windows.Forms.ToolStripButton btnRptPrint;
        private System.Windows.Forms.ToolStripButton btnSample;
        private System.Windows.Forms.DateTimePicker dtpFrom;
        private System.Windows.Forms.Panel pnlQuery;
        private System.Windows.Forms.Label lbTo;
        private System.Windows.Forms.Label lbFrom;
        private System.Windows.Forms.DateTimePicker dtpTo;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.DataGridView gvLog;
        private System.ComponentModel.BackgroundWorker bgw;
        private System.Windows.Forms.ToolStripButton btnStop;
        private System.Windows.Forms.ContextMenuStrip cmsLog;
        private System.Windows.Forms.ToolStripMenuItem miRptPrint;
        private System.Windows.Forms.DataGridViewTextBoxColumn clmDateTime;
        private System.Windows.Forms.DataGridViewImageColumn clmLogStyle;
        private System.Windows.Forms.DataGridViewTextBoxColumn clmUser;
        private System.Windows.Forms.DataGridViewTextBoxColumn clmOperate;
        private System.Windows.Forms.DataGridViewTextBoxColumn clmNote1;
        private System.Windows.Forms.DataGridViewTextBoxColumn clmNote2;
        private System.Windows.Forms.ToolStripMenuItem miSample;
        private System.Windows.Forms.ToolStripButton btnInsConfig;
    }
}
