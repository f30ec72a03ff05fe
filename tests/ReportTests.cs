/*
 * Tests the report printing. MyPrinter.get_pps cuts a grid or a PrintPart into parts that fit the
 * margin width. MyPrinter.Table draws those parts page by page, moving a part cursor and a row
 * cursor passed by ref. RptPage holds the page setup that GetPageRect turns into page and margin
 * rectangles. Printed pages are checked by drawing them onto bitmaps and counting pixel rows of a
 * given colour, since each table row draws gray lines across its width.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Runtime.Serialization;
using System.Windows.Forms;
using Common;
using Common.Data;
using Quavivan;
using Xunit;

[Collection("Gbl")]
public class ReportTests
{
    /// <summary>
    /// Builds a table with a right-aligned row-number column held fixed (Fixed = 1), so every part
    /// that get_pps cuts from it repeats that column, and clms value columns with two-line headers.
    /// Cell (r, c) holds r * 1000.5 + c with three decimals: row 2, column 3 gives 2004.000. The
    /// row-number cell shows r + 1.
    /// </summary>
    static PrintPart Numbers(int rows, int clms)
    {
        PrintPart t = new PrintPart();
        t.AddColumn("", StringAlignment.Far);
        t.Fixed = 1;
        for (int c = 0; c < clms; c++) t.AddColumn("Column " + c + "\n[mV]", StringAlignment.Far);
        for (int r = 0; r < rows; r++)
        {
            object[] cells = new object[clms + 1];
            cells[0] = (r + 1).ToString();
            for (int c = 0; c < clms; c++) cells[c + 1] = (r * 1000.5 + c).ToString("0.000");
            t.AddRow(cells, null);
        }
        return t;
    }

    // Prints the table page by page from the cursors as they stand, each page on a white image,
    // and gives each page's (part, first row, rows) as the cursors moved over it. The rows drawn
    // are counted by their lines: each part begun on a page adds one line under its header.
    static List<int[]> PrintPages(RptPage page, Rectangle margin, List<PrintPart> pps, ref int ppi, ref int ri)
    {
        List<int[]> pages = new List<int[]>();
        for (bool done = false; !done; )
        {
            // Stops the loop if Table never reports done.
            Assert.True(pages.Count < 100);
            using (Bitmap bmp = new Bitmap(margin.Right + 10, margin.Bottom + 20))
            using (Graphics g = Graphics.FromImage(bmp))
            {
                g.Clear(Color.White);
                // A row cursor of -1 marks a part not yet begun, so it is counted as row 0 here.
                int p0 = ppi, r0 = Math.Max(ri, 0);
                float y = margin.Top;
                done = MyPrinter.Table(0, g, page, margin, pps, ref ppi, ref ri, ref y);
                // y may end slightly past the bottom margin, by at most two text gaps.
                Assert.InRange(y, margin.Top, margin.Bottom + 2 * MyPrinter.gapText);
                // When Table reports done, the end cursors are not used: every remaining row of
                // every part counts. The first test shows the cursors are back at 0 and -1 by
                // then.
                int p1 = done ? pps.Count : ppi, r1 = done ? 0 : Math.Max(ri, 0);
                int rows = 0, parts = 0;
                for (int p = p0; p <= p1 && p < pps.Count; p++)
                {
                    // Rows of part p drawn on this page: up to the end cursor in the last part,
                    // all rows otherwise, minus the start cursor in the first part. From part 0
                    // row 20 to part 1 row 5 of 70-row parts this gives 50 + 5 rows over 2 parts,
                    // so 57 gray lines are expected.
                    int n = (p == p1 ? r1 : pps[p].Cells.Count) - (p == p0 ? r0 : 0);
                    rows += n;
                    if (n > 0) parts++;
                }
                // Gray pixel rows with at least 40 such pixels are taken as the table's lines.
                Assert.Equal(rows + parts, Rows(bmp, new Rectangle(Point.Empty, bmp.Size), Color.Gray, 40).Count);
                // A page is left only when the next row would not fit.
                if (!done) Assert.True(margin.Bottom - y < 3 * (page.ValueFont.GetHeight(g) + 4));
                pages.Add(new[] { p0, r0, rows });
            }
        }
        return pages;
    }

    [Fact]
    public void Table_LongWideTableRunsOnRowByRowAndPartByPart()
    {
        RptPage page = new RptPage();
        Rectangle margin = new Rectangle(50, 50, 500, 300);
        using (Bitmap bmp = new Bitmap(600, 400))
        using (Graphics g = Graphics.FromImage(bmp))
        {
            // With 12 value columns and a 500-pixel wide margin, the table is split into more than
            // one part.
            List<PrintPart> pps = MyPrinter.get_pps(g, page.ValueFont, Numbers(70, 12), margin);
            Assert.True(pps.Count > 1);
            List<string> headers = new List<string>();
            foreach (PrintPart pp in pps)
            {
                Assert.Equal("", pp.Headers[0]);
                // Each part starts with the fixed column, blank-headed and showing 1 in its first
                // row. The remaining headers, joined in part order, must give back the 12 value
                // headers exactly once and in order.
                headers.AddRange(pp.Headers.GetRange(1, pp.Headers.Count - 1));
                Assert.Equal("1", pp.Cells[0][0] as string);
            }
            Assert.Equal(Numbers(0, 12).Headers.GetRange(1, 12), headers);

            // A row cursor of -1 is the state of a table that has not begun.
            int ppi = 0, ri = -1;
            List<int[]> pages = PrintPages(page, margin, pps, ref ppi, ref ri);
            // After the last page, Table has put the cursors back to their starting values, ready
            // for another table.
            Assert.Equal(0, ppi);
            Assert.Equal(-1, ri);
            int total = 0;
            for (int i = 0; i < pages.Count; i++)
            {
                Assert.True(pages[i][2] > 0);
                total += pages[i][2];
            }
            // Every part prints all 70 rows, and no page is empty.
            Assert.Equal(70 * pps.Count, total);
            // 70 rows do not fit on one 300-pixel page, so each part must run onto at least two
            // pages.
            Assert.True(pages.Count >= 2 * pps.Count);

            float y = margin.Top;
            // A null part list is finished at once and uses no height.
            Assert.True(MyPrinter.Table(0, g, page, margin, null, ref ppi, ref ri, ref y));
            Assert.Equal(margin.Top, y);
        }
    }

    [Fact]
    public void GetPps_TakesTheGridsRowNumbersVisibleColumnsFormatsColoursAndBands()
    {
        // With no placeholder new row, the grid holds exactly the one row added.
        DataGridView gv = new DataGridView { AllowUserToAddRows = false };
        gv.Columns.Add("clmName", "Name");
        gv.Columns.Add("A\0clmArea", "Area");
        gv.Columns.Add("clmArea\0B", "Area");
        gv.Columns.Add("clmHidden", "Hidden");
        // The hidden column must not appear in the part.
        gv.Columns[3].Visible = false;
        gv.Columns[1].DefaultCellStyle.Format = "0.00";
        gv.Rows.Add("x", 1.5f, 2f, "h");
        gv.Rows[0].HeaderCell.Value = "1";
        gv.Rows[0].Cells[2].Style.ForeColor = Color.Red;
        using (Bitmap bmp = new Bitmap(10, 10))
        using (Graphics g = Graphics.FromImage(bmp))
        {
            List<PrintPart> pps = MyPrinter.get_pps(g, new RptPage().ValueFont, gv, new Rectangle(0, 0, 800, 500));
            PrintPart pp = Assert.Single(pps);
            // The row header becomes a blank-headed first column. For column names holding '\0',
            // the text on the far side of the '\0' is kept with the header text.
            Assert.Equal(new[] { "", "Name", "A\0Area", "Area\0B" }, pp.Headers);
            // Values take the column's DefaultCellStyle format, so 1.5 prints as 1.50; without a
            // format, 2f prints as 2.
            Assert.Equal(new object[] { "1", "x", "1.50", "2" }, pp.Cells[0]);
            // Colours shift right by one for the row-number column: grid cell 2 is part column 3.
            Assert.Equal(Color.Red, pp.Colors[0][3]);
        }
    }

    [Fact]
    public void Preview_ShowsHeaderGraphAndResultTableOnPagesOfThePaper()
    {
        U20 u = new U20();
        u.method = new Method();
        u.experiment_title = "Report of 30 peaks";
        foreach (string[] c in new[] { new[] { "clmRetainTime", "0.000" }, new[] { "clmArea", "0.0" }, new[] { "clmHeight", "0.000" } })
            u.method.ItgResult.Result.Add(new gvColumnItem { clm_name = c[0], header = c[0], format = c[1], align = StringAlignment.Far });
        RptPage page = u.method.ReportEdit.Page;
        // SizeStyle 2 in landscape gives the 827 by 583 page checked below.
        page.SizeStyle = 2;
        page.Landscape = true;
        // A fixed seed keeps the noise, and so the detected peaks, the same on every run.
        Random rnd = new Random(3);
        for (int i = 0; i < 12000; i++)
        {
            double t = i / 1200.0, v = 1 + 0.01 * rnd.NextDouble();
            // Peak p is a Gaussian of height 5 + p and width 1/30, centred at t = 0.5 + 0.3p. The
            // 30 peaks, the last at 9.2, are well separated within the run of 10 time units.
            for (int p = 0; p < 30; p++) v += (5 + p) * Math.Exp(-Math.Pow((t - 0.5 - p * 0.3) * 60 / 2, 2) / 2);
            u.ordinate_values.Add((float)v);
        }
        // The analysis pipeline runs in this order before RltPeaks is checked and printed.
        u.Analysis(true, true);
        u.Manual_Execute();
        u.PrepareRltPeaks();
        u.Calculate();
        u.Make(false);
        Assert.Equal(30, u.RltPeaks.Count);

        List<Bitmap> pages = u.Preview(null);
        Rectangle margin = new Rectangle();
        // GetPageRect also fills margin, which is used below as the area searched for lines.
        Assert.Equal(new Size(827, 583), MyPrinter.GetPageRect(page, ref margin).Size);
        Assert.True(pages.Count > 1);
        int lines = 0, tablePages = 0;
        foreach (Bitmap bmp in pages)
        {
            Assert.Equal(new Size(827, 583), bmp.Size);
            // Gray rows with 100 pixels or more are table lines; pages with none hold no table.
            int n = Rows(bmp, margin, Color.Gray, 100).Count;
            lines += n;
            if (n > 0) tablePages++;
        }
        // Every table row has its top and bottom line, the first on a page under the header.
        Assert.Equal(30 + tablePages, lines);
        // Page 1: the title, then the graph's frame (black lines as wide as the plot), then the table.
        List<int> frame = Rows(pages[0], margin, Color.Black, margin.Width * 3 / 4);
        // Only frame lines inside the margin count.
        frame.RemoveAll(y => y < margin.Top || y > margin.Bottom);
        Assert.True(frame.Count >= 2);
        // Some black text, the title, must lie above the first frame line.
        Assert.NotEmpty(Rows(pages[0], new Rectangle(margin.X, margin.Top, margin.Width, frame[0] - margin.Top), Color.Black, 3));
        // The table's first gray line must lie below the graph's last frame line.
        Assert.True(Rows(pages[0], margin, Color.Gray, 100)[0] > frame[frame.Count - 1]);
    }

    // The rows of the rectangle that hold at least count pixels of the colour.
    static List<int> Rows(Bitmap bmp, Rectangle rc, Color color, int count)
    {
        List<int> rows = new List<int>();
        for (int y = rc.Top; y < rc.Bottom; y++)
        {
            int n = 0;
            // Colours are compared by ARGB value, and Bottom and Right are exclusive as in
            // Rectangle.
            for (int x = rc.Left; x < rc.Right; x++) if (bmp.GetPixel(x, y).ToArgb() == color.ToArgb()) n++;
            if (n >= count) rows.Add(y);
        }
        return rows;
    }

    [Fact]
    public void GetPpsSST_GivesEachCompoundItsTableAndTheCursorsStartFreshForEach()
    {
        // The form is created without running its constructor. Its private fields evaluate, margin
        // and cmpdn are set by reflection instead.
        MainFm fm = (MainFm)FormatterServices.GetUninitializedObject(typeof(MainFm));
        EvaluateUC evaluate = new EvaluateUC();
        Set(fm, "evaluate", evaluate);
        Set(fm, "margin", new Rectangle(50, 50, 700, 160));
        evaluate.gvCmpd.Columns.Add("clmArea", "Area");
        // The added column is the grid's third, at index 2, and gets the 0.0 format.
        evaluate.gvCmpd.Columns[2].DefaultCellStyle.Format = "0.0";
        // Eight rows; only rows 6 and 7 are given run names.
        evaluate.gvCmpd.RowCount = 8;
        evaluate.gvCmpd.Rows[6].Cells[1].Value = "run1";
        evaluate.gvCmpd.Rows[7].Cells[1].Value = "run2";
        foreach (float v in new float[] { 100, 200 })
        {
            SstCmpd c = evaluate.sstCmpds.AppendCompound("C" + v);
            // Limits are ±10% of v. For v = 100 they are 90 to 110, so run1's 100 passes and
            // run2's 150 fails.
            SstResult sr = new SstResult { ClmName = "clmArea", upperL = v * 1.1f, lowerL = v * 0.9f, mean = v };
            sr.values.AddRange(new[] { v, v * 1.5f });
            c.results.Add(sr);
        }
        using (Bitmap bmp = new Bitmap(800, 300))
        using (Graphics g = Graphics.FromImage(bmp))
        {
            RptPage page = new RptPage();
            List<List<PrintPart>> tables = new List<List<PrintPart>>();
            for (int n = 0; n < 2; n++)
            {
                // cmpdn selects the compound whose table get_ppsSST builds.
                Set(fm, "cmpdn", n);
                // get_ppsSST is private, so it is called by reflection.
                tables.Add((List<PrintPart>)typeof(MainFm).GetMethod("get_ppsSST", BindingFlags.NonPublic | BindingFlags.Instance)
                    .Invoke(fm, new object[] { g, page.ValueFont }));
                PrintPart pp = tables[n][0];
                Assert.Equal(4, pp.Headers.Count);
                Assert.Equal("Area", pp.Headers[3]);
                Assert.Equal(8, pp.Cells.Count);
                string v = n == 0 ? "100.0" : "200.0";
                Assert.Equal(v, pp.Cells[3][3]);
                Assert.Equal(v, pp.Cells[6][3]);
                Assert.Equal("run2", pp.Cells[7][2]);
                Assert.Equal("2", pp.Cells[7][0]);
                // run1, inside its limits, is marked √; run2, outside them, is marked × and its
                // value is coloured red.
                Assert.Equal("√", pp.Cells[6][1]);
                Assert.Equal("×", pp.Cells[7][1]);
                Assert.Equal(Color.Red, pp.Colors[7][3]);
            }
            // The compounds' tables one after the other on the shared cursors, as SstContent prints them.
            int ppi = 0, ri = -1;
            // An 80-pixel high margin forces each eight-row table over several pages.
            Rectangle margin = new Rectangle(50, 50, 700, 80);
            foreach (List<PrintPart> pps in tables)
            {
                // Each compound's table starts with fresh cursors because the previous table ended
                // by resetting them.
                Assert.Equal(0, ppi);
                Assert.Equal(-1, ri);
                List<int[]> pages = PrintPages(page, margin, pps, ref ppi, ref ri);
                Assert.True(pages.Count > 1);
                // The first page begins at row 0.
                Assert.Equal(0, pages[0][1]);
                int total = 0;
                foreach (int[] p in pages) total += p[2];
                Assert.Equal(8, total);
            }
        }
    }

    static void Set(object o, string field, object value)
    {
        // GetField returns null for an unknown name, so the call throws and the test fails.
        o.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).SetValue(o, value);
    }

    [Fact]
    public void RptPage_RoundTripsThroughItsFile()
    {
        // Every setting differs from its default, so Identical can tell a fresh page from the
        // written one.
        RptPage a = new RptPage { SizeStyle = 2, Landscape = true, Left = 5, Top = 6, Right = 7, Bottom = 8, SysInfo = false };
        a.TitleFont = new Font("DejaVu Sans", 20f, FontStyle.Italic);
        MemoryStream ms = new MemoryStream();
        a.Write(new BinaryWriter(ms));
        RptPage b = new RptPage();
        Assert.False(b.Identical(a));
        // Read consumes what Write produced, in the same order.
        b.Read(new BinaryReader(new MemoryStream(ms.ToArray())));
        Assert.True(b.Identical(a));
        Assert.Equal(20f, b.TitleFont.Size);
        RptPage c = new RptPage();
        // From copies every setting of the given page.
        c.From(b);
        Assert.True(c.Identical(a));

        Rectangle margin = new Rectangle();
        // Landscape SizeStyle 2 gives an 827 by 583 page. Margins of 5, 6, 7 and 8 become insets
        // of 20, 24, 28 and 31 pixels from the left, top, right and bottom edges.
        Assert.Equal(new Rectangle(0, 0, 827, 583), MyPrinter.GetPageRect(a, ref margin));
        Assert.Equal(Rectangle.FromLTRB(20, 24, 827 - 28, 583 - 31), margin);
    }
}
