using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Common.Display;
using Common.MethodUC;
using Common.UserMgr;
using U2000;

namespace Common.Data
{
    /// <summary>
    /// One printable piece of a table: the columns that fit the page width, with every row's cells
    /// (a string or an Image each) and their colours. Fixed leading columns repeat in each piece.
    /// </summary>
    public class PrintPart
    {
        /// <summary>A header "band\0text" is drawn in two bands by table kind 1.</summary>
        public List<string> Headers = new List<string>();
        public List<StringAlignment> Aligns = new List<StringAlignment>();
        public List<float> Widths = new List<float>();
        public List<object[]> Cells = new List<object[]>();
        public List<Color[]> Colors = new List<Color[]>();
        /// <summary>The leading columns (row numbers, names) repeated in every piece.</summary>
        public int Fixed;

        public void AddColumn(string header, StringAlignment align)
        {
            Headers.Add(header ?? "");
            Aligns.Add(align);
        }

        public void AddRow(object[] cells, Color[] colors)
        {
            Cells.Add(cells);
            Colors.Add(colors ?? new Color[cells.Length]);
        }

        internal PrintPart Slice(List<int> clms)
        {
            PrintPart pp = new PrintPart();
            foreach (int c in clms)
            {
                pp.AddColumn(Headers[c], Aligns[c]);
                pp.Widths.Add(Widths[c]);
            }
            for (int r = 0; r < Cells.Count; r++)
                pp.AddRow(clms.ConvertAll(c => Cells[r][c]).ToArray(), clms.ConvertAll(c => Colors[r][c]).ToArray());
            return pp;
        }
    }

    /// <summary>
    /// The drawing of report pages, in hundredths of an inch on the printer and in pixels of a
    /// 100 dpi bitmap for the preview. The bool methods return false when the page is full; the
    /// caller then continues on the next page.
    /// </summary>
    public static class MyPrinter
    {
        /// <summary>The gap between a header line and the text below it.</summary>
        public static float gapText = 5f;

        static int Hundredths(int mm) { return (int)Math.Round(mm * 100 / 25.4); }

        /// <summary>The whole page of the settings; margin gets the printable area.</summary>
        public static Rectangle GetPageRect(RptPage page, ref Rectangle margin)
        {
            PaperSize ps = RptPageUC.Paper(page.SizeStyle);
            int w = page.Landscape ? ps.Height : ps.Width, h = page.Landscape ? ps.Width : ps.Height;
            margin = Rectangle.FromLTRB(Hundredths(page.Left), Hundredths(page.Top), w - Hundredths(page.Right), h - Hundredths(page.Bottom));
            return new Rectangle(0, 0, w, h);
        }

        public static void HeaderFooter(Graphics g, RptPage page, Rectangle margin, int pgno, User login)
        {
            Font font = page.ValueFont;
            float h = font.GetHeight(g);
            StringFormat right = new StringFormat { Alignment = StringAlignment.Far };
            StringFormat center = new StringFormat { Alignment = StringAlignment.Center };
            RectangleF head = new RectangleF(margin.Left, margin.Top - h - 3, margin.Width, h);
            g.DrawString(string.IsNullOrEmpty(gbl.CurTitle) ? gbl.SoftName : gbl.CurTitle, font, Brushes.Black, head);
            g.DrawString(DateTime.Now.ToString("yyyy-MM-dd HH:mm"), font, Brushes.Black, head, right);
            g.DrawLine(Pens.Black, margin.Left, margin.Top - 2, margin.Right, margin.Top - 2);
            g.DrawLine(Pens.Black, margin.Left, margin.Bottom + 2, margin.Right, margin.Bottom + 2);
            RectangleF foot = new RectangleF(margin.Left, margin.Bottom + 3, margin.Width, h);
            if (login != null) g.DrawString(Txts.ViewPrint.Print + ": " + login.Text, font, Brushes.Black, foot);
            g.DrawString("- " + (pgno + 1) + " -", font, Brushes.Black, foot, center);
        }

