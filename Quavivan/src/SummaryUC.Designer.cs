namespace Quavivan {
  partial class SummaryUC {
    /// <summary> 
    /// 必需的设计器变量。
    /// </summary>
    private System.ComponentModel.IContainer components = null;

    /// <summary> 
    /// 清理所有正在使用的资源。
    /// </summary>
    /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
    protected override void Dispose(bool disposing) {
      if (disposing && (components != null)) {
        components.Dispose();
        }
      base.Dispose(disposing);
      }

    #region 组件设计器生成的代码

    /// <summary> 
    /// 设计器支持所需的方法 - 不要
    /// 使用代码编辑器修改此方法的内容。
    /// </summary>
    private void InitializeComponent() {
      this.components = new System.ComponentModel.Container();
      System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
      System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
      System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
      System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
      this.gv = new System.Windows.Forms.DataGridView();
      this.cms = new System.Windows.Forms.ContextMenuStrip(this.components);
      this.miComClmSet = new System.Windows.Forms.ToolStripMenuItem();
      this.miRltClmSet = new System.Windows.Forms.ToolStripMenuItem();
      this.miDefaultClms = new System.Windows.Forms.ToolStripMenuItem();
      this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
      this.miCmpdResult = new System.Windows.Forms.ToolStripMenuItem();
      this.miResultCmpd = new System.Windows.Forms.ToolStripMenuItem();
      this.clmFileName = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.clmRptTitle = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.clmInjVolumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.clmNoise = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.clmDrift = new System.Windows.Forms.DataGridViewTextBoxColumn();
      ((System.ComponentModel.ISupportInitialize)(this.gv)).BeginInit();
      this.cms.SuspendLayout();
      this.SuspendLayout();
      // 
      // gv
      // 
      this.gv.AllowUserToAddRows = false;
      this.gv.AllowUserToDeleteRows = false;
      this.gv.AllowUserToResizeRows = false;
      this.gv.BackgroundColor = System.Drawing.Color.White;
      this.gv.BorderStyle = System.Windows.Forms.BorderStyle.None;
      dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
      dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
      dataGridViewCellStyle1.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
      dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
      dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
      dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
      this.gv.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
      this.gv.ColumnHeadersHeight = 55;
      this.gv.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
      this.gv.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.clmFileName,
            this.clmRptTitle,
            this.clmInjVolumn,
            this.clmNoise,
            this.clmDrift});
      this.gv.ContextMenuStrip = this.cms;
      this.gv.Dock = System.Windows.Forms.DockStyle.Fill;
      this.gv.Location = new System.Drawing.Point(0, 0);
      this.gv.Name = "gv";
      this.gv.ReadOnly = true;
      this.gv.RowHeadersWidth = 40;
      this.gv.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
      this.gv.RowTemplate.Height = 23;
      this.gv.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
      this.gv.Size = new System.Drawing.Size(622, 447);
      this.gv.TabIndex = 0;
      this.gv.CellPainting += new System.Windows.Forms.DataGridViewCellPaintingEventHandler(this.gv_CellPainting);
      this.gv.ColumnWidthChanged += new System.Windows.Forms.DataGridViewColumnEventHandler(this.gv_ColumnWidthChanged);
      // 
      // cms
      // 
      this.cms.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.miComClmSet,
            this.miRltClmSet,
            this.miDefaultClms,
            this.toolStripSeparator1,
            this.miCmpdResult,
            this.miResultCmpd});
      this.cms.Name = "cms";
      this.cms.Size = new System.Drawing.Size(147, 120);
      // 
      // miComClmSet
      // 
      this.miComClmSet.Name = "miComClmSet";
      this.miComClmSet.Size = new System.Drawing.Size(146, 22);
      this.miComClmSet.Text = "ComClmSet";
      this.miComClmSet.Click += new System.EventHandler(this.cms_Click);
      // 
      // miRltClmSet
      // 
      this.miRltClmSet.Name = "miRltClmSet";
      this.miRltClmSet.Size = new System.Drawing.Size(146, 22);
      this.miRltClmSet.Text = "RltClmSet";
      this.miRltClmSet.Click += new System.EventHandler(this.cms_Click);
      // 
      // miDefaultClms
      // 
      this.miDefaultClms.Name = "miDefaultClms";
      this.miDefaultClms.Size = new System.Drawing.Size(146, 22);
      this.miDefaultClms.Text = "DefaultClms";
      this.miDefaultClms.Click += new System.EventHandler(this.cms_Click);
      // 
      // toolStripSeparator1
      // 
      this.toolStripSeparator1.Name = "toolStripSeparator1";
      this.toolStripSeparator1.Size = new System.Drawing.Size(143, 6);
      // 
      // miCmpdResult
      // 
      this.miCmpdResult.Checked = true;
      this.miCmpdResult.CheckState = System.Windows.Forms.CheckState.Checked;
      this.miCmpdResult.Name = "miCmpdResult";
      this.miCmpdResult.Size = new System.Drawing.Size(146, 22);
      this.miCmpdResult.Text = "CmpdResult";
      this.miCmpdResult.Click += new System.EventHandler(this.cms_Click);
      // 
      // miResultCmpd
      // 
      this.miResultCmpd.Name = "miResultCmpd";
      this.miResultCmpd.Size = new System.Drawing.Size(146, 22);
      this.miResultCmpd.Text = "ResultCmpd";
      this.miResultCmpd.Click += new System.EventHandler(this.cms_Click);
      // 
      // clmFileName
      // 
      this.clmFileName.HeaderText = "FileName";
      this.clmFileName.Name = "clmFileName";
      this.clmFileName.ReadOnly = true;
      this.clmFileName.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
      this.clmFileName.Width = 120;
      // 
      // clmRptTitle
      // 
      this.clmRptTitle.HeaderText = "RptTitle";
      this.clmRptTitle.Name = "clmRptTitle";
      this.clmRptTitle.ReadOnly = true;
      this.clmRptTitle.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
      this.clmRptTitle.Visible = false;
      this.clmRptTitle.Width = 120;
      // 
      // clmInjVolumn
      // 
      dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
      dataGridViewCellStyle2.Format = "0";
      this.clmInjVolumn.DefaultCellStyle = dataGridViewCellStyle2;
      this.clmInjVolumn.HeaderText = "InjVolumn";
      this.clmInjVolumn.Name = "clmInjVolumn";
      this.clmInjVolumn.ReadOnly = true;
      this.clmInjVolumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
      this.clmInjVolumn.Width = 70;
      // 
      // clmNoise
      // 
      dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
      dataGridViewCellStyle3.Format = "0.000";
      this.clmNoise.DefaultCellStyle = dataGridViewCellStyle3;
      this.clmNoise.HeaderText = "Noise";
      this.clmNoise.Name = "clmNoise";
      this.clmNoise.ReadOnly = true;
      this.clmNoise.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
      this.clmNoise.Width = 70;
      // 
      // clmDrift
      // 
      dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
      dataGridViewCellStyle4.Format = "0.0000";
      this.clmDrift.DefaultCellStyle = dataGridViewCellStyle4;
      this.clmDrift.HeaderText = "Drift";
      this.clmDrift.Name = "clmDrift";
      this.clmDrift.ReadOnly = true;
      this.clmDrift.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
      this.clmDrift.Width = 70;
      // 
      // SummaryUC
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add(this.gv);
      this.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.Name = "SummaryUC";
      this.Size = new System.Drawing.Size(622, 447);
      ((System.ComponentModel.ISupportInitialize)(this.gv)).EndInit();
      this.cms.ResumeLayout(false);
      this.ResumeLayout(false);

    }
    #endregion

    private System.Windows.Forms.ContextMenuStrip cms;
    private System.Windows.Forms.ToolStripMenuItem miComClmSet;
    private System.Windows.Forms.ToolStripMenuItem miRltClmSet;
    private System.Windows.Forms.ToolStripMenuItem miDefaultClms;
    private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
    private System.Windows.Forms.ToolStripMenuItem miCmpdResult;
    private System.Windows.Forms.ToolStripMenuItem miResultCmpd;
    public System.Windows.Forms.DataGridView gv;
    private System.Windows.Forms.DataGridViewTextBoxColumn clmFileName;
    private System.Windows.Forms.DataGridViewTextBoxColumn clmRptTitle;
    private System.Windows.Forms.DataGridViewTextBoxColumn clmInjVolumn;
    private System.Windows.Forms.DataGridViewTextBoxColumn clmNoise;
    private System.Windows.Forms.DataGridViewTextBoxColumn clmDrift;

    }
}
