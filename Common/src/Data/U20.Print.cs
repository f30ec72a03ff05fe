using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using Common.ICtrls;
using Common.MethodUC;
using Common.UserMgr;
using U2000.analysis;

namespace Common.Data
{
    /// <summary>
    /// The sample report of a chromatogram, drawn page by page for the preview and the printer
    /// alike: title, system information, header, experiment information, instrument
    /// configuration, graph of the whole run, result table and, as method.ReportEdit chooses, the
    /// audit trail, on method.ReportEdit's page.
    /// </summary>
    public partial class U20
    {
        /// <summary>The graph's width and height in percent of the printable area.</summary>
        static readonly SizeF rptGraphSize = new SizeF(100, 30);
        Rectangle rptMargin;
        User rptLogin;
        int rptPageNo, rptItem, rptLine, rptArch, rptPpi, rptRi;
        List<PrintPart> rptPps;

        /// <summary>Prepares EiImage and IcImage for a printed report, the instrument tables taken afresh.</summary>
        public void InitEiIc()
        {
            IcTables.Clear();
            CreateEiIcImages();
        }

        /// <summary>
        /// Draws EiImage and IcImage from the experiment information, IcTables and method.ReportEdit;
        /// empty IcTables are filled from the report lines of the method's instrument controls, or,
        /// for a method read without controls, of the loaded plug-in control of each block's name
        /// with that block read into it (a block whose plug-in is not loaded shows nothing).
        /// </summary>
        public void CreateEiIcImages()
        {
            InsConfigPart ic = method.InsConfig;
            bool read = ic.ctrls.Count == 0;
            if (IcTables.Count == 0)
                for (int i = 0; i < (read ? ic.names.Count : ic.ctrls.Count); i++)
                {
                    ICtrl iCtrl = read ? Gbl.FindCtrl(ic.names[i]) : ic.ctrls[i].iCtrl;
                    if (iCtrl == null) continue;
                    if (read && iCtrl.Method != null && ic.blocks[i].Length > 0)
                        iCtrl.Method.Read(new System.IO.BinaryReader(new System.IO.MemoryStream(ic.blocks[i])));
                    Content content = new Content();
                    content.Append(iCtrl.Name, "");
                    iCtrl.View(content);
                    IcTables.Add(content);
                }
            EiImage = LinesImage(ExpInfoLines());
            IcImage = LinesImage(IcLines());
        }

        /// <summary>The "label|value" entries of U2000_expinfo.</summary>
        List<string[]> ExpInfoLines()
        {
            List<string[]> lines = new List<string[]>();
            if (!string.IsNullOrEmpty(U2000_expinfo))
                foreach (string entry in U2000_expinfo.Split(new[] { "|&+" }, StringSplitOptions.None))
                {
                    string[] lv = entry.Split(new[] { '|' }, 2);
                    lines.Add(new[] { lv[0] + ":", lv.Length > 1 ? lv[1] : "" });
                }
            return lines;
        }

        List<string[]> IcLines()
        {
            List<string[]> lines = new List<string[]>();
            foreach (Content content in IcTables) lines.AddRange(content.Lines);
            return lines;
        }

        List<string[]> HeaderLines()
        {
            return new List<string[]> {
                new[] { Txts.Common.File + ":", fullname },
                new[] { Txts.Common.Method + ":", detection_method_name } };
        }

        /// <summary>Draws lines from rptLine on; true when all are drawn, rptLine then back at 0.</summary>
        bool Lines(Graphics g, RptPage page, Rectangle margin, ref float y, List<string[]> lines)
        {
            for (; rptLine < lines.Count; rptLine++)
                if (!MyPrinter.String(g, page, margin, ref y, lines[rptLine][0], lines[rptLine][1])) return false;
            rptLine = 0;
            if (lines.Count > 0) y += MyPrinter.gapText;
            return true;
        }

        /// <summary>The lines as drawn on the report, on a white image of the page's width.</summary>
        Image LinesImage(List<string[]> lines)
        {
            RptPage page = method.ReportEdit.Page;
            Rectangle margin = new Rectangle();
            Rectangle rcPage = MyPrinter.GetPageRect(page, ref margin);
            margin.Y = 0;
            margin.Height = int.MaxValue / 2;
            float y = MyPrinter.gapText;
            using (Bitmap probe = new Bitmap(1, 1))
            using (Graphics g = Graphics.FromImage(probe))
                Lines(g, page, margin, ref y, lines);
            Bitmap bmp = new Bitmap(rcPage.Width, (int)y + 1);
            using (Graphics g = Graphics.FromImage(bmp))
            {
                g.Clear(Color.White);
                y = MyPrinter.gapText;
                Lines(g, page, margin, ref y, lines);
            }
            return bmp;
        }

