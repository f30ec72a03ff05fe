namespace Quavivan 
{
    partial class CombRltUC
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
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle5 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle6 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle7 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle8 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle9 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle10 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle11 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle12 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle13 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle14 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle15 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle16 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle17 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle18 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle19 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle20 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle21 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle22 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle23 = new System.Windows.Forms.DataGridViewCellStyle();
            this.gv = new System.Windows.Forms.DataGridView();
            this.cms = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.miColumnSet = new System.Windows.Forms.ToolStripMenuItem();
            this.miDefaultClms = new System.Windows.Forms.ToolStripMenuItem();
            this.clmFileName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.clmRptTitle = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.clmCmpdName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.clmPeakStyle = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.clmPeakStart = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.clmPeakEnd = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.clmRetainTime = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.clmWidth = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.clmHalfW = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.clmArea = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.clmAreaPer = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.clmHeight = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.clmHeightPer = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.clmS_N = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.clmAmount = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.clmAmountPer = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.clmTailF = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.clmCapacity = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.clmEffciency = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.clmEffColL = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.clmHETP = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.clmResolution = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.clmCustom1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.clmCustom2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.clmCustom3 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.clmCustom4 = new System.Windows.Forms.DataGridViewTextBoxColumn();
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
            this.gv.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.gv.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.clmFileName,
            this.clmRptTitle,
            this.clmCmpdName,
            this.clmPeakStyle,
            this.clmPeakStart,
            this.clmPeakEnd,
            this.clmRetainTime,
            this.clmWidth,
            this.clmHalfW,
            this.clmArea,
            this.clmAreaPer,
            this.clmHeight,
            this.clmHeightPer,
            this.clmS_N,
            this.clmAmount,
            this.clmAmountPer,
            this.clmTailF,
            this.clmCapacity,
            this.clmEffciency,
            this.clmEffColL,
            this.clmHETP,
            this.clmResolution,
            this.clmCustom1,
            this.clmCustom2,
            this.clmCustom3,
            this.clmCustom4});
            this.gv.ContextMenuStrip = this.cms;
            this.gv.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gv.Location = new System.Drawing.Point(0, 0);
            this.gv.Name = "gv";
            this.gv.ReadOnly = true;
            this.gv.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            this.gv.RowTemplate.Height = 23;
            this.gv.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.gv.Size = new System.Drawing.Size(549, 381);
            this.gv.TabIndex = 2;
            // 
            // cms
            // 
            this.cms.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.miColumnSet,
            this.miDefaultClms});
            this.cms.Name = "cmsCombRlt";
            this.cms.Size = new System.Drawing.Size(146, 48);
            // 
            // miColumnSet
            // 
            this.miColumnSet.Name = "miColumnSet";
            this.miColumnSet.Size = new System.Drawing.Size(145, 22);
            this.miColumnSet.Text = "ColumnSet";
            this.miColumnSet.Click += new System.EventHandler(this.miColumnSet_Click);
            // 
            // miDefaultClms
            // 
            this.miDefaultClms.Name = "miDefaultClms";
            this.miDefaultClms.Size = new System.Drawing.Size(145, 22);
            this.miDefaultClms.Text = "DefaultClms";
            this.miDefaultClms.Click += new System.EventHandler(this.miDefaultClms_Click);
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
            // clmCmpdName
            // 
            this.clmCmpdName.HeaderText = "CmpdName";
            this.clmCmpdName.Name = "clmCmpdName";
            this.clmCmpdName.ReadOnly = true;
            this.clmCmpdName.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.clmCmpdName.Width = 120;
            // 
            // clmPeakStyle
            // 
            this.clmPeakStyle.HeaderText = "PeakStyle";
            this.clmPeakStyle.Name = "clmPeakStyle";
            this.clmPeakStyle.ReadOnly = true;
            this.clmPeakStyle.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.clmPeakStyle.Visible = false;
            // 
            // clmPeakStart
            // 
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle2.Format = "0.00";
            this.clmPeakStart.DefaultCellStyle = dataGridViewCellStyle2;
            this.clmPeakStart.HeaderText = "PeakStart";
            this.clmPeakStart.Name = "clmPeakStart";
            this.clmPeakStart.ReadOnly = true;
            this.clmPeakStart.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.clmPeakStart.Visible = false;
            this.clmPeakStart.Width = 70;
            // 
            // clmPeakEnd
            // 
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle3.Format = "0.00";
            this.clmPeakEnd.DefaultCellStyle = dataGridViewCellStyle3;
            this.clmPeakEnd.HeaderText = "PeakEnd";
            this.clmPeakEnd.Name = "clmPeakEnd";
            this.clmPeakEnd.ReadOnly = true;
            this.clmPeakEnd.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.clmPeakEnd.Visible = false;
            this.clmPeakEnd.Width = 70;
            // 
            // clmRetainTime
            // 
            dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle4.Format = "0.00";
            this.clmRetainTime.DefaultCellStyle = dataGridViewCellStyle4;
            this.clmRetainTime.HeaderText = "RetainTime";
            this.clmRetainTime.Name = "clmRetainTime";
            this.clmRetainTime.ReadOnly = true;
            this.clmRetainTime.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.clmRetainTime.Width = 70;
            // 
            // clmWidth
            // 
            dataGridViewCellStyle5.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle5.Format = "0.0";
            this.clmWidth.DefaultCellStyle = dataGridViewCellStyle5;
            this.clmWidth.HeaderText = "Width";
            this.clmWidth.Name = "clmWidth";
            this.clmWidth.ReadOnly = true;
            this.clmWidth.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.clmWidth.Width = 70;
            // 
            // clmHalfW
            // 
            dataGridViewCellStyle6.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle6.Format = "0.0";
            this.clmHalfW.DefaultCellStyle = dataGridViewCellStyle6;
            this.clmHalfW.HeaderText = "HalfW";
            this.clmHalfW.Name = "clmHalfW";
            this.clmHalfW.ReadOnly = true;
            this.clmHalfW.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.clmHalfW.Visible = false;
            this.clmHalfW.Width = 70;
            // 
            // clmArea
            // 
            dataGridViewCellStyle7.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle7.Format = "0.000";
            this.clmArea.DefaultCellStyle = dataGridViewCellStyle7;
            this.clmArea.HeaderText = "Area";
            this.clmArea.Name = "clmArea";
            this.clmArea.ReadOnly = true;
            this.clmArea.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.clmArea.Width = 70;
            // 
            // clmAreaPer
            // 
            dataGridViewCellStyle8.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle8.Format = "0.00";
            this.clmAreaPer.DefaultCellStyle = dataGridViewCellStyle8;
            this.clmAreaPer.HeaderText = "AreaPer";
            this.clmAreaPer.Name = "clmAreaPer";
            this.clmAreaPer.ReadOnly = true;
            this.clmAreaPer.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.clmAreaPer.Width = 70;
            // 
            // clmHeight
            // 
            dataGridViewCellStyle9.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle9.Format = "0.00";
            this.clmHeight.DefaultCellStyle = dataGridViewCellStyle9;
            this.clmHeight.HeaderText = "Height";
            this.clmHeight.Name = "clmHeight";
            this.clmHeight.ReadOnly = true;
            this.clmHeight.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.clmHeight.Width = 70;
            // 
            // clmHeightPer
            // 
            dataGridViewCellStyle10.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle10.Format = "0.00";
            this.clmHeightPer.DefaultCellStyle = dataGridViewCellStyle10;
            this.clmHeightPer.HeaderText = "HeightPer";
            this.clmHeightPer.Name = "clmHeightPer";
            this.clmHeightPer.ReadOnly = true;
            this.clmHeightPer.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.clmHeightPer.Width = 70;
            // 
            // clmS_N
            // 
            dataGridViewCellStyle11.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle11.Format = "0";
            this.clmS_N.DefaultCellStyle = dataGridViewCellStyle11;
            this.clmS_N.HeaderText = "S_N";
            this.clmS_N.Name = "clmS_N";
            this.clmS_N.ReadOnly = true;
            this.clmS_N.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.clmS_N.Visible = false;
            this.clmS_N.Width = 70;
            // 
            // clmAmount
            // 
            dataGridViewCellStyle12.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle12.Format = "0.000";
            this.clmAmount.DefaultCellStyle = dataGridViewCellStyle12;
            this.clmAmount.HeaderText = "Amount";
            this.clmAmount.Name = "clmAmount";
            this.clmAmount.ReadOnly = true;
            this.clmAmount.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.clmAmount.Width = 70;
            // 
            // clmAmountPer
            // 
            dataGridViewCellStyle13.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle13.Format = "0.00";
            this.clmAmountPer.DefaultCellStyle = dataGridViewCellStyle13;
            this.clmAmountPer.HeaderText = "AmountPer";
            this.clmAmountPer.Name = "clmAmountPer";
            this.clmAmountPer.ReadOnly = true;
            this.clmAmountPer.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.clmAmountPer.Width = 70;
            // 
            // clmTailF
            // 
            dataGridViewCellStyle14.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle14.Format = "0.000";
            this.clmTailF.DefaultCellStyle = dataGridViewCellStyle14;
            this.clmTailF.HeaderText = "TailF";
            this.clmTailF.Name = "clmTailF";
            this.clmTailF.ReadOnly = true;
            this.clmTailF.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.clmTailF.Visible = false;
            this.clmTailF.Width = 70;
            // 
            // clmCapacity
            // 
            dataGridViewCellStyle15.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle15.Format = "0.000";
            this.clmCapacity.DefaultCellStyle = dataGridViewCellStyle15;
            this.clmCapacity.HeaderText = "Capacity";
            this.clmCapacity.Name = "clmCapacity";
            this.clmCapacity.ReadOnly = true;
            this.clmCapacity.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.clmCapacity.Visible = false;
            this.clmCapacity.Width = 70;
            // 
            // clmEffciency
            // 
            dataGridViewCellStyle16.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle16.Format = "0";
            this.clmEffciency.DefaultCellStyle = dataGridViewCellStyle16;
            this.clmEffciency.HeaderText = "Effciency";
            this.clmEffciency.Name = "clmEffciency";
            this.clmEffciency.ReadOnly = true;
            this.clmEffciency.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.clmEffciency.Visible = false;
            this.clmEffciency.Width = 70;
            // 
            // clmEffColL
            // 
            dataGridViewCellStyle17.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle17.Format = "0";
            this.clmEffColL.DefaultCellStyle = dataGridViewCellStyle17;
            this.clmEffColL.HeaderText = "EffColL";
            this.clmEffColL.Name = "clmEffColL";
            this.clmEffColL.ReadOnly = true;
            this.clmEffColL.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.clmEffColL.Width = 70;
            // 
            // clmHETP
            // 
            dataGridViewCellStyle18.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle18.Format = "0.000";
            this.clmHETP.DefaultCellStyle = dataGridViewCellStyle18;
            this.clmHETP.HeaderText = "HETP";
            this.clmHETP.Name = "clmHETP";
            this.clmHETP.ReadOnly = true;
            this.clmHETP.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.clmHETP.Visible = false;
            this.clmHETP.Width = 70;
            // 
            // clmResolution
            // 
            dataGridViewCellStyle19.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle19.Format = "0.000";
            this.clmResolution.DefaultCellStyle = dataGridViewCellStyle19;
            this.clmResolution.HeaderText = "Resolution";
            this.clmResolution.Name = "clmResolution";
            this.clmResolution.ReadOnly = true;
            this.clmResolution.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.clmResolution.Visible = false;
            this.clmResolution.Width = 70;
            // 
            // clmCustom1
            // 
            dataGridViewCellStyle20.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle20.Format = "0.000";
            this.clmCustom1.DefaultCellStyle = dataGridViewCellStyle20;
            this.clmCustom1.HeaderText = "Custom1";
            this.clmCustom1.Name = "clmCustom1";
            this.clmCustom1.ReadOnly = true;
            this.clmCustom1.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.clmCustom1.Visible = false;
            this.clmCustom1.Width = 70;
            // 
            // clmCustom2
            // 
            dataGridViewCellStyle21.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle21.Format = "0.000";
            this.clmCustom2.DefaultCellStyle = dataGridViewCellStyle21;
            this.clmCustom2.HeaderText = "Custom2";
            this.clmCustom2.Name = "clmCustom2";
            this.clmCustom2.ReadOnly = true;
            this.clmCustom2.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.clmCustom2.Visible = false;
            this.clmCustom2.Width = 70;
            // 
            // clmCustom3
            // 
            dataGridViewCellStyle22.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle22.Format = "0.000";
            this.clmCustom3.DefaultCellStyle = dataGridViewCellStyle22;
            this.clmCustom3.HeaderText = "Custom3";
            this.clmCustom3.Name = "clmCustom3";
            this.clmCustom3.ReadOnly = true;
            this.clmCustom3.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.clmCustom3.Visible = false;
            this.clmCustom3.Width = 70;
            // 
            // clmCustom4
            // 
            dataGridViewCellStyle23.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle23.Format = "0.000";
            this.clmCustom4.DefaultCellStyle = dataGridViewCellStyle23;
            this.clmCustom4.HeaderText = "Custom4";
            this.clmCustom4.Name = "clmCustom4";
            this.clmCustom4.ReadOnly = true;
            this.clmCustom4.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.clmCustom4.Visible = false;
            this.clmCustom4.Width = 70;
            // 
            // CombRltUC
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.gv);
            this.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Name = "CombRltUC";
            this.Size = new System.Drawing.Size(549, 381);
            ((System.ComponentModel.ISupportInitialize)(this.gv)).EndInit();
            this.cms.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.ContextMenuStrip cms;
        private System.Windows.Forms.ToolStripMenuItem miColumnSet;
        private System.Windows.Forms.ToolStripMenuItem miDefaultClms;
        public System.Windows.Forms.DataGridView gv;
        private System.Windows.Forms.DataGridViewTextBoxColumn clmFileName;
        private System.Windows.Forms.DataGridViewTextBoxColumn clmRptTitle;
        private System.Windows.Forms.DataGridViewTextBoxColumn clmCmpdName;
        private System.Windows.Forms.DataGridViewTextBoxColumn clmPeakStyle;
        private System.Windows.Forms.DataGridViewTextBoxColumn clmPeakStart;
        private System.Windows.Forms.DataGridViewTextBoxColumn clmPeakEnd;
        private System.Windows.Forms.DataGridViewTextBoxColumn clmRetainTime;
        private System.Windows.Forms.DataGridViewTextBoxColumn clmWidth;
        private System.Windows.Forms.DataGridViewTextBoxColumn clmHalfW;
        private System.Windows.Forms.DataGridViewTextBoxColumn clmArea;
        private System.Windows.Forms.DataGridViewTextBoxColumn clmAreaPer;
        private System.Windows.Forms.DataGridViewTextBoxColumn clmHeight;
        private System.Windows.Forms.DataGridViewTextBoxColumn clmHeightPer;
        private System.Windows.Forms.DataGridViewTextBoxColumn clmS_N;
        private System.Windows.Forms.DataGridViewTextBoxColumn clmAmount;
        private System.Windows.Forms.DataGridViewTextBoxColumn clmAmountPer;
        private System.Windows.Forms.DataGridViewTextBoxColumn clmTailF;
        private System.Windows.Forms.DataGridViewTextBoxColumn clmCapacity;
        private System.Windows.Forms.DataGridViewTextBoxColumn clmEffciency;
        private System.Windows.Forms.DataGridViewTextBoxColumn clmEffColL;
        private System.Windows.Forms.DataGridViewTextBoxColumn clmHETP;
        private System.Windows.Forms.DataGridViewTextBoxColumn clmResolution;
        private System.Windows.Forms.DataGridViewTextBoxColumn clmCustom1;
        private System.Windows.Forms.DataGridViewTextBoxColumn clmCustom2;
        private System.Windows.Forms.DataGridViewTextBoxColumn clmCustom3;
        private System.Windows.Forms.DataGridViewTextBoxColumn clmCustom4;
    }
}
