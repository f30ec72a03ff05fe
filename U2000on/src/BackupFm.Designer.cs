namespace U2000on
{
    partial class BackupFm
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
            System.Windows.Forms.DataGridViewCellStyle headerStyle = new System.Windows.Forms.DataGridViewCellStyle();
            this.tbTarget = new System.Windows.Forms.TextBox();
            this.tbFolder = new System.Windows.Forms.TextBox();
            this.cbAutoBackup = new System.Windows.Forms.CheckBox();
            this.bgw = new System.ComponentModel.BackgroundWorker();
            this.label1 = new System.Windows.Forms.Label();
            this.lbKey = new System.Windows.Forms.Label();
            this.tbKey = new System.Windows.Forms.TextBox();
            this.lbTestV = new System.Windows.Forms.Label();
            this.btnTest = new System.Windows.Forms.Button();
            this.lbStatus = new System.Windows.Forms.Label();
            this.pb = new System.Windows.Forms.ProgressBar();
            this.cms = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.miClearInfo = new System.Windows.Forms.ToolStripMenuItem();
            this.gv = new Common.DragGridView();
            this.clmFileDate = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.clmFile = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.clmInfo = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.gbFolder = new System.Windows.Forms.GroupBox();
            this.gbTarget = new System.Windows.Forms.GroupBox();
            this.lbTest = new System.Windows.Forms.Label();
            this.bgwTest = new System.ComponentModel.BackgroundWorker();
            this.cms.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gv)).BeginInit();
            this.gbFolder.SuspendLayout();
            this.gbTarget.SuspendLayout();
            this.SuspendLayout();
            // 
            // tbTarget
            // 
            this.tbTarget.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tbTarget.Location = new System.Drawing.Point(53, 20);
            this.tbTarget.Name = "tbTarget";
            this.tbTarget.Size = new System.Drawing.Size(187, 22);
            this.tbTarget.TabIndex = 1;
            this.tbTarget.Text = "127.0.0.1";
            // 
            // tbFolder
            // 
            this.tbFolder.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tbFolder.Location = new System.Drawing.Point(14, 20);
            this.tbFolder.Name = "tbFolder";
            this.tbFolder.Size = new System.Drawing.Size(326, 22);
            this.tbFolder.TabIndex = 1;
            // 
            // cbAutoBackup
            // 
            this.cbAutoBackup.AutoSize = true;
            this.cbAutoBackup.Location = new System.Drawing.Point(17, 96);
            this.cbAutoBackup.Name = "cbAutoBackup";
            this.cbAutoBackup.Size = new System.Drawing.Size(92, 18);
            this.cbAutoBackup.TabIndex = 0;
            this.cbAutoBackup.Text = "AutoBackup";
            this.cbAutoBackup.UseVisualStyleBackColor = true;
            this.cbAutoBackup.Click += new System.EventHandler(this.cbAutoBackup_Click);
            // 
            // bgw
            // 
            this.bgw.WorkerReportsProgress = true;
            this.bgw.WorkerSupportsCancellation = true;
            this.bgw.DoWork += new System.ComponentModel.DoWorkEventHandler(this.bgw_DoWork);
            this.bgw.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.bgw_ProgressChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(11, 23);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(45, 14);
            this.label1.TabIndex = 8;
            this.label1.Text = "http://";
            // 
            // lbKey
            // 
            this.lbKey.AutoSize = true;
            this.lbKey.Location = new System.Drawing.Point(13, 51);
            this.lbKey.Name = "lbKey";
            this.lbKey.Size = new System.Drawing.Size(27, 14);
            this.lbKey.TabIndex = 0;
            this.lbKey.Text = "Key";
            // 
            // tbKey
            // 
            this.tbKey.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tbKey.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.tbKey.Location = new System.Drawing.Point(98, 47);
            this.tbKey.Name = "tbKey";
            this.tbKey.Size = new System.Drawing.Size(242, 22);
            this.tbKey.TabIndex = 1;
            // 
            // lbTestV
            // 
            this.lbTestV.AutoSize = true;
            this.lbTestV.Location = new System.Drawing.Point(95, 79);
            this.lbTestV.Name = "lbTestV";
            this.lbTestV.Size = new System.Drawing.Size(40, 14);
            this.lbTestV.TabIndex = 0;
            this.lbTestV.Text = "TestV";
            // 
            // btnTest
            // 
            this.btnTest.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnTest.Location = new System.Drawing.Point(266, 73);
            this.btnTest.Name = "btnTest";
            this.btnTest.Size = new System.Drawing.Size(74, 26);
            this.btnTest.TabIndex = 9;
            this.btnTest.Text = "Test";
            this.btnTest.UseVisualStyleBackColor = true;
            this.btnTest.Click += new System.EventHandler(this.btnTest_Click);
            // 
            // lbStatus
            // 
            this.lbStatus.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lbStatus.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lbStatus.Location = new System.Drawing.Point(116, 263);
            this.lbStatus.Name = "lbStatus";
            this.lbStatus.Size = new System.Drawing.Size(489, 48);
            this.lbStatus.TabIndex = 10;
            this.lbStatus.Text = "Status";
            // 
            // pb
            // 
            this.pb.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pb.Location = new System.Drawing.Point(10, 263);
            this.pb.Name = "pb";
            this.pb.Size = new System.Drawing.Size(94, 23);
            this.pb.TabIndex = 11;
            // 
            // cms
            // 
            this.cms.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.miClearInfo});
            this.cms.Name = "cms";
            this.cms.Size = new System.Drawing.Size(130, 26);
            // 
            // miClearInfo
            // 
            this.miClearInfo.Name = "miClearInfo";
            this.miClearInfo.Size = new System.Drawing.Size(129, 22);
            this.miClearInfo.Text = "ClearInfo";
            this.miClearInfo.Click += new System.EventHandler(this.miClearInfo_Click);
            // 
            // gv
            // 
            this.gv.AllowUserToAddRows = false;
            this.gv.AllowUserToResizeRows = false;
            this.gv.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.gv.BorderStyle = System.Windows.Forms.BorderStyle.None;
            headerStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            headerStyle.BackColor = System.Drawing.SystemColors.Control;
            headerStyle.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            headerStyle.ForeColor = System.Drawing.SystemColors.WindowText;
            headerStyle.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            headerStyle.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            headerStyle.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.gv.ColumnHeadersDefaultCellStyle = headerStyle;
            this.gv.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.gv.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.clmFileDate,
            this.clmFile,
            this.clmInfo});
            this.gv.ContextMenuStrip = this.cms;
            this.gv.Location = new System.Drawing.Point(5, 123);
            this.gv.Name = "gv";
            this.gv.ReadOnly = true;
            this.gv.RowHeadersVisible = false;
            this.gv.RowHeadersWidth = 10;
            this.gv.RowTemplate.Height = 23;
            this.gv.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.gv.Size = new System.Drawing.Size(607, 134);
            this.gv.TabIndex = 3;
            this.gv.UserDeletingRow += new System.Windows.Forms.DataGridViewRowCancelEventHandler(this.gv_UserDeletingRow);
            // 
            // clmFileDate
            // 
            this.clmFileDate.HeaderText = "FileDate";
            this.clmFileDate.Name = "clmFileDate";
            this.clmFileDate.ReadOnly = true;
            this.clmFileDate.Width = 130;
            // 
            // clmFile
            // 
            this.clmFile.HeaderText = "File";
            this.clmFile.Name = "clmFile";
            this.clmFile.ReadOnly = true;
            this.clmFile.Width = 180;
            // 
            // clmInfo
            // 
            this.clmInfo.HeaderText = "Info";
            this.clmInfo.Name = "clmInfo";
            this.clmInfo.ReadOnly = true;
            this.clmInfo.Width = 270;
            // 
            // gbFolder
            // 
            this.gbFolder.Controls.Add(this.lbTest);
            this.gbFolder.Controls.Add(this.tbFolder);
            this.gbFolder.Controls.Add(this.lbKey);
            this.gbFolder.Controls.Add(this.tbKey);
            this.gbFolder.Controls.Add(this.btnTest);
            this.gbFolder.Controls.Add(this.lbTestV);
            this.gbFolder.Location = new System.Drawing.Point(261, 11);
            this.gbFolder.Name = "gbFolder";
            this.gbFolder.Size = new System.Drawing.Size(350, 106);
            this.gbFolder.TabIndex = 12;
            this.gbFolder.TabStop = false;
            this.gbFolder.Text = "Folder";
            // 
            // gbTarget
            // 
            this.gbTarget.Controls.Add(this.tbTarget);
            this.gbTarget.Controls.Add(this.label1);
            this.gbTarget.Location = new System.Drawing.Point(5, 11);
            this.gbTarget.Name = "gbTarget";
            this.gbTarget.Size = new System.Drawing.Size(250, 50);
            this.gbTarget.TabIndex = 13;
            this.gbTarget.TabStop = false;
            this.gbTarget.Text = "Target";
            // 
            // lbTest
            // 
            this.lbTest.AutoSize = true;
            this.lbTest.Location = new System.Drawing.Point(13, 79);
            this.lbTest.Name = "lbTest";
            this.lbTest.Size = new System.Drawing.Size(32, 14);
            this.lbTest.TabIndex = 10;
            this.lbTest.Text = "Test";
            // 
            // bgwTest
            // 
            this.bgwTest.DoWork += new System.ComponentModel.DoWorkEventHandler(this.bgwTest_DoWork);
            this.bgwTest.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.bgwTest_RunWorkerCompleted);
            // 
            // BackupFm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(617, 317);
            this.Controls.Add(this.gbTarget);
            this.Controls.Add(this.gbFolder);
            this.Controls.Add(this.pb);
            this.Controls.Add(this.lbStatus);
            this.Controls.Add(this.cbAutoBackup);
            this.Controls.Add(this.gv);
            this.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.Name = "BackupFm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "BackupFm";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.BackupFm_FormClosing);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.BackupFm_KeyDown);
            this.cms.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gv)).EndInit();
            this.gbFolder.ResumeLayout(false);
            this.gbFolder.PerformLayout();
            this.gbTarget.ResumeLayout(false);
            this.gbTarget.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion

        private System.Windows.Forms.TextBox tbTarget;
        private System.Windows.Forms.TextBox tbFolder;
        private Common.DragGridView gv;
        public System.Windows.Forms.CheckBox cbAutoBackup;
        private System.ComponentModel.BackgroundWorker bgw;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.DataGridViewTextBoxColumn clmFileDate;
        private System.Windows.Forms.DataGridViewTextBoxColumn clmFile;
        private System.Windows.Forms.DataGridViewTextBoxColumn clmInfo;
        private System.Windows.Forms.Label lbKey;
        private System.Windows.Forms.TextBox tbKey;
        private System.Windows.Forms.Label lbTestV;
        private System.Windows.Forms.Button btnTest;
        private System.Windows.Forms.Label lbStatus;
        private System.Windows.Forms.ProgressBar pb;
        private System.Windows.Forms.ContextMenuStrip cms;
        private System.Windows.Forms.ToolStripMenuItem miClearInfo;
        private System.Windows.Forms.GroupBox gbFolder;
        private System.Windows.Forms.GroupBox gbTarget;
        private System.Windows.Forms.Label lbTest;
        private System.ComponentModel.BackgroundWorker bgwTest;
    }
}
