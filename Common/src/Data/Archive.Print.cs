using System.Drawing;
using Common.MethodUC;

namespace Common.Data
{
    public partial class Archive
    {
        RptPage rptPage = new RptPage();

        /// <summary>Prepares the printing of this archive with the report settings.</summary>
        public void Init(ReportEdit rptEdit)
        {
            rptPage = rptEdit.Page;
        }

        /// <summary>The heading of the audit block: who saved the archive, and the note.</summary>
        internal string[][] Heading
        {
            get
            {
                string[] archive = { Txts.OffMain.Archive + ":", name + "  " + text };
                return string.IsNullOrEmpty(note) ? new[] { archive } : new[] { archive, new[] { Txts.OffMain.Note + ":", note } };
            }
        }

        /// <summary>The audited changes as a table: item, old value, new value, reason.</summary>
        internal PrintPart AuditTable()
        {
            PrintPart table = new PrintPart();
            foreach (string header in new[] { Txts.OffMain.Item, Txts.OffMain.OldV, Txts.OffMain.NewV, Txts.OffMain.Reason })
                table.AddColumn(header, StringAlignment.Near);
            foreach (AuditItem ai in ais) table.AddRow(new object[] { ai.item, ai.oldv, ai.newv, ai.reason }, null);
            return table;
        }

        /// <summary>Draws this archive's audit block, as long as it is, and moves ytop below it.</summary>
        public void Print(Graphics g, Rectangle margin, ref float ytop)
        {
            margin.Height = int.MaxValue / 2;
            foreach (string[] line in Heading) MyPrinter.String(g, rptPage, margin, ref ytop, line[0], line[1]);
            int ppi = 0, ri = -1;
            MyPrinter.Table(0, g, rptPage, margin, MyPrinter.get_pps(g, rptPage.ValueFont, AuditTable(), margin), ref ppi, ref ri, ref ytop);
        }
    }
}
