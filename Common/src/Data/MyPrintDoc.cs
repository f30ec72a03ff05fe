using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using U2000;

namespace Common.Data
{
    /// <summary>
    /// The print document of the reports. A print is recorded in the audit log with its pages
    /// (asRptPrintTag), so the log can print it again.
    /// </summary>
    public class MyPrintDoc
    {
        public void Print(RptPage page, PrintEventHandler beginPrint, PrintPageEventHandler printPage, string category, string title, string file)
        {
            asRptPrintTag job = new asRptPrintTag();
            job.pages.AddRange(Pages(page, beginPrint, printPage));
            try
            {
                Print(page, Gbl.dlgPrint.PrinterSettings, title, beginPrint, printPage);
            }
            catch (Exception ex)
            {
                gbl.MsgE(Txts.ViewPrint.Print, ex.Message);
                return;
            }
            MemoryStream ms = new MemoryStream();
            job.Write(new BinaryWriter(ms));
            Gbl.WriteLog(LogItemStyle.RptPrint, category, title, file, ms.ToArray());
        }

        /// <summary>Prints a job on the printer of settings, on the paper of page.</summary>
        public static void Print(RptPage page, PrinterSettings settings, string name, PrintEventHandler beginPrint, PrintPageEventHandler printPage)
        {
            using (PrintDocument doc = new PrintDocument())
            {
                doc.PrinterSettings = settings;
                doc.DocumentName = string.IsNullOrEmpty(name) ? gbl.SoftName : name;
                PaperSize paper = RptPageUC.Paper(page.SizeStyle);
                foreach (PaperSize ps in settings.PaperSizes)
                    if (ps.Kind == paper.Kind) { paper = ps; break; }
                doc.DefaultPageSettings.PaperSize = paper;
                doc.DefaultPageSettings.Landscape = page.Landscape;
                doc.BeginPrint += beginPrint;
                // The page is drawn from the paper's corner, as in the preview.
                doc.PrintPage += (s, e) =>
                {
                    e.Graphics.TranslateTransform(-e.PageSettings.HardMarginX, -e.PageSettings.HardMarginY);
                    printPage(s, e);
                };
                doc.Print();
            }
        }

        /// <summary>The pages of a job drawn into white 100 dpi bitmaps of the paper: the preview of the print.</summary>
        public static List<Bitmap> Pages(RptPage page, PrintEventHandler beginPrint, PrintPageEventHandler printPage)
        {
            Rectangle margin = new Rectangle();
            Rectangle rcPage = MyPrinter.GetPageRect(page, ref margin);
            beginPrint(null, new PrintEventArgs());
            List<Bitmap> bmps = new List<Bitmap>();
            PrintPageEventArgs e;
            do
            {
                Bitmap bmp = new Bitmap(rcPage.Width, rcPage.Height);
                bmp.SetResolution(100, 100);
                using (Graphics g = Graphics.FromImage(bmp))
                {
                    g.Clear(Color.White);
                    e = new PrintPageEventArgs(g, margin, rcPage, null);
                    printPage(null, e);
                }
                bmps.Add(bmp);
            } while (e.HasMorePages && !e.Cancel);
            return bmps;
        }
    }
}
