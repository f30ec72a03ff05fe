/*
 * A WinForms control for picking a report type, editing page, title and graph-size settings, and
 * previewing rendered report pages as bitmaps with paging and zoom. The constructor tags each
 * report radio button with a ReportStyle and each scale menu item with a ScaleStyle, then selects
 * fit-to-width and the current-chromatogram report. rbReportStyles_Click and miScale_Click record
 * the chosen styles and adjust the layout. Refresh moves settings between the ViewPrint held in
 * part and the controls, in a direction set by its argument. ShowReport takes the page bitmaps,
 * btnReport_Click pages and zooms through them, and miScale_Click and pnlPreview_SizeChanged size
 * and place pbPreview using the shared miCurrent.
 */
using Common;
using Common.MethodUC;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
namespace Quavivan
{
    /// <summary>
    /// part, ptFmMtd, btnAdopt and the base Refresh come from mPartUC, since the class itself
    /// declares none of them.
    /// </summary>
    public class ViewPrintUC : mPartUC
    {
        /// <summary>
        /// ptFmMtd is created on first access, so D never returns null.
        /// </summary>
        public ViewPrint D { get { if (ptFmMtd == null) ptFmMtd = new ViewPrint(); return ptFmMtd as ViewPrint; } }
        /// <summary>
        /// Changed only by rbReportStyles_Click, so it always names the report whose radio button
        /// was last selected.
        /// </summary>
        public ReportStyle ReportStyle { get; private set; }
        public ScaleStyle ScaleStyle { get; private set; }
        /// <summary>
        /// Holds the selected radio button's display text, which is the localized Txts string and
        /// not the enum name.
        /// </summary>
        public string sReportStyle { get; private set; }
        /// <summary>
        /// A style with no matching tag leaves the current selection and ReportStyle unchanged.
        /// </summary>
        public void SetReportStyle(ReportStyle style)
        {
            // The title text boxes have no tag and are skipped. Only the radio button whose tag
            // matches the style is selected.
            for (int i = 0; i < gbReport.Controls.Count; i++)
                if (gbReport.Controls[i].Tag != null && ((ReportStyle)gbReport.Controls[i].Tag) == style)
                    rbReportStyles_Click(gbReport.Controls[i], null);
        }

        /// <summary>
        /// Margin in pixels around the preview image, also used as the extra step of a downward
        /// wheel turn.
        /// </summary>
        private const int EDGE = 10;

        public ViewPrintUC()
        {
            InitializeComponent();
            // part gets its own ViewPrint, separate from the one D creates in ptFmMtd. Refresh
            // keeps only the page size style in step between the two.
            part = new ViewPrint();
            // 切换民用版
            if (Gbl.Common)
            {
                // In the civil edition the spectrum and SST options and their title boxes are
                // hidden, and the remaining rows are moved up.
                rbSpecSingle.Visible = rbSpecComb.Visible = tbSpecCombTitle.Visible = rbSST.Visible = tbSstTitle.Visible = false;
                rbChromCur.Top += 3; rbChromAll.Location = new System.Drawing.Point(rbChromCur.Left, 48);
                // CombRlt moves up 17 pixels and Summary up 10. Each title box moves with its
                // radio button so the two stay on one row.
                int shift = 17; rbCombRlt.Top -= shift; tbCombRltTitle.Top -= shift;
                shift = 10; rbSummary.Top -= shift; tbSummaryTitle.Top -= shift;
                shift = 3; rbSST.Top -= shift; tbSstTitle.Top -= shift;
            }
            // lbSpecGraph and cbChmImage share one spot, because rbReportStyles_Click shows one
            // and hides the other.
            lbSpecGraph.Left = cbChmImage.Left;
            // 不知何故，panel10上放的按钮在界面设计器中是隐藏的，只能在启动后处理一下。
            panel10.Controls.Add(btnAdopt);
            // The button is placed at the bottom right of panel10, 20 pixels in from the right
            // edge.
            btnAdopt.Location = new System.Drawing.Point(panel10.Width - btnAdopt.Width - 20, panel10.Height - btnAdopt.Height);
            // Brought to the front so the button draws above the panels docked inside panel10.
            btnAdopt.BringToFront();
            // The tags must be in place before the default selections below, which read them.
            rbChromCur.Tag = ReportStyle.ChromCur; rbChromAll.Tag = ReportStyle.ChromAll;
            rbSpecSingle.Tag = ReportStyle.SpecSingle; rbSpecComb.Tag = ReportStyle.SpecComb; rbCombRlt.Tag = ReportStyle.CombRlt; rbSummary.Tag = ReportStyle.Summary;
            rbSST.Tag = ReportStyle.Evaluate;
            miScaleMatchHeight.Tag = ScaleStyle.MatchHeight; miScaleMatchWidth.Tag = ScaleStyle.MatchWidth;
            miScale50.Tag = ScaleStyle.s50; miScale75.Tag = ScaleStyle.s75; miScale100.Tag = ScaleStyle.s100; miScale200.Tag = ScaleStyle.s200;
            miScaleMatchWidth.Text = Txts.ViewPrint.MatchWidth; miScaleMatchHeight.Text = Txts.ViewPrint.MatchHeight;
            gbReport.Text = Txts.ViewPrint.Report;
            rbChromCur.Text = Txts.ViewPrint.ChromCur; rbChromAll.Text = Txts.ViewPrint.ChromAll;
            rbSpecSingle.Text = Txts.ViewPrint.SpecSingle; rbSpecComb.Text = Txts.ViewPrint.SpecComb;
            rbCombRlt.Text = Txts.OffMain.CombResult; rbSummary.Text = Txts.OffMain.Summary;
            rbSST.Text = Txts.OffMain.Evaluate;
            cbChmImage.Text = Txts.Common.Chromatograph + Txts.ReportEdit.Image + Txts.ReportEdit.DislgCur;
            lbImageWidth.Text = Txts.ReportEdit.ImageWidth; lbImageHeight.Text = Txts.ReportEdit.ImageHeight;
            // The wheel handler is attached here, not in InitializeComponent.
            pnlPreview.MouseWheel += pnlPreview_MouseWheel;
            // Fit-to-width is the starting scale, which also sets miCurrent before any report is
            // shown.
            miScale_Click(miScaleMatchWidth, null);
            // This runs the same path as a click, so ReportStyle, sReportStyle and pnlPageSet's
            // visibility are set before the control is first shown.
            rbChromCur.Checked = true; rbReportStyles_Click(rbChromCur, null);
        }

