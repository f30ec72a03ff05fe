/*
 * Builds the report's printable table parts: a result grid goes straight to MyPrinter.get_pps,
 * while the system-suitability table is put together cell by cell from the Evaluate page's
 * compound grid and the SstResult figures of the compound picked by cmpdn. Both are laid out on
 * the shared margin.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Common;
using Common.Data;

namespace Quavivan
{
    public partial class MainFm
    {
        /// <summary>The printable table parts of a result grid (combined results, summary) on the report's margin.</summary>
        private List<PrintPart> get_ppsGrid(Graphics g, Font font, DataGridView gv)
        {
            return MyPrinter.get_pps(g, font, gv, margin);
        }

        /// <summary>
        /// The printable system-suitability table of compound cmpdn of evaluate.sstCmpds: the
        /// common columns, the result columns of evaluate.gvCmpd, its six rows of limits and
        /// figures, then one row per run, coloured as the Evaluate page shows them.
        /// </summary>
        private List<PrintPart> get_ppsSST(Graphics g, Font font)
        {
            SstCmpd cmpd = evaluate.sstCmpds.Cmpds[cmpdn];
            DataGridView gv = evaluate.gvCmpd;
            PrintPart table = new PrintPart();
            foreach (gvColumnItem ci in evaluate.RetCommonCIs()) table.AddColumn(ci.header, ci.align);
            table.Fixed = table.Headers.Count;
            // Grid columns 0 and 1 are not copied as result columns. From column 2 on, grid column
            // j goes to table column j + 1, so the first three table columns are the row number,
            // the pass mark and the text of grid column 1.
            for (int j = 2; j < gv.ColumnCount; j++)
                table.AddColumn(gv.Columns[j].HeaderText, Gbl.conv(gv.Columns[j].DefaultCellStyle.Alignment));
            for (int r = 0; r < gv.RowCount; r++)
            {
                object[] cells = new object[table.Headers.Count];
                Color[] colors = new Color[cells.Length];
                // Rows 0 to 5 hold limits and summary figures and get no number. Run rows are
                // numbered from 1, so grid row 6 prints as "1".
                cells[0] = r < 6 ? "" : (r - 5).ToString();
                cells[2] = gv.Rows[r].Cells[1].Value as string;
                bool any = false, pass = true;
                for (int j = 2; j < gv.ColumnCount; j++)
                {
                    SstResult sr = cmpd.RetResult(gv.Columns[j].Name);
                    // A column with no SstResult for this compound leaves its cell empty and
                    // uncoloured.
                    if (sr == null) continue;
                    float v = float.NaN;
                    Color color = Color.Black;
                    switch (r)
                    {
                        case 0: v = sr.upperL; break;
                        case 1: v = sr.lowerL; break;
                        case 2: v = sr.rsdperL; break;
                        case 3: v = sr.mean; color = sr.UpLowColor; break;
                        case 4: v = sr.rsdper; color = sr.RsdPerColor; break;
                        // Row 5 prints the Mark text as it is, with no colour and no formatting.
                        case 5: cells[j + 1] = sr.Mark as string; continue;
                        default:
                            // A run row past this result's value count keeps NaN. NaN fails both
                            // comparisons, so the cell stays black and is skipped below.
                            if (r - 6 < sr.values.Count) v = sr.values[r - 6];
                            if (v < sr.lowerL || sr.upperL < v) color = Color.Red;
                            break;
                    }
                    if (float.IsNaN(v)) continue;
                    // The value is formatted with the grid column's own format string, so the
                    // printed figures match the grid on screen.
                    cells[j + 1] = v.ToString(gv.Columns[j].DefaultCellStyle.Format);
                    colors[j + 1] = color;
                    any = true;
                    pass &= color != Color.Red;
                }
                // Only run rows get a mark. It is √ when no printed value in the row is red, ×
                // when at least one is, and blank when the row printed no value.
                if (r >= 6 && any) cells[1] = pass ? "√" : "×";
                table.AddRow(cells, colors);
            }
            return MyPrinter.get_pps(g, font, table, margin);
        }
    }
}