        public static void Title(Graphics g, RptPage page, Rectangle margin, string title, ref float y)
        {
            SizeF sz = g.MeasureString(title, page.TitleFont, margin.Width);
            g.DrawString(title, page.TitleFont, Brushes.Black, new RectangleF(margin.Left, y, margin.Width, sz.Height),
                new StringFormat { Alignment = StringAlignment.Center });
            y += sz.Height + gapText;
        }

        /// <summary>The system information block, whole or not at all.</summary>
        public static bool SysInfo(Graphics g, RptPage page, Rectangle margin, ref float y)
        {
            string[,] lines = {
                { Txts.Help.Application + ":", gbl.SoftName },
                { Txts.Help.Version + ":", (Assembly.GetEntryAssembly() ?? Assembly.GetExecutingAssembly()).GetName().Version.ToString() },
                { Txts.Help.System + ":", Environment.OSVersion.VersionString },
                { Txts.Help.User + ":", Environment.UserName } };
            if (y + lines.GetLength(0) * page.ValueFont.GetHeight(g) > margin.Bottom) return false;
            for (int i = 0; i < lines.GetLength(0); i++) String(g, page, margin, ref y, lines[i, 0], lines[i, 1]);
            y += gapText;
            return true;
        }

        /// <summary>One "label value" line, wrapped to the margin's width.</summary>
        public static bool String(Graphics g, RptPage page, Rectangle margin, ref float y, string label, string value)
        {
            string text = label + " " + value;
            float h = g.MeasureString(text, page.ValueFont, margin.Width).Height;
            if (y + h > margin.Bottom) return false;
            g.DrawString(text, page.ValueFont, Brushes.Black, new RectangleF(margin.Left, y, margin.Width, h));
            y += h;
            return true;
        }

        public static void String(Graphics g, string text, Font font, Color color, float x, float y)
        {
            using (Brush brush = new SolidBrush(color)) g.DrawString(text, font, brush, x, y);
        }

        /// <summary>The table parts of a grid: its row headers and visible columns in display order.</summary>
        public static List<PrintPart> get_pps(Graphics g, Font font, DataGridView gv, Rectangle margin)
        {
            PrintPart table = new PrintPart();
            List<DataGridViewColumn> clms = gv.Columns.Cast<DataGridViewColumn>().Where(c => c.Visible)
                .OrderBy(c => c.DisplayIndex).ThenBy(c => c.Index).ToList();
            if (gv.RowHeadersVisible)
            {
                table.AddColumn("", StringAlignment.Far);
                table.Fixed = 1;
            }
            foreach (DataGridViewColumn c in clms)
            {
                string header = c.HeaderText;
                if (c.Name.Contains("\0"))
                {
                    // "compound\0result" or "result\0compound": the band shows the compound or the result's header.
                    string[] cn = c.Name.Split('\0');
                    header = cn[0].StartsWith("clm") ? header + "\0" + cn[1] : cn[0] + "\0" + header;
                }
                table.AddColumn(header, Gbl.conv(c.DefaultCellStyle.Alignment));
            }
            foreach (DataGridViewRow row in gv.Rows)
            {
                if (row.IsNewRow) continue;
                List<object> cells = new List<object>();
                List<Color> colors = new List<Color>();
                if (gv.RowHeadersVisible)
                {
                    cells.Add(Convert.ToString(row.HeaderCell.Value));
                    colors.Add(Color.Black);
                }
                foreach (DataGridViewColumn c in clms)
                {
                    DataGridViewCell cell = row.Cells[c.Index];
                    object v = cell.FormattedValue;
                    cells.Add(v is Image ? v : Convert.ToString(v));
                    colors.Add(cell.InheritedStyle.ForeColor);
                }
                table.AddRow(cells.ToArray(), colors.ToArray());
            }
            return get_pps(g, font, table, margin);
        }