        private void pnlPreview_MouseEnter(object sender, EventArgs e)
        {
            pnlPreview.Focus();
            // 不然pnlPreview.MouseWheel不会触发。    
        }
        private void pnlPreview_MouseWheel(object sender, MouseEventArgs e)
        {
            var panel = sender as Panel;
            // After the panel's own scroll, a downward wheel turn scrolls EDGE more while the
            // vertical bar is visible, stopping where the last screenful shows.
            if (panel.VerticalScroll.Visible && e.Delta < 0)
            {
                // For example, Value 100, Maximum 1000 and LargeChange 400 give min(110, 601) =
                // 110. Near the end the second term caps the value at the last full screen.
                panel.VerticalScroll.Value = Math.Min(panel.VerticalScroll.Value + EDGE, panel.VerticalScroll.Maximum - panel.VerticalScroll.LargeChange + 1);
                panel.Invalidate();
            }
        }
        /// <summary>
        /// sender must be a tagged RadioButton. A null or other control would fail on rb.Checked or
        /// on the tag cast.
        /// </summary>
        private void rbReportStyles_Click(object sender, EventArgs e)
        {
            var rb = sender as RadioButton;
            // Checked is set here because this method is also called from code, not only by a
            // click.
            rb.Checked = true;
            sReportStyle = rb.Text;
            bool chrom = rbChromCur.Checked || rbChromAll.Checked;
            // The page and image settings are hidden for both chromatogram report types.
            pnlPageSet.Visible = !chrom;
            // Both spectrum reports show the spectrum label in place of the chromatogram image
            // check box. Every other report shows the check box.
            bool spec = rbSpecSingle.Checked || rbSpecComb.Checked;
            lbSpecGraph.Visible = spec; cbChmImage.Visible = !spec;
            if (rbSpecSingle.Checked) lbSpecGraph.Text = Txts.ViewPrint.SpecGraph + "(" + Txts.ReportEdit.DisLg1st + ")";
            if (rbSpecComb.Checked) lbSpecGraph.Text = Txts.ViewPrint.SpecGraph + Txts.ReportEdit.DislgCur;
            // Each radio button must already carry its ReportStyle tag, so the tags in the
            // constructor are assigned before the first call.
            this.ReportStyle = (ReportStyle)rb.Tag;
        }
        /// <summary>
        /// Returns false without touching anything if the base refuses. With read true, ViewPrint
        /// values fill the controls. With read false, control values are written back into
        /// ViewPrint.
        /// </summary>
        protected override bool Refresh(bool read)
        {
            if (!base.Refresh(read)) return false;
            var vp = part as ViewPrint;
            if (read)
            {
                // rptPage is loaded before page.Refresh(true), so the page control shows the
                // loaded values.
                page.rptPage.From(vp.Page);
                page.Refresh(read);
                // The page size style read back from the page control is written to both ViewPrint
                // objects so the two stay consistent.
                vp.Page.SizeStyle = (ptFmMtd as ViewPrint).Page.SizeStyle = page.rptPage.SizeStyle;
                tbSpecCombTitle.Text = vp.SpecCombTitle;
                tbCombRltTitle.Text = vp.CombRltTitle;
                tbSummaryTitle.Text = vp.SummaryTitle;
                tbSstTitle.Text = vp.SstTitle;
                cbChmImage.Checked = vp.ShowGraph;
                tbImageWidth.Text = vp.GraphSize.Width.ToString();
                tbImageHeight.Text = vp.GraphSize.Height.ToString();
            }
            else
            {
                // Here the order is reversed: page.Refresh(false) first collects the page
                // control's input into rptPage, and that is then copied into vp.Page.
                page.Refresh(read);
                vp.Page.From(page.rptPage);
                vp.SpecCombTitle = tbSpecCombTitle.Text;
                vp.CombRltTitle = tbCombRltTitle.Text;
                vp.SummaryTitle = tbSummaryTitle.Text;
                vp.SstTitle = tbSstTitle.Text;
                vp.ShowGraph = cbChmImage.Checked;
                // Text that is empty or not a whole number falls back to 80 for the width.
                try { vp.GraphSize.Width = int.Parse(tbImageWidth.Text.Trim()); }
                catch { vp.GraphSize.Width = 80; }
                // Text that cannot be parsed falls back to 20 for the height.
                try { vp.GraphSize.Height = int.Parse(tbImageHeight.Text.Trim()); }
                catch { vp.GraphSize.Height = 20; }
            }
            // true tells the caller the transfer ran.
            return true;
        }

