using System.Drawing;
using System.Windows.Forms;

namespace U2000on
{
    partial class ExpInfoUC
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.tbSummary = new TextBox();
            this.tbDepartment = new TextBox();
            this.lbSummary = new Label();
            this.lbDepartment = new Label();
            this.lbInfoTimeV = new Label();
            this.lbInfoTime = new Label();
            this.lbAnalyst = new Label();
            this.btnSavePath = new Button();
            this.tbSavePath = new TextBox();
            this.lbSavePath = new Label();
            this.lbProject = new Label();
            this.tbProject = new TextBox();
            this.lbAnalystV = new Label();
            this.tableLayoutPanel1 = new TableLayoutPanel();
            this.tbBaseFile = new TextBox();
            this.cbDeductBase = new CheckBox();
            this.cbExportDat = new CheckBox();
            this.cbExportTxt = new CheckBox();
            this.tbExportDat = new TextBox();
            this.tbExportTxt = new TextBox();
            this.btnExportDat = new Button();
            this.btnExportTxt = new Button();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // tbSummary
            // 
            this.tbSummary.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.tbSummary.Location = new Point(90, 61);
            this.tbSummary.Multiline = true;
            this.tbSummary.Name = "tbSummary";
            this.tbSummary.ScrollBars = ScrollBars.Vertical;
            this.tbSummary.Size = new Size(605, 48);
            this.tbSummary.TabIndex = 3;
            this.tbSummary.Text = "dg中国\r\ndfgfggdsgfgfsffsdgfdgfgd都会收到过\r\ndg雨";
            // 
            // tbDepartment
            // 
            this.tbDepartment.Dock = DockStyle.Fill;
            this.tbDepartment.Location = new Point(423, 3);
            this.tbDepartment.Name = "tbDepartment";
            this.tbDepartment.Size = new Size(255, 26);
            this.tbDepartment.TabIndex = 1;
            // 
            // lbSummary
            // 
            this.lbSummary.AutoSize = true;
            this.lbSummary.Location = new Point(10, 64);
            this.lbSummary.Name = "lbSummary";
            this.lbSummary.Size = new Size(71, 18);
            this.lbSummary.TabIndex = 7;
            this.lbSummary.Text = "Summary";
            // 
            // lbDepartment
            // 
            this.lbDepartment.AutoSize = true;
            this.lbDepartment.Dock = DockStyle.Fill;
            this.lbDepartment.Location = new Point(343, 0);
            this.lbDepartment.Name = "lbDepartment";
            this.lbDepartment.Size = new Size(74, 26);
            this.lbDepartment.TabIndex = 6;
            this.lbDepartment.Text = "Department";
            this.lbDepartment.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // lbInfoTimeV
            // 
            this.lbInfoTimeV.AutoSize = true;
            this.lbInfoTimeV.Dock = DockStyle.Fill;
            this.lbInfoTimeV.Location = new Point(423, 26);
            this.lbInfoTimeV.Name = "lbInfoTimeV";
            this.lbInfoTimeV.Size = new Size(255, 26);
            this.lbInfoTimeV.TabIndex = 4;
            this.lbInfoTimeV.Text = "InfoTimeV";
            this.lbInfoTimeV.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // lbInfoTime
            // 
            this.lbInfoTime.AutoSize = true;
            this.lbInfoTime.Dock = DockStyle.Fill;
            this.lbInfoTime.Location = new Point(343, 26);
            this.lbInfoTime.Name = "lbInfoTime";
            this.lbInfoTime.Size = new Size(74, 26);
            this.lbInfoTime.TabIndex = 5;
            this.lbInfoTime.Text = "InfoTime";
            this.lbInfoTime.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // lbAnalyst
            // 
            this.lbAnalyst.AutoSize = true;
            this.lbAnalyst.Dock = DockStyle.Fill;
            this.lbAnalyst.Location = new Point(3, 26);
            this.lbAnalyst.Name = "lbAnalyst";
            this.lbAnalyst.Size = new Size(74, 26);
            this.lbAnalyst.TabIndex = 3;
            this.lbAnalyst.Text = "Analyst";
            this.lbAnalyst.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // btnSavePath
            // 
            this.btnSavePath.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.btnSavePath.Location = new Point(609, 113);
            this.btnSavePath.Name = "btnSavePath";
            this.btnSavePath.Size = new Size(87, 28);
            this.btnSavePath.TabIndex = 13;
            this.btnSavePath.Text = "...";
            this.btnSavePath.UseVisualStyleBackColor = true;
            this.btnSavePath.Click += new System.EventHandler(this.btnSavePath_Click);
            // 
            // tbSavePath
            // 
            this.tbSavePath.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.tbSavePath.Location = new Point(90, 115);
            this.tbSavePath.Name = "tbSavePath";
            this.tbSavePath.Size = new Size(506, 26);
            this.tbSavePath.TabIndex = 4;
            // 
            // lbSavePath
            // 
            this.lbSavePath.AutoSize = true;
            this.lbSavePath.Location = new Point(10, 118);
            this.lbSavePath.Name = "lbSavePath";
            this.lbSavePath.Size = new Size(69, 18);
            this.lbSavePath.TabIndex = 11;
            this.lbSavePath.Text = "SavePath";
            // 
            // lbProject
            // 
            this.lbProject.AutoSize = true;
            this.lbProject.Dock = DockStyle.Fill;
            this.lbProject.Location = new Point(3, 0);
            this.lbProject.Name = "lbProject";
            this.lbProject.Size = new Size(74, 26);
            this.lbProject.TabIndex = 3;
            this.lbProject.Text = "Project";
            this.lbProject.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // tbProject
            // 
            this.tbProject.Dock = DockStyle.Fill;
            this.tbProject.Location = new Point(83, 3);
            this.tbProject.Name = "tbProject";
            this.tbProject.Size = new Size(254, 26);
            this.tbProject.TabIndex = 0;
            // 
            // lbAnalystV
            // 
            this.lbAnalystV.AutoSize = true;
            this.lbAnalystV.Dock = DockStyle.Fill;
            this.lbAnalystV.Location = new Point(83, 26);
            this.lbAnalystV.Name = "lbAnalystV";
            this.lbAnalystV.Size = new Size(254, 26);
            this.lbAnalystV.TabIndex = 4;
            this.lbAnalystV.Text = "AnalystV";
            this.lbAnalystV.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.tableLayoutPanel1.ColumnCount = 4;
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 80F));
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 80F));
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
            this.tableLayoutPanel1.Controls.Add(this.lbProject, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.tbProject, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.lbDepartment, 2, 0);
            this.tableLayoutPanel1.Controls.Add(this.tbDepartment, 3, 0);
            this.tableLayoutPanel1.Controls.Add(this.lbAnalyst, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.lbAnalystV, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.lbInfoTime, 2, 1);
            this.tableLayoutPanel1.Controls.Add(this.lbInfoTimeV, 3, 1);
            this.tableLayoutPanel1.Location = new Point(7, 6);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 2;
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 50F));
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 50F));
            this.tableLayoutPanel1.Size = new Size(681, 52);
            this.tableLayoutPanel1.TabIndex = 20;
            // 
            // tbBaseFile
            // 
            this.tbBaseFile.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.tbBaseFile.Cursor = Cursors.Hand;
            this.tbBaseFile.Location = new Point(122, 144);
            this.tbBaseFile.Name = "tbBaseFile";
            this.tbBaseFile.ReadOnly = true;
            this.tbBaseFile.Size = new Size(574, 26);
            this.tbBaseFile.TabIndex = 19;
            this.tbBaseFile.Click += new System.EventHandler(this.tbBaseFile_Click);
            // 
            // cbDeductBase
            // 
            this.cbDeductBase.AutoSize = true;
            this.cbDeductBase.Location = new Point(13, 146);
            this.cbDeductBase.Name = "cbDeductBase";
            this.cbDeductBase.Size = new Size(108, 22);
            this.cbDeductBase.TabIndex = 18;
            this.cbDeductBase.Text = "DeductBase";
            this.cbDeductBase.UseVisualStyleBackColor = true;
            // 
            // cbExportDat
            // 
            this.cbExportDat.AutoSize = true;
            this.cbExportDat.Location = new Point(13, 186);
            this.cbExportDat.Name = "cbExportDat";
            this.cbExportDat.Size = new Size(95, 22);
            this.cbExportDat.TabIndex = 21;
            this.cbExportDat.Text = "ExportDat";
            this.cbExportDat.UseVisualStyleBackColor = true;
            // 
            // cbExportTxt
            // 
            this.cbExportTxt.AutoSize = true;
            this.cbExportTxt.Location = new Point(13, 214);
            this.cbExportTxt.Name = "cbExportTxt";
            this.cbExportTxt.Size = new Size(95, 22);
            this.cbExportTxt.TabIndex = 21;
            this.cbExportTxt.Text = "ExportTxt";
            this.cbExportTxt.UseVisualStyleBackColor = true;
            // 
            // tbExportDat
            // 
            this.tbExportDat.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.tbExportDat.Location = new Point(122, 182);
            this.tbExportDat.Name = "tbExportDat";
            this.tbExportDat.Size = new Size(474, 26);
            this.tbExportDat.TabIndex = 22;
            // 
            // tbExportTxt
            // 
            this.tbExportTxt.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.tbExportTxt.Location = new Point(122, 212);
            this.tbExportTxt.Name = "tbExportTxt";
            this.tbExportTxt.Size = new Size(474, 26);
            this.tbExportTxt.TabIndex = 22;
            // 
            // btnExportDat
            // 
            this.btnExportDat.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.btnExportDat.Location = new Point(610, 181);
            this.btnExportDat.Name = "btnExportDat";
            this.btnExportDat.Size = new Size(85, 27);
            this.btnExportDat.TabIndex = 23;
            this.btnExportDat.Text = "...";
            this.btnExportDat.UseVisualStyleBackColor = true;
            this.btnExportDat.Click += new System.EventHandler(this.btnExportDat_Click);
            // 
            // btnExportTxt
            // 
            this.btnExportTxt.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.btnExportTxt.Location = new Point(610, 212);
            this.btnExportTxt.Name = "btnExportTxt";
            this.btnExportTxt.Size = new Size(85, 27);
            this.btnExportTxt.TabIndex = 23;
            this.btnExportTxt.Text = "...";
            this.btnExportTxt.UseVisualStyleBackColor = true;
            this.btnExportTxt.Click += new System.EventHandler(this.btnExportTxt_Click);
            // 
            // ExpInfoUC
            // 
            this.AutoScaleDimensions = new SizeF(8F, 18F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.btnExportTxt);
            this.Controls.Add(this.btnExportDat);
            this.Controls.Add(this.tbExportTxt);
            this.Controls.Add(this.tbExportDat);
            this.Controls.Add(this.cbExportTxt);
            this.Controls.Add(this.cbExportDat);
            this.Controls.Add(this.tbBaseFile);
            this.Controls.Add(this.cbDeductBase);
            this.Controls.Add(this.tableLayoutPanel1);
            this.Controls.Add(this.btnSavePath);
            this.Controls.Add(this.tbSavePath);
            this.Controls.Add(this.lbSavePath);
            this.Controls.Add(this.tbSummary);
            this.Controls.Add(this.lbSummary);
            this.Font = new Font("Tahoma", 9F, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.Name = "ExpInfoUC";
            this.Size = new Size(709, 278);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private TextBox tbSummary;
        private TextBox tbDepartment;
        private Label lbSummary;
        private Label lbDepartment;
        private Label lbInfoTimeV;
        private Label lbInfoTime;
        private Label lbAnalyst;
        private Button btnSavePath;
        private TextBox tbSavePath;
        private Label lbSavePath;
        private Label lbProject;
        private TextBox tbProject;
        public Label lbAnalystV;
        private TableLayoutPanel tableLayoutPanel1;
        private TextBox tbBaseFile;
        private CheckBox cbDeductBase;
        private CheckBox cbExportDat;
        private CheckBox cbExportTxt;
        private TextBox tbExportDat;
        private TextBox tbExportTxt;
        private Button btnExportDat;
        private Button btnExportTxt;
        private OpenFileDialog ofdEI;
        private SaveFileDialog sfdEI;
        private OpenFileDialog ofdU20;
    }
}
