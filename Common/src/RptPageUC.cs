/*
 * Edits a report's page settings (paper, orientation, four margins, title and value fonts, and a
 * system-info flag) that are held in the public rptPage field. Refresh(true) copies rptPage into
 * the controls, and Refresh(false) copies the controls back into it. A caller therefore sets
 * rptPage, calls Refresh(true), and calls Refresh(false) before reading the result. Between those
 * calls the fonts live in titleFont and valueFont and are changed through one shared FontDialog.
 * PaperSizes is a static list that is built on first use, and its order defines the meaning of the
 * SizeStyle index.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;

namespace Common
{
    /// <summary>The editor of a report's page settings.</summary>
    public class RptPageUC : UserControl
    {
        /// <summary>
        /// Starts as a default RptPage so that the constructor's Refresh(true) has values to read;
        /// assigning a new one later needs another Refresh(true) before the controls show it.
        /// </summary>
        public RptPage rptPage = new RptPage();

        /// <summary>The paper sizes a report may take, in hundredths of an inch; RptPage.SizeStyle indexes it.</summary>
        public static List<PaperSize> PaperSizes = new List<PaperSize>();

        /// <summary>Prepares the list of paper sizes.</summary>
        public static void InitPaperSize()
        {
            // Clearing first makes a repeated call rebuild the list rather than append a second
            // set of six sizes.
            PaperSizes.Clear();
            // Sizes are in hundredths of an inch, so A4's 827 by 1169 is 8.27 by 11.69 inches;
            // RawKind ties each entry to its PaperKind.
            PaperSizes.Add(new PaperSize("A4", 827, 1169) { RawKind = (int)PaperKind.A4 });
            PaperSizes.Add(new PaperSize("A3", 1169, 1654) { RawKind = (int)PaperKind.A3 });
            PaperSizes.Add(new PaperSize("A5", 583, 827) { RawKind = (int)PaperKind.A5 });
            PaperSizes.Add(new PaperSize("B5", 717, 1012) { RawKind = (int)PaperKind.B5 });
            PaperSizes.Add(new PaperSize("Letter", 850, 1100) { RawKind = (int)PaperKind.Letter });
            PaperSizes.Add(new PaperSize("Legal", 850, 1400) { RawKind = (int)PaperKind.Legal });
        }

        /// <summary>The paper of a size style; an unknown style gives the first.</summary>
        public static PaperSize Paper(int sizeStyle)
        {
            // Builds the list on first use, so Paper works even when no RptPageUC has been created
            // yet.
            if (PaperSizes.Count == 0) InitPaperSize();
            // A style outside the list (for example -1, or 6 with six sizes) falls back to index
            // 0, which is A4.
            return PaperSizes[sizeStyle >= 0 && sizeStyle < PaperSizes.Count ? sizeStyle : 0];
        }

        ComboBox cbPaper = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList };
        RadioButton rbPortrait = new RadioButton(), rbLandscape = new RadioButton();
        /// <summary>
        /// Margin boxes in the order left, right, top, bottom, which is how Refresh maps m[0] to
        /// m[3].
        /// </summary>
        NumericUpDown[] nudMargins = new NumericUpDown[4];
        Button btnTitleFont = new Button(), btnValueFont = new Button();
        CheckBox cbSysInfo = new CheckBox();
        /// <summary>
        /// Working copies of the two fonts; they reach rptPage only when Refresh(false) runs.
        /// </summary>
        Font titleFont, valueFont;
        FontDialog dlgFont = new FontDialog();

        public RptPageUC()
        {
            // The list must exist before the combo is filled, so that combo index i names
            // PaperSizes[i] and matches SizeStyle.
            if (PaperSizes.Count == 0) InitPaperSize();
            foreach (PaperSize ps in PaperSizes) cbPaper.Items.Add(ps.PaperName);
            Label lbPaper = new Label { Text = Txts.ViewPrint.Paper, Location = new Point(8, 11), AutoSize = true };
            cbPaper.SetBounds(90, 8, 120, 22);
            rbPortrait.Text = Txts.ViewPrint.Portrait; rbPortrait.SetBounds(8, 38, 90, 22);
            rbLandscape.Text = Txts.ViewPrint.Landscape; rbLandscape.SetBounds(100, 38, 90, 22);
            Label lbMargin = new Label { Text = Txts.ViewPrint.Margin, Location = new Point(8, 68), AutoSize = true };
            Controls.AddRange(new Control[] { lbPaper, cbPaper, rbPortrait, rbLandscape, lbMargin });
            for (int i = 0; i < nudMargins.Length; i++)
            {
                // Minimum stays at 0, so rptPage margins must lie between 0 and 100 before
                // Refresh(true) assigns them to Value.
                nudMargins[i] = new NumericUpDown { Maximum = 100 };
                // Each box is 60 wide on a 66 step, so box i starts at x = 8 + 66i: 8, 74, 140 and
                // 206.
                nudMargins[i].SetBounds(8 + i * 66, 90, 60, 22);
                Controls.Add(nudMargins[i]);
            }
            btnTitleFont.SetBounds(8, 124, 270, 26);
            btnValueFont.SetBounds(8, 156, 270, 26);
            // Both buttons share one handler, which tells them apart by comparing sender.
            btnTitleFont.Click += btnFont_Click;
            btnValueFont.Click += btnFont_Click;
            cbSysInfo.Text = Txts.ViewPrint.SysInfo; cbSysInfo.SetBounds(8, 190, 270, 22);
            Controls.AddRange(new Control[] { btnTitleFont, btnValueFont, cbSysInfo });
            Size = new Size(286, 216);
            // Runs last, after every control exists, to show the default rptPage.
            Refresh(true);
        }

        void btnFont_Click(object sender, EventArgs e)
        {
            // The dialog opens on the clicked button's current font; Cancel returns before either
            // font is changed.
            dlgFont.Font = sender == btnTitleFont ? titleFont : valueFont;
            if (dlgFont.ShowDialog() != DialogResult.OK) return;
            if (sender == btnTitleFont) titleFont = dlgFont.Font; else valueFont = dlgFont.Font;
            ShowFonts();
        }

        void ShowFonts()
        {
            // Needs titleFont and valueFont to be set, which Refresh(true) does before it calls
            // this.
            btnTitleFont.Text = Txts.ViewPrint.TitleFont + ": " + titleFont.OriginalFontName + ", " + titleFont.SizeInPoints + "pt";
            btnValueFont.Text = Txts.ViewPrint.ValueFont + ": " + valueFont.OriginalFontName + ", " + valueFont.SizeInPoints + "pt";
        }

        /// <summary>read: rptPage to the controls; otherwise the controls to rptPage.</summary>
        public bool Refresh(bool read)
        {
            NumericUpDown[] m = nudMargins;
            if (read)
            {
                // The comparison holds for style 0 and also for any style outside the list, so a
                // SizeStyle of 9 selects index 0 instead of throwing.
                cbPaper.SelectedIndex = Paper(rptPage.SizeStyle) == PaperSizes[0] ? 0 : rptPage.SizeStyle;
                rbLandscape.Checked = rptPage.Landscape;
                rbPortrait.Checked = !rptPage.Landscape;
                m[0].Value = rptPage.Left; m[1].Value = rptPage.Right; m[2].Value = rptPage.Top; m[3].Value = rptPage.Bottom;
                titleFont = rptPage.TitleFont;
                valueFont = rptPage.ValueFont;
                cbSysInfo.Checked = rptPage.SysInfo;
                ShowFonts();
            }
            else
            {
                // If nothing is selected, SelectedIndex is -1, and Paper later maps that to the
                // first size.
                rptPage.SizeStyle = cbPaper.SelectedIndex;
                rptPage.Landscape = rbLandscape.Checked;
                rptPage.Left = (int)m[0].Value; rptPage.Right = (int)m[1].Value; rptPage.Top = (int)m[2].Value; rptPage.Bottom = (int)m[3].Value;
                rptPage.TitleFont = titleFont;
                rptPage.ValueFont = valueFont;
                rptPage.SysInfo = cbSysInfo.Checked;
            }
            // Returns true in both directions; neither branch has a failure path.
            return true;
        }
    }
}
