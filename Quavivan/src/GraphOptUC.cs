/*
 * Edits a GraphOpt through a colour grid, an X/Y offset pair and two radio buttons that set
 * AuxiCurrent, on top of the inherited method-part control. The constructor builds the controls,
 * gives the base part field a fresh GraphOpt and fills the controls from it with Refresh(true).
 * Refresh(false) copies the grid colours, the parsed offsets and the radio choice back into part,
 * so a colour picked by double-clicking a cell lives only in the grid until then. D is a separate
 * GraphOpt held in ptFmMtd and created on first read; MainFm reads it as mpOpt.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Common;
using Common.Display;
using Common.MethodUC;

namespace Quavivan
{
    public class GraphOptUC : Common.MethodUC.GraphOptUC
    {
        #region 设计器代码
        /// <summary>
        /// Stays null, since InitializeComponent here never assigns it, so Dispose skips it.
        /// </summary>
        private IContainer components = null;
        private GroupBox groupBox3;
        private RadioButton rbAuxAll;
        private RadioButton rbAuxCurrent;
        /// <summary>
        /// One row per GraphOpt colour; each cell's back colour is the working copy of that colour.
        /// </summary>
        private DataGridView gvColors;
        private DataGridViewTextBoxColumn clmColors;
        private GroupBox gbOffset;
        private TextBox tboffY;
        private Label lboffY;
        private TextBox tboffX;
        private Label lboffX;
        /// <summary>
        /// Not built by InitializeComponent; the first colour double-click creates it and later
        /// double-clicks reuse it.
        /// </summary>
        private ColorDialog dlgColor;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Hides the inherited lbChromColor and pnlForeColor, moves btnAdopt, and adds the grid,
        /// the radio group and the hidden offset box.
        /// </summary>
        private void InitializeComponent()
        {
            DataGridViewCellStyle headerStyle = new DataGridViewCellStyle();
            this.groupBox3 = new GroupBox();
            this.rbAuxAll = new RadioButton();
            this.rbAuxCurrent = new RadioButton();
            this.gvColors = new DataGridView();
            this.clmColors = new DataGridViewTextBoxColumn();
            this.gbOffset = new GroupBox();
            this.tboffY = new TextBox();
            this.lboffY = new Label();
            this.tboffX = new TextBox();
            this.lboffX = new Label();
            this.groupBox3.SuspendLayout();
            ((ISupportInitialize)(this.gvColors)).BeginInit();
            this.gbOffset.SuspendLayout();
            this.SuspendLayout();
            // 
            // lbChromColor
            // 
            this.lbChromColor.Visible = false;
            // 
            // pnlForeColor
            // 
            this.pnlForeColor.Visible = false;
            // 
            // btnAdopt
            // 
            this.btnAdopt.Location = new Point(530, 256);
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.rbAuxAll);
            this.groupBox3.Controls.Add(this.rbAuxCurrent);
            this.groupBox3.Location = new Point(542, 15);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new Size(125, 94);
            this.groupBox3.TabIndex = 20;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "辅助轴";
            // 
            // rbAuxAll
            // 
            this.rbAuxAll.AutoSize = true;
            this.rbAuxAll.Location = new Point(19, 52);
            this.rbAuxAll.Name = "rbAuxAll";
            this.rbAuxAll.Size = new Size(73, 18);
            this.rbAuxAll.TabIndex = 0;
            this.rbAuxAll.TabStop = true;
            this.rbAuxAll.Text = "所有谱图";
            this.rbAuxAll.UseVisualStyleBackColor = true;
            // 
            // rbAuxCurrent
            // 
            this.rbAuxCurrent.AutoSize = true;
            this.rbAuxCurrent.Location = new Point(19, 24);
            this.rbAuxCurrent.Name = "rbAuxCurrent";
            this.rbAuxCurrent.Size = new Size(73, 18);
            this.rbAuxCurrent.TabIndex = 0;
            this.rbAuxCurrent.TabStop = true;
            this.rbAuxCurrent.Text = "当前谱图";
            this.rbAuxCurrent.UseVisualStyleBackColor = true;
            // 
            // gvColors
            // 
            this.gvColors.AllowUserToAddRows = false;
            this.gvColors.AllowUserToDeleteRows = false;
            this.gvColors.AllowUserToResizeColumns = false;
            this.gvColors.AllowUserToResizeRows = false;
            this.gvColors.BackgroundColor = Color.White;
            this.gvColors.BorderStyle = BorderStyle.None;
            headerStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            headerStyle.BackColor = SystemColors.Control;
            headerStyle.Font = new Font("Tahoma", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            headerStyle.ForeColor = SystemColors.WindowText;
            headerStyle.SelectionBackColor = SystemColors.Highlight;
            headerStyle.SelectionForeColor = SystemColors.HighlightText;
            headerStyle.WrapMode = DataGridViewTriState.True;
            this.gvColors.ColumnHeadersDefaultCellStyle = headerStyle;
            this.gvColors.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.gvColors.Columns.AddRange(new DataGridViewColumn[] {
            this.clmColors});
            this.gvColors.Location = new Point(20, 55);
            this.gvColors.Name = "gvColors";
            this.gvColors.ReadOnly = true;
            this.gvColors.RowHeadersWidth = 30;
            this.gvColors.RowHeadersWidthSizeMode = DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            this.gvColors.RowTemplate.Height = 23;
            this.gvColors.ShowCellToolTips = false;
            this.gvColors.Size = new Size(166, 331);
            this.gvColors.TabIndex = 19;
            this.gvColors.MouseMove += new MouseEventHandler(this.gvColors_MouseMove);
            this.gvColors.CellMouseMove += new DataGridViewCellMouseEventHandler(this.gvColors_CellMouseMove);
            this.gvColors.CellMouseDoubleClick += new DataGridViewCellMouseEventHandler(this.gvColors_CellMouseDoubleClick);
            // 
            // clmColors
            // 
            this.clmColors.HeaderText = "谱图颜色";
            this.clmColors.Name = "clmColors";
            this.clmColors.ReadOnly = true;
            this.clmColors.SortMode = DataGridViewColumnSortMode.NotSortable;
            this.clmColors.Width = 120;
            // 
            // gbOffset
            // 
            this.gbOffset.Controls.Add(this.tboffY);
            this.gbOffset.Controls.Add(this.lboffY);
            this.gbOffset.Controls.Add(this.tboffX);
            this.gbOffset.Controls.Add(this.lboffX);
            this.gbOffset.Location = new Point(205, 227);
            this.gbOffset.Name = "gbOffset";
            this.gbOffset.Size = new Size(156, 81);
            this.gbOffset.TabIndex = 21;
            this.gbOffset.TabStop = false;
            this.gbOffset.Text = "Offset";
            this.gbOffset.Visible = false;
            // 
            // tboffY
            // 
            this.tboffY.Location = new Point(90, 51);
            this.tboffY.Name = "tboffY";
            this.tboffY.Size = new Size(57, 22);
            this.tboffY.TabIndex = 1;
            // 
            // lboffY
            // 
            this.lboffY.AutoSize = true;
            this.lboffY.Location = new Point(7, 54);
            this.lboffY.Name = "lboffY";
            this.lboffY.Size = new Size(30, 14);
            this.lboffY.TabIndex = 0;
            this.lboffY.Text = "offY";
            // 
            // tboffX
            // 
            this.tboffX.Location = new Point(90, 23);
            this.tboffX.Name = "tboffX";
            this.tboffX.Size = new Size(57, 22);
            this.tboffX.TabIndex = 1;
            // 
            // lboffX
            // 
            this.lboffX.AutoSize = true;
            this.lboffX.Location = new Point(7, 26);
            this.lboffX.Name = "lboffX";
            this.lboffX.Size = new Size(29, 14);
            this.lboffX.TabIndex = 0;
            this.lboffX.Text = "offX";
            // 
            // GraphOptUC
            // 
            this.AutoScaleDimensions = new SizeF(7F, 14F);
            this.Controls.Add(this.gbOffset);
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.gvColors);
            this.Name = "GraphOptUC";
            this.Size = new Size(700, 389);
            this.Controls.SetChildIndex(this.btnAdopt, 0);
            this.Controls.SetChildIndex(this.lbChromColor, 0);
            this.Controls.SetChildIndex(this.pnlForeColor, 0);
            this.Controls.SetChildIndex(this.gvColors, 0);
            this.Controls.SetChildIndex(this.groupBox3, 0);
            this.Controls.SetChildIndex(this.gbOffset, 0);
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            ((ISupportInitialize)(this.gvColors)).EndInit();
            this.gbOffset.ResumeLayout(false);
            this.gbOffset.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
        public GraphOptUC()
        {
            InitializeComponent();
            Gbl.InitGv(gvColors);
            // part must exist before Refresh(true), which casts it to GraphOpt to fill the grid.
            part = new GraphOpt();
            gbOffset.Text = Txts.GraphOpt.Offset;
            lboffX.Text = Txts.GraphOpt.OffsetX;
            lboffY.Text = Txts.GraphOpt.OffsetY;
            // This fills the controls from the fresh GraphOpt so the grid rows match its colour
            // count.
            Refresh(true);
        }
        public GraphOpt D
        {
            get
            {
                // This is created lazily so D never returns null, even though it is a different
                // field from part.
                if (ptFmMtd == null) ptFmMtd = new GraphOpt();
                return ptFmMtd as GraphOpt;
            }
        }
        protected override bool Refresh(bool read)
        {
            // When the base refresh fails, this level neither reads nor writes.
            if (!base.Refresh(read)) return false;
            GraphOpt pt = part as GraphOpt;
            if (read)
            {
                // The row count follows the colour array, so the write-back loop below stays
                // within pt.Colors.
                gvColors.RowCount = pt.Colors.Length;
                Gbl.gvSetRowNos(gvColors);
                for (int i = 0; i < gvColors.RowCount; i++)
                {
                    // Each row keeps its colour in the style of its only cell, so reading and
                    // writing use the same property.
                    DataGridViewCellStyle style = gvColors.Rows[i].Cells[0].Style;
                    // The selection colour is set equal to the back colour so a selected cell
                    // still shows its real colour.
                    style.BackColor = style.SelectionBackColor = pt.Colors[i];
                }
                tboffX.Text = pt.Offset.X.ToString();
                tboffY.Text = pt.Offset.Y.ToString();
                rbAuxCurrent.Checked = pt.AuxiCurrent;
                // The two buttons are set explicitly so exactly one is checked, whatever their
                // design-time state.
                rbAuxAll.Checked = !pt.AuxiCurrent;
            }
            else
            {
                // For example, with 8 rows, Colors[0] to Colors[7] are overwritten in row order.
                for (int i = 0; i < gvColors.RowCount; i++)
                {
                    DataGridViewCellStyle style = gvColors.Rows[i].Cells[0].Style;
                    pt.Colors[i] = style.BackColor;
                }
                // float.Parse throws on empty or non-numeric text, even while gbOffset is hidden.
                pt.Offset = new PointF(
                    float.Parse(tboffX.Text.Trim()),
                    float.Parse(tboffY.Text.Trim())
                    );
                // rbAuxAll is not read; AuxiCurrent follows rbAuxCurrent alone.
                pt.AuxiCurrent = rbAuxCurrent.Checked;
            }
            return true;
        }
        private void gvColors_MouseMove(object sender, MouseEventArgs e)
        {
            // This resets to the default cursor, and CellMouseMove then switches it to a hand over
            // colour cells.
            gvColors.Cursor = Cursors.Default;
        }
        private void gvColors_CellMouseMove(object sender, DataGridViewCellMouseEventArgs e)
        {
            // RowIndex is -1 on the header, so the hand cursor only appears over data cells.
            if (e.ColumnIndex == 0 && e.RowIndex >= 0) gvColors.Cursor = Cursors.Hand;
        }
        private void gvColors_CellMouseDoubleClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            DataGridViewCellStyle style;
            // Double clicks on the header row or on a row header give a negative index and are
            // ignored.
            if (!(e.ColumnIndex == 0 && e.RowIndex >= 0)) return;
            if (dlgColor == null) dlgColor = new ColorDialog();
            // The clicked cell, which a right-button double click does not make current.
            style = gvColors.Rows[e.RowIndex].Cells[e.ColumnIndex].Style;
            dlgColor.Color = style.BackColor;
            // Cancelling the dialog leaves the cell's colour untouched.
            if (dlgColor.ShowDialog() != DialogResult.OK) return;
            // Only the grid changes here. pt.Colors is updated only when Refresh(false) runs.
            style.BackColor = style.SelectionBackColor = dlgColor.Color;
        }
    }
}