        private System.ComponentModel.IContainer components = null;
        protected override void Dispose(bool disposing)
        {
            // Disposes the designer container, which holds cmsRptScales.
            if (disposing && components != null) components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout. All four preview buttons share btnReport_Click, all seven report radio
        /// buttons share rbReportStyles_Click, and the six scale items share miScale_Click. Zoom
        /// cycles through the scale menu in the order added here: MatchHeight, MatchWidth,
        /// separator, 50%, 75%, 100%, 200%. pbPreview's MouseEnter is wired too, so hovering the
        /// image also focuses the panel for wheel scrolling.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.pnlPreview = new System.Windows.Forms.Panel();
            this.pnlReport = new System.Windows.Forms.Panel();
            this.btnRptZoom = new System.Windows.Forms.Button();
            this.btnRptScales = new System.Windows.Forms.Button();
            this.btnRptNext = new System.Windows.Forms.Button();
            this.btnRptBack = new System.Windows.Forms.Button();
            this.lbPage = new System.Windows.Forms.Label();
            this.pbPreview = new System.Windows.Forms.PictureBox();
            this.panel10 = new System.Windows.Forms.Panel();
            this.pnlPageSet = new System.Windows.Forms.Panel();
            this.pnlImage = new System.Windows.Forms.Panel();
            this.cbChmImage = new System.Windows.Forms.CheckBox();
            this.lbSpecGraph = new System.Windows.Forms.Label();
            this.tbImageWidth = new System.Windows.Forms.TextBox();
            this.tbImageHeight = new System.Windows.Forms.TextBox();
            this.lbImageHeight = new System.Windows.Forms.Label();
            this.lbImageWidth = new System.Windows.Forms.Label();
            this.page = new Common.RptPageUC();
            this.gbReport = new System.Windows.Forms.GroupBox();
            this.tbSummaryTitle = new System.Windows.Forms.TextBox();
            this.tbSstTitle = new System.Windows.Forms.TextBox();
            this.tbSpecCombTitle = new System.Windows.Forms.TextBox();
            this.tbCombRltTitle = new System.Windows.Forms.TextBox();
            this.rbSST = new System.Windows.Forms.RadioButton();
            this.rbSummary = new System.Windows.Forms.RadioButton();
            this.rbCombRlt = new System.Windows.Forms.RadioButton();
            this.rbSpecComb = new System.Windows.Forms.RadioButton();
            this.rbSpecSingle = new System.Windows.Forms.RadioButton();
            this.rbChromAll = new System.Windows.Forms.RadioButton();
            this.rbChromCur = new System.Windows.Forms.RadioButton();
            this.cmsRptScales = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.miScaleMatchHeight = new System.Windows.Forms.ToolStripMenuItem();
            this.miScaleMatchWidth = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.miScale50 = new System.Windows.Forms.ToolStripMenuItem();
            this.miScale75 = new System.Windows.Forms.ToolStripMenuItem();
            this.miScale100 = new System.Windows.Forms.ToolStripMenuItem();
            this.miScale200 = new System.Windows.Forms.ToolStripMenuItem();
            this.pnlPreview.SuspendLayout();
            this.pnlReport.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbPreview)).BeginInit();
            this.panel10.SuspendLayout();
            this.pnlPageSet.SuspendLayout();
            this.pnlImage.SuspendLayout();
            this.gbReport.SuspendLayout();
            this.cmsRptScales.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnAdopt
            // 
            this.btnAdopt.Location = new System.Drawing.Point(327, 425);
            // 
            // pnlPreview
            // 
            this.pnlPreview.AutoScroll = true;
            this.pnlPreview.BackColor = System.Drawing.SystemColors.Control;
            this.pnlPreview.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.pnlPreview.Controls.Add(this.pnlReport);
            this.pnlPreview.Controls.Add(this.pbPreview);
            this.pnlPreview.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlPreview.Location = new System.Drawing.Point(302, 0);
            this.pnlPreview.Name = "pnlPreview";
            this.pnlPreview.Size = new System.Drawing.Size(408, 558);
            this.pnlPreview.TabIndex = 5;
            this.pnlPreview.SizeChanged += new System.EventHandler(this.pnlPreview_SizeChanged);
            this.pnlPreview.MouseEnter += new System.EventHandler(pnlPreview_MouseEnter);
            // 
            // pnlReport
            // 
            this.pnlReport.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlReport.Controls.Add(this.btnRptZoom);
            this.pnlReport.Controls.Add(this.btnRptScales);
            this.pnlReport.Controls.Add(this.btnRptNext);
            this.pnlReport.Controls.Add(this.btnRptBack);
            this.pnlReport.Controls.Add(this.lbPage);
            this.pnlReport.Location = new System.Drawing.Point(64, 85);
            this.pnlReport.Name = "pnlReport";
            this.pnlReport.Size = new System.Drawing.Size(280, 30);
            this.pnlReport.TabIndex = 1;
            // 
            // btnRptZoom
            // 
            this.btnRptZoom.Location = new System.Drawing.Point(5, 1);
            this.btnRptZoom.Name = "btnRptZoom";
            this.btnRptZoom.Size = new System.Drawing.Size(42, 28);
            this.btnRptZoom.TabIndex = 0;
            this.btnRptZoom.Text = "(+)";
            this.btnRptZoom.UseVisualStyleBackColor = true;
            this.btnRptZoom.Click += new System.EventHandler(this.btnReport_Click);
            // 
            // btnRptScales
            // 
            this.btnRptScales.Location = new System.Drawing.Point(45, 1);
            this.btnRptScales.Name = "btnRptScales";
            this.btnRptScales.Size = new System.Drawing.Size(18, 28);
            this.btnRptScales.TabIndex = 0;
            this.btnRptScales.Text = "▼";
            this.btnRptScales.UseVisualStyleBackColor = true;
            this.btnRptScales.Click += new System.EventHandler(this.btnReport_Click);
            // 
            // btnRptNext
            // 
            this.btnRptNext.Location = new System.Drawing.Point(220, 1);
            this.btnRptNext.Name = "btnRptNext";
            this.btnRptNext.Size = new System.Drawing.Size(36, 28);
            this.btnRptNext.TabIndex = 0;
            this.btnRptNext.Text = ">";
            this.btnRptNext.UseVisualStyleBackColor = true;
            this.btnRptNext.Click += new System.EventHandler(this.btnReport_Click);
            // 
            // btnRptBack
            // 
            this.btnRptBack.Location = new System.Drawing.Point(176, 1);
            this.btnRptBack.Name = "btnRptBack";
            this.btnRptBack.Size = new System.Drawing.Size(36, 28);
            this.btnRptBack.TabIndex = 0;
            this.btnRptBack.Text = "<";
            this.btnRptBack.UseVisualStyleBackColor = true;
            this.btnRptBack.Click += new System.EventHandler(this.btnReport_Click);
            // 
            // lbPage
            // 
            this.lbPage.AutoSize = true;
            this.lbPage.Location = new System.Drawing.Point(137, 8);
            this.lbPage.Name = "lbPage";
            this.lbPage.Size = new System.Drawing.Size(26, 14);
            this.lbPage.TabIndex = 1;
            this.lbPage.Text = "0/0";
            // 
            // pbPreview
            // 
            this.pbPreview.BackColor = System.Drawing.Color.White;
            this.pbPreview.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pbPreview.Location = new System.Drawing.Point(35, 10);
            this.pbPreview.Name = "pbPreview";
            this.pbPreview.Size = new System.Drawing.Size(357, 488);
            this.pbPreview.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pbPreview.TabIndex = 0;
            this.pbPreview.TabStop = false;
            this.pbPreview.MouseEnter += new System.EventHandler(pnlPreview_MouseEnter);
            // 
            // panel10
            // 
            this.panel10.BackColor = System.Drawing.SystemColors.Control;
            this.panel10.Controls.Add(this.pnlPageSet);
            this.panel10.Controls.Add(this.gbReport);
            this.panel10.Dock = System.Windows.Forms.DockStyle.Left;
            this.panel10.Location = new System.Drawing.Point(0, 0);
            this.panel10.Name = "panel10";
            this.panel10.Size = new System.Drawing.Size(302, 558);
            this.panel10.TabIndex = 6;
            // 
            // pnlPageSet
            // 
            this.pnlPageSet.Controls.Add(this.pnlImage);
            this.pnlPageSet.Controls.Add(this.page);
            this.pnlPageSet.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlPageSet.Location = new System.Drawing.Point(0, 143);
            this.pnlPageSet.Name = "pnlPageSet";
            this.pnlPageSet.Padding = new System.Windows.Forms.Padding(0, 4, 0, 0);
            this.pnlPageSet.Size = new System.Drawing.Size(302, 372);
            this.pnlPageSet.TabIndex = 3;
            // 
            // pnlImage
            // 
            this.pnlImage.Controls.Add(this.cbChmImage);
            this.pnlImage.Controls.Add(this.lbSpecGraph);
            this.pnlImage.Controls.Add(this.tbImageWidth);
            this.pnlImage.Controls.Add(this.tbImageHeight);
            this.pnlImage.Controls.Add(this.lbImageHeight);
            this.pnlImage.Controls.Add(this.lbImageWidth);
            this.pnlImage.Location = new System.Drawing.Point(6, 279);
            this.pnlImage.Name = "pnlImage";
            this.pnlImage.Size = new System.Drawing.Size(290, 80);
            this.pnlImage.TabIndex = 13;
            // 
            // cbChmImage
            // 
            this.cbChmImage.AutoSize = true;
            this.cbChmImage.Location = new System.Drawing.Point(3, 3);
            this.cbChmImage.Name = "cbChmImage";
            this.cbChmImage.Size = new System.Drawing.Size(84, 18);
            this.cbChmImage.TabIndex = 0;
            this.cbChmImage.Text = "ChmImage";
            this.cbChmImage.UseVisualStyleBackColor = true;
            // 
            // lbSpecGraph
            // 
            this.lbSpecGraph.AutoSize = true;
            this.lbSpecGraph.Location = new System.Drawing.Point(141, 5);
            this.lbSpecGraph.Name = "lbSpecGraph";
            this.lbSpecGraph.Size = new System.Drawing.Size(122, 14);
            this.lbSpecGraph.TabIndex = 12;
            this.lbSpecGraph.Text = "SpecGraph(CurDisLg)";
            // 
            // tbImageWidth
            // 
            this.tbImageWidth.Location = new System.Drawing.Point(99, 27);
            this.tbImageWidth.Name = "tbImageWidth";
            this.tbImageWidth.Size = new System.Drawing.Size(65, 22);
            this.tbImageWidth.TabIndex = 7;
            // 
            // tbImageHeight
            // 
            this.tbImageHeight.Location = new System.Drawing.Point(99, 53);
            this.tbImageHeight.Name = "tbImageHeight";
            this.tbImageHeight.Size = new System.Drawing.Size(65, 22);
            this.tbImageHeight.TabIndex = 6;
            // 
            // lbImageHeight
            // 
            this.lbImageHeight.AutoSize = true;
            this.lbImageHeight.Location = new System.Drawing.Point(27, 56);
            this.lbImageHeight.Name = "lbImageHeight";
            this.lbImageHeight.Size = new System.Drawing.Size(77, 14);
            this.lbImageHeight.TabIndex = 8;
            this.lbImageHeight.Text = "ImageHeight";
            // 
            // lbImageWidth
            // 
            this.lbImageWidth.AutoSize = true;
            this.lbImageWidth.Location = new System.Drawing.Point(27, 30);
            this.lbImageWidth.Name = "lbImageWidth";
            this.lbImageWidth.Size = new System.Drawing.Size(74, 14);
            this.lbImageWidth.TabIndex = 9;
            this.lbImageWidth.Text = "ImageWidth";
            // 
            // page
            // 
            this.page.Dock = System.Windows.Forms.DockStyle.Top;
            this.page.Font = new System.Drawing.Font("Tahoma", 9F);
            this.page.Location = new System.Drawing.Point(0, 4);
            this.page.Name = "page";
            this.page.Size = new System.Drawing.Size(302, 272);
            this.page.TabIndex = 10;
            // 
            // gbReport
            // 
            this.gbReport.Controls.Add(this.tbSummaryTitle);
            this.gbReport.Controls.Add(this.tbSstTitle);
            this.gbReport.Controls.Add(this.tbSpecCombTitle);
            this.gbReport.Controls.Add(this.tbCombRltTitle);
            this.gbReport.Controls.Add(this.rbSST);
            this.gbReport.Controls.Add(this.rbSummary);
            this.gbReport.Controls.Add(this.rbCombRlt);
            this.gbReport.Controls.Add(this.rbSpecComb);
            this.gbReport.Controls.Add(this.rbSpecSingle);
            this.gbReport.Controls.Add(this.rbChromAll);
            this.gbReport.Controls.Add(this.rbChromCur);
            this.gbReport.Dock = System.Windows.Forms.DockStyle.Top;
            this.gbReport.Location = new System.Drawing.Point(0, 0);
            this.gbReport.Name = "gbReport";
            this.gbReport.Size = new System.Drawing.Size(302, 143);
            this.gbReport.TabIndex = 2;
            this.gbReport.TabStop = false;
            this.gbReport.Text = "Report";
            // 
            // tbSummaryTitle
            // 
            this.tbSummaryTitle.Location = new System.Drawing.Point(93, 116);
            this.tbSummaryTitle.Name = "tbSummaryTitle";
            this.tbSummaryTitle.Size = new System.Drawing.Size(203, 22);
            this.tbSummaryTitle.TabIndex = 1;
            // 
            // tbSstTitle
            // 
            this.tbSstTitle.Location = new System.Drawing.Point(93, 141);
            this.tbSstTitle.Name = "tbSstTitle";
            this.tbSstTitle.Size = new System.Drawing.Size(203, 22);
            this.tbSstTitle.TabIndex = 1;
            // 
            // tbSpecCombTitle
            // 
            this.tbSpecCombTitle.Location = new System.Drawing.Point(93, 66);
            this.tbSpecCombTitle.Name = "tbSpecCombTitle";
            this.tbSpecCombTitle.Size = new System.Drawing.Size(203, 22);
            this.tbSpecCombTitle.TabIndex = 1;
            // 
            // tbCombRltTitle
            // 
            this.tbCombRltTitle.Location = new System.Drawing.Point(93, 91);
            this.tbCombRltTitle.Name = "tbCombRltTitle";
            this.tbCombRltTitle.Size = new System.Drawing.Size(203, 22);
            this.tbCombRltTitle.TabIndex = 1;
            // 
            // rbSST
            // 
            this.rbSST.AutoSize = true;
            this.rbSST.Location = new System.Drawing.Point(9, 143);
            this.rbSST.Name = "rbSST";
            this.rbSST.Size = new System.Drawing.Size(47, 18);
            this.rbSST.TabIndex = 0;
            this.rbSST.Text = "SST";
            this.rbSST.UseVisualStyleBackColor = true;
            this.rbSST.Click += new System.EventHandler(this.rbReportStyles_Click);
            // 
            // rbSummary
            // 
            this.rbSummary.AutoSize = true;
            this.rbSummary.Location = new System.Drawing.Point(9, 118);
            this.rbSummary.Name = "rbSummary";
            this.rbSummary.Size = new System.Drawing.Size(75, 18);
            this.rbSummary.TabIndex = 0;
            this.rbSummary.Text = "Summary";
            this.rbSummary.UseVisualStyleBackColor = true;
            this.rbSummary.Click += new System.EventHandler(this.rbReportStyles_Click);
            // 
            // rbCombRlt
            // 
            this.rbCombRlt.AutoSize = true;
            this.rbCombRlt.Location = new System.Drawing.Point(9, 93);
            this.rbCombRlt.Name = "rbCombRlt";
            this.rbCombRlt.Size = new System.Drawing.Size(70, 18);
            this.rbCombRlt.TabIndex = 0;
            this.rbCombRlt.Text = "CombRlt";
            this.rbCombRlt.UseVisualStyleBackColor = true;
            this.rbCombRlt.Click += new System.EventHandler(this.rbReportStyles_Click);
            // 
            // rbSpecComb
            // 
            this.rbSpecComb.AutoSize = true;
            this.rbSpecComb.Location = new System.Drawing.Point(9, 68);
            this.rbSpecComb.Name = "rbSpecComb";
            this.rbSpecComb.Size = new System.Drawing.Size(83, 18);
            this.rbSpecComb.TabIndex = 0;
            this.rbSpecComb.Text = "SpecComb";
            this.rbSpecComb.UseVisualStyleBackColor = true;
            this.rbSpecComb.Click += new System.EventHandler(this.rbReportStyles_Click);
            // 
            // rbSpecSingle
            // 
            this.rbSpecSingle.AutoSize = true;
            this.rbSpecSingle.Location = new System.Drawing.Point(9, 44);
            this.rbSpecSingle.Name = "rbSpecSingle";
            this.rbSpecSingle.Size = new System.Drawing.Size(84, 18);
            this.rbSpecSingle.TabIndex = 0;
            this.rbSpecSingle.Text = "SpecSingle";
            this.rbSpecSingle.UseVisualStyleBackColor = true;
            this.rbSpecSingle.Click += new System.EventHandler(this.rbReportStyles_Click);
            // 
            // rbChromAll
            // 
            this.rbChromAll.AutoSize = true;
            this.rbChromAll.Location = new System.Drawing.Point(140, 20);
            this.rbChromAll.Name = "rbChromAll";
            this.rbChromAll.Size = new System.Drawing.Size(72, 18);
            this.rbChromAll.TabIndex = 0;
            this.rbChromAll.Text = "ChromAll";
            this.rbChromAll.UseVisualStyleBackColor = true;
            this.rbChromAll.Click += new System.EventHandler(this.rbReportStyles_Click);
            // 
            // rbChromCur
            // 
            this.rbChromCur.AutoSize = true;
            this.rbChromCur.Location = new System.Drawing.Point(9, 20);
            this.rbChromCur.Name = "rbChromCur";
            this.rbChromCur.Size = new System.Drawing.Size(78, 18);
            this.rbChromCur.TabIndex = 0;
            this.rbChromCur.Text = "ChromCur";
            this.rbChromCur.UseVisualStyleBackColor = true;
            this.rbChromCur.Click += new System.EventHandler(this.rbReportStyles_Click);
            // 
            // cmsRptScales
            // 
            this.cmsRptScales.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.miScaleMatchHeight,
            this.miScaleMatchWidth,
            this.toolStripSeparator1,
            this.miScale50,
            this.miScale75,
            this.miScale100,
            this.miScale200});
            this.cmsRptScales.Name = "cmsRptScales";
            this.cmsRptScales.Size = new System.Drawing.Size(151, 142);
            // 
            // miScaleMatchHeight
            // 
            this.miScaleMatchHeight.Name = "miScaleMatchHeight";
            this.miScaleMatchHeight.Size = new System.Drawing.Size(150, 22);
            this.miScaleMatchHeight.Text = "MatchHeight";
            this.miScaleMatchHeight.Click += new System.EventHandler(this.miScale_Click);
            // 
            // miScaleMatchWidth
            // 
            this.miScaleMatchWidth.Name = "miScaleMatchWidth";
            this.miScaleMatchWidth.Size = new System.Drawing.Size(150, 22);
            this.miScaleMatchWidth.Text = "MatchWidth";
            this.miScaleMatchWidth.Click += new System.EventHandler(this.miScale_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(147, 6);
            // 
            // miScale50
            // 
            this.miScale50.Name = "miScale50";
            this.miScale50.Size = new System.Drawing.Size(150, 22);
            this.miScale50.Text = "50%";
            this.miScale50.Click += new System.EventHandler(this.miScale_Click);
            // 
            // miScale75
            // 
            this.miScale75.Name = "miScale75";
            this.miScale75.Size = new System.Drawing.Size(150, 22);
            this.miScale75.Text = "75%";
            this.miScale75.Click += new System.EventHandler(this.miScale_Click);
            // 
            // miScale100
            // 
            this.miScale100.Name = "miScale100";
            this.miScale100.Size = new System.Drawing.Size(150, 22);
            this.miScale100.Text = "100%";
            this.miScale100.Click += new System.EventHandler(this.miScale_Click);
            // 
            // miScale200
            // 
            this.miScale200.Name = "miScale200";
            this.miScale200.Size = new System.Drawing.Size(150, 22);
            this.miScale200.Text = "200%";
            this.miScale200.Click += new System.EventHandler(this.miScale_Click);
            // 
            // ViewPrintUC
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.pnlPreview);
            this.Controls.Add(this.panel10);
            this.Name = "ViewPrintUC";
            this.Size = new System.Drawing.Size(710, 558);
            this.Controls.SetChildIndex(this.panel10, 0);
            this.Controls.SetChildIndex(this.pnlPreview, 0);
            this.Controls.SetChildIndex(this.btnAdopt, 0);
            this.pnlPreview.ResumeLayout(false);
            this.pnlReport.ResumeLayout(false);
            this.pnlReport.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbPreview)).EndInit();
            this.panel10.ResumeLayout(false);
            this.pnlPageSet.ResumeLayout(false);
            this.pnlImage.ResumeLayout(false);
            this.pnlImage.PerformLayout();
            this.gbReport.ResumeLayout(false);
            this.gbReport.PerformLayout();
            this.cmsRptScales.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Panel pnlPreview;
        private System.Windows.Forms.PictureBox pbPreview;
        private System.Windows.Forms.Panel panel10;
        private System.Windows.Forms.Button btnRptScales;
        private System.Windows.Forms.Button btnRptNext;
        private System.Windows.Forms.Button btnRptZoom;
        private System.Windows.Forms.ContextMenuStrip cmsRptScales;
        private System.Windows.Forms.ToolStripMenuItem miScaleMatchHeight;
        private System.Windows.Forms.ToolStripMenuItem miScaleMatchWidth;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem miScale50;
        private System.Windows.Forms.ToolStripMenuItem miScale75;
        private System.Windows.Forms.ToolStripMenuItem miScale100;
        private System.Windows.Forms.ToolStripMenuItem miScale200;
        private System.Windows.Forms.GroupBox gbReport;
        private System.Windows.Forms.TextBox tbCombRltTitle;
        private System.Windows.Forms.Panel pnlPageSet;
        private System.Windows.Forms.CheckBox cbChmImage;
        private System.Windows.Forms.TextBox tbSummaryTitle;
        private System.Windows.Forms.TextBox tbSstTitle;
        private System.Windows.Forms.Label lbImageHeight;
        private System.Windows.Forms.Label lbImageWidth;
        private System.Windows.Forms.TextBox tbImageHeight;
        private System.Windows.Forms.TextBox tbImageWidth;
        /// <summary>
        /// Public, so code outside this control can reach the page settings control directly.
        /// </summary>
        public RptPageUC page;
        private System.Windows.Forms.RadioButton rbSST;
        private System.Windows.Forms.RadioButton rbSpecComb;
        private System.Windows.Forms.RadioButton rbSpecSingle;
        private System.Windows.Forms.RadioButton rbSummary;
        private System.Windows.Forms.RadioButton rbCombRlt;
        private System.Windows.Forms.RadioButton rbChromAll;
        private System.Windows.Forms.RadioButton rbChromCur;
        private System.Windows.Forms.Label lbSpecGraph;
        /// <summary>
        /// Public holder of the zoom, scale menu and paging buttons and the page label.
        /// </summary>
        public System.Windows.Forms.Panel pnlReport;
        private System.Windows.Forms.Button btnRptBack;
        private System.Windows.Forms.Label lbPage;
        private System.Windows.Forms.TextBox tbSpecCombTitle;
        private System.Windows.Forms.Panel pnlImage;
        /// <summary>
        /// Zero-based index into imgs of the page on show. lbPage shows it plus one.
        /// </summary>
        private int pageno = 0;
        /// <summary>
        /// The checked scale item. It is read by ShowReport, btnReport_Click and
        /// pnlPreview_SizeChanged.
        /// </summary>
        private System.Windows.Forms.ToolStripMenuItem miCurrent;
        /// <summary>
        /// Replaced by the caller's list in ShowReport, so it is the same list object the caller
        /// passed in.
        /// </summary>
        List<Bitmap> imgs = new List<Bitmap>();
        /// <summary>
        /// Shows the given pages, keeping the current page number where the new report is long
        /// enough, and applies the current scale.
        /// </summary>
        public void ShowReport(List<Bitmap> report)
        {
            if (report == null || report.Count == 0)
            {
                // An empty or null report clears the pages and shows a small blank box with a
                // "0/0" count.
                imgs.Clear();
                pbPreview.Image = null;
                // With no image, the 100x100-style box size is fixed here. RptSize falls back to
                // 600x800 for later scale choices.
                pbPreview.Size = new Size(200, 100); pbPreview.Location = new Point(20, 20);
                lbPage.Text = "0/0";
            }
            else
            {
                // Scroll positions are reset before the image changes so the new page shows from
                // its top-left corner.
                pnlPreview.VerticalScroll.Value = 0; pnlPreview.HorizontalScroll.Value = 0;
                imgs = report;
                // A new report may have fewer pages than the last one. Clamping keeps the page
                // number in range, for example page 5 of an old report becomes page 3 of a
                // three-page one.
                if (pageno >= imgs.Count) pageno = imgs.Count - 1;
                pbPreview.Image = imgs[pageno];
                // For example, pageno 1 of a five-page report shows "2/5".
                lbPage.Text = (pageno + 1) + "/" + imgs.Count;
                // miCurrent is set in the constructor through miScale_Click, so it is not null
                // here. Reapplying it resizes the box to the new image.
                miScale_Click(miCurrent, null);
            }
        }

        /// <summary>
        /// Also called directly from miScale_Click with null arguments, so it must not use sender
        /// or e.
        /// </summary>
        private void pnlPreview_SizeChanged(object sender, EventArgs e)
        {
            // Fit height: the box height is the panel height less both edges and the horizontal
            // scroll bar, and the width follows the page's aspect ratio. For a 600x800 page ratio is
            // about 1.333, so a height of 521 gives a width of about 391, centred.
            if (miCurrent == miScaleMatchHeight)
            {
                // Height over width, computed in float so that, for example, 800/600 gives 1.333
                // and not the integer 1.
                float ratio = RptSize.Height;
                ratio /= RptSize.Width;
                int height = pnlPreview.Height - EDGE - EDGE - SystemInformation.HorizontalScrollBarHeight;
                int width = Convert.ToInt32(height / ratio);
                pbPreview.Size = new Size(width, height);
                // Centred horizontally. A 408-wide panel and a 391-wide box give Left = 8.
                pbPreview.Left = (pnlPreview.Width - width) / 2;
            }
            else if (miCurrent == miScaleMatchWidth)
            {
                float ratio = RptSize.Height;
                ratio /= RptSize.Width;
                // Fit width: for a 408-wide panel with a 17-pixel scroll bar, width = 408 - 20 - 17 =
                // 371. A 600x800 page then gives height = 495.
                int width = pnlPreview.Width - EDGE - EDGE - SystemInformation.VerticalScrollBarWidth;
                int height = Convert.ToInt32(width * ratio);
                pbPreview.Size = new Size(width, height);
                // Fit width always puts the box at the left margin, since it already spans the
                // panel less the scroll bar.
                pbPreview.Left = EDGE;
            }
            else
            {
                // Fixed zoom levels keep their size and are only centred, with at least EDGE
                // pixels of margin. The visible scroll bar width is left out of the centring
                // width.
                int width = pnlPreview.Width;
                // Example: panel 408 wide, bar shown (17), box 300 wide gives (391 - 300) / 2 =
                // 45. An 800-wide box gives a negative result, so Left becomes EDGE.
                if (pnlPreview.VerticalScroll.Visible) width -= SystemInformation.VerticalScrollBarWidth;
                pbPreview.Left = Math.Max(EDGE, (width - pbPreview.Width) / 2);
            }
        }


        /// <summary>
        /// Handles zoom, scale menu, back and next. Every path except the menu button ends by
        /// reapplying a scale through miScale_Click.
        /// </summary>
        private void btnReport_Click(object sender, EventArgs e)
        {
            // With no image there are no pages to move through, so every button is ignored.
            if (pbPreview.Image == null) return;
            // Position of the current scale in cmsRptScales, counting the separator.
            int index = cmsRptScales.Items.IndexOf(miCurrent);
            if (sender == btnRptZoom)
            {
                index++;
                // Wraps past the last item, so zooming from 200% (index 6) returns to MatchHeight
                // (index 0). From MatchWidth (1), index 2 is the separator, so the result is 50%
                // (3).
                if (index >= cmsRptScales.Items.Count) index = 0;
                // Stepping onto the separator would later fail the ToolStripMenuItem cast in
                // miScale_Click, so it is skipped.
                if (!(cmsRptScales.Items[index] is ToolStripMenuItem)) index++;
                // Only one separator sits in the menu, so a single skip is enough to land on a
                // scale item. The second wrap check covers a separator in the last slot.
                if (index >= cmsRptScales.Items.Count) index = 0;
            }
            // The scales button only opens the menu and returns before the page label or scale is
            // touched. Back and Next return without redrawing when already at the first or last
            // page.
            if (sender == btnRptScales) { cmsRptScales.Show(pnlReport, btnRptZoom.Left, btnRptZoom.Bottom); return; }
            else if (sender == btnRptBack) { if (pageno > 0) pbPreview.Image = imgs[--pageno]; else return; }
            else if (sender == btnRptNext) { if (pageno < imgs.Count - 1) pbPreview.Image = imgs[++pageno]; else return; }
            // Reached by Zoom, and by Back or Next only when the page actually changed.
            lbPage.Text = (pageno + 1) + "/" + imgs.Count;
            // For Back and Next the index is unchanged, so this reapplies the current scale to the
            // new page's image size. For Zoom it applies the next scale in menu order.
            miScale_Click(cmsRptScales.Items[index], null);
        }

        /// <summary>
        /// Checks only the chosen item, resets scrolling, sizes pbPreview for the chosen scale,
        /// then positions it. sender must be a tagged ToolStripMenuItem.
        /// </summary>
        private void miScale_Click(object sender, EventArgs e)
        {
            // miCurrent is null only on the first call, from the constructor.
            if (miCurrent != null) miCurrent.Checked = false;
            var mi = sender as ToolStripMenuItem;
            miCurrent = mi; mi.Checked = true;
            // Scrolling is reset so the resized image starts at its top-left corner.
            pnlPreview.VerticalScroll.Value = 0; pnlPreview.HorizontalScroll.Value = 0;
            // Every scale except 100% stretches the image into the box size set below. At 100%
            // AutoSize makes the box take the image's own size.
            if (sender != miScale100) pbPreview.SizeMode = PictureBoxSizeMode.StretchImage;
            // Fixed scales derive from RptSize. A 600x800 page becomes 300x400 at 50%, 450x600 at
            // 75% and 1200x1600 at 200%.
            if (sender == miScale50) pbPreview.Size = new Size(RptSize.Width / 2, RptSize.Height / 2);
            if (sender == miScale75) pbPreview.Size = new Size(Convert.ToInt32(RptSize.Width * 0.75), Convert.ToInt32(RptSize.Height * 0.75));
            // AutoSize makes the box match the image at its own size. The next non-100% choice
            // goes back to StretchImage.
            if (sender == miScale100) pbPreview.SizeMode = PictureBoxSizeMode.AutoSize;
            if (sender == miScale200) pbPreview.Size = new Size(RptSize.Width * 2, RptSize.Height * 2);
            // Called directly so the fit modes get their size and every mode gets its position
            // even when the panel size has not changed.
            pnlPreview_SizeChanged(null, null);
            // Each scale item must carry a ScaleStyle tag, set in the constructor, or this cast
            // fails.
            this.ScaleStyle = (ScaleStyle)mi.Tag;
        }
        /// <summary>
        /// Size of the page image on show, which every scale and fit calculation uses as its base.
        /// </summary>
        private Size RptSize
        {
            get
            {
                // When no page is shown, a 600x800 size is used so the scale modes still give a
                // sensible box.
                return pbPreview.Image != null ? pbPreview.Image.Size : new Size(600, 800);
            }
        }

        /// <summary>
        /// A style with no matching item leaves the current scale unchanged.
        /// </summary>
        public void SetScaleStyle(ScaleStyle style)
        {
            // The separator has no tag and is skipped. Only an item whose tag matches the style is
            // applied.
            for (int i = 0; i < cmsRptScales.Items.Count; i++)
                if (cmsRptScales.Items[i].Tag != null && ((ScaleStyle)cmsRptScales.Items[i].Tag) == style)
                    miScale_Click(cmsRptScales.Items[i], null);
        }
    }
}
