namespace Quavivan
{
    partial class InstallQualifyFm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            this.bgw = new System.ComponentModel.BackgroundWorker();
            this.pnlShow = new System.Windows.Forms.Panel();
            this.gvFiles = new System.Windows.Forms.DataGridView();
            this.clmFile = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.clmPath = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.clmVersion = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.clmSize = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.clmDate = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.clmResult = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.cmsFm = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.miPrint = new System.Windows.Forms.ToolStripMenuItem();
            this.splitter1 = new System.Windows.Forms.Splitter();
            this.gvSummary = new System.Windows.Forms.DataGridView();
            this.clmItem = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.clmValue = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.pnlCreateIQ = new System.Windows.Forms.Panel();
            this.btnCreateIQ = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.pnlWait = new System.Windows.Forms.Panel();
            this.label2 = new System.Windows.Forms.Label();
            this.ssIQ = new System.Windows.Forms.StatusStrip();
            this.tspbIQ = new System.Windows.Forms.ToolStripProgressBar();
            this.tsslbIQ = new System.Windows.Forms.ToolStripStatusLabel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.label3 = new System.Windows.Forms.Label();
            this.pnlShow.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gvFiles)).BeginInit();
            this.cmsFm.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gvSummary)).BeginInit();
            this.pnlCreateIQ.SuspendLayout();
            this.pnlWait.SuspendLayout();
            this.ssIQ.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // bgw
            // 
            this.bgw.WorkerReportsProgress = true;
            this.bgw.WorkerSupportsCancellation = true;
            this.bgw.DoWork += new System.ComponentModel.DoWorkEventHandler(this.bgw_DoWork);
            this.bgw.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.bgw_RunWorkerCompleted);
            this.bgw.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.bgw_ProgressChanged);
            // 
            // pnlShow
            // 
            this.pnlShow.Controls.Add(this.gvFiles);
            this.pnlShow.Controls.Add(this.splitter1);
            this.pnlShow.Controls.Add(this.gvSummary);
            this.pnlShow.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlShow.Location = new System.Drawing.Point(10, 210);
            this.pnlShow.Name = "pnlShow";
            this.pnlShow.Size = new System.Drawing.Size(862, 430);
            this.pnlShow.TabIndex = 3;
            // 
            // gvFiles
            // 
            this.gvFiles.AllowUserToAddRows = false;
            this.gvFiles.AllowUserToDeleteRows = false;
            this.gvFiles.AllowUserToResizeRows = false;
            this.gvFiles.BackgroundColor = System.Drawing.Color.White;
            this.gvFiles.BorderStyle = System.Windows.Forms.BorderStyle.None;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.gvFiles.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.gvFiles.ColumnHeadersHeight = 24;
            this.gvFiles.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.gvFiles.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.clmFile,
            this.clmPath,
            this.clmVersion,
            this.clmSize,
            this.clmDate,
            this.clmResult});
            this.gvFiles.ContextMenuStrip = this.cmsFm;
            this.gvFiles.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gvFiles.Location = new System.Drawing.Point(0, 221);
            this.gvFiles.Name = "gvFiles";
            this.gvFiles.ReadOnly = true;
            this.gvFiles.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            this.gvFiles.RowTemplate.Height = 23;
            this.gvFiles.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.gvFiles.ShowCellToolTips = false;
            this.gvFiles.Size = new System.Drawing.Size(862, 209);
            this.gvFiles.TabIndex = 3;
            // 
            // clmFile
            // 
            this.clmFile.HeaderText = "File";
            this.clmFile.Name = "clmFile";
            this.clmFile.ReadOnly = true;
            this.clmFile.Width = 160;
            // 
            // clmPath
            // 
            this.clmPath.HeaderText = "Path";
            this.clmPath.Name = "clmPath";
            this.clmPath.ReadOnly = true;
            this.clmPath.Width = 260;
            // 
            // clmVersion
            // 
            this.clmVersion.HeaderText = "Version";
            this.clmVersion.Name = "clmVersion";
            this.clmVersion.ReadOnly = true;
            // 
            // clmSize
            // 
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.clmSize.DefaultCellStyle = dataGridViewCellStyle2;
            this.clmSize.HeaderText = "Size";
            this.clmSize.Name = "clmSize";
            this.clmSize.ReadOnly = true;
            // 
            // clmDate
            // 
            this.clmDate.HeaderText = "Date";
            this.clmDate.Name = "clmDate";
            this.clmDate.ReadOnly = true;
            // 
            // clmResult
            // 
            this.clmResult.HeaderText = "Result";
            this.clmResult.Name = "clmResult";
            this.clmResult.ReadOnly = true;
            // 
            // cmsFm
            // 
            this.cmsFm.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.miPrint});
            this.cmsFm.Name = "cmsFm";
            this.cmsFm.Size = new System.Drawing.Size(103, 26);
            // 
            // miPrint
            // 
            this.miPrint.Name = "miPrint";
            this.miPrint.Size = new System.Drawing.Size(102, 22);
            this.miPrint.Text = "Print";
            this.miPrint.Click += new System.EventHandler(this.cmsFm_Click);
            // 
            // splitter1
            // 
            this.splitter1.Dock = System.Windows.Forms.DockStyle.Top;
            this.splitter1.Location = new System.Drawing.Point(0, 213);
            this.splitter1.Name = "splitter1";
            this.splitter1.Size = new System.Drawing.Size(862, 8);
            this.splitter1.TabIndex = 2;
            this.splitter1.TabStop = false;
            // 
            // gvSummary
            // 
            this.gvSummary.AllowUserToAddRows = false;
            this.gvSummary.AllowUserToDeleteRows = false;
            this.gvSummary.AllowUserToResizeRows = false;
            this.gvSummary.BackgroundColor = System.Drawing.Color.White;
            this.gvSummary.BorderStyle = System.Windows.Forms.BorderStyle.None;
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.gvSummary.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle3;
            this.gvSummary.ColumnHeadersHeight = 26;
            this.gvSummary.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.gvSummary.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.clmItem,
            this.clmValue});
            this.gvSummary.ContextMenuStrip = this.cmsFm;
            this.gvSummary.Dock = System.Windows.Forms.DockStyle.Top;
            this.gvSummary.Location = new System.Drawing.Point(0, 0);
            this.gvSummary.Name = "gvSummary";
            this.gvSummary.ReadOnly = true;
            this.gvSummary.RowHeadersVisible = false;
            this.gvSummary.RowTemplate.Height = 23;
            this.gvSummary.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.gvSummary.ShowCellToolTips = false;
            this.gvSummary.Size = new System.Drawing.Size(862, 213);
            this.gvSummary.TabIndex = 1;
            // 
            // clmItem
            // 
            this.clmItem.HeaderText = "Item";
            this.clmItem.Name = "clmItem";
            this.clmItem.ReadOnly = true;
            this.clmItem.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.clmItem.Width = 180;
            // 
            // clmValue
            // 
            this.clmValue.HeaderText = "Value";
            this.clmValue.Name = "clmValue";
            this.clmValue.ReadOnly = true;
            this.clmValue.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.clmValue.Width = 280;
            // 
            // pnlCreateIQ
            // 
            this.pnlCreateIQ.Controls.Add(this.label3);
            this.pnlCreateIQ.Controls.Add(this.btnCreateIQ);
            this.pnlCreateIQ.Controls.Add(this.label1);
            this.pnlCreateIQ.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlCreateIQ.Location = new System.Drawing.Point(10, 10);
            this.pnlCreateIQ.Name = "pnlCreateIQ";
            this.pnlCreateIQ.Size = new System.Drawing.Size(862, 100);
            this.pnlCreateIQ.TabIndex = 4;
            // 
            // btnCreateIQ
            // 
            this.btnCreateIQ.Location = new System.Drawing.Point(618, 31);
            this.btnCreateIQ.Name = "btnCreateIQ";
            this.btnCreateIQ.Size = new System.Drawing.Size(91, 30);
            this.btnCreateIQ.TabIndex = 1;
            this.btnCreateIQ.Text = "CreateIQ";
            this.btnCreateIQ.UseVisualStyleBackColor = true;
            this.btnCreateIQ.Click += new System.EventHandler(this.btnCreateIQ_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(29, 31);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(38, 14);
            this.label1.TabIndex = 0;
            this.label1.Text = "label1";
            // 
            // pnlWait
            // 
            this.pnlWait.Controls.Add(this.label2);
            this.pnlWait.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlWait.Location = new System.Drawing.Point(10, 110);
            this.pnlWait.Name = "pnlWait";
            this.pnlWait.Size = new System.Drawing.Size(862, 100);
            this.pnlWait.TabIndex = 4;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(29, 36);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(38, 14);
            this.label2.TabIndex = 0;
            this.label2.Text = "label1";
            // 
            // ssIQ
            // 
            this.ssIQ.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tspbIQ,
            this.tsslbIQ});
            this.ssIQ.Location = new System.Drawing.Point(0, 650);
            this.ssIQ.Name = "ssIQ";
            this.ssIQ.Size = new System.Drawing.Size(882, 22);
            this.ssIQ.TabIndex = 5;
            this.ssIQ.Text = "statusStrip1";
            // 
            // tspbIQ
            // 
            this.tspbIQ.Name = "tspbIQ";
            this.tspbIQ.Size = new System.Drawing.Size(100, 16);
            // 
            // tsslbIQ
            // 
            this.tsslbIQ.Name = "tsslbIQ";
            this.tsslbIQ.Size = new System.Drawing.Size(22, 17);
            this.tsslbIQ.Text = "IQ";
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.pnlShow);
            this.panel1.Controls.Add(this.pnlWait);
            this.panel1.Controls.Add(this.pnlCreateIQ);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Padding = new System.Windows.Forms.Padding(10);
            this.panel1.Size = new System.Drawing.Size(882, 650);
            this.panel1.TabIndex = 6;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(572, 64);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(151, 14);
            this.label3.TabIndex = 2;
            this.label3.Text = "(创建时,先删除\"示例.DLL\")";
            // 
            // InstallQualifyFm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(882, 672);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.ssIQ);
            this.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.KeyPreview = true;
            this.Name = "InstallQualifyFm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "InstallQualifyFm";
            this.Load += new System.EventHandler(this.InstallQualifyFm_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.InstallQualifyFm_KeyDown);
            this.pnlShow.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gvFiles)).EndInit();
            this.cmsFm.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gvSummary)).EndInit();
            this.pnlCreateIQ.ResumeLayout(false);
            this.pnlCreateIQ.PerformLayout();
            this.pnlWait.ResumeLayout(false);
            this.pnlWait.PerformLayout();
            this.ssIQ.ResumeLayout(false);
            this.ssIQ.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.ComponentModel.BackgroundWorker bgw;
        public System.Windows.Forms.DataGridView gvSummary;
        private System.Windows.Forms.Panel pnlShow;
        private System.Windows.Forms.Splitter splitter1;
        public System.Windows.Forms.DataGridView gvFiles;
        private System.Windows.Forms.Panel pnlCreateIQ;
        private System.Windows.Forms.Panel pnlWait;
        private System.Windows.Forms.Button btnCreateIQ;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.DataGridViewTextBoxColumn clmItem;
        private System.Windows.Forms.DataGridViewTextBoxColumn clmValue;
        private System.Windows.Forms.DataGridViewTextBoxColumn clmFile;
        private System.Windows.Forms.DataGridViewTextBoxColumn clmPath;
        private System.Windows.Forms.DataGridViewTextBoxColumn clmVersion;
        private System.Windows.Forms.DataGridViewTextBoxColumn clmSize;
        private System.Windows.Forms.DataGridViewTextBoxColumn clmDate;
        private System.Windows.Forms.DataGridViewTextBoxColumn clmResult;
        private System.Windows.Forms.ContextMenuStrip cmsFm;
        private System.Windows.Forms.ToolStripMenuItem miPrint;
        private System.Windows.Forms.StatusStrip ssIQ;
        private System.Windows.Forms.ToolStripProgressBar tspbIQ;
        private System.Windows.Forms.ToolStripStatusLabel tsslbIQ;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label label3;


    }
}