        /// <summary>The result peaks, then the groups, in the visible result columns of the method, numbered.</summary>
        PrintPart ResultTable()
        {
            PrintPart table = new PrintPart();
            table.AddColumn("", StringAlignment.Far);
            table.Fixed = 1;
            List<gvColumnItem> cis = method.ItgResult.Result.FindAll(ci => ci.visible);
            List<string> customs = new List<string>();
            foreach (gvColumnItem ci in cis)
            {
                string custom = null;
                if (ci.clm_name.StartsWith("clmCustom"))
                    custom = method.Calculate.D.CusCalcus[int.Parse(ci.clm_name.Substring(ci.clm_name.Length - 1)) - 1].header;
                customs.Add(custom);
                table.AddColumn(custom ?? ci.header, ci.align);
            }
            peak[] pks = RltPeaks.ToArray();
            for (int i = 0; i < pks.Length + analyse.groups.Count; i++)
            {
                object[] cells = new object[cis.Count + 1];
                cells[0] = (i + 1).ToString();
                for (int j = 0; j < cis.Count; j++)
                {
                    object v = i < pks.Length ? ItgResultUC.pk_result(pks[i], false, cis[j].clm_name, customs[j])
                        : ItgResultUC.gp_result(analyse.groups[i - pks.Length], false, cis[j].clm_name, pks);
                    cells[j + 1] = !(v is float) ? Convert.ToString(v) : float.IsNaN((float)v) ? "" : ((float)v).ToString(cis[j].format);
                }
                table.AddRow(cells, null);
            }
            return table;
        }

        /// <summary>Draws one page of the report; false while more pages follow.</summary>
        bool ReportContent(Graphics g, Rectangle margin, int pgno)
        {
            g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;
            ReportEdit rpt = method.ReportEdit;
            RptPage page = rpt.Page;
            MyPrinter.HeaderFooter(g, page, margin, pgno, rptLogin);
            float y = margin.Top + MyPrinter.gapText;
            for (; rptItem < 8; rptItem++)
                switch (rptItem)
                {
                    case 0: MyPrinter.Title(g, page, margin, experiment_title, ref y); break;
                    case 1: if (page.SysInfo && !MyPrinter.SysInfo(g, page, margin, ref y)) return false; break;
                    case 2: if (!Lines(g, page, margin, ref y, HeaderLines())) return false; break;
                    case 3: if (!Lines(g, page, margin, ref y, ExpInfoLines())) return false; break;
                    case 4: if (!Lines(g, page, margin, ref y, IcLines())) return false; break;
                    case 5: if (!MyPrinter.ChmGraph(g, method.GraphOpt, rptGraphSize, margin, ref y, null, 1, 0, new[] { this })) return false; break;
                    case 6:
                        if (rptPps == null) rptPps = MyPrinter.get_pps(g, page.ValueFont, ResultTable(), margin);
                        if (!MyPrinter.Table(0, g, page, margin, rptPps, ref rptPpi, ref rptRi, ref y)) return false;
                        rptPps = null;
                        break;
                    case 7:
                        // Each archive: its heading lines, then its table (rptPps again, built when the heading is done).
                        for (; rpt.Audit && rptArch < archives.Count; rptArch++)
                        {
                            Archive arch = archives[rptArch];
                            arch.Init(rpt);
                            if (rptPps == null && !Lines(g, page, margin, ref y, new List<string[]>(arch.Heading))) return false;
                            if (rptPps == null) rptPps = MyPrinter.get_pps(g, page.ValueFont, arch.AuditTable(), margin);
                            if (!MyPrinter.Table(0, g, page, margin, rptPps, ref rptPpi, ref rptRi, ref y)) return false;
                            rptPps = null;
                        }
                        break;
                }
            return true;
        }

        void BeginReport(object sender, PrintEventArgs e)
        {
            MyPrinter.GetPageRect(method.ReportEdit.Page, ref rptMargin);
            rptPageNo = rptItem = rptLine = rptArch = rptPpi = 0;
            rptRi = -1;
            rptPps = null;
        }

        void PrintReport(object sender, PrintPageEventArgs e)
        {
            e.HasMorePages = !ReportContent(e.Graphics, rptMargin, rptPageNo++);
        }

        /// <summary>The report pages as images.</summary>
        public List<Bitmap> Preview(User login)
        {
            rptLogin = login;
            return MyPrintDoc.Pages(method.ReportEdit.Page, BeginReport, PrintReport, 1);
        }

        /// <summary>Prints the report on the chosen printer and logs it as category, title and file.</summary>
        public void Print(string category, string title, string file)
        {
            rptLogin = login ?? Current;
            new MyPrintDoc().Print(method.ReportEdit.Page, BeginReport, PrintReport, category, title, file);
        }
    }
}
