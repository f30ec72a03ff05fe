/*
 * Shows audit log entries read from disk and lets the user filter them by date range and entry
 * type, print them, and export or reprint the data stored with one entry. The query panel's OK
 * button fixes a whole-day range, clears items and starts the BackgroundWorker, which walks
 * year-month and day folders under the startup path's Audit folder and reads each file with
 * LogItem.Read into items. When the worker completes, ShowItems copies the entries whose type is
 * in vStyles into shownItems and the grid. The toolbar toggle buttons keep vStyles in step with
 * their Checked state. Printing runs through page callbacks whose position is kept in fields
 * between pages.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Windows.Forms;
using Common;
using Common.Data;
using Common.UserMgr;
using U2000;
using static Common.Txts;

namespace U2000on
{
    public partial class LogFm : Form
    {
        /// <summary>
        /// Passed to MyPrinter.HeaderFooter on every printed page; this form never assigns it, so
        /// the caller sets it.
        /// </summary>
        public User login;
        /// <summary>
        /// Every entry read by the last query, unfiltered; it is filled on the worker thread and
        /// read by ShowItems only when the worker is not busy.
        /// </summary>
        List<LogItem> items = new List<LogItem>();
        /// <summary>
        /// Entry types currently enabled by the toolbar toggles; SetVisibleStyles keeps each type
        /// in it at most once.
        /// </summary>
        List<LogItemStyle> vStyles = new List<LogItemStyle>();
        /// <summary>
        /// The filtered entries in the order they were written to the grid rows; its count is the
        /// grid's row count.
        /// </summary>
        List<LogItem> shownItems = new List<LogItem>();
        /// <summary>
        /// Query bounds, written on the UI thread before RunWorkerAsync and read by the worker.
        /// </summary>
        DateTime dtFrom, dtTo;
        /// <summary>
        /// Created on the first sample export and kept, so later exports open in the folder last
        /// saved to.
        /// </summary>
        SaveFileDialog sfdU20;

        #region 初初

        public LogFm()
        {
            InitializeComponent();
            // Docking overrides the designer's fixed grid size so the grid fills the panel around
            // the toolbar.
            gvLog.Dock = DockStyle.Fill;

            Gbl.InitGv(gvLog);

            Icon = Imgs.GetIcon(Imgs.Log.Log);
            Text = OnMain.Log;
            ssAction.Text = ssInfo.Text = "";

            btnPrint.Image = Imgs.Common.Print;
            btnStop.Image = Imgs.Log.Stop;
            btnQuery.Image = Imgs.Log.Query;
            btnSample.Image = Imgs.Log.Chrom;
            btnRptPrint.Image = Imgs.Log.Report;
            btnFile.Image = Imgs.Log.File;
            btnInsConfig.Image = Imgs.Combine(Imgs.Log.Instru, Imgs.Log.Hard);

            btnRptPrint.Text = btnPrint.Text = Common.Txts.ViewPrint.Print;
            btnStop.Text = OnMain.Abort;
            btnQuery.Text = OnMain.Query;
            lbFrom.Text = OnMain.From;
            lbTo.Text = OnMain.To;
            btnOK.Text = Common.Txts.Common.Ok;
            btnCancel.Text = Common.Txts.Common.Cancel;

            btnSample.Text = btnSample.ToolTipText = OnMain.Sample;
            btnInsConfig.Text = OnMain.Hard;
            btnFile.Text = Common.Txts.Common.File;
            btnInsConfig2.Text = OnMain.Instru;

            btnPrint.ToolTipText = Common.Txts.ViewPrint.Print + OnMain.Log;
            btnStop.ToolTipText = OnMain.Abort + OnMain.Query;
            btnQuery.ToolTipText = OnMain.Query + OnMain.FromTo;
            btnRptPrint.ToolTipText = Common.Txts.ViewPrint.Report;
            btnInsConfig2.ToolTipText = Common.Txts.Common.InsConfig;

            clmDateTime.HeaderText = OnMain.DateTime;
            clmLogStyle.HeaderText = OnMain.LogStyle;
            clmUser.HeaderText = OnMain.User;
            clmOperate.HeaderText = OnMain.Operate;
            clmNote1.HeaderText = OnMain.Note + "1";
            clmNote2.HeaderText = OnMain.Note + "2";

            miSample.Text = OnMain.HistorySample;
            miRptPrint.Text = OnMain.HistoryReport;

            miSample.Image = Imgs.Log.Sample;
            miRptPrint.Image = Imgs.Log.Report0;

            // The designer leaves Sample, RptPrint, InsConfig and File checked, so all four types
            // are enabled before the first query.
            SetVisibleStyles();
        }

        private void LogFm_KeyDown(object sender, KeyEventArgs e)
        {
            // KeyPreview is set on the form, so Escape reaches this handler even when a child
            // control has focus. Close then goes through LogFm_FormClosing.
            if (e.KeyCode == Keys.Escape)
                Close();
        }

        /// <summary>
        /// Closing is cancelled and the form only hidden, so reopening the same instance keeps its
        /// last query results and settings.
        /// </summary>
        private void LogFm_FormClosing(object sender, FormClosingEventArgs e)
        {
            e.Cancel = true;
            Visible = false;
        }

        /// <summary>
        /// Applies the same rule to each of four buttons: add the type if checked and absent,
        /// remove it if unchecked and present. Repeated calls therefore change nothing.
        /// btnInsConfig2 is not mapped here, so toggling it changes only its check mark.
        /// </summary>
        private void SetVisibleStyles()
        {
            int inx;

            inx = vStyles.IndexOf(LogItemStyle.Sample);
            if (btnSample.Checked && inx == -1)
                vStyles.Add(LogItemStyle.Sample);
            if (!btnSample.Checked && inx >= 0)
                vStyles.RemoveAt(inx);

            inx = vStyles.IndexOf(LogItemStyle.RptPrint);
            if (btnRptPrint.Checked && inx == -1)
                vStyles.Add(LogItemStyle.RptPrint);
            if (!btnRptPrint.Checked && inx >= 0)
                vStyles.RemoveAt(inx);

            inx = vStyles.IndexOf(LogItemStyle.InsConfig);
            if (btnInsConfig.Checked && inx == -1)
                vStyles.Add(LogItemStyle.InsConfig);
            if (!btnInsConfig.Checked && inx >= 0)
                vStyles.RemoveAt(inx);

            inx = vStyles.IndexOf(LogItemStyle.File);
            if (btnFile.Checked && inx == -1)
                vStyles.Add(LogItemStyle.File);
            if (!btnFile.Checked && inx >= 0)
                vStyles.RemoveAt(inx);
        }

        /// <summary>
        /// The checks are separate ifs, not else-ifs, but each compares against a different button,
        /// so one click takes at most one branch.
        /// </summary>
        private void tsMain_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            ToolStripButton tsb = e.ClickedItem as ToolStripButton;

            if (tsb == btnPrint)
            {
                // Printing reads the grid, which is cleared while a query runs, so printing is
                // refused until the query finishes.
                if (bgw.IsBusy)
                {
                    gbl.MsgEx(OnMain.Query, OnMain.WaitQuery);
                    return;
                }

                Gbl.dlgPagePrint.ShowDialog(BeginPrint, PrintPage);
            }

            if (tsb == btnStop && bgw.IsBusy)
                bgw.CancelAsync();

            if (tsb == btnQuery)
                pnlQuery.Visible = true;

            if (tsb == btnSample || tsb == btnRptPrint || tsb == btnInsConfig || tsb == btnFile || tsb == btnInsConfig2)
            {
                // The filter is rebuilt from items, so toggling a type needs no new disk scan.
                // While a query still fills items, its completion shows them through the new filter.
                tsb.Checked = !tsb.Checked;
                SetVisibleStyles();
                if (!bgw.IsBusy)
                    ShowItems();
            }
        }

        /// <summary>
        /// Copies the entries whose type is enabled into shownItems and fills the grid row by row. Each
        /// row's Tag holds its LogItem for the context menu.
        /// </summary>
        private void ShowItems()
        {
            shownItems.Clear();
            for (int i = 0; i < items.Count; i++)
                if (vStyles.Contains(items[i].style))
                    shownItems.Add(items[i]);

            // Rows are rewritten in shownItems order, so a sort arrow left from an earlier sort
            // would no longer match the rows.
            if (gvLog.SortedColumn != null)
                gvLog.SortedColumn.HeaderCell.SortGlyphDirection = SortOrder.None;
            gvLog.RowCount = shownItems.Count;
            for (int i = 0; i < shownItems.Count; i++)
            {
                LogItem li = shownItems[i];
                DataGridViewRow row = gvLog.Rows[i];
                row.Tag = li;
                // Header numbers run from 1 to shownItems.Count in filter order.
                row.HeaderCell.Value = (i + 1).ToString();
                DataGridViewCellCollection cells = row.Cells;

                cells[clmDateTime.Name].Value = li.time.ToString();
                cells[clmLogStyle.Name].Value = li.LogStyle;
                // A stored user of "*" is shown as the localized administrator text.
                cells[clmUser.Name].Value = li.user == "*" ? OnMain.rkAdmin : li.user;
                cells[clmOperate.Name].Value = li.operate;
                cells[clmNote1.Name].Value = li.note1;
                cells[clmNote2.Name].Value = li.note2;
            }
        }

        /// <summary>
        /// The row count equals shownItems.Count after ShowItems, so the loop touches every row.
        /// </summary>
        private void gvLog_Sorted(object sender, EventArgs e)
        {
            for (int i = 0; i < shownItems.Count; i++)
            {
                // After a sort, the header numbers run from shownItems.Count down to 1 in display order.
                gvLog.Rows[i].HeaderCell.Value = (shownItems.Count-i).ToString();
            }
        }

        /// <summary>
        /// Shared by OK and Cancel; Cancel only hides the query panel.
        /// </summary>
        private void btnQuerys_Click(object sender, EventArgs e)
        {
            if (sender == btnOK)
            {
                if (bgw.IsBusy)
                {
                    gbl.MsgEx(OnMain.Query, OnMain.WaitQuery);
                    return;
                }

                // A reversed range is swapped: picking From later than To queries the same days as
                // the other order.
                long dt = dtpTo.Value.Ticks - dtpFrom.Value.Ticks;
                if (dt < 0)
                {
                    dtFrom = dtpTo.Value;
                    dtTo = dtpFrom.Value;
                }
                else
                {
                    dtFrom = dtpFrom.Value;
                    dtTo = dtpTo.Value;
                }

                // Widens the range to whole days; a From of 10:30 becomes 00:00:00 and a To on the
                // same day becomes 23:59:59. Day folders are compared at midnight, so the end day
                // is included.
                dtFrom = new DateTime(dtFrom.Year, dtFrom.Month, dtFrom.Day, 0, 0, 0);
                dtTo = new DateTime(dtTo.Year, dtTo.Month, dtTo.Day, 23, 59, 59);

                // Both lists are cleared before the worker starts so it appends only to this
                // query's results.
                items.Clear();
                gvLog.Rows.Clear();

                ssAction.Text = OnMain.Scanning;
                ssInfo.Text = OnMain.WaitQuery;
                bgw.RunWorkerAsync();
            }

            pnlQuery.Visible = false;
        }

        /// <summary>
        /// Cancellation is checked before each month folder, day folder and file; returning early
        /// leaves the entries read so far, and completion still shows them.
        /// </summary>
        private void bgw_DoWork(object sender, DoWorkEventArgs e)
        {
            string path = Application.StartupPath + "\\Audit\\";
            if (!Directory.Exists(path))
                return;

            string[] dirs = Directory.GetDirectories(path);
            for (int i = 0; i < dirs.Length; i++)
            {
                if (bgw.CancellationPending)
                    return;

                string name = Path.GetFileName(dirs[i]);
                // Month folders must be seven characters and split by a dash into two numbers,
                // parsed as year and month; other folders are skipped.
                if (name.Length != 7)
                    continue;

                string[] names = name.Split(new char[] { '-' });
                if (names.Length != 2)
                    continue;

                int year, mon, day;
                try
                {
                    year = int.Parse(names[0]);
                    mon = int.Parse(names[1]);

                    string[] days = Directory.GetDirectories(dirs[i]);
                    for (int j = 0; j < days.Length; j++)
                    {
                        try
                        {
                            if (bgw.CancellationPending)
                                return;

                            name = Path.GetFileName(days[j]);
                            if (name.Length != 2)
                                continue;

                            day = int.Parse(name);

                            // A day that is not valid for the month makes the constructor throw,
                            // and the catch skips that folder.
                            DateTime dt = new DateTime(year, mon, day);
                            if (dt < dtFrom || dtTo < dt)
                                continue;
                        }
                        catch
                        {
                            continue;
                        }

                        string[] files = Directory.GetFiles(days[j]);
                        for (int k = 0; k < files.Length; k++)
                        {
                            try
                            {
                                if (bgw.CancellationPending)
                                    return;

                                // A file that LogItem.Read cannot parse throws and is skipped
                                // without stopping the scan.
                                items.Add(LogItem.Read(files[k]));
                                // The value 1 marks one file read; bgw_ProgressChanged reacts only
                                // to that value.
                                bgw.ReportProgress(1);
                            }
                            catch
                            {
                                continue;
                            }
                        }
                    }
                }
                catch
                {
                    continue;
                }
            }
        }

        /// <summary>
        /// Works as an activity indicator, not a percentage: each file read advances the bar one
        /// step, and reaching Maximum (100 by default) wraps it to Minimum, so at 99 one more file
        /// resets it to 0.
        /// </summary>
        private void bgw_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            if (e.ProgressPercentage == 1)
            {
                tspbLog.Value++;
                if (tspbLog.Value >= tspbLog.Maximum)
                    tspbLog.Value = tspbLog.Minimum;
            }
        }

        /// <summary>
        /// Runs after a finished, cancelled or failed scan alike, resetting the status bar and
        /// showing whatever items holds.
        /// </summary>
        private void bgw_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            tspbLog.Value = tspbLog.Minimum;
            ssAction.Text = "";
            ssInfo.Text = "";
            ShowItems();
        }

        #endregion

        #region 报告printings

        /// <summary>
        /// Printing state that must survive between PrintPage calls: the printable rectangle, page
        /// and section counters, and the table cursor (ppi, ri) with its parts list.
        /// </summary>
        Rectangle margin;
        int page_no, item_no;
        int ppi, ri;
        List<Common.Data.PrintPart> ppsLog;

        /// <summary>
        /// Resets the counters so each print job starts again at page 0.
        /// </summary>
        private void BeginPrint(object sender, PrintEventArgs e)
        {
            MyPrinter.GetPageRect(Gbl.dlgPagePrint.Page, ref margin);
            page_no = item_no = 0;
        }

        private void PrintPage(object sender, PrintPageEventArgs e)
        {
            // LogContent returns true once everything fits, so more pages are requested only while
            // it returns false.
            e.HasMorePages =!LogContent(e.Graphics, margin, page_no++, login);
        }

        /// <summary>
        /// The first page draws the title and builds the table parts from the grid, resetting the
        /// table cursor. When a page fills, MyPrinter.Table returns false with ppi, ri still
        /// pointing at the next part, and item_no is not advanced, so the next page resumes the
        /// table there.
        /// </summary>
        private bool LogContent(Graphics g, Rectangle margin, int pgno, User login)
        {
            g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;
            RptPage rp = Gbl.dlgPagePrint.Page;

            MyPrinter.HeaderFooter(g, rp, margin, pgno, login);

            float top = margin.Top + MyPrinter.gapText;
            if (pgno == 0)
            {
                MyPrinter.Title(g, rp, margin, OnMain.Log, ref top);
                ppsLog = MyPrinter.get_pps(g, rp.ValueFont, gvLog, margin);
                ppi = 0;
                ri = -1;
            }

            // System information is drawn only on the first page, under the title.
            if (pgno == 0 && rp.SysInfo)
                if (!MyPrinter.SysInfo(g, rp, margin, ref top))
                    return false;

            // Only section 0 draws anything; the loop ends after item_no reaches 10, and then the
            // method reports that all content was printed.
            while (item_no < 10)
            {
                switch (item_no)
                {
                    case 0: if (!MyPrinter.Table(0, g, rp, margin, ppsLog, ref ppi, ref ri, ref top)) return false; break;
                }
                item_no++;
            }

            return true;
        }
        #endregion

        /// <summary>
        /// Each menu item is enabled only for a single selected row whose entry type matches it.
        /// </summary>
        private void cmsLog_Opened(object sender, EventArgs e)
        {
            miSample.Enabled = gvLog.SelectedRows.Count == 1 && (gvLog.SelectedRows[0].Tag as LogItem).style == LogItemStyle.Sample;
            miRptPrint.Enabled = gvLog.SelectedRows.Count == 1 && (gvLog.SelectedRows[0].Tag as LogItem).style == LogItemStyle.RptPrint;
        }

        /// <summary>
        /// The entry's tag holds raw bytes; for a sample entry they are written unchanged to a
        /// chosen .NCH file, and for a report entry they are read back into an asRptPrintTag and
        /// printed.
        /// </summary>
        private void miLog_Click(object sender, EventArgs e)
        {
            if (gvLog.SelectedRows.Count == 0)
                return;

            object bytes = (gvLog.SelectedRows[0].Tag as LogItem).tag;

            if (sender == miSample)
            {
                if (sfdU20 == null)
                {
                    sfdU20 = new SaveFileDialog();
                    sfdU20.Title = Common.Txts.Common.Open + Common.Txts.Common.Chromatograph;
                    sfdU20.Filter = "(*.NCH)|*.NCH";
                    sfdU20.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory);
                }

                if (sfdU20.ShowDialog() != DialogResult.OK)
                    return;

                // Remembers the chosen folder for the next export.
                sfdU20.InitialDirectory = Path.GetDirectoryName(sfdU20.FileName);

                // FileMode.Create overwrites an existing file of the same name.
                FileStream fs = new FileStream(sfdU20.FileName, FileMode.Create);
                BinaryWriter bw = new BinaryWriter(fs);
                try
                {
                    bw.Write(bytes as byte[]);
                }
                finally
                {
                    if (bw != null)
                        bw.Close();
                    if (fs != null)
                        fs.Close();
                }
            }

            if (sender == miRptPrint)
            {
                MemoryStream ms = new MemoryStream(bytes as byte[]);
                BinaryReader br = new BinaryReader(ms);
                try
                {
                    asRptPrintTag ro = new asRptPrintTag();
                    ro.Read(br);
                    // Uses the printer settings of the shared print dialog, not the page-print
                    // settings used for the log table.
                    ro.Print(Gbl.dlgPrint.PrinterSettings);
                }
                finally
                {
                    if (br != null)
                        br.Close();
                    if (ms != null)
                        ms.Close();
                }
            }
        }
    }
}
