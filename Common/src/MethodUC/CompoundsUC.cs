/*
 * Edits the compounds of a CompoundsPart along with their calibration levels, working on copies so
 * that the part's data changes only on a write. Each row of gvCmpds carries a Compound copy in its
 * Tag, owned by the private scratch list; gvCalibLevels shows the levels of the copy named by
 * levelsOf. Any committed edit calls Fit. Fit saves the level grid, reads every row into its copy,
 * fits each copy with the scratch styles and refreshes the correlation, the deviation cells and
 * the curve. Refresh(false) saves the same way, then builds new compounds owned by the part's
 * list. It resolves internal standards by name and refits them with the list's styles.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Common.Data;
using Common.UserMgr;
using U2000.calibrate;

namespace Common.MethodUC
{
    /// <summary>
    /// The editor of the compound table and calibration levels. Each compound row keeps a working
    /// copy of its compound in its Tag; the level grid shows the levels of the current row, and the
    /// calibration curve beside it is fitted again as they are edited.
    /// </summary>
    public class CompoundsUC : mPartUC
    {
        public User login;
        public DataGridView gvCmpds = new DataGridView();
        public DataGridView gvCalibLevels = new DataGridView();

        /// <summary>
        /// The item index in each box is the RespStyle or AmtStyle value, so the choice text must
        /// follow enum order.
        /// </summary>
        ComboBox cbResp = new ComboBox(), cbAmt = new ComboBox();
        PictureBox pbCurve = new PictureBox();
        /// <summary>The compound whose levels gvCalibLevels shows.</summary>
        Compound levelsOf;
        /// <summary>The list the working copies belong to.</summary>
        CompoundList scratch = new CompoundList();

        public CompoundsUC()
        {
            Panel pnlTop = new Panel { Dock = DockStyle.Top, Height = 36 };
            Panel pnlLevels = new Panel { Dock = DockStyle.Bottom, Height = 220 };
            Label lbResp = new Label { Text = Txts.Editors.RespStyle, AutoSize = true, Location = new Point(6, 10) };
            Label lbAmt = new Label { Text = Txts.Editors.AmtStyle, AutoSize = true, Location = new Point(230, 10) };
            cbResp.SetBounds(90, 6, 120, 22);
            cbAmt.SetBounds(320, 6, 120, 22);
            cbResp.DropDownStyle = cbAmt.DropDownStyle = ComboBoxStyle.DropDownList;
            cbResp.Items.AddRange(Txts.Editors.RespStyles.Split(','));
            cbAmt.Items.AddRange(Txts.Editors.AmtStyles.Split(','));
            btnAdopt.Location = new Point(470, 4);
            pnlTop.Controls.AddRange(new Control[] { lbResp, cbResp, lbAmt, cbAmt, btnAdopt });

            DataGridViewComboBoxColumn clmCurveFit = Clm<DataGridViewComboBoxColumn>("clmCurveFit", Txts.Editors.CurveFit, 70);
            clmCurveFit.Items.AddRange(Txts.Editors.CurveFits.Split(','));
            Grid(gvCmpds, Clm<DataGridViewTextBoxColumn>("clmName", Txts.Compounds.CmpdName, 100),
                Clm<DataGridViewTextBoxColumn>("clmRT", Txts.ItgResult.RetainTime + "\n[min]", 70, "0.000"),
                Clm<DataGridViewTextBoxColumn>("clmTimeWidth", Txts.Editors.TimeWidth + "\n[min]", 70, "0.000"),
                Clm<DataGridViewTextBoxColumn>("clmIstd", Txts.Editors.Istd, 90),
                Clm<DataGridViewTextBoxColumn>("clmIstdAmount", Txts.Editors.IstdAmount, 70, "0.###"),
                clmCurveFit, Clm<DataGridViewCheckBoxColumn>("clmOrigin", Txts.Editors.Origin, 50),
                Clm<DataGridViewTextBoxColumn>("clmCusFactors", Txts.Editors.CusFactors, 110),
                Clm<DataGridViewTextBoxColumn>("clmCorr", Txts.Editors.Corr, 80, "0.00000"));
            gvCmpds.Columns["clmCorr"].ReadOnly = true;
            gvCmpds.Dock = DockStyle.Fill;
            // A new row gets a blank copy with one retention time of 0, so PeakRT has a value to
            // show, and no internal standard.
            gvCmpds.DefaultValuesNeeded += delegate (object s, DataGridViewRowEventArgs e)
            {
                Compound c = new Compound(scratch);
                c.peakRetentionTimes.Add(0);
                ShowCompound(e.Row, c, null);
            };
            // Changing rows saves the levels of the previous compound and loads the new one's.
            gvCmpds.CurrentCellChanged += delegate { ShowLevels(); };
            // Any committed edit in either grid refits all the compounds, not only the one edited.
            gvCmpds.CellEndEdit += delegate { Fit(); };

            Grid(gvCalibLevels, Clm<DataGridViewTextBoxColumn>("clmAmount", Txts.ItgResult.Amount, 70, "0.###"),
                Clm<DataGridViewCheckBoxColumn>("clmUsed", Txts.Editors.Used, 45),
                Clm<DataGridViewTextBoxColumn>("clmUnit", Txts.Editors.Unit, 50),
                Clm<DataGridViewTextBoxColumn>("clmArea", Txts.ItgResult.Area, 80, "0.###"),
                Clm<DataGridViewTextBoxColumn>("clmHeight", Txts.ItgResult.Height, 80, "0.###"),
                Clm<DataGridViewTextBoxColumn>("clmRecords", Txts.Editors.Records, 45),
                Clm<DataGridViewTextBoxColumn>("clmCalcuV", Txts.Editors.CalcuV, 70, "0.###"),
                Clm<DataGridViewTextBoxColumn>("clmDepart", Txts.Editors.Depart, 60, "0.00"));
            // These three are results of the fit and are filled by ShowLevel and Fit, not by the
            // user.
            foreach (string n in new[] { "clmRecords", "clmCalcuV", "clmDepart" }) gvCalibLevels.Columns[n].ReadOnly = true;
            gvCalibLevels.Dock = DockStyle.Fill;
            gvCalibLevels.DefaultValuesNeeded += delegate (object s, DataGridViewRowEventArgs e) { ShowLevel(e.Row, new Level()); };
            gvCalibLevels.CellEndEdit += delegate { Fit(); };
            pbCurve.Dock = DockStyle.Right;
            pbCurve.Width = 260;
            pbCurve.BackColor = Color.White;
            pbCurve.Paint += pbCurve_Paint;
            pnlLevels.Controls.AddRange(new Control[] { gvCalibLevels, pbCurve });
            Controls.AddRange(new Control[] { gvCmpds, pnlLevels, pnlTop });
            Size = new Size(760, 480);
            Gbl.InitGv(gvCmpds, gvCalibLevels);
            part = new CompoundsPart();
        }

        protected override bool Refresh(bool read)
        {
            if (!base.Refresh(read)) return false;
            CompoundList list = (part as CompoundsPart).D;
            if (read)
            {
                cbResp.SelectedIndex = (int)list.RespStyle;
                cbAmt.SelectedIndex = (int)list.AmtStyle;
                // Cleared before the rows go, so SaveLevels does nothing and the level grid is not
                // written into a copy about to be dropped; during the clear, ShowLevels finds no
                // current row and returns.
                levelsOf = null;
                gvCmpds.Rows.Clear();
                foreach (Compound c in list.List)
                {
                    Compound t = new Compound(scratch);
                    // Only the copy is edited; the original's istd is passed only to show its
                    // name.
                    t.From(c);
                    ShowCompound(gvCmpds.Rows[gvCmpds.Rows.Add()], t, c.istd);
                }
                // Fitting before ShowLevels puts the correlation in each row and the fitted values
                // in the level rows when they are first shown.
                Fit();
                ShowLevels();
                return true;
            }
            // Done first so that edits still in the level grid reach the current copy before the
            // copies are read out.
            bool ok = SaveLevels();
            // No selection (-1) is taken as the first style.
            list.RespStyle = (RespStyle)Math.Max(0, cbResp.SelectedIndex);
            list.AmtStyle = (AmtStyle)Math.Max(0, cbAmt.SelectedIndex);
            list.List.Clear();
            foreach (DataGridViewRow row in gvCmpds.Rows)
            {
                if (row.IsNewRow) continue;
                // A row whose numbers did not parse is still copied into the list; only the
                // returned result shows the failure.
                ok &= ReadCompound(row);
                Compound c = new Compound(list);
                c.From((Compound)row.Tag);
                list.List.Add(c);
            }
            // The internal standard is named; the compound itself or an unknown name is none.
            for (int i = 0; i < list.List.Count; i++)
            {
                // Row i matches list entry i, because the new row, the only one skipped, is always
                // last.
                string istd = Convert.ToString(gvCmpds.Rows[i].Cells["clmIstd"].Value).Trim();
                // The first compound with that name, other than itself, is taken. For rows A
                // naming B and B naming B, A gets B and B gets none.
                list.List[i].istd = list.List.Find(c => c.name == istd && c != list.List[i]);
            }
            // The final list's styles are used, not the scratch copies' styles.
            foreach (Compound c in list.List) Fit(c, list);
            return ok;
        }

        /// <summary>Fits the calibration curve of a compound and works out each level's deviation.</summary>
        static void Fit(Compound c, CompoundList list)
        {
            // The four steps run in this fixed order on the compound's current levels and the
            // given styles.
            c.Init(list.RespStyle, list.AmtStyle);
            c.Fill_FuncPts();
            c.FinalProc();
            c.CalcuDisLg();
        }

        /// <summary>Fits the working copies to the grids and shows their fits.</summary>
        void Fit()
        {
            // The level grid is saved first, so the current compound is fitted with the levels as
            // edited.
            SaveLevels();
            scratch.RespStyle = (RespStyle)Math.Max(0, cbResp.SelectedIndex);
            scratch.AmtStyle = (AmtStyle)Math.Max(0, cbAmt.SelectedIndex);
            foreach (DataGridViewRow row in gvCmpds.Rows)
            {
                if (row.IsNewRow) continue;
                ReadCompound(row);
                Compound t = (Compound)row.Tag;
                Fit(t, scratch);
                // The correlation is shown only for a fit marked ok with a real number; otherwise
                // the cell is left empty.
                row.Cells["clmCorr"].Value = t.func.ok && !double.IsNaN(t.func.corrFactor) ? (object)(float)t.func.corrFactor : null;
            }
            if (levelsOf != null)
                for (int i = 0; i < levelsOf.levels.Count && i < gvCalibLevels.RowCount; i++)
                {
                    gvCalibLevels.Rows[i].Cells["clmCalcuV"].Value = levelsOf.levels[i].CalcuV;
                    gvCalibLevels.Rows[i].Cells["clmDepart"].Value = levelsOf.levels[i].Depart;
                }
            pbCurve.Invalidate();
        }

        void ShowCompound(DataGridViewRow row, Compound c, Compound istd)
        {
            row.Tag = c;
            DataGridViewCellCollection cs = row.Cells;
            cs["clmName"].Value = c.name;
            // The cell starts as a float, and ReadCompound treats a cell still holding a float as
            // untouched.
            cs["clmRT"].Value = c.PeakRT;
            cs["clmTimeWidth"].Value = c.timeWidth;
            cs["clmIstd"].Value = istd != null ? istd.name : "";
            cs["clmIstdAmount"].Value = c.istdAmount;
            cs["clmCurveFit"].Value = ListText(Txts.Editors.CurveFits, (int)c.func.curveFit);
            cs["clmOrigin"].Value = c.func.original;
            cs["clmCusFactors"].Value = c.cusFactors;
        }

        /// <summary>The cells of a compound row into its working copy (made for a new row).</summary>
        bool ReadCompound(DataGridViewRow row)
        {
            Compound c = row.Tag as Compound;
            // A row with no copy yet gets one owned by scratch.
            if (c == null) row.Tag = c = new Compound(scratch);
            DataGridViewCellCollection cs = row.Cells;
            c.name = Convert.ToString(cs["clmName"].Value).Trim();
            // The current time is the default, so rt stays as it was unless Num gives a new value.
            float rt = c.PeakRT;
            bool ok = Num(cs["clmRT"], ref rt);
            // A time typed in replaces the times the compound was identified at.
            if (!(cs["clmRT"].Value is float))
            {
                c.peakRetentionTimes.Clear();
                // For example, entering "2.5" leaves one time, 2.5, in place of however many there
                // were.
                c.peakRetentionTimes.Add(rt);
            }
            // Single & so both cells are read even if one fails.
            ok &= Num(cs["clmTimeWidth"], ref c.timeWidth) & Num(cs["clmIstdAmount"], ref c.istdAmount);
            c.func.curveFit = (CurveFit)Index(cs["clmCurveFit"], Txts.Editors.CurveFits);
            c.func.original = true.Equals(cs["clmOrigin"].Value);
            c.cusFactors = Convert.ToString(cs["clmCusFactors"].Value);
            return ok;
        }

        /// <summary>Shows the levels of the current compound row.</summary>
        void ShowLevels()
        {
            DataGridViewRow cur = gvCmpds.CurrentRow;
            // A row without a copy gets one here, so its levels have a compound to belong to.
            Compound c = cur == null || cur.IsNewRow ? null : (Compound)(cur.Tag ?? (cur.Tag = new Compound(scratch)));
            // Moving between cells of the same row leaves the level grid as it is.
            if (c == levelsOf) return;
            // The shown compound's levels are saved before the grid is filled for another one.
            SaveLevels();
            levelsOf = c;
            gvCalibLevels.Rows.Clear();
            // The level grid is disabled for the new row or when no row is current.
            gvCalibLevels.Enabled = c != null;
            if (c != null)
                foreach (Level lv in c.levels) ShowLevel(gvCalibLevels.Rows[gvCalibLevels.Rows.Add()], lv);
            pbCurve.Invalidate();
        }

        static void ShowLevel(DataGridViewRow row, Level lv)
        {
            row.Tag = lv;
            DataGridViewCellCollection cs = row.Cells;
            float area = 0, height = 0;
            // Each dot's area and height are divided by RecsNum and summed. Two dots of area 100
            // and 120 with RecsNum 2 show 110; with no dots both cells show 0.
            foreach (OriDot d in lv.dots) { area += d.area / lv.RecsNum; height += d.height / lv.RecsNum; }
            cs["clmAmount"].Value = lv.amount;
            cs["clmUsed"].Value = lv.used;
            cs["clmUnit"].Value = lv.unit;
            cs["clmArea"].Value = area;
            cs["clmHeight"].Value = height;
            cs["clmRecords"].Value = lv.RecsNum;
            cs["clmCalcuV"].Value = lv.CalcuV;
            cs["clmDepart"].Value = lv.Depart;
        }

        /// <summary>
        /// The level grid into the levels of its compound. An area or height typed in replaces the
        /// level's injections with one entered by hand.
        /// </summary>
        bool SaveLevels()
        {
            if (levelsOf == null) return true;
            bool ok = true;
            // The levels are rebuilt in row order; each row's Tag keeps its Level, so its dots
            // stay unless replaced below.
            levelsOf.levels.Clear();
            foreach (DataGridViewRow row in gvCalibLevels.Rows)
            {
                if (row.IsNewRow) continue;
                Level lv = row.Tag as Level;
                if (lv == null) row.Tag = lv = new Level();
                DataGridViewCellCollection cs = row.Cells;
                ok &= Num(cs["clmAmount"], ref lv.amount);
                lv.used = true.Equals(cs["clmUsed"].Value);
                lv.unit = Convert.ToString(cs["clmUnit"].Value);
                // If both cells still hold floats, they are untouched and the dots stay. Otherwise
                // both must parse, and the dots become a single unnamed dot entered by hand.
                if (!(cs["clmArea"].Value is float) || !(cs["clmHeight"].Value is float))
                {
                    float area = 0, height = 0;
                    if (Num(cs["clmArea"], ref area) & Num(cs["clmHeight"], ref height))
                    {
                        lv.dots.Clear();
                        lv.dots.Add(new OriDot("", area, height));
                        lv.manu = true;
                    }
                    else ok = false;
                }
                // Even a level whose cells failed to parse is kept; only the result reports the
                // failure.
                levelsOf.levels.Add(lv);
            }
            return ok;
        }

        /// <summary>The calibration curve of the current compound, amount across and response up, with its levels.</summary>
        void pbCurve_Paint(object sender, PaintEventArgs e)
        {
            if (levelsOf == null) return;
            Func f = levelsOf.func;
            // The plot area leaves 30 pixels at the left and bottom, for the label, and 10 at the
            // top and right.
            RectangleF rc = new RectangleF(30, 10, pbCurve.Width - 40, pbCurve.Height - 40);
            e.Graphics.DrawRectangle(Pens.Gray, rc.X, rc.Y, rc.Width, rc.Height);
            // With an empty or reversed display range only the frame is drawn, which also avoids
            // dividing by zero below.
            if (f.DisX1 <= f.DisX0 || f.DisY1 <= f.DisY0) return;
            // A linear map with y turned upward. With DisX0 0, DisX1 10 and a width of 200, x = 5
            // lands 100 pixels right of the left edge.
            Func<float, float, PointF> at = (x, y) => new PointF(rc.Left + (x - f.DisX0) / (f.DisX1 - f.DisX0) * rc.Width,
                rc.Bottom - (y - f.DisY0) / (f.DisY1 - f.DisY0) * rc.Height);
            // Clipping keeps curve parts and points outside the range inside the frame.
            e.Graphics.SetClip(rc);
            // DrawLines needs at least two points.
            if (f.DisCurve.Length > 1)
                e.Graphics.DrawLines(Pens.Blue, Array.ConvertAll(f.DisCurve, p => at(p.X, p.Y)));
            foreach (Level lv in levelsOf.levels)
                if (lv.FuncPt.IsValid && lv.RecsNum > 0)
                {
                    PointF p = at(lv.FuncPt.amountF, lv.FuncPt.responseF);
                    // Used levels are drawn red and unused ones gray, as 6 by 6 squares centred on
                    // their points.
                    e.Graphics.FillRectangle(lv.used ? Brushes.Red : Brushes.Gray, p.X - 3, p.Y - 3, 6, 6);
                }
            e.Graphics.ResetClip();
            // The amount label goes under the bottom-right corner, outside the clip, which is
            // already reset.
            e.Graphics.DrawString(Txts.ItgResult.Amount, Font, Brushes.Black, rc.Right - 40, rc.Bottom + 4);
        }
    }
}
