using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Common.Display;
using Common.MethodUC;
using Common.UserMgr;

namespace Common.Data
{
    /// <summary>One printable piece of a table.</summary>
    public class PrintPart
    {
    }

    /// <summary>
    /// The drawing of report pages. The bool methods return false when the page is full; the caller
    /// then continues on the next page.
    /// </summary>
    public static class MyPrinter
    {
        /// <summary>The gap between a header line and the text below it.</summary>
        public static float gapText = 5f;

        /// <summary>The whole page of the settings; margin gets the printable area.</summary>
        public static Rectangle GetPageRect(RptPage page, ref Rectangle margin)
        {
            throw new NotImplementedException();
        }

        public static void HeaderFooter(Graphics g, RptPage page, Rectangle margin, int pgno, User login)
        {
            throw new NotImplementedException();
        }

        public static void Title(Graphics g, RptPage page, Rectangle margin, string title, ref float y)
        {
            throw new NotImplementedException();
        }

        /// <summary>The system information block.</summary>
        public static bool SysInfo(Graphics g, RptPage page, Rectangle margin, ref float y)
        {
            throw new NotImplementedException();
        }

        /// <summary>One "label value" line.</summary>
        public static bool String(Graphics g, RptPage page, Rectangle margin, ref float y, string label, string value)
        {
            throw new NotImplementedException();
        }

        public static void String(Graphics g, string text, Font font, Color color, float x, float y)
        {
            throw new NotImplementedException();
        }

        /// <summary>The table parts of a grid.</summary>
        public static List<PrintPart> get_pps(Graphics g, Font font, DataGridView gv, Rectangle margin)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Prints table parts from part ppi, row ri on (kind 0 results, 1 summary, 2 system
        /// suitability); true when the table is finished, leaving ppi and ri ready for the next table.
        /// </summary>
        public static bool Table(int kind, Graphics g, RptPage page, Rectangle margin, List<PrintPart> pps, ref int ppi, ref int ri, ref float y)
        {
            throw new NotImplementedException();
        }

        /// <summary>The graph of the chromatograms in the display range current (null: each one's whole range).</summary>
        public static bool ChmGraph(Graphics g, GraphOpt opt, SizeF graphSize, Rectangle margin, ref float y, DisLg current, int auxStyle, int curIndex, U20[] u20s)
        {
            throw new NotImplementedException();
        }

        /// <summary>The graph of the scans in the display range current (null: each one's whole range).</summary>
        public static bool SpecGraph(Graphics g, GraphOpt opt, SizeF graphSize, Rectangle margin, ref float y, DisLg current, int curIndex, params W20[] w20s)
        {
            throw new NotImplementedException();
        }
    }
}
