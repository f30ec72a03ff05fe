/*
 * Edits the calculation settings of a CalculatePart, on top of mPartUC's helpers for grids,
 * choices and number cells. Refresh(true) copies the part's Calcu data into three places. Fourteen
 * item rows hold the settings, a fixed four-row grid holds the custom calculations, and a list
 * holds the field codes followed by the part's current names. Refresh(false) writes the cells back
 * into the same Calcu object. It returns true only if every numeric cell was accepted. Everything
 * hangs on row positions: rows 0 to 13 follow the order of the Items call, and custom rows 0 to 3
 * follow CusCalcus.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Common.Data;
using U2000.analysis;
using U2000.calibrate;

namespace Common.MethodUC
{
    /// <summary>
    /// The editor of the calculation settings: an item-value grid, the four custom calculations,
    /// and the named peaks and peak fields a formula may use (a double click adds one to the
    /// current formula).
    /// </summary>
    public class CalculateUC : mPartUC
    {
        DataGridView gvCalcu = new DataGridView();
        DataGridView gvCustom = new DataGridView();
        ListBox lbNames = new ListBox();

        /// <summary>
        /// The peak field codes listed first in lbNames. A double click tells a code from a peak
        /// name only by whether the text is in this array.
        /// </summary>
        static readonly string[] Codes = { peak.cusStartT, peak.cusEndT, peak.cusRetainT, peak.cusArea, peak.cusHeight, peak.cusWidth, peak.cusHalfW, peak.cusAmount };

        public CalculateUC()
        {
            // The label and cell pairs become rows 0 to 13 in this order, and Refresh reaches them
            // by those row numbers. A null cell marks a plain number or text row, and inserting or
            // moving a pair means renumbering Refresh.
            Items(gvCalcu, Txts.Editors.WidthStyle, Choice(Txts.Editors.WidthStyles), Txts.Editors.Width0, null, Txts.Editors.Width1, null,
                Txts.Editors.EfficiencyStyle, Choice(Txts.Editors.EfficiencyStyles), Txts.Editors.ResolutionStyle, Choice(Txts.Editors.ResolutionStyles),
                Txts.Editors.UncalStyle, Choice(Txts.Editors.RespStyles), Txts.Editors.UncalFactor, null,
                Txts.Editors.UseAmtScale, new DataGridViewCheckBoxCell(), Txts.Editors.AmtScaleF, null, Txts.Editors.ScaleUnit, null,
                Txts.Editors.UnretainT, null, Txts.Editors.ColumnL, null, Txts.Editors.HideInternal, new DataGridViewCheckBoxCell(),
                Txts.Editors.ResultStyle, Choice(Txts.Editors.ResultStyles));
            gvCalcu.SetBounds(6, 6, 330, 360);
            gvCalcu.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Bottom;
            Grid(gvCustom, Clm<DataGridViewTextBoxColumn>("clmHeader", Txts.Editors.Header, 90),
                Clm<DataGridViewTextBoxColumn>("clmFormula", Txts.Editors.Formula, 200));
            gvCustom.AllowUserToAddRows = gvCustom.AllowUserToDeleteRows = false;
            // Exactly four fixed rows, one for each CusCalcus entry; adding and deleting rows is
            // off so the row numbers stay matched.
            gvCustom.Rows.Add(4);
            gvCustom.SetBounds(346, 6, 330, 130);
            Label lbNamesCap = new Label { Text = Txts.Editors.Names, AutoSize = true, Location = new Point(346, 144) };
            lbNames.SetBounds(346, 164, 200, 200);
            lbNames.DoubleClick += lbNames_DoubleClick;
            btnAdopt.Location = new Point(588, 338);
            Controls.AddRange(new Control[] { gvCalcu, gvCustom, lbNamesCap, lbNames });
            Size = new Size(690, 372);
            Gbl.InitGv(gvCalcu, gvCustom);
            // Refresh casts this part to CalculatePart, so it must be set before the first
            // Refresh.
            part = new CalculatePart();
        }

        /// <summary>A field code, or a peak name with its dot, goes to the end of the current formula.</summary>
        void lbNames_DoubleClick(object sender, EventArgs e)
        {
            // Needs both a selected name and a current custom row.
            if (lbNames.SelectedItem == null || gvCustom.CurrentRow == null) return;
            string s = lbNames.SelectedItem.ToString();
            DataGridViewCell c = gvCustom.CurrentRow.Cells["clmFormula"];
            // Appends to the end of the formula without any separator. For example, formula "A"
            // and name "X" give "AX.", while a code is added with no dot.
            c.Value = Convert.ToString(c.Value) + (Array.IndexOf(Codes, s) >= 0 ? s : s + ".");
        }

        protected override bool Refresh(bool read)
        {
            // When the base refuses, neither direction touches the grids or the data.
            if (!base.Refresh(read)) return false;
            CalculatePart pt = part as CalculatePart;
            Calcu d = pt.D;
            DataGridViewRowCollection rs = gvCalcu.Rows;
            if (read)
            {
                rs[0].Cells[1].Value = ListText(Txts.Editors.WidthStyles, d.WidthStyle);
                rs[1].Cells[1].Value = d.Width0;
                rs[2].Cells[1].Value = d.Width1;
                rs[3].Cells[1].Value = ListText(Txts.Editors.EfficiencyStyles, d.EfficiencyStyle);
                rs[4].Cells[1].Value = ListText(Txts.Editors.ResolutionStyles, d.ResolutionStyle);
                // Enum values are shown through their int position in the comma-separated choice
                // text, so that text's order must follow the enum.
                rs[5].Cells[1].Value = ListText(Txts.Editors.RespStyles, (int)d.UncalStyle);
                rs[6].Cells[1].Value = d.UncalFactor;
                rs[7].Cells[1].Value = d.UseAmtScale;
                rs[8].Cells[1].Value = d.AmtScaleF;
                rs[9].Cells[1].Value = d.ScaleUnit;
                rs[10].Cells[1].Value = d.UnretainT;
                rs[11].Cells[1].Value = d.ColumnL;
                rs[12].Cells[1].Value = d.HideInternal;
                rs[13].Cells[1].Value = ListText(Txts.Editors.ResultStyles, (int)d.ResultStyle);
                // Clears error marks left from an earlier write, since a fresh read replaces every
                // value.
                foreach (DataGridViewRow row in rs) row.Cells[1].ErrorText = "";
                for (int i = 0; i < 4; i++)
                {
                    gvCustom.Rows[i].Cells[0].Value = d.CusCalcus[i].header;
                    gvCustom.Rows[i].Cells[1].Value = d.CusCalcus[i].formula;
                }
                lbNames.Items.Clear();
                lbNames.Items.AddRange(Codes);
                // Names are added after the codes; a name equal to a code would be treated as a
                // code on double click.
                foreach (string name in pt.CurNames) lbNames.Items.Add(name);
                return true;
            }
            // Choices and text are stored directly, while the numeric rows wait for the Num calls
            // at the end.
            d.WidthStyle = Index(rs[0].Cells[1], Txts.Editors.WidthStyles);
            d.EfficiencyStyle = Index(rs[3].Cells[1], Txts.Editors.EfficiencyStyles);
            d.ResolutionStyle = Index(rs[4].Cells[1], Txts.Editors.ResolutionStyles);
            d.UncalStyle = (RespStyle)Index(rs[5].Cells[1], Txts.Editors.RespStyles);
            // Only a boxed true counts; a null or unchecked cell gives false.
            d.UseAmtScale = true.Equals(rs[7].Cells[1].Value);
            d.ScaleUnit = Convert.ToString(rs[9].Cells[1].Value);
            d.HideInternal = true.Equals(rs[12].Cells[1].Value);
            d.ResultStyle = (ResultStyle)Index(rs[13].Cells[1], Txts.Editors.ResultStyles);
            for (int i = 0; i < 4; i++)
            {
                // Convert.ToString turns an empty cell into "", which is then trimmed.
                d.CusCalcus[i].header = Convert.ToString(gvCustom.Rows[i].Cells[0].Value).Trim();
                d.CusCalcus[i].formula = Convert.ToString(gvCustom.Rows[i].Cells[1].Value).Trim();
            }
            // The single & makes every Num call run even after one fails, so each numeric cell is
            // processed and the result is false if any fails.
            return Num(rs[1].Cells[1], ref d.Width0) & Num(rs[2].Cells[1], ref d.Width1) & Num(rs[6].Cells[1], ref d.UncalFactor)
                & Num(rs[8].Cells[1], ref d.AmtScaleF) & Num(rs[10].Cells[1], ref d.UnretainT) & Num(rs[11].Cells[1], ref d.ColumnL);
        }
    }
}