        /// <summary>Measures the columns of a whole table and cuts it into parts that fit the margin's width.</summary>
        public static List<PrintPart> get_pps(Graphics g, Font font, PrintPart table, Rectangle margin)
        {
            float rh = RowHeight(g, font);
            table.Widths.Clear();
            for (int c = 0; c < table.Headers.Count; c++)
            {
                float w = 0;
                foreach (string line in table.Headers[c].Split('\0', '\n'))
                    w = Math.Max(w, g.MeasureString(line, font).Width);
                foreach (object[] cells in table.Cells)
                    w = Math.Max(w, cells[c] is Image ? rh : g.MeasureString(cells[c] as string ?? "", font).Width);
                table.Widths.Add(Math.Min(w + 6, margin.Width / 2f));
            }
            List<PrintPart> pps = new List<PrintPart>();
            List<int> fixedClms = new List<int>();
            float wFixed = 0;
            for (int c = 0; c < table.Fixed; c++) { fixedClms.Add(c); wFixed += table.Widths[c]; }
            List<int> clms = new List<int>(fixedClms);
            float x = wFixed;
            for (int c = table.Fixed; c < table.Headers.Count; c++)
            {
                if (clms.Count > fixedClms.Count && x + table.Widths[c] > margin.Width)
                {
                    pps.Add(table.Slice(clms));
                    clms = new List<int>(fixedClms);
                    x = wFixed;
                }
                clms.Add(c);
                x += table.Widths[c];
            }
            if (clms.Count > fixedClms.Count || pps.Count == 0) pps.Add(table.Slice(clms));
            return pps;
        }

        static float RowHeight(Graphics g, Font font) { return font.GetHeight(g) + 4; }

        /// <summary>
        /// Prints table parts from part ppi, row ri on (kind 0 results, 1 summary with banded
        /// headers, 2 system suitability with its six rows of limits set off from the runs). A part
        /// continued from the last page repeats its header and takes at least one row. True when
        /// the table is finished, leaving ppi 0 and ri -1 for the next table.
        /// </summary>
        public static bool Table(int kind, Graphics g, RptPage page, Rectangle margin, List<PrintPart> pps, ref int ppi, ref int ri, ref float y)
        {
            Font font = page.ValueFont;
            float rh = RowHeight(g, font);
            for (; pps != null && ppi < pps.Count; ppi++, ri = -1)
            {
                PrintPart pp = pps[ppi];
                float hh = HeaderHeight(g, font, pp);
                bool continued = ri >= 0;
                if (!continued && y + hh + rh > margin.Bottom) return false;
                DrawHeader(kind, g, font, pp, margin.Left, y, hh);
                y += hh;
                for (ri = Math.Max(ri, 0); ri < pp.Cells.Count; ri++)
                {
                    if (!continued && y + rh > margin.Bottom) return false;
                    continued = false;
                    DrawRow(g, font, pp, ri, margin.Left, y, rh);
                    y += rh;
                    if (kind == 2 && ri == 5) g.DrawLine(Pens.Black, margin.Left, y - 1, margin.Left + Width(pp), y - 1);
                }
                y += 2 * gapText;
            }
            ppi = 0;
            ri = -1;
            return true;
        }

        static float Width(PrintPart pp) { float w = 0; foreach (float f in pp.Widths) w += f; return w; }

        static float HeaderHeight(Graphics g, Font font, PrintPart pp)
        {
            float h = RowHeight(g, font);
            for (int c = 0; c < pp.Headers.Count; c++)
            {
                string[] hs = pp.Headers[c].Split('\0');
                float hc = 0;
                foreach (string s in hs) hc += g.MeasureString(s, font).Height;
                h = Math.Max(h, hc + 4);
            }
            return h;
        }

