using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using U2000;

namespace Common.Data
{
    /// <summary>
    /// The print document of the reports. A job's pages are drawn into images by the caller's
    /// handlers, as the preview draws them, and the images are printed; the print is recorded in
    /// the audit log with those pages (asRptPrintTag), so the log can print it again.
    /// </summary>
    public class MyPrintDoc
    {
        /// <summary>The printed page images have PrintScale pixels to the preview's one: 200 dpi.</summary>
        const int PrintScale = 2;

        public void Print(RptPage page, PrintEventHandler beginPrint, PrintPageEventHandler printPage, string category, string title, string file)
        {
            asRptPrintTag job = new asRptPrintTag();
            job.pages.AddRange(Pages(page, beginPrint, printPage, PrintScale));
            try
            {
                Print(Gbl.dlgPrint.PrinterSettings, job.pages, title);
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

        /// <summary>
        /// Prints page images of Pages(..., PrintScale) on the printer of settings, each over the
        /// whole paper of its size and orientation.
        /// </summary>
        public static void Print(PrinterSettings settings, List<Image> pages, string name)
        {
            int w = pages[0].Width / PrintScale, h = pages[0].Height / PrintScale;
            using (PrintDocument doc = new PrintDocument())
            {
                doc.PrinterSettings = settings;
                doc.DocumentName = string.IsNullOrEmpty(name) ? gbl.SoftName : name;
                PaperSize paper = new PaperSize("Custom", Math.Min(w, h), Math.Max(w, h));
                foreach (PaperSize ps in settings.PaperSizes)
                    if (Math.Abs(ps.Width - paper.Width) < 3 && Math.Abs(ps.Height - paper.Height) < 3) { paper = ps; break; }
                doc.DefaultPageSettings.PaperSize = paper;
                doc.DefaultPageSettings.Landscape = w > h;
                int i = 0;
                doc.PrintPage += (s, e) =>
                {
                    // From the paper's corner, in hundredths of an inch.
                    e.Graphics.TranslateTransform(-e.PageSettings.HardMarginX, -e.PageSettings.HardMarginY);
                    e.Graphics.DrawImage(pages[i++], 0, 0, w, h);
                    e.HasMorePages = i < pages.Count;
                };
                doc.Print();
            }
        }

        /// <summary>
        /// The pages of a job drawn into white images of the paper, scale pixels to the hundredth
        /// of an inch (1: the 100 dpi preview).
        /// </summary>
        public static List<Bitmap> Pages(RptPage page, PrintEventHandler beginPrint, PrintPageEventHandler printPage, int scale)
        {
            Rectangle margin = new Rectangle();
            Rectangle rcPage = MyPrinter.GetPageRect(page, ref margin);
            beginPrint(null, new PrintEventArgs());
            List<Bitmap> bmps = new List<Bitmap>();
            PrintPageEventArgs e;
            do
            {
                Bitmap bmp = new Bitmap(rcPage.Width * scale, rcPage.Height * scale);
                bmp.SetResolution(100, 100);
                using (Graphics g = Graphics.FromImage(bmp))
                {
                    g.Clear(Color.White);
                    g.ScaleTransform(scale, scale);
                    e = new PrintPageEventArgs(g, margin, rcPage, null);
                    printPage(null, e);
                }
                bmps.Add(bmp);
            } while (e.HasMorePages && !e.Cancel);
            return bmps;
        }
    }
}
