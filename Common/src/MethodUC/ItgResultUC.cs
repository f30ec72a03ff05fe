/*
 * Edits a method's integration settings in three grids (global values, a time programme, manual
 * commands) and shows an analysed chromatogram's result peaks and groups in a fourth, below the
 * u20 or w20 viewer. Refresh(true) loads the ItgResultPart's Integral and result column set into
 * the grids, and Refresh(false) reads them back, returning false when any number fails to parse
 * while still keeping the rest. ShowResult fills the result grid from a U20 through pk_result and
 * gp_result, which map a column name to a value.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Common.Data;
using U2000.analysis;

namespace Common.MethodUC
{
    /// <summary>The editor of the integration settings, with the chromatogram (or scan) viewer and the result grid.</summary>
    public class ItgResultUC : mPartUC
    {
        public DisU20UC u20play = new DisU20UC();
        public DisW20UC w20play = new DisW20UC();
        public DataGridView gvItgGlobal = new DataGridView();
        public DataGridView gvItgTimeProg = new DataGridView();
        public DataGridView gvItgManual = new DataGridView();
        public DataGridView gvResult = new DataGridView();
        protected Splitter splitter1 = new Splitter();
        protected Panel panel1 = new Panel();
        protected Panel panel2 = new Panel();
        protected Panel panel5 = new Panel();
        /// <summary>The default result columns a new method starts with.</summary>
        public List<gvColumnItem> DftResultCIs = new List<gvColumnItem>();

        TabControl tcItg = new TabControl();
        Panel pnlAdopt = new Panel();
        ContextMenuStrip cmsResult = new ContextMenuStrip();
        GvColumnsFm dlgColumns;
        bool showU20Play = true;

        /// <summary>The result columns: name, header, width, format, shown by default.</summary>
        static readonly object[] ResultClms = {
            "clmCmpdName", Txts.Compounds.CmpdName, 100, "", true,
            "clmPeakStyle", Txts.ItgResult.PeakStyle, 50, "", true,
            "clmPeakStart", Txts.ItgResult.PeakStart + "\n[min]", 70, "0.000", false,
            "clmPeakEnd", Txts.ItgResult.PeakEnd + "\n[min]", 70, "0.000", false,
            "clmRetainTime", Txts.ItgResult.RetainTime + "\n[min]", 70, "0.000", true,
            "clmWidth", Txts.ItgResult.Width + "\n[sec]", 60, "0.0", false,
            "clmHalfW", Txts.ItgResult.HalfW + "\n[sec]", 60, "0.0", false,
            "clmArea", Txts.ItgResult.Area + "\n[uV.s]", 90, "0.000", true,
            "clmAreaPer", Txts.ItgResult.Area + "\n[%]", 60, "0.00", true,
            "clmHeight", Txts.ItgResult.Height + "\n[mV]", 80, "0.000", true,
            "clmHeightPer", Txts.ItgResult.Height + "\n[%]", 60, "0.00", false,
            "clmS_N", Txts.ItgResult.S_N, 60, "0", false,
            "clmAmount", Txts.ItgResult.Amount + "\n[-]", 80, "0.000", true,
            "clmAmountPer", Txts.ItgResult.Amount + "\n[%]", 60, "0.00", true,
            "clmTailF", Txts.ItgResult.TailF, 60, "0.000", false,
            "clmCapacity", Txts.ItgResult.Capacity, 60, "0.000", false,
            "clmEffciency", Txts.ItgResult.Effciency, 70, "0", false,
            "clmEffColL", Txts.ItgResult.EffColL, 70, "0", false,
            "clmHETP", Txts.ItgResult.HETP, 70, "0.000", false,
            "clmResolution", Txts.ItgResult.Resolution, 60, "0.000", true,
            "clmCustom1", Txts.ItgResult.Custom + "1", 70, "0.000", false,
            "clmCustom2", Txts.ItgResult.Custom + "2", 70, "0.000", false,
            "clmCustom3", Txts.ItgResult.Custom + "3", 70, "0.000", false,
            "clmCustom4", Txts.ItgResult.Custom + "4", 70, "0.000", false };

        public ItgResultUC()
        {
            InitializeComponent();
            Gbl.InitGv(gvItgGlobal, gvItgTimeProg, gvItgManual, gvResult);
            // InitializeComponent must run first so the result columns exist, and the cast needs
            // gvResult.Tag to hold a List<gvColumnItem>; its cloned items become the defaults used
            // by Refresh and the default-columns menu item.
            foreach (gvColumnItem ci in (List<gvColumnItem>)gvResult.Tag) DftResultCIs.Add(ci.Clone());
            part = new ItgResultPart();
        }

        /// <summary>
        /// ResultClms is read five entries at a time, so its 120 entries give 24 columns, each
        /// shown or hidden by its fifth entry. Refresh addresses cells by index, so the Items pairs
        /// must stay in GlobalFields order followed by the DeductBkgnd check box, and the first
        /// seven time-programme columns must follow ProgFields. The column dialog is created on
        /// first use and reused.
        /// </summary>
        void InitializeComponent()
        {
            SuspendLayout();
            u20play.Dock = w20play.Dock = DockStyle.Fill;
            w20play.Visible = false;
            panel1.Dock = DockStyle.Right;
            panel1.Width = 120;
            panel1.Visible = false;
            panel5.Dock = DockStyle.Fill;
            panel5.Controls.AddRange(new Control[] { u20play, w20play, panel1 });
            splitter1.Dock = DockStyle.Bottom;
            splitter1.Height = 8;
            panel2.Dock = DockStyle.Bottom;
            panel2.Height = 240;
            pnlAdopt.Dock = DockStyle.Right;
            pnlAdopt.Width = 120;
            pnlAdopt.Controls.Add(btnAdopt);
            btnAdopt.Location = new Point(18, 42);
            tcItg.Dock = DockStyle.Fill;
            panel2.Controls.AddRange(new Control[] { tcItg, pnlAdopt });
            Controls.AddRange(new Control[] { panel5, splitter1, panel2 });

            DataGridViewColumn[] rcs = new DataGridViewColumn[ResultClms.Length / 5];
            for (int i = 0; i < rcs.Length; i++)
            {
                object[] c = ResultClms;
                rcs[i] = Clm<DataGridViewTextBoxColumn>((string)c[5 * i], (string)c[5 * i + 1], (int)c[5 * i + 2], (string)c[5 * i + 3]);
                rcs[i].Visible = (bool)c[5 * i + 4];
            }
            Grid(gvResult, rcs);
            gvResult.ReadOnly = true;
            gvResult.AllowUserToAddRows = gvResult.AllowUserToDeleteRows = false;
            gvResult.Columns[0].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
            cmsResult.Items.Add(Txts.Common.ColumnSet, null, delegate
            {
                if (dlgColumns == null) dlgColumns = new GvColumnsFm();
                dlgColumns.ShowDialog(gvResult);
            });
            cmsResult.Items.Add(Txts.Common.DefaultClms, null, delegate { Gbl.gvApplyCI(gvResult, DftResultCIs); });
            gvResult.ContextMenuStrip = cmsResult;

            Items(gvItgGlobal, Txts.Editors.MinWidth, null, Txts.Editors.MinHeight, null, Txts.Editors.MinArea, null,
                Txts.ItgResult.Drift, null, Txts.Editors.Negtive, null, Txts.Editors.LockTime, null,
                Txts.Editors.AutoWidthT, null, Txts.Editors.SampleAmount, null, Txts.ExpInfo.DeductBkgnd, new DataGridViewCheckBoxCell());

            Grid(gvItgTimeProg, Clm<DataGridViewTextBoxColumn>("clmTimeA", Txts.Editors.TimeA, 70, "0.000"),
                Clm<DataGridViewTextBoxColumn>("clmTimeB", Txts.Editors.TimeB, 70, "0.000"),
                Clm<DataGridViewTextBoxColumn>("clmMinWidth", Txts.Editors.MinWidth, 70, "0.###"),
                Clm<DataGridViewTextBoxColumn>("clmMinHeight", Txts.Editors.MinHeight, 70, "0.###"),
                Clm<DataGridViewTextBoxColumn>("clmDrift", Txts.ItgResult.Drift, 70, "0.###"),
                Clm<DataGridViewTextBoxColumn>("clmMinArea", Txts.Editors.MinArea, 70, "0.###"),
                Clm<DataGridViewTextBoxColumn>("clmNegtive", Txts.Editors.Negtive, 70, "0.###"),
                Clm<DataGridViewCheckBoxColumn>("clmLock", Txts.Editors.Lock, 45),
                Clm<DataGridViewCheckBoxColumn>("clmTail", Txts.ItgResult.TailF, 45),
                Clm<DataGridViewCheckBoxColumn>("clmHold", Txts.Editors.Hold, 45));
            gvItgTimeProg.DefaultValuesNeeded += delegate (object s, DataGridViewRowEventArgs e) { ShowProgPara(e.Row, new ProgPara()); };

            DataGridViewComboBoxColumn clmStyle = Clm<DataGridViewComboBoxColumn>("clmStyle", Txts.Editors.Style, 100);
            clmStyle.Items.AddRange(Txts.Editors.ManualStyles.Split(','));
            Grid(gvItgManual, clmStyle, Clm<DataGridViewTextBoxColumn>("clmTimeA", Txts.Editors.TimeA, 70, "0.000"),
                Clm<DataGridViewTextBoxColumn>("clmTimeB", Txts.Editors.TimeB, 70, "0.000"),
                Clm<DataGridViewTextBoxColumn>("clmName", Txts.Editors.Name, 100),
                Clm<DataGridViewTextBoxColumn>("clmResult", Txts.Help.Result, 120));
            gvItgManual.Columns["clmResult"].ReadOnly = true;
            gvItgManual.DefaultValuesNeeded += delegate (object s, DataGridViewRowEventArgs e)
            {
                ShowManuCommand(e.Row, new ManuCommand());
            };

            string[] pages = { Txts.Help.Result, Txts.Editors.Global, Txts.Editors.TimeProg, Txts.Editors.Manual };
            DataGridView[] gvs = { gvResult, gvItgGlobal, gvItgTimeProg, gvItgManual };
            for (int i = 0; i < gvs.Length; i++)
            {
                TabPage tp = new TabPage(pages[i]);
                gvs[i].Dock = DockStyle.Fill;
                tp.Controls.Add(gvs[i]);
                tcItg.TabPages.Add(tp);
            }
            Size = new Size(828, 737);
            ResumeLayout(false);
        }

        /// <summary>Shows u20play (true) or w20play (false), w20play only while it holds scans.</summary>
        public bool ShowU20Play
        {
            get { return showU20Play; }
            set
            {
                // Asking for w20play while w20play.picbox.dis is empty keeps u20play shown, so the
                // getter can read true right after false was set.
                showU20Play = value || w20play.picbox.dis.Count == 0;
                u20play.Visible = showU20Play;
                w20play.Visible = !showU20Play;
            }
        }

        /// <summary>
        /// Fills the result grid with the result peaks and groups of u20 (empty for null), and the
        /// manual commands with what they did.
        /// </summary>
        public void ShowResult(U20 u20)
        {
            gvResult.Rows.Clear();
            // The grid is emptied before the null check, so a null u20 leaves it blank.
            if (u20 == null) return;
            List<CusCalcu> ccs = u20.method.Calculate.D.CusCalcus;
            // The four custom columns take the headers of the method's first four custom
            // calculations, falling back to Custom plus the number, so ccs must hold at least four
            // entries.
            for (int i = 0; i < 4; i++)
                gvResult.Columns["clmCustom" + (i + 1)].HeaderText = string.IsNullOrEmpty(ccs[i].header) ? Txts.ItgResult.Custom + (i + 1) : ccs[i].header;
            string unit = u20.AmountUnit;
            gvResult.Columns["clmAmount"].HeaderText = Txts.ItgResult.Amount + "\n[" + (string.IsNullOrEmpty(unit) ? "-" : unit) + "]";

            peak[] rltPks = u20.RltPeaks.ToArray();
            foreach (peak pk in rltPks)
            {
                DataGridViewRow row = gvResult.Rows[gvResult.Rows.Add()];
                for (int i = 0; i < gvResult.ColumnCount; i++)
                {
                    DataGridViewColumn clm = gvResult.Columns[i];
                    // For a custom column the digit after clmCustom picks the calculation:
                    // clmCustom3 has '3' at index 9, and '3' - '1' gives ccs[2]. Blank turns a NaN
                    // result into null so the cell stays empty.
                    row.Cells[i].Value = Blank(pk_result(pk, false, clm.Name, clm.Name.StartsWith("clmCustom") ? ccs[clm.Name[9] - '1'].header : null));
                }
            }
            // Group rows follow all peak rows, with only the columns gp_result knows filled.
            foreach (Group g in u20.analyse.groups)
            {
                DataGridViewRow row = gvResult.Rows[gvResult.Rows.Add()];
                for (int i = 0; i < gvResult.ColumnCount; i++)
                    row.Cells[i].Value = Blank(gp_result(g, false, gvResult.Columns[i].Name, rltPks));
            }
            Gbl.gvSetRowNos(gvResult);

            // A command that failed was dropped from the chromatogram's copy, so it shows no result.
            List<ManuCommand> done = u20.analyse.Integral.ManuCommands;
            foreach (DataGridViewRow row in gvItgManual.Rows)
            {
                if (row.IsNewRow) continue;
                ManuCommand mc = new ManuCommand();
                ReadManuCommand(row, mc);
                // A row edited after the analysis no longer matches by Identical, so it also shows
                // an empty result.
                ManuCommand d = done.Find(c => c.Identical(mc));
                row.Cells["clmResult"].Value = d != null ? d.result : "";
            }
        }

        static object Blank(object v)
        {
            // Only a float NaN becomes null; every other value, including null and strings, passes
            // through unchanged.
            return v is float && float.IsNaN((float)v) ? null : v;
        }

        /// <summary>
        /// The value of a result column for a peak: a boxed float for numbers. combined selects the
        /// shares over all runs (c...Per); customHeader is the header of a custom calculation.
        /// </summary>
        public static object pk_result(peak pk, bool combined, string clmName, string customHeader)
        {
            switch (clmName)
            {
                case "clmFileName": return pk.u20_name;
                case "clmRptTitle": return pk.rpt_title;
                case "clmCmpdName": return string.IsNullOrEmpty(pk.name) && pk.cmpd != null ? pk.cmpd.name : pk.name;
                case "clmPeakStyle":
                    // B: the peak starts (ends) on the baseline, V: in a valley it shares; T: a rider.
                    string s = pk.Shoulder ? "T" : (pk.LeftBase < pk.LeftFoot ? "V" : "B") + (pk.RightFoot < pk.RightBase ? "V" : "B");
                    return pk.Positive ? s : "-" + s;
                case "clmPeakStart": return pk.LeftFootPoint.X;
                case "clmPeakEnd": return pk.RightFootPoint.X;
                case "clmRetainTime": return pk.PeakPoint.X;
                case "clmWidth": return pk.width;
                case "clmHalfW": return pk.HalfW;
                case "clmArea": return pk.area;
                case "clmAreaPer": return combined ? pk.cAreaPer : pk.areaPer;
                case "clmHeight": return pk.height;
                case "clmHeightPer": return combined ? pk.cHeightPer : pk.heightPer;
                case "clmS_N": return pk.S_N;
                case "clmAmount": return pk.amount;
                case "clmAmountPer": return combined ? pk.cAmountPer : pk.amountPer;
                case "clmTailF": return pk.SymmTail;
                case "clmCapacity": return pk.Capacity;
                case "clmEffciency": return pk.Efficiency;
                case "clmEffColL": return pk.EffColL;
                case "clmHETP": return pk.HETP;
                case "clmResolution": return pk.Resolution;
            }
            // Custom columns pass their header to RetCustom; any other unknown name yields null
            // and so an empty cell.
            if (clmName.StartsWith("clmCustom")) return pk.RetCustom(customHeader);
            return null;
        }

        /// <summary>The value of a result column for a group over the given peaks.</summary>
        public static object gp_result(Group group, bool combined, string clmName, peak[] rltPks)
        {
            // The group's values are recomputed from rltPks before every column read.
            group.Calculate(rltPks);
            switch (clmName)
            {
                case "clmFileName": return group.u20_name;
                case "clmRptTitle": return group.rpt_title;
                case "clmCmpdName": return "{" + group.name + "}";
                case "clmHeight": return group.height;
                case "clmHeightPer": return group.heightPer;
                case "clmArea": return group.area;
                case "clmAreaPer": return group.areaPer;
                case "clmAmount": return group.amount;
                case "clmAmountPer": return group.amountPer;
            }
            // Columns with no group value, such as retention time, stay empty.
            return null;
        }

        /// <summary>
        /// Each must name a public float field of Integral, read and written by reflection, in the
        /// row order of gvItgGlobal.
        /// </summary>
        static readonly string[] GlobalFields = { "MinWidth", "MinHeight", "MinArea", "Drift", "Negtive", "LockTime", "AutoWidthT", "SampleAmount" };
        /// <summary>
        /// Public float fields of ProgPara, in the order of the first seven columns of
        /// gvItgTimeProg.
        /// </summary>
        static readonly string[] ProgFields = { "TimeA", "TimeB", "MinWidth", "MinHeight", "Drift", "MinArea", "Negtive" };

        protected override bool Refresh(bool read)
        {
            if (!base.Refresh(read)) return false;
            ItgResultPart pt = part as ItgResultPart;
            Integral itg = pt.D;
            bool ok = true;
            if (read)
            {
                for (int i = 0; i < GlobalFields.Length; i++)
                    gvItgGlobal.Rows[i].Cells[1].Value = typeof(Integral).GetField(GlobalFields[i]).GetValue(itg);
                // The row after the last field holds the DeductBkgnd check box.
                gvItgGlobal.Rows[GlobalFields.Length].Cells[1].Value = itg.DeductBkgnd;
                gvItgTimeProg.Rows.Clear();
                foreach (ProgPara pp in itg.ProgParas) ShowProgPara(gvItgTimeProg.Rows[gvItgTimeProg.Rows.Add()], pp);
                gvItgManual.Rows.Clear();
                foreach (ManuCommand mc in itg.ManuCommands) ShowManuCommand(gvItgManual.Rows[gvItgManual.Rows.Add()], mc);
                // A part with no saved result columns gets the defaults captured in the
                // constructor.
                Gbl.gvApplyCI(gvResult, pt.Result.Count > 0 ? pt.Result : DftResultCIs);
                foreach (DataGridView gv in new[] { gvItgGlobal, gvItgTimeProg, gvItgManual })
                    foreach (DataGridViewRow row in gv.Rows)
                        foreach (DataGridViewCell c in row.Cells) c.ErrorText = "";
            }
            else
            {
                for (int i = 0; i < GlobalFields.Length; i++)
                {
                    float v = 0;
                    // A cell that fails Num leaves that field at its previous value and makes the
                    // read-back report false, but the loop goes on to the other fields.
                    if (Num(gvItgGlobal.Rows[i].Cells[1], ref v)) typeof(Integral).GetField(GlobalFields[i]).SetValue(itg, v);
                    else ok = false;
                }
                // A null or unchecked cell is not equal to true, so it reads as false.
                itg.DeductBkgnd = true.Equals(gvItgGlobal.Rows[GlobalFields.Length].Cells[1].Value);
                // The lists are rebuilt from the grids, so deleted rows leave the method; the
                // uncommitted new row is skipped.
                itg.ProgParas.Clear();
                foreach (DataGridViewRow row in gvItgTimeProg.Rows)
                {
                    if (row.IsNewRow) continue;
                    ProgPara pp = new ProgPara();
                    for (int i = 0; i < ProgFields.Length; i++)
                    {
                        float v = 0;
                        if (Num(row.Cells[i], ref v)) typeof(ProgPara).GetField(ProgFields[i]).SetValue(pp, v);
                        else ok = false;
                    }
                    pp.Lock = true.Equals(row.Cells["clmLock"].Value);
                    pp.Tail = true.Equals(row.Cells["clmTail"].Value);
                    pp.Hold = true.Equals(row.Cells["clmHold"].Value);
                    itg.ProgParas.Add(pp);
                }
                itg.ManuCommands.Clear();
                foreach (DataGridViewRow row in gvItgManual.Rows)
                {
                    if (row.IsNewRow) continue;
                    ManuCommand mc = new ManuCommand();
                    ok &= ReadManuCommand(row, mc);
                    itg.ManuCommands.Add(mc);
                }
                // The headers that ShowResult gives the columns of one chromatogram are not the method's.
                pt.Result.Clear();
                foreach (gvColumnItem ci in Gbl.gvRetCurrentCI(gvResult))
                {
                    gvColumnItem dft = DftResultCIs.Find(d => d.clm_name == ci.clm_name);
                    // Only the header is replaced from the defaults; anything else gvRetCurrentCI
                    // captured is kept, and a column missing from the defaults keeps its current
                    // header.
                    if (dft != null) ci.header = dft.header;
                    pt.Result.Add(ci);
                }
            }
            return ok;
        }

        void ShowProgPara(DataGridViewRow row, ProgPara pp)
        {
            // Cell i takes field ProgFields[i], so the first seven columns must stay in that
            // order.
            for (int i = 0; i < ProgFields.Length; i++) row.Cells[i].Value = typeof(ProgPara).GetField(ProgFields[i]).GetValue(pp);
            row.Cells["clmLock"].Value = pp.Lock;
            row.Cells["clmTail"].Value = pp.Tail;
            row.Cells["clmHold"].Value = pp.Hold;
        }

        static void ShowManuCommand(DataGridViewRow row, ManuCommand mc)
        {
            // The style is turned to text from ManualStyles, the same comma-separated list that
            // fills the combo column, and ReadManuCommand maps it back with Index.
            row.Cells["clmStyle"].Value = ListText(Txts.Editors.ManualStyles, (int)mc.style);
            row.Cells["clmTimeA"].Value = mc.TimeA;
            row.Cells["clmTimeB"].Value = mc.TimeB;
            row.Cells["clmName"].Value = mc.name;
        }

        static bool ReadManuCommand(DataGridViewRow row, ManuCommand mc)
        {
            mc.style = (ManualStyle)Index(row.Cells["clmStyle"], Txts.Editors.ManualStyles);
            mc.name = Convert.ToString(row.Cells["clmName"].Value);
            // The non-short-circuit & parses both times even when the first fails.
            return Num(row.Cells["clmTimeA"], ref mc.TimeA) & Num(row.Cells["clmTimeB"], ref mc.TimeB);
        }
    }
}
