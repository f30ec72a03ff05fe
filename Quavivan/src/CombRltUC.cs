/*
 * Shows the integration results of several U20 records together in one read-only grid. Peak rows
 * come first, then group rows, then a single total row. The constructor puts localized text on the
 * headers and menu items. ShowResults gathers peaks and groups from every record, stamps each with
 * its source name and title, and computes percentage shares over all peaks combined. It then lets
 * each group calculate against that combined set and fills the rows. Column layouts are read and
 * applied through the Gbl helpers, with the list kept in gv.Tag serving as the default layout, and
 * both menu handlers raise OnClmsChanged so a parent can react.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using Common;
using Common.Data;
using static Common.Txts;
using Common.MethodUC;
using U2000.analysis;

namespace Quavivan
{
    public partial class CombRltUC : UserControl
    {
        #region 构造
        /// <summary>
        /// InitializeComponent must run first because it creates the columns and menu items whose
        /// texts are overwritten below. Units go on a second header line, which displays because
        /// the header style wraps text.
        /// </summary>
        public CombRltUC()
        {
            InitializeComponent();
            Gbl.InitGv(gv);

            clmFileName.HeaderText = OffMain.FileName;
            clmRptTitle.HeaderText = Txts.ReportEdit.RptTitle;
            clmCmpdName.HeaderText = Compounds.CmpdName;
            clmPeakStyle.HeaderText = ItgResult.PeakStyle;
            clmPeakStart.HeaderText = ItgResult.PeakStart + "\n[min]";
            clmPeakEnd.HeaderText = ItgResult.PeakEnd + "\n[min]";
            clmRetainTime.HeaderText = ItgResult.RetainTime + "\n[min]";
            clmWidth.HeaderText = ItgResult.Width + "\n[sec]";
            clmHalfW.HeaderText = ItgResult.HalfW + "\n[sec]";
            clmArea.HeaderText = ItgResult.Area + "\n[uV.s]";
            clmAreaPer.HeaderText = ItgResult.Area + "\n[%]";
            clmHeight.HeaderText = ItgResult.Height + "\n[mV]";
            clmHeightPer.HeaderText = ItgResult.Height + "\n[%]";
            clmS_N.HeaderText = ItgResult.S_N;
            clmAmount.HeaderText = ItgResult.Amount + "\n[-]";
            clmAmountPer.HeaderText = ItgResult.Amount + "\n[%]";
            clmTailF.HeaderText = ItgResult.TailF;
            clmCapacity.HeaderText = ItgResult.Capacity;
            clmEffciency.HeaderText = ItgResult.Effciency;
            clmEffColL.HeaderText = ItgResult.EffColL;
            clmHETP.HeaderText = ItgResult.HETP;
            clmResolution.HeaderText = ItgResult.Resolution;
            clmCustom1.HeaderText = ItgResult.Custom + "1";
            clmCustom2.HeaderText = ItgResult.Custom + "2";
            clmCustom3.HeaderText = ItgResult.Custom + "3";
            clmCustom4.HeaderText = ItgResult.Custom + "4";

            miColumnSet.Text = Common.Txts.Common.ColumnSet;
            miDefaultClms.Text = Common.Txts.Common.DefaultClms;
        }
        #endregion

        #region 属性事件

        /// <summary>
        /// Returns the grid's current layout as computed by Gbl, so a parent can store it and later
        /// restore it through SetCurrentCIs.
        /// </summary>
        public List<gvColumnItem> CurrentCIs { get { return Gbl.gvRetCurrentCI(gv); } }

        public void SetCurrentCIs(List<gvColumnItem> cis) { Gbl.gvApplyCI(gv, cis); }

        /// <summary>
        /// Builds a layout from the default list in gv.Tag, keeping only items with a non-empty
        /// format and marking just the area, height and amount columns visible. Items are cloned so
        /// the default list in gv.Tag is not changed; for example, a PeakStart item with a format
        /// is returned hidden.
        /// </summary>
        public List<gvColumnItem> DigitCIs
        {
            get
            {
                List<gvColumnItem> cis = gv.Tag as List<gvColumnItem>;
                List<gvColumnItem> ret = new List<gvColumnItem>();
                for (int i = 0; i < cis.Count; i++)
                {
                    gvColumnItem ci = cis[i].Clone();
                    if (string.IsNullOrEmpty(ci.format)) continue;

                    ci.visible = ci.clm_name == "clmArea" || ci.clm_name == "clmHeight" || ci.clm_name == "clmAmount";
                    ret.Add(ci);
                }

                return ret;
            }
        }

        public event MyHandler OnClmsChanged;

        /// <summary>
        /// The column dialog is created on first use and then reused, shown with the grid as owner;
        /// the event fires only when the user confirms with OK.
        /// </summary>
        private void miColumnSet_Click(object sender, EventArgs e)
        {
            if (dlgColumns == null) dlgColumns = new GvColumnsFm();
            if (dlgColumns.ShowDialog(gv) != DialogResult.OK) return;

            //触发事件，让父界面做出响应
            if (OnClmsChanged != null) OnClmsChanged();
        }

        /// <summary>
        /// Restores the default layout from gv.Tag, then notifies the parent just like the column
        /// dialog does.
        /// </summary>
        private void miDefaultClms_Click(object sender, EventArgs e)
        {
            Gbl.gvApplyCI(gv, gv.Tag as List<gvColumnItem>);

            if (OnClmsChanged != null) OnClmsChanged();
        }

        #endregion

        //显示所有的积分结果，和相应的组结果
        public void ShowResults(U20[] u20s, U20 cur)
        {
            // Headers are reset before the empty check, so clearing the grid with no records also
            // drops custom headers and the amount unit from the previous call.
            clmCustom1.HeaderText = ItgResult.Custom + "1";
            clmCustom2.HeaderText = ItgResult.Custom + "2";
            clmCustom3.HeaderText = ItgResult.Custom + "3";
            clmCustom4.HeaderText = ItgResult.Custom + "4";
            clmAmount.HeaderText = ItgResult.Amount + "\n[-]";

            if (u20s.Length == 0)
            {
                gv.RowCount = 0;
                return;
            }

            // Custom headers come only from the current record's method, so cur must be non-null
            // and its method must hold at least four custom calculations.
            List<CusCalcu> ccs = cur.method.Calculate.D.CusCalcus;
            clmCustom1.HeaderText = ccs[0].header;
            clmCustom2.HeaderText = ccs[1].header;
            clmCustom3.HeaderText = ccs[2].header;
            clmCustom4.HeaderText = ccs[3].header;

            // The unit is the first non-empty AmountUnit, and any later value that differs, even
            // an empty one, turns it into "?" and stops the scan. For example "mg","mg" gives
            // [mg], "mg","ug" gives [?], and all empty gives [-].
            string unit = "";
            for (int i = 0; i < u20s.Length; i++)
            {
                U20 u20 = u20s[i];

                if (string.IsNullOrEmpty(unit)) unit = u20.AmountUnit;
                else if (unit != u20.AmountUnit) { unit = "?"; break; }
            }
            if (string.IsNullOrEmpty(unit)) unit = "-";
            clmAmount.HeaderText = ItgResult.Amount + "\n[" + unit + "]";


            //生成指定数据源
            List<peak> peaks = new List<peak>();
            // Every peak and group is gathered into one list and stamped with its record's
            // prefixed name and title; these are the record's own objects, so the stamps persist
            // on them.
            List<Group> groups = new List<Group>();
            for (int i = 0; i < u20s.Length; i++)
            {
                U20 u20 = u20s[i];

                for (int q = 0; q < u20.RltPeaks.Count; q++)
                {
                    peak p = u20.RltPeaks[q] as peak;
                    peaks.Add(p);
                    p.u20_name = u20.PrefixName + u20.name;
                    p.rpt_title = u20.experiment_title;
                }

                for (int j = 0; j < u20.analyse.groups.Count; j++)
                {
                    Group g = u20.analyse.groups[j];

                    groups.Add(g);
                    g.u20_name = u20.PrefixName + u20.name;
                    g.rpt_title = u20.experiment_title;
                }
            }
            //计算比例
            float totalH = 0f, totalA = 0f, totalAmount = 0f;
            // Shares use absolute heights and areas, while NaN amounts are left out of the amount
            // total. For example, heights 30 and -10 give a total of 40 and shares of 75 and 25.
            // The amount share keeps the sign of the amount, and a zero total yields NaN or
            // infinity, which the total row skips.
            for (int i = 0; i < peaks.Count; i++)
            {
                peak p = peaks[i];

                totalH += Math.Abs(p.height);
                totalA += Math.Abs(p.area);
                float amount = Math.Abs(p.amount);
                if (!float.IsNaN(amount)) totalAmount += amount;
            }
            for (int i = 0; i < peaks.Count; i++)
            {
                peak p = peaks[i];

                p.cHeightPer = Math.Abs(p.height) * 100 / totalH;
                p.cAreaPer = Math.Abs(p.area) * 100 / totalA;
                p.cAmountPer = p.amount * 100 / totalAmount;
            }

            //组结果计算
            for (int i = 0; i < groups.Count; i++)
            {
                // Runs after the percentages are set and receives every peak from every record,
                // not only that group's own record.
                groups[i].Calculate(peaks.ToArray());
            }


            //数据填充
            gv.RowCount = peaks.Count + groups.Count + 1;
            // The row count is all peaks, plus all groups, plus one total row, and the rows are
            // laid out in that order.
            Gbl.gvSetRowNos(gv);
            for (int rno = 0; rno < peaks.Count; rno++)
            {
                peak peak = peaks[rno];
                // cindex is the 1-based position of the peak across all records, and the row's
                // selection follows the peak's own selected flag.
                peak.cindex = rno + 1;

                DataGridViewRow row = gv.Rows[rno];
                row.Tag = peak;
                row.Selected = peak.selected;
                DataGridViewCellCollection cc = row.Cells;

                set_value(cc, clmFileName, peak);
                set_value(cc, clmRptTitle, peak);
                set_value(cc, clmCmpdName, peak);
                set_value(cc, clmPeakStyle, peak);
                set_value(cc, clmPeakStart, peak);
                set_value(cc, clmPeakEnd, peak);
                set_value(cc, clmRetainTime, peak);
                set_value(cc, clmWidth, peak);
                set_value(cc, clmHalfW, peak);
                set_value(cc, clmArea, peak);
                set_value(cc, clmAreaPer, peak);
                set_value(cc, clmHeight, peak);
                set_value(cc, clmHeightPer, peak);
                set_value(cc, clmS_N, peak);
                set_value(cc, clmAmount, peak);
                set_value(cc, clmAmountPer, peak);
                set_value(cc, clmTailF, peak);
                set_value(cc, clmCapacity, peak);
                set_value(cc, clmEffciency, peak);
                set_value(cc, clmEffColL, peak);
                set_value(cc, clmHETP, peak);
                set_value(cc, clmResolution, peak);
                set_value(cc, clmCustom1, peak);
                set_value(cc, clmCustom2, peak);
                set_value(cc, clmCustom3, peak);
                set_value(cc, clmCustom4, peak);
            }
            peak[] rltPks = peaks.ToArray();
            for (int gno = 0; gno < groups.Count; gno++)
            {
                Group group = groups[gno];

                // Group rows are cleared cell by cell first, so columns not filled by the nine
                // calls below stay empty instead of keeping earlier values.
                DataGridViewRow row = gv.Rows[peaks.Count + gno];
                row.Tag = group;
                row.Selected = false;
                row.HeaderCell.Value = null;
                DataGridViewCellCollection cc = row.Cells;
                for (int i = 0; i < gv.ColumnCount; i++) cc[i].Value = null;

                set_value(cc, clmFileName, group, rltPks);
                set_value(cc, clmRptTitle, group, rltPks);
                set_value(cc, clmCmpdName, group, rltPks);
                set_value(cc, clmHeight, group, rltPks);
                set_value(cc, clmHeightPer, group, rltPks);
                set_value(cc, clmArea, group, rltPks);
                set_value(cc, clmAreaPer, group, rltPks);
                set_value(cc, clmAmount, group, rltPks);
                set_value(cc, clmAmountPer, group, rltPks);
            }

            //总结行
            DataGridViewRow totalRow = gv.Rows[peaks.Count + groups.Count];
            // The total row sums the absolute float values of peak rows only, skipping hidden
            // columns, retention time, width, half width and S/N. Non-float, NaN and infinite
            // cells are ignored, and a zero sum leaves the cell empty. For example, areas 12.5 and
            // -3.5 give 16.
            totalRow.Tag = null;
            totalRow.Selected = false;
            totalRow.HeaderCell.Value = ItgResult.Total;
            DataGridViewCellCollection totalCells = totalRow.Cells;
            for (int i = 0; i < gv.ColumnCount; i++) totalCells[i].Value = null;
            DataGridViewCell nameCell = totalCells[clmCmpdName.Name];
            nameCell.Style.Alignment = DataGridViewContentAlignment.MiddleRight;
            nameCell.Style.BackColor = Color.White;
            for (int i = 0; i < gv.ColumnCount; i++)
            {
                DataGridViewColumn clm = gv.Columns[i];
                if (!clm.Visible) continue;

                if (clm == clmRetainTime || clm == clmWidth || clm == clmHalfW || clm == clmS_N) continue;

                float total = 0;
                for (int j = 0; j < peaks.Count; j++)
                {
                    Object obj = gv.Rows[j].Cells[clm.Name].Value;
                    if (!(obj is float)) continue;

                    float value = (float)obj;
                    if (float.IsNaN(value) || float.IsInfinity(value)) continue;

                    total += Math.Abs(value);
                }
                if (total == 0) continue;

                totalCells[clm.Name].Value = total;
            }
        }
        /// <summary>
        /// Gets the display value from ItgResultUC.pk_result using the column name and current
        /// header text, and left-aligns compound names over the column's default alignment.
        /// </summary>
        void set_value(DataGridViewCellCollection cc, DataGridViewColumn clm, peak peak)
        {
            string clmName = clm.Name;
            DataGridViewCell c = cc[clmName];
            c.Value = ItgResultUC.pk_result(peak, true, clm.Name, clm.HeaderText);
            if (clmName == "clmCmpdName") c.Style.Alignment = DataGridViewContentAlignment.MiddleLeft;
        }
        /// <summary>
        /// Same as the peak overload but uses ItgResultUC.gp_result, which also receives all peaks
        /// so a group value can draw on them.
        /// </summary>
        public static void set_value(DataGridViewCellCollection cc, DataGridViewColumn clm, Group group, peak[] rltpks)
        {
            string clmName = clm.Name;
            DataGridViewCell c = cc[clmName];
            c.Value = ItgResultUC.gp_result(group, true, clmName, rltpks);
            if (clmName == "clmCmpdName") c.Style.Alignment = DataGridViewContentAlignment.MiddleLeft;
        }

        /// <summary>
        /// Maps NaN to null so a cell holding it shows empty.
        /// </summary>
        object cellv(float value) { return float.IsNaN(value) ? null : (object)value; }

        /// <summary>
        /// Created on the first ColumnSet click and kept for reuse by later clicks.
        /// </summary>
        GvColumnsFm dlgColumns;
    }
}
