/*
 * Runs an installation qualification check and shows its result. When the Config\IQ.chk
 * certificate is missing, the create button makes the worker build one from the startup folder and
 * the Gbl.Dlls list. Each run then loads the certificate, checks every file against it and fills
 * two row lists. Those lists are written on the worker thread and copied into the grids only in
 * RunWorkerCompleted, on the UI thread. Printing uses BeginPrint to reset the page state, and
 * PrintPage calls QualiContent once per page until it reports that everything has been printed.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using U2000;
using Common;
using Common.Data;
using System.IO;
using System.Reflection;
using System.Drawing;
using System.Drawing.Printing;
using Common.UserMgr;
using static Common.Txts;
using Help = Common.Txts.Help;

namespace Quavivan
{
    public partial class InstallQualifyFm : Form
    {
        /// <summary>
        /// Whether this file exists decides which panel Load shows and whether the worker first
        /// creates a certificate.
        /// </summary>
        public string IqFile
        {
            get { return Application.StartupPath + @"\Config\IQ.chk"; }
        }

        /// <summary>
        /// Summary rows are item/value pairs, and file rows hold six strings, one per gvFiles
        /// column. Neither list is cleared on Load, so showing the same form instance again reuses
        /// an earlier result.
        /// </summary>
        List<string[]> summary = new List<string[]>();
        List<string[]> files = new List<string[]>();

        /// <summary>
        /// Set only by ShowDialog(User) and passed to the printed header and footer. It stays null
        /// when the plain ShowDialog() is used.
        /// </summary>
        User login;
        /// <summary>
        /// Replaces the designer's placeholder texts and column headers with the localized strings
        /// from Txts.
        /// </summary>
        public InstallQualifyFm() 
        {
            InitializeComponent();

            Gbl.InitGv(gvFiles);

            this.Text = Help.IQ;
            label1.Text = Help.NoIqFile;
            label2.Text = Help.IqChecking;
            btnCreateIQ.Text = Help.CreateIQ;
            miPrint.Text = Txts.ViewPrint.Print;

            clmItem.HeaderText = ReportEdit.Item;
            clmValue.HeaderText = ReportEdit.Value;

            clmFile.HeaderText = Help.File;
            clmPath.HeaderText = Help.Path;
            clmVersion.HeaderText = Help.Version;
            clmSize.HeaderText = Help.Size;
            clmDate.HeaderText = Help.Date;
            clmResult.HeaderText = Help.Result;
        }

        private void InstallQualifyFm_Load(object sender, EventArgs e)
        {
            // Only Gbl.SUPER users can create a certificate or see the note beside the button.
            btnCreateIQ.Enabled = label3.Visible = Gbl.SUPER;

            if (!File.Exists(IqFile))
            {
                pnlCreateIQ.Visible = true;
                pnlWait.Visible = pnlShow.Visible = false;
            }
            else
            {
                // A non-empty summary means a run on this instance already finished, so the stored
                // result is shown without checking again.
                if (summary.Count == 0)
                {
                    pnlCreateIQ.Visible = false;
                    pnlWait.Visible = true;
                    pnlShow.Visible = false;

                    // RunWorkerAsync throws InvalidOperationException while the worker is still
                    // running.
                    if (!bgw.IsBusy)
                        bgw.RunWorkerAsync();
                }
                else
                {
                    pnlCreateIQ.Visible = false;
                    pnlWait.Visible = false;
                    pnlShow.Visible = true;
                }
            }
        }

        private void InstallQualifyFm_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape)
                Close();
        }

        public DialogResult ShowDialog(User login)
        {
            this.login = login;
            return ShowDialog();
        }

        private void btnCreateIQ_Click(object sender, EventArgs e)
        {
            if (bgw.IsBusy)
                U2000.gbl.MsgI(Text, Common.Txts.Common.SysBusy);
            else
            {
                // The worker only appends rows, so results from an earlier run must be cleared
                // first.
                summary.Clear();
                files.Clear();

                pnlCreateIQ.Visible = false;
                pnlWait.Visible = true;

                bgw.RunWorkerAsync();
            }
        }

        private void bgw_DoWork(object sender, DoWorkEventArgs e)
        {
            // This creation step runs only when no certificate exists, which is the path reached
            // through the create button.
            if (!File.Exists(IqFile))
            {
                Md5 md5 = new Md5();
                md5.Create(Application.StartupPath, Gbl.Dlls, bgw);
                gbl.Save(md5.Save, IqFile);
            }

            // If saving failed, the worker returns with the summary empty, and the completion
            // handler then leaves the grids untouched.
            if (!File.Exists(IqFile)) return;

            // The first 20% of the progress bar stands for loading the certificate. The remaining
            // 80 is split evenly across the folder's files.
            float progress = 20;
            bgw.ReportProgress((int)progress);

            Md5 certificate = new Md5();
            // The thrown exception ends the worker, and RunWorkerCompleted shows its message in
            // the status label.
            if (!gbl.Load(certificate.Load, IqFile, Text))
                throw new Exception(Help.LoadChkFail);

            DateTime dt = DateTime.Now;
            string str_date = dt.ToShortDateString() + ", " + dt.ToShortTimeString();
            Assembly asm = Assembly.GetExecutingAssembly();
            string str_ver = asm.GetName().Version.ToString();

            summary.Add(new string[] { Help.Date, str_date });
            summary.Add(new string[] { Help.Application, gbl.SoftName });
            summary.Add(new string[] { Help.Version, str_ver });
            summary.Add(new string[] { Help.Certificate, @"IQ.chk" });
            summary.Add(new string[] { Help.Certificate + Help.Date, certificate.dateCreate });
            summary.Add(new string[] { Help.System, Environment.OSVersion.VersionString });
            summary.Add(new string[] { Help.User, Environment.UserName });

            // Clears every entry's flag, so the final pass reports as lost each entry that no
            // check during this run set back to true.
            for (int i = 0; i < certificate.items.Count; ++i)
                certificate.items[i].good = false;

            // GetFiles() with no arguments lists only files directly in the startup folder, not
            // files in its subfolders.
            DirectoryInfo dir = new DirectoryInfo(Application.StartupPath);
            FileInfo[] fis = dir.GetFiles();
            // For example, 16 files give per = 5, so progress reads 25, 30, and so on up to 100.
            float per = (100 - progress) / fis.Length;
            bool good = true;
            for (int i = 0; i < fis.Length; ++i)
            {
                // On cancellation the rows added so far stay in the lists.
                if (bgw.CancellationPending) return;

                progress += per;
                bgw.ReportProgress((int)progress);

                check(certificate, fis[i], ref good);
            }

            // Files named in Gbl.Dlls are checked as well. Names that do not exist are skipped
            // here and are left to the lost-entry pass.
            foreach (string file in Common.Gbl.Dlls)
                if (File.Exists(file))
                    check(certificate, new FileInfo(file), ref good);

            for (int i = 0; i < certificate.items.Count; ++i)
                if (!certificate.items[i].good)
                {
                    MdItem item = certificate.items[i];
                    files.Add(new string[] { item.name, item.path, item.version, 
                        item.size, item.date, Help.Lost });

                    good = false;
                }

            // Qualification succeeds only if every checked file passed and no certificate entry
            // was left unmatched.
            summary.Add(new string[] { Help.Qualification, 
                good ? Help.Success : Help.Failed });
        }

        /// <summary>
        /// Builds an entry from the file on disk and compares it with the certificate. It clears
        /// the caller's shared flag if the file fails, and adds a row with the entry's own status
        /// text.
        /// </summary>
        private void check(Md5 certificate, FileInfo fi, ref bool succeed)
        {
            MdItem item = Md5.NewItem(fi);

            item.Check(certificate);

            if (!item.good) succeed = false;

            files.Add(new string[] { item.name, item.path, item.version, 
                item.size, item.date, item.status});
        }

        private void bgw_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // ProgressBar.Value throws above its Maximum of 100, and the accumulated float can
            // drift past it.
            tspbIQ.Value = Math.Min(100, e.ProgressPercentage);
        }

        private void bgw_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            tspbIQ.Value = 0;
            tsslbIQ.Text = e.Error != null ? e.Error.Message : "";

            // With no certificate or an empty summary, the wait panel stays up and only the status
            // label changes.
            if (!File.Exists(IqFile) || summary.Count == 0) return;

            pnlWait.Visible = false;
            pnlShow.Visible = true;

            gvSummary.RowCount = summary.Count;
            for (int row = 0; row < gvSummary.RowCount; ++row)
            {
                DataGridViewCellCollection cells = gvSummary.Rows[row].Cells;
                cells[0].Value = summary[row][0];
                cells[1].Value = summary[row][1];
            }

            gvFiles.RowCount = files.Count;
            Gbl.gvSetRowNos(gvFiles);
            for (int row = 0; row < gvFiles.RowCount; ++row)
            {
                DataGridViewCellCollection cells = gvFiles.Rows[row].Cells;
                for (int col = 0; col < cells.Count; ++col)
                    cells[col].Value = files[row][col];
            }
        }

        #region 打印
        private void cmsFm_Click(object sender, EventArgs e)
        {
            // Only the Print item opens the page dialog. BeginPrint and PrintPage are passed in as
            // its print callbacks.
            if (sender == miPrint)
                Gbl.dlgPagePrint.ShowDialog(BeginPrint, PrintPage);
        }

        private void BeginPrint(object sender, PrintEventArgs e)
        {
            MyPrinter.GetPageRect(Gbl.dlgPagePrint.Page, ref margin);
            // Resets the page and item counters so that each print job starts again from the
            // title.
            page_no = item_no = 0;
        }

        private void PrintPage(object sender, PrintPageEventArgs e)
        {
            // The post-increment numbers the pages 0, 1, 2 and so on. Content that did not fit
            // returns false, which requests another page.
            e.HasMorePages = !QualiContent(e.Graphics, margin, page_no++, login);
        }

        /// <summary>
        /// These fields carry the layout position from one PrintPage call to the next.
        /// </summary>
        Rectangle margin;
        int page_no, item_no;
        private bool QualiContent(Graphics g, Rectangle margin, int pgno, User login)
        {
            g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.SingleBitPerPixelGridFit;

            RptPage rpt_page = Gbl.dlgPagePrint.Page;

            MyPrinter.HeaderFooter(g, rpt_page, margin, pgno, login);

            float start = margin.Top + 5;

            // The first page prints the title and builds the print parts from the grids as they
            // are now. Without a certificate both part lists are null.
            if (pgno == 0)
            {
                MyPrinter.Title(g, rpt_page, margin, Help.Qualification, ref start);

                if (File.Exists(IqFile))
                {
                    ppsQualiSmy = MyPrinter.get_pps(g, rpt_page.ValueFont, gvSummary, margin);
                    ppsQualiFiles = MyPrinter.get_pps(g, rpt_page.ValueFont, gvFiles, margin);
                }
                else
                    ppsQualiSmy = ppsQualiFiles = null;

                ppi = 0;
                ri = -1;
            }

            if (pgno == 0 && rpt_page.SysInfo)
                if (!MyPrinter.SysInfo(g, rpt_page, margin, ref start)) return false;

            // item_no is a field and is not advanced when a table returns false, so the next page
            // resumes at the table that did not fit. Only items 0 and 1 print anything.
            for (; item_no < 10; ++item_no)
                switch (item_no)
                {
                    case 0:
                        if (!MyPrinter.Table(0, g, rpt_page, 
                            margin, ppsQualiSmy, ref ppi, ref ri, ref start))
                            return false;
                        break;
                    case 1:
                        if (!MyPrinter.Table(0, g, rpt_page,
                            margin, ppsQualiFiles, ref ppi, ref ri, ref start))
                            return false;
                        break;
                }
            return true;
        }

        List<Common.Data.PrintPart> ppsQualiSmy;
        List<Common.Data.PrintPart> ppsQualiFiles;
        /// <summary>
        /// These are the table cursors that MyPrinter.Table advances by ref across pages.
        /// </summary>
        int ppi = 0, ri = -1;
        #endregion
    }
}