        static void DrawHeader(int kind, Graphics g, Font font, PrintPart pp, float x, float y, float h)
        {
            StringFormat sf = new StringFormat { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center };
            float bandH = RowHeight(g, font);
            g.FillRectangle(Brushes.Gainsboro, x, y, Width(pp), h);
            for (int c = 0; c < pp.Headers.Count; c++)
            {
                string[] hs = pp.Headers[c].Split('\0');
                RectangleF rc = new RectangleF(x, y, pp.Widths[c], h);
                if (kind == 1 && hs.Length == 2)
                {
                    // A band spans the neighbouring columns that carry the same band text.
                    if (c == 0 || pp.Headers[c - 1].Split('\0')[0] != hs[0] || !pp.Headers[c - 1].Contains("\0"))
                    {
                        float w = 0;
                        for (int k = c; k < pp.Headers.Count && pp.Headers[k].Contains("\0") && pp.Headers[k].Split('\0')[0] == hs[0]; k++) w += pp.Widths[k];
                        RectangleF band = new RectangleF(x, y, w, bandH);
                        g.DrawString(hs[0], font, Brushes.Black, band, sf);
                        g.DrawRectangle(Pens.Black, band.X, band.Y, band.Width, band.Height);
                    }
                    rc = new RectangleF(x, y + bandH, pp.Widths[c], h - bandH);
                    g.DrawString(hs[1], font, Brushes.Black, rc, sf);
                }
                else g.DrawString(string.Join("\n", hs), font, Brushes.Black, rc, sf);
                g.DrawRectangle(Pens.Black, rc.X, rc.Y, rc.Width, rc.Height);
                x += pp.Widths[c];
            }
        }

        static void DrawRow(Graphics g, Font font, PrintPart pp, int r, float x, float y, float h)
        {
            for (int c = 0; c < pp.Headers.Count; c++)
            {
                RectangleF rc = new RectangleF(x, y, pp.Widths[c], h);
                object v = pp.Cells[r][c];
                if (v is Image img) g.DrawImage(img, rc.X + (rc.Width - h + 4) / 2, rc.Y + 2, h - 4, h - 4);
                else
                {
                    StringFormat sf = new StringFormat(StringFormatFlags.NoWrap) { Alignment = pp.Aligns[c], LineAlignment = StringAlignment.Center, Trimming = StringTrimming.EllipsisCharacter };
                    Color color = pp.Colors[r][c];
                    using (Brush brush = new SolidBrush(color.IsEmpty ? Color.Black : color))
                        g.DrawString(v as string ?? "", font, brush, RectangleF.Inflate(rc, -2, 0), sf);
                }
                g.DrawRectangle(Pens.Gray, rc.X, rc.Y, rc.Width, rc.Height);
                x += pp.Widths[c];
            }
        }

        /// <summary>The graph of the chromatograms in the display range current (null: each one's whole range).</summary>
        public static bool ChmGraph(Graphics g, GraphOpt opt, SizeF graphSize, Rectangle margin, ref float y, DisLg current, int auxStyle, int curIndex, U20[] u20s)
        {
            return Graph(g, new U20Dis { opt = opt, auxStyle = auxStyle }, graphSize, margin, ref y, current, curIndex, u20s);
        }

        /// <summary>The graph of the scans in the display range current (null: each one's whole range).</summary>
        public static bool SpecGraph(Graphics g, GraphOpt opt, SizeF graphSize, Rectangle margin, ref float y, DisLg current, int curIndex, params W20[] w20s)
        {
            return Graph(g, new W20Dis { opt = opt }, graphSize, margin, ref y, current, curIndex, w20s);
        }

        /// <summary>The items drawn by the display as on the screen, graphSize percent of the margin's width and height.</summary>
        static bool Graph(Graphics g, ListDis dis, SizeF graphSize, Rectangle margin, ref float y, DisLg current, int curIndex, object[] items)
        {
            float h = Math.Min(margin.Height * graphSize.Height / 100, margin.Height - 2 * gapText);
            if (y + h > margin.Bottom) return false;
            foreach (object item in items) dis.AddItem(item);
            if (curIndex >= 0 && curIndex < items.Length) dis.Select(curIndex);
            dis.Draw(g, new Rectangle(margin.Left, (int)y, (int)(margin.Width * Math.Min(graphSize.Width, 100) / 100), (int)h), current);
            y += h + gapText;
            return true;
        }
    }
}
