/*
 * Lists a backup server's folder over HTTP in a grid, downloads the ticked files one at a time
 * into a local folder, deletes marked files, changes the server key, and hands downloaded files to
 * OnOpenFile. Listing and downloading each run on a BackgroundWorker, and only one of them may run
 * at a time. The download worker and the UI thread share the Current row: PickNext claims a row,
 * and the progress handler releases it through reset_current after writing the outcome into Info.
 * Info is also the row's "done" flag, so each listing downloads a row at most once.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
namespace Quavivan {
    public class ViewOriginalUC : UserControl {

        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 组件设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要修改
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            this.panel1 = new System.Windows.Forms.Panel();
            this.gbTarget = new System.Windows.Forms.GroupBox();
            this.cbTarget = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.gbFolder = new System.Windows.Forms.GroupBox();
            this.cbFolder = new System.Windows.Forms.ComboBox();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tpQuery = new System.Windows.Forms.TabPage();
            this.cbIncludeSub = new System.Windows.Forms.CheckBox();
            this.btnDelete = new System.Windows.Forms.Button();
            this.cbFilter = new System.Windows.Forms.ComboBox();
            this.lbDateTo = new System.Windows.Forms.Label();
            this.tbKey = new System.Windows.Forms.TextBox();
            this.lbDateFrom = new System.Windows.Forms.Label();
            this.lbKey = new System.Windows.Forms.Label();
            this.lbFilter = new System.Windows.Forms.Label();
            this.btnQuery = new System.Windows.Forms.Button();
            this.dtpDateFrom = new System.Windows.Forms.DateTimePicker();
            this.dtpDateTo = new System.Windows.Forms.DateTimePicker();
            this.tpModifyKey = new System.Windows.Forms.TabPage();
            this.btnModify = new System.Windows.Forms.Button();
            this.tbNewKey2 = new System.Windows.Forms.TextBox();
            this.lbNewKey2 = new System.Windows.Forms.Label();
            this.tbNewKey = new System.Windows.Forms.TextBox();
            this.lbNewKey = new System.Windows.Forms.Label();
            this.tbOldKey = new System.Windows.Forms.TextBox();
            this.lbOldKey = new System.Windows.Forms.Label();
            this.lbStatus = new System.Windows.Forms.Label();
            this.btnDownload = new System.Windows.Forms.Button();
            this.btnInvert = new System.Windows.Forms.Button();
            this.btnSelectAll = new System.Windows.Forms.Button();
            this.btnDownFolder = new System.Windows.Forms.Button();
            this.lbDownFolderV = new System.Windows.Forms.Label();
            this.lbDownFolder = new System.Windows.Forms.Label();
            this.gvFiles = new System.Windows.Forms.DataGridView();
            this.clmFileName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.clmInfo = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.clmDownload = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.clmDelete = new System.Windows.Forms.DataGridViewButtonColumn();
            this.clmFolder = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.clmTarget = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.cmsFiles = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.miOpenFile = new System.Windows.Forms.ToolStripMenuItem();
            this.bgwQuery = new System.ComponentModel.BackgroundWorker();
            this.panel2 = new System.Windows.Forms.Panel();
            this.bgwDownload = new System.ComponentModel.BackgroundWorker();
            this.panel1.SuspendLayout();
            this.gbTarget.SuspendLayout();
            this.gbFolder.SuspendLayout();
            this.tabControl1.SuspendLayout();
            this.tpQuery.SuspendLayout();
            this.tpModifyKey.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gvFiles)).BeginInit();
            this.cmsFiles.SuspendLayout();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.gbTarget);
            this.panel1.Controls.Add(this.gbFolder);
            this.panel1.Controls.Add(this.lbStatus);
            this.panel1.Controls.Add(this.btnDownload);
            this.panel1.Controls.Add(this.btnInvert);
            this.panel1.Controls.Add(this.btnSelectAll);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Right;
            this.panel1.Location = new System.Drawing.Point(370, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(344, 585);
            this.panel1.TabIndex = 0;
            // 
            // gbTarget
            // 
            this.gbTarget.Controls.Add(this.cbTarget);
            this.gbTarget.Controls.Add(this.label1);
            this.gbTarget.Location = new System.Drawing.Point(6, 7);
            this.gbTarget.Name = "gbTarget";
            this.gbTarget.Size = new System.Drawing.Size(335, 48);
            this.gbTarget.TabIndex = 21;
            this.gbTarget.TabStop = false;
            this.gbTarget.Text = "Target";
            // 
            // cbTarget
            // 
            this.cbTarget.FormattingEnabled = true;
            this.cbTarget.Location = new System.Drawing.Point(49, 19);
            this.cbTarget.Name = "cbTarget";
            this.cbTarget.Size = new System.Drawing.Size(280, 22);
            this.cbTarget.TabIndex = 18;
            this.cbTarget.Text = "127.0.0.1";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(6, 22);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(45, 14);
            this.label1.TabIndex = 13;
            this.label1.Text = "http://";
            // 
            // gbFolder
            // 
            this.gbFolder.Controls.Add(this.cbFolder);
            this.gbFolder.Controls.Add(this.tabControl1);
            this.gbFolder.Location = new System.Drawing.Point(6, 61);
            this.gbFolder.Name = "gbFolder";
            this.gbFolder.Padding = new System.Windows.Forms.Padding(6);
            this.gbFolder.Size = new System.Drawing.Size(335, 274);
            this.gbFolder.TabIndex = 20;
            this.gbFolder.TabStop = false;
            this.gbFolder.Text = "Folder";
            // 
            // cbFolder
            // 
            this.cbFolder.Dock = System.Windows.Forms.DockStyle.Top;
            this.cbFolder.FormattingEnabled = true;
            this.cbFolder.Location = new System.Drawing.Point(6, 21);
            this.cbFolder.Name = "cbFolder";
            this.cbFolder.Size = new System.Drawing.Size(323, 22);
            this.cbFolder.TabIndex = 19;
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tpQuery);
            this.tabControl1.Controls.Add(this.tpModifyKey);
            this.tabControl1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.tabControl1.ItemSize = new System.Drawing.Size(80, 26);
            this.tabControl1.Location = new System.Drawing.Point(6, 49);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(323, 219);
            this.tabControl1.TabIndex = 14;
            // 
            // tpQuery
            // 
            this.tpQuery.Controls.Add(this.cbIncludeSub);
            this.tpQuery.Controls.Add(this.btnDelete);
            this.tpQuery.Controls.Add(this.cbFilter);
            this.tpQuery.Controls.Add(this.lbDateTo);
            this.tpQuery.Controls.Add(this.tbKey);
            this.tpQuery.Controls.Add(this.lbDateFrom);
            this.tpQuery.Controls.Add(this.lbKey);
            this.tpQuery.Controls.Add(this.lbFilter);
            this.tpQuery.Controls.Add(this.btnQuery);
            this.tpQuery.Controls.Add(this.dtpDateFrom);
            this.tpQuery.Controls.Add(this.dtpDateTo);
            this.tpQuery.Location = new System.Drawing.Point(4, 30);
            this.tpQuery.Name = "tpQuery";
            this.tpQuery.Padding = new System.Windows.Forms.Padding(3);
            this.tpQuery.Size = new System.Drawing.Size(315, 185);
            this.tpQuery.TabIndex = 0;
            this.tpQuery.Text = "Query";
            this.tpQuery.UseVisualStyleBackColor = true;
            // 
            // cbIncludeSub
            // 
            this.cbIncludeSub.AutoSize = true;
            this.cbIncludeSub.Location = new System.Drawing.Point(81, 122);
            this.cbIncludeSub.Name = "cbIncludeSub";
            this.cbIncludeSub.Size = new System.Drawing.Size(87, 18);
            this.cbIncludeSub.TabIndex = 19;
            this.cbIncludeSub.Text = "IncludeSub";
            this.cbIncludeSub.UseVisualStyleBackColor = true;
            // 
            // btnDelete
            // 
            this.btnDelete.Location = new System.Drawing.Point(109, 147);
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.Size = new System.Drawing.Size(85, 31);
            this.btnDelete.TabIndex = 18;
            this.btnDelete.Text = "Delete";
            this.btnDelete.UseVisualStyleBackColor = true;
            this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
            // 
            // cbFilter
            // 
            this.cbFilter.FormattingEnabled = true;
            this.cbFilter.Location = new System.Drawing.Point(81, 38);
            this.cbFilter.Name = "cbFilter";
            this.cbFilter.Size = new System.Drawing.Size(226, 22);
            this.cbFilter.TabIndex = 17;
            // 
            // lbDateTo
            // 
            this.lbDateTo.AutoSize = true;
            this.lbDateTo.Location = new System.Drawing.Point(8, 98);
            this.lbDateTo.Name = "lbDateTo";
            this.lbDateTo.Size = new System.Drawing.Size(48, 14);
            this.lbDateTo.TabIndex = 6;
            this.lbDateTo.Text = "DateTo";
            // 
            // tbKey
            // 
            this.tbKey.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.tbKey.Location = new System.Drawing.Point(81, 10);
            this.tbKey.Name = "tbKey";
            this.tbKey.Size = new System.Drawing.Size(226, 22);
            this.tbKey.TabIndex = 4;
            // 
            // lbDateFrom
            // 
            this.lbDateFrom.AutoSize = true;
            this.lbDateFrom.Location = new System.Drawing.Point(8, 70);
            this.lbDateFrom.Name = "lbDateFrom";
            this.lbDateFrom.Size = new System.Drawing.Size(60, 14);
            this.lbDateFrom.TabIndex = 5;
            this.lbDateFrom.Text = "DateFrom";
            // 
            // lbKey
            // 
            this.lbKey.AutoSize = true;
            this.lbKey.Location = new System.Drawing.Point(8, 14);
            this.lbKey.Name = "lbKey";
            this.lbKey.Size = new System.Drawing.Size(27, 14);
            this.lbKey.TabIndex = 3;
            this.lbKey.Text = "Key";
            this.lbKey.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lbFilter
            // 
            this.lbFilter.AutoSize = true;
            this.lbFilter.Location = new System.Drawing.Point(8, 42);
            this.lbFilter.Name = "lbFilter";
            this.lbFilter.Size = new System.Drawing.Size(33, 14);
            this.lbFilter.TabIndex = 15;
            this.lbFilter.Text = "Filter";
            // 
            // btnQuery
            // 
            this.btnQuery.Location = new System.Drawing.Point(211, 147);
            this.btnQuery.Name = "btnQuery";
            this.btnQuery.Size = new System.Drawing.Size(85, 31);
            this.btnQuery.TabIndex = 2;
            this.btnQuery.Text = "Query";
            this.btnQuery.UseVisualStyleBackColor = true;
            this.btnQuery.Click += new System.EventHandler(this.btnQuery_Click);
            // 
            // dtpDateFrom
            // 
            this.dtpDateFrom.Location = new System.Drawing.Point(81, 66);
            this.dtpDateFrom.Name = "dtpDateFrom";
            this.dtpDateFrom.Size = new System.Drawing.Size(160, 22);
            this.dtpDateFrom.TabIndex = 0;
            // 
            // dtpDateTo
            // 
            this.dtpDateTo.Location = new System.Drawing.Point(81, 94);
            this.dtpDateTo.Name = "dtpDateTo";
            this.dtpDateTo.Size = new System.Drawing.Size(160, 22);
            this.dtpDateTo.TabIndex = 1;
            // 
            // tpModifyKey
            // 
            this.tpModifyKey.Controls.Add(this.btnModify);
            this.tpModifyKey.Controls.Add(this.tbNewKey2);
            this.tpModifyKey.Controls.Add(this.lbNewKey2);
            this.tpModifyKey.Controls.Add(this.tbNewKey);
            this.tpModifyKey.Controls.Add(this.lbNewKey);
            this.tpModifyKey.Controls.Add(this.tbOldKey);
            this.tpModifyKey.Controls.Add(this.lbOldKey);
            this.tpModifyKey.Location = new System.Drawing.Point(4, 30);
            this.tpModifyKey.Name = "tpModifyKey";
            this.tpModifyKey.Padding = new System.Windows.Forms.Padding(3);
            this.tpModifyKey.Size = new System.Drawing.Size(315, 185);
            this.tpModifyKey.TabIndex = 1;
            this.tpModifyKey.Text = "ModifyKey";
            this.tpModifyKey.UseVisualStyleBackColor = true;
            // 
            // btnModify
            // 
            this.btnModify.Location = new System.Drawing.Point(210, 126);
            this.btnModify.Name = "btnModify";
            this.btnModify.Size = new System.Drawing.Size(85, 31);
            this.btnModify.TabIndex = 11;
            this.btnModify.Text = "Modify";
            this.btnModify.UseVisualStyleBackColor = true;
            this.btnModify.Click += new System.EventHandler(this.btnModify_Click);
            // 
            // tbNewKey2
            // 
            this.tbNewKey2.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.tbNewKey2.Location = new System.Drawing.Point(80, 72);
            this.tbNewKey2.Name = "tbNewKey2";
            this.tbNewKey2.Size = new System.Drawing.Size(169, 22);
            this.tbNewKey2.TabIndex = 10;
            // 
            // lbNewKey2
            // 
            this.lbNewKey2.AutoSize = true;
            this.lbNewKey2.Location = new System.Drawing.Point(12, 75);
            this.lbNewKey2.Name = "lbNewKey2";
            this.lbNewKey2.Size = new System.Drawing.Size(59, 14);
            this.lbNewKey2.TabIndex = 9;
            this.lbNewKey2.Text = "NewKey2";
            // 
            // tbNewKey
            // 
            this.tbNewKey.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.tbNewKey.Location = new System.Drawing.Point(80, 44);
            this.tbNewKey.Name = "tbNewKey";
            this.tbNewKey.Size = new System.Drawing.Size(169, 22);
            this.tbNewKey.TabIndex = 8;
            // 
            // lbNewKey
            // 
            this.lbNewKey.AutoSize = true;
            this.lbNewKey.Location = new System.Drawing.Point(12, 48);
            this.lbNewKey.Name = "lbNewKey";
            this.lbNewKey.Size = new System.Drawing.Size(52, 14);
            this.lbNewKey.TabIndex = 7;
            this.lbNewKey.Text = "NewKey";
            // 
            // tbOldKey
            // 
            this.tbOldKey.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.tbOldKey.Location = new System.Drawing.Point(80, 16);
            this.tbOldKey.Name = "tbOldKey";
            this.tbOldKey.Size = new System.Drawing.Size(169, 22);
            this.tbOldKey.TabIndex = 6;
            // 
            // lbOldKey
            // 
            this.lbOldKey.AutoSize = true;
            this.lbOldKey.Location = new System.Drawing.Point(12, 21);
            this.lbOldKey.Name = "lbOldKey";
            this.lbOldKey.Size = new System.Drawing.Size(45, 14);
            this.lbOldKey.TabIndex = 5;
            this.lbOldKey.Text = "OldKey";
            // 
            // lbStatus
            // 
            this.lbStatus.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.lbStatus.Location = new System.Drawing.Point(0, 543);
            this.lbStatus.Name = "lbStatus";
            this.lbStatus.Size = new System.Drawing.Size(344, 42);
            this.lbStatus.TabIndex = 17;
            this.lbStatus.Text = "Status";
            // 
            // btnDownload
            // 
            this.btnDownload.Location = new System.Drawing.Point(16, 411);
            this.btnDownload.Name = "btnDownload";
            this.btnDownload.Size = new System.Drawing.Size(83, 28);
            this.btnDownload.TabIndex = 16;
            this.btnDownload.Text = "Download";
            this.btnDownload.UseVisualStyleBackColor = true;
            this.btnDownload.Click += new System.EventHandler(this.btnDownload_Click);
            // 
            // btnInvert
            // 
            this.btnInvert.Location = new System.Drawing.Point(16, 377);
            this.btnInvert.Name = "btnInvert";
            this.btnInvert.Size = new System.Drawing.Size(83, 28);
            this.btnInvert.TabIndex = 15;
            this.btnInvert.Text = "Invert";
            this.btnInvert.UseVisualStyleBackColor = true;
            this.btnInvert.Click += new System.EventHandler(this.buttons_Click);
            // 
            // btnSelectAll
            // 
            this.btnSelectAll.Location = new System.Drawing.Point(15, 343);
            this.btnSelectAll.Name = "btnSelectAll";
            this.btnSelectAll.Size = new System.Drawing.Size(84, 28);
            this.btnSelectAll.TabIndex = 15;
            this.btnSelectAll.Text = "SelectAll";
            this.btnSelectAll.UseVisualStyleBackColor = true;
            this.btnSelectAll.Click += new System.EventHandler(this.buttons_Click);
            // 
            // btnDownFolder
            // 
            this.btnDownFolder.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnDownFolder.Location = new System.Drawing.Point(277, 5);
            this.btnDownFolder.Name = "btnDownFolder";
            this.btnDownFolder.Size = new System.Drawing.Size(83, 28);
            this.btnDownFolder.TabIndex = 22;
            this.btnDownFolder.Text = "...";
            this.btnDownFolder.UseVisualStyleBackColor = true;
            this.btnDownFolder.Click += new System.EventHandler(this.btnDownFolder_Click);
            // 
            // lbDownFolderV
            // 
            this.lbDownFolderV.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lbDownFolderV.AutoEllipsis = true;
            this.lbDownFolderV.Location = new System.Drawing.Point(79, 3);
            this.lbDownFolderV.Name = "lbDownFolderV";
            this.lbDownFolderV.Size = new System.Drawing.Size(192, 32);
            this.lbDownFolderV.TabIndex = 21;
            this.lbDownFolderV.Text = "DownFolderV";
            this.lbDownFolderV.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lbDownFolder
            // 
            this.lbDownFolder.AutoSize = true;
            this.lbDownFolder.Location = new System.Drawing.Point(3, 12);
            this.lbDownFolder.Name = "lbDownFolder";
            this.lbDownFolder.Size = new System.Drawing.Size(72, 14);
            this.lbDownFolder.TabIndex = 20;
            this.lbDownFolder.Text = "DownFolder";
            // 
            // gvFiles
            // 
            this.gvFiles.AllowUserToAddRows = false;
            this.gvFiles.AllowUserToResizeRows = false;
            this.gvFiles.BorderStyle = System.Windows.Forms.BorderStyle.None;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Tahoma", 9F);
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.gvFiles.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.gvFiles.ColumnHeadersHeight = 26;
            this.gvFiles.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.gvFiles.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.clmFileName,
            this.clmInfo,
            this.clmDownload,
            this.clmDelete,
            this.clmFolder,
            this.clmTarget});
            this.gvFiles.ContextMenuStrip = this.cmsFiles;
            this.gvFiles.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gvFiles.Location = new System.Drawing.Point(0, 40);
            this.gvFiles.Name = "gvFiles";
            this.gvFiles.RowHeadersWidth = 20;
            this.gvFiles.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            this.gvFiles.RowTemplate.Height = 23;
            this.gvFiles.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.gvFiles.Size = new System.Drawing.Size(370, 545);
            this.gvFiles.TabIndex = 1;
            this.gvFiles.CellMouseUp += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.gvFiles_CellMouseUp);
            this.gvFiles.UserDeletingRow += new System.Windows.Forms.DataGridViewRowCancelEventHandler(this.gvFiles_UserDeletingRow);
            this.gvFiles.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.gvFiles_CellDoubleClick);
            this.gvFiles.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.gvFiles_CellClick);
            // 
            // clmFileName
            // 
            this.clmFileName.HeaderText = "FileName";
            this.clmFileName.Name = "clmFileName";
            this.clmFileName.ReadOnly = true;
            this.clmFileName.Width = 200;
            // 
            // clmInfo
            // 
            this.clmInfo.HeaderText = "Info";
            this.clmInfo.Name = "clmInfo";
            this.clmInfo.ReadOnly = true;
            this.clmInfo.Width = 280;
            // 
            // clmDownload
            // 
            this.clmDownload.HeaderText = "Download";
            this.clmDownload.Name = "clmDownload";
            this.clmDownload.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.clmDownload.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            // 
            // clmDelete
            // 
            this.clmDelete.HeaderText = "Delete";
            this.clmDelete.Name = "clmDelete";
            this.clmDelete.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            // 
            // clmFolder
            // 
            this.clmFolder.HeaderText = "Folder";
            this.clmFolder.Name = "clmFolder";
            this.clmFolder.ReadOnly = true;
            this.clmFolder.Width = 200;
            // 
            // clmTarget
            // 
            this.clmTarget.HeaderText = "Target";
            this.clmTarget.Name = "clmTarget";
            this.clmTarget.ReadOnly = true;
            this.clmTarget.Width = 160;
            // 
            // cmsFiles
            // 
            this.cmsFiles.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.miOpenFile});
            this.cmsFiles.Name = "cmsFiles";
            this.cmsFiles.Size = new System.Drawing.Size(128, 26);
            // 
            // miOpenFile
            // 
            this.miOpenFile.Name = "miOpenFile";
            this.miOpenFile.Size = new System.Drawing.Size(127, 22);
            this.miOpenFile.Text = "OpenFile";
            this.miOpenFile.Click += new System.EventHandler(this.miOpenFile_Click);
            // 
            // bgwQuery
            // 
            this.bgwQuery.WorkerReportsProgress = true;
            this.bgwQuery.WorkerSupportsCancellation = true;
            this.bgwQuery.DoWork += new System.ComponentModel.DoWorkEventHandler(this.bgwQuery_DoWork);
            this.bgwQuery.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.bgwQuery_RunWorkerCompleted);
            this.bgwQuery.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.bgwQuery_ProgressChanged);
            // 
            // panel2
            // 
            this.panel2.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.panel2.Controls.Add(this.btnDownFolder);
            this.panel2.Controls.Add(this.lbDownFolder);
            this.panel2.Controls.Add(this.lbDownFolderV);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel2.Location = new System.Drawing.Point(0, 0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(370, 40);
            this.panel2.TabIndex = 2;
            // 
            // bgwDownload
            // 
            this.bgwDownload.WorkerReportsProgress = true;
            this.bgwDownload.WorkerSupportsCancellation = true;
            this.bgwDownload.DoWork += new System.ComponentModel.DoWorkEventHandler(this.bgwDownload_DoWork);
            this.bgwDownload.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.bgwDownload_RunWorkerCompleted);
            this.bgwDownload.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.bgwDownload_ProgressChanged);
            // 
            // ViewOriginalUC
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.gvFiles);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panel1);
            this.Font = new System.Drawing.Font("Tahoma", 9F);
            this.Name = "ViewOriginalUC";
            this.Size = new System.Drawing.Size(714, 585);
            this.panel1.ResumeLayout(false);
            this.gbTarget.ResumeLayout(false);
            this.gbTarget.PerformLayout();
            this.gbFolder.ResumeLayout(false);
            this.tabControl1.ResumeLayout(false);
            this.tpQuery.ResumeLayout(false);
            this.tpQuery.PerformLayout();
            this.tpModifyKey.ResumeLayout(false);
            this.tpModifyKey.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gvFiles)).EndInit();
            this.cmsFiles.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        #region UserControl

        #region Designer

        private Panel panel1;
        private System.Windows.Forms.ToolStripMenuItem miOpenFile;
        private System.Windows.Forms.ContextMenuStrip cmsFiles;
        private System.Windows.Forms.DataGridViewTextBoxColumn clmFileName;
        private System.Windows.Forms.DataGridViewTextBoxColumn clmInfo;
        private System.Windows.Forms.DataGridViewCheckBoxColumn clmDownload;
        private System.Windows.Forms.DataGridViewButtonColumn clmDelete;
        private System.Windows.Forms.DataGridViewTextBoxColumn clmFolder;
        private System.Windows.Forms.DataGridViewTextBoxColumn clmTarget;
        private Label label1;
        private TabControl tabControl1;
        private TabPage tpQuery;
        private TabPage tpModifyKey;
        private Label lbDateTo;
        private Label lbDateFrom;
        private TextBox tbKey;
        private Label lbKey;
        private Button btnQuery;
        private TextBox tbNewKey2;
        private Label lbNewKey2;
        private TextBox tbNewKey;
        private Label lbNewKey;
        private TextBox tbOldKey;
        private Label lbOldKey;
        private Button btnModify;
        private Label lbFilter;
        private Button btnInvert;
        private Button btnSelectAll;

        private DataGridView gvFiles;

        #endregion

        /// <summary>
        /// The row being downloaded, painted red. While it is set, PickNext claims no other row and
        /// the user cannot delete it. reset_current clears it.
        /// </summary>
        DataGridViewRow Current = null;
        /// <summary>
        /// Created on the first click of btnDownFolder and reused after that.
        /// </summary>
        System.Windows.Forms.FolderBrowserDialog dlgFolderBrowser = null;
        private System.Windows.Forms.Button btnDownload;
        public System.Windows.Forms.DateTimePicker dtpDateTo;
        public System.Windows.Forms.DateTimePicker dtpDateFrom;
        private System.ComponentModel.BackgroundWorker bgwQuery;
        public System.Windows.Forms.ComboBox cbFolder;
        public System.Windows.Forms.ComboBox cbTarget;
        public System.Windows.Forms.ComboBox cbFilter;
        private Button btnDelete;
        public CheckBox cbIncludeSub;
        Button btnDownFolder;
        Label lbDownFolder;
        Panel panel2;
        public Label lbDownFolderV;
        public Label lbStatus;
        private BackgroundWorker bgwDownload;
        /// <summary>
        /// The download folder read when Download starts, always with a trailing backslash, so
        /// pathDownFolder + name gives the target file path.
        /// </summary>
        string pathDownFolder = null;
        GroupBox gbFolder;
        GroupBox gbTarget;
        #endregion

        /// <summary>
        /// Raised with the full paths of downloaded files that exist in the download folder.
        /// Double-clicking a row passes one path; the context menu passes an array.
        /// </summary>
        public event OpenFileHandler OnOpenFile;

        /// <summary>
        /// Applies the localized texts. Under Gbl.SUPER the key boxes show plain text (PasswordChar
        /// '\0' disables masking), and the Delete column and button are shown; otherwise keys are
        /// masked with '*' and deleting is hidden.
        /// </summary>
        public ViewOriginalUC() {
            InitializeComponent();

            Common.Gbl.InitGv(this.gvFiles);
            miOpenFile.Text = Common.Txts.Common.Open + Common.Txts.Common.Chromatograph;
            this.gbTarget.Text = this.clmTarget.HeaderText = Common.Txts.Backup.Target;
            this.gbFolder.Text = this.clmFolder.HeaderText = Common.Txts.Backup.Folder;
            this.clmFileName.HeaderText = Common.Txts.Backup.File;
            this.clmInfo.HeaderText = Common.Txts.Backup.Info;
            this.clmDownload.HeaderText = Common.Txts.Backup.Download;
            this.btnDelete.Text = this.clmDelete.HeaderText = Common.Txts.Backup.Delete;

            this.tpQuery.Text = Common.Txts.Backup.Query;
            this.lbKey.Text = Common.Txts.Backup.Key;
            this.lbFilter.Text = Common.Txts.Backup.Filter;
            this.lbDateFrom.Text = Common.Txts.Backup.DateFrom;
            this.lbDateTo.Text = Common.Txts.Backup.DateTo;
            this.cbIncludeSub.Text = Common.Txts.Backup.IncludeSub;
            this.btnQuery.Text = Common.Txts.Backup.Query;

            this.tpModifyKey.Text = Common.Txts.Backup.ModifyKey;
            this.lbOldKey.Text = Common.Txts.Backup.OldKey;
            this.lbNewKey.Text = Common.Txts.Backup.NewKey;
            this.lbNewKey2.Text = Common.Txts.Backup.NewKey2;
            this.btnModify.Text = Common.Txts.Backup.Modify;

            this.btnSelectAll.Text = Common.Txts.Backup.SelectAll;
            this.btnInvert.Text = Common.Txts.Backup.Invert;
            this.btnDownload.Text = Common.Txts.Backup.Download;
            this.lbDownFolder.Text = Common.Txts.Backup.DownFolder;

            this.lbStatus.Text = this.lbDownFolderV.Text = "";

            this.tbKey.PasswordChar
                = this.tbOldKey.PasswordChar
                = this.tbNewKey.PasswordChar
                = this.tbNewKey2.PasswordChar
                = Common.Gbl.SUPER ? '\0' : '*';

            this.clmDelete.Visible = this.btnDelete.Visible = Common.Gbl.SUPER;
        }

        #region Func

        /// <summary>
        /// Checks the server folder typed in cbFolder. An empty path, a path with invalid
        /// characters, or a rooted path such as one starting with a drive or a backslash is
        /// rejected with a status message. A relative path like "logs\a" passes.
        /// </summary>
        bool FolderValid() {
            string path = this.cbFolder.Text;
            if (string.IsNullOrEmpty(path)) {
                lbStatus.Text = Common.Txts.Backup.FolderNull;
                return false;
            }
            string invalidPathChars = Common.Gbl.InvalidPathChars(path);
            if (invalidPathChars != null) {
                lbStatus.Text = Common.Txts.Backup.FolderInvalid;
                return false;
            }
            else if (System.IO.Path.IsPathRooted(path)) {
                lbStatus.Text = Common.Txts.Backup.FolderRooted;
                return false;
            }
            return true;
        }

        /// <summary>
        /// A check box edit is only committed when the cell leaves edit mode. Ending the edit on
        /// mouse-up makes the tick count at once for Download, SelectAll and Invert.
        /// </summary>
        private void gvFiles_CellMouseUp(object sender, DataGridViewCellMouseEventArgs e) {
            if (e.ColumnIndex == this.clmDownload.Index && e.RowIndex >= 0)
                this.gvFiles.EndEdit();
        }
        /// <summary>
        /// The row being downloaded cannot be deleted, because the worker still writes into it
        /// through Current.
        /// </summary>
        private void gvFiles_UserDeletingRow(object sender, DataGridViewRowCancelEventArgs e) {
            e.Cancel = e.Row == Current;
        }
        #endregion

        #region EventHandler

        /// <summary>
        /// The button toggles. While a query runs, a click cancels it. While a download runs, it
        /// refuses. Otherwise the inputs are copied into an Argu, so the worker never reads
        /// controls, and they are locked until the query completes.
        /// </summary>
        private void btnQuery_Click(object sender, EventArgs e) {
            if (bgwQuery.IsBusy) {
                bgwQuery.CancelAsync();
                return;
            }
            else if (bgwDownload.IsBusy) {
                lbStatus.Text = Common.Txts.Common.SysBusy;
                return;
            }
            if (!FolderValid()) return;

            Argu argu = new Argu();
            argu.target = this.cbTarget.Text;
            argu.folder = this.cbFolder.Text;
            argu.key = this.tbKey.Text;
            argu.filter = this.cbFilter.Text;
            // Only the dates are kept; the server gets them as yyyy-MM-dd.
            argu.from = this.dtpDateFrom.Value.Date;
            argu.to = this.dtpDateTo.Value.Date;
            argu.subfolder = this.cbIncludeSub.Checked;

            this.cbTarget.Enabled
                = this.cbFolder.Enabled
                = this.tbKey.Enabled
                = this.cbFilter.Enabled
                = this.dtpDateFrom.Enabled
                = this.dtpDateTo.Enabled
                = false;
            btnQuery.Text = Common.Txts.Backup.Stop;
            lbStatus.Text = Common.Txts.Backup.Querying;
            // Clearing the grid drops earlier rows, along with their Info and download ticks.
            gvFiles.Rows.Clear();
            bgwQuery.RunWorkerAsync(argu);
        }

        // Lists the folder at the server; each entry, "D" (a sub-folder) or "F" (a file), its folder and
        // name, becomes a row through the progress.
        private void bgwQuery_DoWork(object sender, DoWorkEventArgs e) {
            Argu argu = e.Argument as Argu;
            // The filter is URL-escaped. The sub parameter is sent only when sub-folders are
            // included.
            string url = Common.Data.U20.BackupUrl(argu.target, argu.folder, "") + Common.Data.U20.BackupKey(argu.key)
                + "&from=" + argu.from.ToString("yyyy-MM-dd") + "&to=" + argu.to.ToString("yyyy-MM-dd")
                + "&filter=" + Uri.EscapeDataString(argu.filter) + (argu.subfolder ? "&sub=1" : "");
            try {
                int files = 0;
                // The reply is UTF-8 text, one entry per '\n'-separated line, with tab-separated
                // fields. A line with fewer than three fields, such as a trailing empty line, is
                // skipped.
                foreach (string line in System.Text.Encoding.UTF8.GetString(Common.Data.U20.BackupRequest("GET", url, null, null)).Split('\n')) {
                    if (bgwQuery.CancellationPending) break;
                    string[] entry = line.Split('\t');
                    if (entry.Length < 3) continue;
                    // Only "F" entries count toward the total in the status; folders are listed
                    // but not counted.
                    if (entry[0] == "F") files++;
                    // The payload is target, kind, folder, name, in that order;
                    // bgwQuery_ProgressChanged reads it by index.
                    bgwQuery.ReportProgress(0, new string[] { argu.target, entry[0], entry[1], entry[2] });
                }
                e.Result = Common.Txts.Backup.File + ": " + files;
            }
            catch (Exception ex) {
                // On failure the status shows the exception message. Rows already reported stay in
                // the grid.
                e.Result = ex.Message;
            }
        }

        private void bgwQuery_ProgressChanged(object sender, ProgressChangedEventArgs e) {
            string[] entry = e.UserState as string[];
            DataGridViewCellCollection cells = gvFiles.Rows[gvFiles.Rows.Add()].Cells;
            cells[this.clmTarget.Index].Value = entry[0];
            cells[this.clmFolder.Index].Value = entry[2];
            cells[this.clmFileName.Index].Value = entry[3];
            // A folder's row holds its name in the Tag: a double click browses into it.
            if (entry[1] == "D") cells[this.clmFileName.Index].Tag = entry[3];
        }

        /// <summary>
        /// Runs after a finish, a cancel or a failure alike. It stores the used target, folder and
        /// filter in each combo's history and unlocks the inputs.
        /// </summary>
        private void bgwQuery_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e) {
            cbref(this.cbTarget);
            cbref(this.cbFolder);
            cbref(this.cbFilter);

            this.cbTarget.Enabled
                = this.cbFolder.Enabled
                = this.tbKey.Enabled
                = this.cbFilter.Enabled
                = this.dtpDateFrom.Enabled
                = this.dtpDateTo.Enabled
                = true;
            btnQuery.Text = Common.Txts.Backup.Query;
            lbStatus.Text = e.Result as string;
        }
        /// <summary>
        /// Keeps a most-recent-first history of at most 10 entries. Every copy of the current text
        /// is removed, then the text is put at the top and selected. For example, items [b, a, c]
        /// with text "a" become [a, b, c]. Empty text is removed but never added.
        /// </summary>
        void cbref(ComboBox cb) {
            // The text is saved first, because it is what gets reinserted after the removals.
            string text = cb.Text;

            while (cb.Items.Contains(cb.Text)) {
                cb.Items.Remove(cb.Text);
            }
            if (string.IsNullOrEmpty(text)) return;

            cb.Items.Insert(0, text);
            cb.SelectedIndex = 0;

            while (cb.Items.Count > 10) {
                cb.Items.RemoveAt(10);
            }
        }
        /// <summary>
        /// The dialog opens at the current download folder. Cancelling it leaves the folder
        /// unchanged.
        /// </summary>
        private void btnDownFolder_Click(object sender, EventArgs e) {
            if (null == dlgFolderBrowser) {
                dlgFolderBrowser = new System.Windows.Forms.FolderBrowserDialog();
                dlgFolderBrowser.Description = Common.Txts.Backup.ViewOriginal + "-" + Common.Txts.Backup.DownFolder;
            }
            dlgFolderBrowser.SelectedPath = lbDownFolderV.Text;
            if (dlgFolderBrowser.ShowDialog() != System.Windows.Forms.DialogResult.OK) return;
            lbDownFolderV.Text = dlgFolderBrowser.SelectedPath;
        }

        /// <summary>
        /// The button toggles. While downloading, a click requests cancellation, and the worker
        /// stops before claiming its next row. A download refuses to start during a query or
        /// without an existing download folder.
        /// </summary>
        private void btnDownload_Click(object sender, EventArgs e) {
            try {
                if (bgwDownload.IsBusy) {
                    bgwDownload.CancelAsync();
                    return;
                }
                else if (bgwQuery.IsBusy) {
                    lbStatus.Text = Common.Txts.Backup.Querying;
                    return;
                }

                pathDownFolder = this.lbDownFolderV.Text;
                if (string.IsNullOrEmpty(pathDownFolder)) {
                    lbStatus.Text = Common.Txts.Backup.SetDownFolder;
                    return;
                }

                // "D:\dl" becomes "D:\dl\", so plain concatenation with a file name gives a path
                // inside the folder.
                if (!pathDownFolder.EndsWith(@"\")) pathDownFolder += @"\";
                if (!System.IO.Directory.Exists(pathDownFolder)) {
                    lbStatus.Text = Common.Txts.Backup.FolderNoExists;
                    return;
                }

                lbStatus.Text = "";
                this.btnDownFolder.Enabled = false;
                this.btnDownload.Text = Common.Txts.Backup.Stop;
                bgwDownload.RunWorkerAsync();
            }
            catch (Exception ex) {
                lbStatus.Text = ex.Message;
            }
        }

        private void bgwDownload_DoWork(object sender, DoWorkEventArgs e) {
            // PickNext claims the next checked file, which is written as its name in the download folder; the
            // progress hands the row back with that name (or the failure) in Info.
            int files = 0;
            // The loop ends on cancellation, or when PickNext fails while no row is claimed,
            // meaning no ticked row is left undone.
            while (!bgwDownload.CancellationPending) {
                if (!PickNext()) {
                    // PickNext also answers false while the last row is not handed back yet.
                    if (null == Current) break;
                    // Waits for the UI thread to run the progress handler and release the last
                    // row.
                    System.Threading.Thread.Sleep(50);
                    continue;
                }
                DataGridViewCellCollection cells = Current.Cells;
                string name = cells[this.clmFileName.Index].Value as string;
                try {
                    byte[] data = Common.Data.U20.BackupRequest("GET", Common.Data.U20.BackupUrl(cells[this.clmTarget.Index].Value as string,
                        cells[this.clmFolder.Index].Value as string, name), null, null);
                    // The file keeps its server name and overwrites any file of that name in the
                    // download folder.
                    System.IO.File.WriteAllBytes(pathDownFolder + name, data);
                    files++;
                    bgwDownload.ReportProgress(0, name);
                }
                catch (Exception ex) {
                    // The message goes into Info like a file name would. The row then counts as
                    // done and is not retried in this listing.
                    bgwDownload.ReportProgress(0, ex.Message);
                }
            }
            e.Result = Common.Txts.Backup.Download + ": " + files;
        }

        private void bgwDownload_ProgressChanged(object sender, ProgressChangedEventArgs e) {
            // Releases Current with the saved name or the error message, which lets PickNext claim
            // the next row.
            reset_current(e.UserState as string);
        }

        private void bgwDownload_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e) {
            btnDownFolder.Enabled = true;
            btnDownload.Text = Common.Txts.Backup.Download;
            // After a cancel, a claimed row may not have been handed back yet. It is released with
            // a null Info, so a later download picks it again.
            reset_current(null);
            this.lbStatus.Text = e.Result as string;
        }

        /// <summary>
        /// Returns false while a row is still claimed. Otherwise it claims the next row to
        /// download, paints it red, and returns whether one was found.
        /// </summary>
        bool PickNext() {
            if (null != Current) return false;
            if (null != (Current = next_download())) {
                System.Windows.Forms.DataGridViewCellStyle style = Current.DefaultCellStyle;
                style.ForeColor = style.SelectionForeColor = System.Drawing.Color.Red;
            }
            return (null != Current);
        }

        /// <summary>
        /// Scans from the top and returns the first row that is not Current, has an empty Info, is
        /// ticked for download, and is a file. Returns null when no row qualifies.
        /// </summary>
        DataGridViewRow next_download() {
            for (int i = 0; i < gvFiles.RowCount; i++) {
                DataGridViewCellCollection cells = gvFiles.Rows[i].Cells;
                DataGridViewCell infoCell = cells[this.clmInfo.Index];
                if (gvFiles.Rows[i] == Current) continue;
                if (infoCell.Value != null) continue;

                DataGridViewCell dwCell = cells[this.clmDownload.Index];
                // A check box cell that was never ticked holds null, which counts as not ticked.
                bool download = (dwCell.Value != null) ? (bool)dwCell.Value : false;
                if (!download) continue;

                if (cells[this.clmFileName.Index].Tag != null) {
                    // A ticked folder row gets the IsFolder note in Info. That marks it done, so
                    // later scans skip it.
                    infoCell.Value = Common.Txts.Backup.IsFolder;
                    continue;
                }

                return gvFiles.Rows[i];
            }
            return null;
        }
        /// <summary>
        /// Writes the outcome into the claimed row's Info, restores its black colours, and frees
        /// Current. It does nothing when no row is claimed.
        /// </summary>
        void reset_current(string status) {
            if (null == Current) return;

            Current.Cells[clmInfo.Index].Value = status;
            System.Windows.Forms.DataGridViewCellStyle style = Current.DefaultCellStyle;
            style.ForeColor = style.SelectionForeColor = System.Drawing.Color.Black;
            Current = null;
        }
        // Deletes at the server the files whose Delete button is marked, and their rows.
        private void btnDelete_Click(object sender, EventArgs e) {
            if (bgwQuery.IsBusy || bgwDownload.IsBusy) {
                lbStatus.Text = Common.Txts.Common.SysBusy;
                return;
            }
            int files = 0;
            // The rows are walked from the bottom, so RemoveAt never shifts a row that is still to
            // be visited.
            for (int i = gvFiles.RowCount - 1; i >= 0; i--) {
                DataGridViewCellCollection cells = gvFiles.Rows[i].Cells;
                if (cells[this.clmDelete.Index].Value == null) continue;
                try {
                    Common.Data.U20.BackupRequest("DELETE", Common.Data.U20.BackupUrl(cells[this.clmTarget.Index].Value as string,
                        cells[this.clmFolder.Index].Value as string, cells[this.clmFileName.Index].Value as string), null, null);
                    gvFiles.Rows.RemoveAt(i);
                    files++;
                }
                catch (Exception ex) {
                    // A failed delete keeps its row with the message in Info, which also makes
                    // next_download skip that row.
                    cells[this.clmInfo.Index].Value = ex.Message;
                }
            }
            lbStatus.Text = Common.Txts.Backup.Delete + ": " + files;
        }
        // A click on a file's Delete button marks it for btnDelete, or unmarks it.
        private void gvFiles_CellClick(object sender, DataGridViewCellEventArgs e) {
            if (e.ColumnIndex != this.clmDelete.Index || e.RowIndex < 0) return;
            DataGridViewCellCollection cells = gvFiles.Rows[e.RowIndex].Cells;
            // Folder rows, whose Tag holds a name, cannot be marked.
            if (cells[this.clmFileName.Index].Tag != null) return;
            // The cell value is the mark itself: the Delete text when marked, null when not.
            cells[this.clmDelete.Index].Value = cells[this.clmDelete.Index].Value == null ? Common.Txts.Backup.Delete : null;
        }
        /// <summary>
        /// SelectAll ticks every row, folders included; next_download turns ticked folders into
        /// IsFolder notes. Invert treats an unset cell as unticked.
        /// </summary>
        private void buttons_Click(object sender, EventArgs e) {
            if (sender == this.btnSelectAll) {
                for (int i = 0; i < gvFiles.RowCount; i++) {
                    gvFiles.Rows[i].Cells[clmDownload.Index].Value = true;
                }
            }
            else if (sender == this.btnInvert) {
                for (int i = 0; i < gvFiles.RowCount; i++) {
                    DataGridViewCell cell = gvFiles.Rows[i].Cells[clmDownload.Index];
                    bool download = (cell.Value != null) ? (bool)cell.Value : false;
                    cell.Value = !download;
                }
            }
        }

        /// <summary>
        /// The new key must match its confirmation before anything is sent. The change goes as a
        /// POST to folder "*" carrying the old key and the escaped new key, with an empty body. The
        /// boxes are cleared only on success.
        /// </summary>
        private void btnModify_Click(object sender, EventArgs e) {
            if (this.tbNewKey.Text != this.tbNewKey2.Text) {
                lbStatus.Text = Common.Txts.Backup.NewKey2 + ": " + Common.Txts.Help.Failed;
                return;
            }
            try {
                Common.Data.U20.BackupRequest("POST", Common.Data.U20.BackupUrl(this.cbTarget.Text, "*", "")
                    + Common.Data.U20.BackupKey(this.tbOldKey.Text) + "&newkey=" + Uri.EscapeDataString(this.tbNewKey.Text), new byte[0], null);
                this.tbOldKey.Text = this.tbNewKey.Text = this.tbNewKey2.Text = "";
                lbStatus.Text = Common.Txts.Backup.ModifyKey + ": " + Common.Txts.Help.Success;
            }
            catch (Exception ex) {
                lbStatus.Text = Common.Txts.Backup.ModifyKey + ": " + ex.Message;
            }
        }

        #endregion
        private void gvFiles_CellDoubleClick(object sender, DataGridViewCellEventArgs e) {
            string folder;

            // Nothing happens on the download check box, on the header row, without a download
            // folder, or without an OnOpenFile subscriber.
            if(e.ColumnIndex == this.clmDownload.Index
                || e.RowIndex < 0
                || string.IsNullOrEmpty(folder = this.lbDownFolderV.Text)
                || null == OnOpenFile) {
                return;
            }
            object o = gvFiles.CurrentRow.Cells[clmFileName.Index].Tag;
            if (o != null) {
                string filename = o as string;
                string folderref = gvFiles.CurrentRow.Cells[clmFolder.Index].Value as string;

                // A folder listed under "*" becomes the folder by its bare name. Any other folder
                // gets the name appended after a separator: folder "a" and name "b" give "a\b".
                // The new folder takes effect on the next Query.
                if (folderref == "*") cbFolder.Text = filename;
                else {
                    if(!folderref.EndsWith("\\")&& !folderref.EndsWith("/")) folderref += "\\";
                    cbFolder.Text = folderref + filename;
                }
            }
            else if((o = gvFiles.CurrentRow.Cells[clmInfo.Index].Value) != null) {
                // After a download, Info holds the saved file name. File.Exists keeps error
                // messages and other notes in Info from being opened.
                if (!folder.EndsWith("\\")) folder += "\\";
                string file = folder + (o as string);
                if(System.IO.File.Exists(file))
                    OnOpenFile(file);
            }
        }
        /// <summary>
        /// Collects the downloaded files of all selected rows that exist in the download folder,
        /// and raises OnOpenFile once with all of them.
        /// </summary>
        private void miOpenFile_Click(object sender, EventArgs e) {
            string folder;
            if (gvFiles.SelectedRows.Count == 0
                || string.IsNullOrEmpty(folder = this.lbDownFolderV.Text)
                || null == OnOpenFile) {
                return;
            }

            if (!folder.EndsWith("\\")) folder += "\\";
            List<string> files = new List<string>();
            for (int i = 0; i < gvFiles.SelectedRows.Count; i++) {
                object o = gvFiles.SelectedRows[i].Cells[clmInfo.Index].Value;
                if (o == null) continue;
                string file = folder + (o as string);
                if (!System.IO.File.Exists(file)) continue;
                files.Add(file);
            }
            if (files.Count > 0) OnOpenFile(files.ToArray());
        }
        /// <summary>
        /// A snapshot of the query inputs, passed to bgwQuery so the worker thread reads no
        /// controls.
        /// </summary>
        private class Argu {
            public System.DateTime from = default(System.DateTime), to = default(System.DateTime);
            public string folder = "", key = "", filter = "";
            public bool subfolder = false;
            public string target = "";
        }
    }
}
