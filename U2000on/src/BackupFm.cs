/*
 * Keeps a list of files in a grid and, while auto backup is on, uploads them one at a time to a
 * target address under a relative folder with a key. A background worker calls Pick1 to claim the
 * first row whose Info cell is empty, marks that row red as Current, uploads its loaded data, and
 * hands the row back through progress reports that clear Current on the UI thread. The Info column
 * holds the per-row state: any text there keeps Pick1 off the row. A second worker tests the
 * target and key by listing the folder. Main_Load fills the grid from BackupARC, and
 * Main_FormClosing writes it back.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.IO;

using Common;

namespace U2000on
{
    public class CtrlConfigItem
    {
        /// <summary>
        /// A name paired with an integer; the constructor sets both.
        /// </summary>
        public string name = "";
        public int instru = 0;
        public CtrlConfigItem(string name, int instru)
        {
            this.name = name;
            this.instru = instru;
        }
    }
    public partial class BackupFm : Form
    {
        public Common.UserMgr.User LoginUser;
        /// <summary>
        /// Set by check_folder from tbFolder and read by the worker for each upload, so it holds
        /// the folder as last checked, not as typed since.
        /// </summary>
        private string folder;
        /// <summary>
        /// Holds the saved target, folder and file list, which Main_Load and Main_FormClosing read
        /// and write through the static fields of BackupARC.
        /// </summary>
        private BackupARC arc = new BackupARC();
        public BackupFm()
        {
            InitializeComponent();
            // A '\0' password char shows the key as plain text, so only Gbl.SUPER sees it;
            // everyone else sees asterisks.
            tbKey.PasswordChar = Gbl.SUPER ? '\0' : '*';
            Gbl.InitGv(gv);
            Icon = Imgs.GetIcon(Common.Imgs.OnMain.Backup);

            Text = Txts.Backup.Backup;
            gbTarget.Text = Txts.Backup.Target;
            gbFolder.Text = Txts.Backup.Folder;
            lbKey.Text = Txts.Backup.Key;
            lbTest.Text = btnTest.Text = Txts.ExpInfo.Test;
            clmFileDate.HeaderText = Txts.OnMain.DateTime;
            clmFile.HeaderText = Txts.Common.File;
            clmInfo.HeaderText = Txts.Backup.Info;
            cbAutoBackup.Text = Txts.Backup.AutoBackup;
            miClearInfo.Text = Txts.Backup.ClearInfo;
            lbTestV.Text = lbStatus.Text = "";
        }
        private void BackupFm_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape) Close();
        }
        private void BackupFm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Closing only hides the form, so the rows, Current and a running upload survive.
            // Escape in KeyDown takes the same path.
            e.Cancel = true;
            Visible = false;
        }
        #region [.prop.]
        /// <summary>The target as an address: the text box holds the host (after "http://") or the whole address.</summary>
        private string URI { get { return Common.Data.U20.BackupUrl(tbTarget.Text, "", ""); } }
        #endregion
        #region [.control.]
        //检查FOLDER
        private bool check_folder()
        {
            // Clears old results, copies the folder text and accepts only a non-empty relative
            // path with valid characters. For example, "bk\daily" passes, while "C:\bk" is
            // rejected as rooted.
            lbTestV.Text = lbStatus.Text = "";
            folder = tbFolder.Text;
            if (string.IsNullOrEmpty(folder)) { lbStatus.Text = Txts.Backup.FolderNull; return false; }
            if (Gbl.InvalidPathChars(folder) != null) { lbStatus.Text = Txts.Backup.FolderInvalid; return false; }
            if (Path.IsPathRooted(folder)) { lbStatus.Text = Txts.Backup.FolderRooted; return false; }
            return true;
        }
        private void cbAutoBackup_Click(object sender, EventArgs e)
        {
            // A test and the auto backup don't run together, so the click is undone while bgwTest
            // works.
            if (bgwTest.IsBusy) { lbStatus.Text = Txts.Backup.IsTesting; cbAutoBackup.Checked = false; return; }
            // The groups are unlocked first, so a failed folder check or an unchecking leaves them
            // editable.
            gbFolder.Enabled = gbTarget.Enabled = true;
            if (cbAutoBackup.Checked) if (!check_folder()) cbAutoBackup.Checked = false;
            if (cbAutoBackup.Checked)
            {
                gbFolder.Enabled = gbTarget.Enabled = false;
                // The row still held from a cancelled run is released and its Info cleared, so
                // Pick1 can take it again.
                if (Current != null)
                {
                    DataGridViewCellStyle ds = Current.DefaultCellStyle;
                    ds.ForeColor = ds.SelectionForeColor = Color.Black;
                    Current.Cells[clmInfo.Index].Value = null;
                    Current = null;
                }
                lbStatus.Text = "";
                // Starts the loop unless it still runs. Unchecking only requests a stop, which is
                // checked at the top of each pass, so an upload under way goes on to its end.
                if (!bgw.IsBusy) bgw.RunWorkerAsync();
            }
            else
                bgw.CancelAsync();
        }

        private void gv_UserDeletingRow(object sender, DataGridViewRowCancelEventArgs e)
        {
            // The row being uploaded can't be deleted by the user; other rows can.
            e.Cancel = e.Row == Current;
        }

        /// <summary>
        /// The row claimed by Pick1 and not yet handed back. It is set on the worker thread and
        /// cleared on the UI thread by progress 0 or by cbAutoBackup_Click.
        /// </summary>
        private DataGridViewRow Current = null;
        private void bgw_DoWork(object sender, DoWorkEventArgs e)
        {
            // One file a pass: Pick1 claims the next file that may go, it goes up marked, and progress 0
            // hands its row back (Pick1 then finds it backed up). The loop ends when no file is left, when
            // cancelled, or at a failure, which leaves the file to the next start.
            while (!bgw.CancellationPending)
            {
                string file = Pick1();
                if (file == null)
                {
                    // Pick1 also answers null while the last row is not handed back yet.
                    if (Current == null) break;
                    System.Threading.Thread.Sleep(50);
                    continue;
                }
                // Progress 3 clears the status and 1 empties the bar before the upload; 2 fills
                // the bar after it.
                bgw.ReportProgress(3);
                bgw.ReportProgress(1);
                try
                {
                    ((Common.Data.U20)Current.Tag).BackupUpload(URI, folder, tbKey.Text);
                    bgw.ReportProgress(2);
                    bgw.ReportProgress(0, file + " " + Txts.Backup.FileBackuped);
                }
                catch (Exception ex)
                {
                    // The failed row keeps an empty Info cell and is released by progress 0, so
                    // the next start picks it first.
                    bgw.ReportProgress(0, file + " " + Txts.Help.Failed + ": " + ex.Message);
                    break;
                }
            }
        }
        private void bgw_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // Codes: 0 releases Current in black and shows the message in UserState, 1 and 2 set
            // the bar to empty or full, and 3 clears the status.
            switch (e.ProgressPercentage)
            {
                case 0:
                    if (Current != null)
                    {
                        DataGridViewCellStyle ds = Current.DefaultCellStyle;
                        ds.ForeColor = ds.SelectionForeColor = Color.Black;
                        Current = null;
                    }
                    lbStatus.Text = e.UserState as string; break;
                case 1: pb.Value = pb.Minimum; break;
                case 2: pb.Value = pb.Maximum; break;
                case 3: lbStatus.Text = ""; break;
            }
        }
        private void miClearInfo_Click(object sender, EventArgs e)
        {
            // Emptying every Info cell makes each row a candidate again, including rows marked
            // missing, failed, not own or already backed up.
            for (int r = 0; r < gv.RowCount; r++) gv.Rows[r].Cells[clmInfo.Index].Value = null;
        }
        private void btnTest_Click(object sender, EventArgs e)
        {
            if (!check_folder()) return;
            // The button stays disabled until bgwTest_RunWorkerCompleted, so only one test runs at
            // a time.
            btnTest.Enabled = false; bgwTest.RunWorkerAsync();
        }
        private void bgwTest_DoWork(object sender, DoWorkEventArgs e)
        {
            // The test lists the folder with the key: a wrong key or a server that doesn't answer fails.
            try
            {
                Common.Data.U20.BackupRequest("GET", Common.Data.U20.BackupUrl(URI, folder, "") +
                    Common.Data.U20.BackupKey(tbKey.Text), null, null);
                e.Result = Txts.Help.Success;
            }
            catch (Exception ex) { e.Result = Txts.Help.Failed + ": " + ex.Message; }
        }
        private void bgwTest_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // DoWork catches every exception and always sets Result, so the label gets either the
            // success text or the failure text.
            lbTestV.Text = e.Result as string;
            btnTest.Enabled = true;
        }
        #endregion
        #region [.load file.]
        public void Main_Load()
        {
            if (arc.Load())
            {
                tbTarget.Text = BackupARC.target;
                tbFolder.Text = BackupARC.folder;
                // Append drops saved paths whose file no longer exists, so they are gone at the
                // next save.
                for (int i = 0; i < BackupARC.files.Count; i++) Append(BackupARC.files[i]);
            }
            else lbStatus.Text = "";
        }
        public void Main_FormClosing()
        {
            // The whole grid replaces the saved list, in row order. The worker is asked to stop
            // only after the save.
            BackupARC.target = tbTarget.Text.Trim();
            BackupARC.folder = tbFolder.Text.Trim();
            BackupARC.files.Clear();
            for (int r = 0; r < gv.RowCount; r++)
            {
                DataGridViewCell fileCell = gv.Rows[r].Cells[clmFile.Index];
                string file = (string)fileCell.Tag;
                // Rebuilds the path from the directory in Tag and the name in Value. "D:\data" and
                // "a.u20" give "D:\data\a.u20", while a root such as "D:\" already ends with the
                // separator and gets none added.
                if (!file.EndsWith("\\")) file += "\\";
                file += (string)fileCell.Value;
                // file always holds at least a separator after the join, so this check never skips a
                // row.
                if (string.IsNullOrEmpty(file)) continue;
                BackupARC.files.Add(file);
            }
            arc.Save();
            bgw.CancelAsync();
        }
        public void Append(string file)
        {
            if (!File.Exists(file)) return;
            int r = gv.Rows.Add();
            DataGridViewCellCollection cells = gv.Rows[r].Cells;
            // The shown date is the file's creation time, formatted with the current culture.
            DateTime creTime = File.GetCreationTime(file);
            cells[clmFileDate.Index].Value = creTime.ToShortDateString() + " " + creTime.ToLongTimeString();
            // The directory and the name are kept apart, and the Info cell is left empty, so Pick1
            // considers the new row.
            cells[clmFile.Index].Tag = Path.GetDirectoryName(file);
            cells[clmFile.Index].Value = Path.GetFileName(file);
            // A file added while auto backup is on restarts the worker if it had stopped after
            // running out of files.
            if (cbAutoBackup.Checked) if (!bgw.IsBusy) bgw.RunWorkerAsync();
        }
        private string Pick1()
        {
            // Nothing new is picked while a claimed row is not yet handed back; the worker waits
            // meanwhile.
            if (Current != null) return null;
            DataGridViewRow candidate;
            string file;
            Common.Data.U20 u20;
            // Each pass takes the first row with an empty Info cell. A rejected row gets Info text
            // and is skipped on the next pass, so the loop ends after at most one pass per row.
            while (true)
            {
                candidate = null;
                for (int r = 0; r < gv.RowCount; r++)
                {
                    DataGridViewRow row = gv.Rows[r];
                    object info = row.Cells[clmInfo.Index].Value;
                    string s = info as string;
                    if (!string.IsNullOrEmpty(s)) continue;
                    candidate = row;
                    break;
                }
                if (candidate == null) return null;
                DataGridViewCellCollection cells = candidate.Cells;
                DataGridViewCell fileCell = cells[clmFile.Index];
                file = (string)fileCell.Tag;
                if (!file.EndsWith("\\")) file += "\\";
                file += (string)fileCell.Value;

                DataGridViewCell infoCell = cells[clmInfo.Index];
                if (!File.Exists(file))
                    infoCell.Value = Txts.Backup.FileNoExists;
                else
                {
                    u20 = new Common.Data.U20();
                    // The file is loaded with the first entry of Gbl.users.
                    if (!u20.Load(Gbl.users[0], file))
                        infoCell.Value = Txts.Backup.FileLoadFailed;
                    else if (!u20.IsMy)
                        infoCell.Value = Txts.Backup.FileIsnotMy;
                    else if (u20.Modified)
                        infoCell.Value = Txts.Backup.FileModified;
                    else
                    {
                        // Only a file that is loaded, is its own, is unmodified and is not yet
                        // backed up leaves the loop. candidate, file and u20 are all set on this path.
                        if (!u20.Backuped) break;
                        else infoCell.Value = Txts.Backup.FileBackuped;
                    }
                }
            }
            // The claimed row carries its loaded data in Tag for the upload and shows red until
            // progress 0 turns it black.
            Current = candidate;
            candidate.Tag = u20;
            DataGridViewCellStyle dsStyle = Current.DefaultCellStyle;
            dsStyle.ForeColor = dsStyle.SelectionForeColor = Color.Red;
            return file;
        }
        #endregion
    }
}
