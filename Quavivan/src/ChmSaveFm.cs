/*
 * Saves a U20 document and, when it holds changes, shows a form that lists each change with its
 * old and new value so the user can give reasons and a note before the file is written.
 * ShowDialog(User, U20) first asks for an .NCH file name when needed. ShowAuditItems then fills
 * the grid by comparing the current archive's method with the document's method. With exactly one
 * row the file is saved at once. Otherwise the form opens, and btnOK_Click builds an Archive from
 * the grid through NewArchive, appends it to the document and saves. The user and the document are
 * kept in fields between those two calls.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;
using System.Drawing;

using Common;
using U2000.data;
using Common.Data;
using Common.UserMgr;

namespace Quavivan
{
    public class ChmSaveFm : Form
    {
        /// <summary>
        /// Set by ShowDialog(User, U20) and read by btnOK_Click, which runs while that call's modal
        /// form is open.
        /// </summary>
        User login;
        U20 u20;
        /// <summary>
        /// Created the first time it is needed and then kept, so later saves reuse it;
        /// InitialDirectory is set only once, while FileName is reset on every call.
        /// </summary>
        SaveFileDialog sfd;

        #region Control

        private Button btnOK;
        private Button btnCancel;
        private DataGridView gvAudit;
        private IContainer components = null;
        private DataGridViewTextBoxColumn clmItem;
        private DataGridViewTextBoxColumn clmOldV;
        private DataGridViewTextBoxColumn clmNewV;
        private DataGridViewTextBoxColumn clmReason;
        private Label lbNote;
        private TextBox tbNote;
        private Label lbDate;

        #endregion Control

        public ChmSaveFm()
        {
            InitializeComponent();

            Gbl.InitGv(gvAudit);
            // Text with language
            lbDate.Text = Txts.OffMain.Date;
            clmItem.HeaderText = Txts.OffMain.Item;
            clmOldV.HeaderText = Txts.OffMain.OldV;
            clmNewV.HeaderText = Txts.OffMain.NewV;
            clmReason.HeaderText = Txts.OffMain.Reason;
            lbNote.Text = Txts.OffMain.Note;
            btnOK.Text = Txts.Common.Ok;
            btnCancel.Text = Txts.Common.Cancel;
        }

        void ChmSaveFm_KeyDown(object sender, KeyEventArgs e)
        {
            // KeyPreview is on, so Escape reaches this handler even from a grid cell or the note
            // box; closing a modal form this way gives Cancel, and ShowDialog(User, U20) then
            // returns false.
            if (e.KeyCode == Keys.Escape) Close();
        }

        void gvAudit_RowsAdded(object sender, DataGridViewRowsAddedEventArgs e)
        {
            // Runs after rows are added and again after rows are removed, so Gbl.gvSetRowNos
            // always sees the grid's current rows.
            Gbl.gvSetRowNos(gvAudit);
        }

        void gvAudit_RowsRemoved(object sender, DataGridViewRowsRemovedEventArgs e)
        {
            Gbl.gvSetRowNos(gvAudit);
        }

        /// <summary>
        /// Read and apply input
        /// </summary>
        public bool ShowDialog(User login, U20 u20)
        {
            this.login = login;
            this.u20 = u20;
            // save file
            // A source that is not already an .NCH file has to be saved under a new name first; if
            // the user cancels here, nothing is written and false is returned.
            if (u20.ext.ToUpper() != ".NCH")
            {
                if (sfd == null)
                {
                    sfd = new SaveFileDialog();
                    sfd.Filter = "(*.NCH)|*.NCH";
                    sfd.InitialDirectory = Application.StartupPath + "\\Data\\";
                }
                sfd.FileName = u20.name;
                if (sfd.ShowDialog() != DialogResult.OK) return false;
                // The document takes the chosen folder and the bare name; for example,
                // D:\Data\a.NCH gives path D:\Data and name a.
                u20.path = Path.GetDirectoryName(sfd.FileName);
                u20.name = Path.GetFileNameWithoutExtension(sfd.FileName);
            }
            // fill data into audit table
            int count = ShowAuditItems(u20);
            // save data to file
            if (count == 1) return u20.Save(); // identical
            else
            {
                // This branch runs for any row count other than one, zero included; a single row
                // (the import row when there is no current archive, or one change) was saved above
                // without showing the form.
                Text = Txts.Common.Save + ": " + u20.name;
                // The title and date are set just before the form is shown, so they name the file
                // chosen above.
                lbDate.Text = Txts.OffMain.Date + ": " + DateTime.Now.ToLongDateString();

                // The user gives the reasons and a note; OK records them and writes the file, and
                // only a successful write returns true.
                return ShowDialog() == DialogResult.OK;
            }
        }

        /// <summary>
        /// Fill changed items into audit table
        /// </summary>
        int ShowAuditItems(U20 u20)
        {
            int oldArgb, newArgb;
            DataGridViewRowCollection rows = gvAudit.Rows;
            // Clearing first means each call lists only this document's rows.
            rows.Clear();
            int row;
            // With no current archive there is nothing to compare against, so one read-only row
            // records the import and puts the source's full name in the reason column.
            if (u20.CurArchive == null)
            {
                // only line is source file info
                row = rows.Add(Txts.OffMain.Import, "", "", u20.fullname);
                rows[row].ReadOnly = true;
                return rows.Count;
            }
            // The grid columns are item, old value, new value and reason; only the reason cell is
            // left editable in rows added here.
            List<AuditItem> ais = u20.CurArchive.method.Changes(u20.method);
            for (int i = 0; i < ais.Count; i++)
                if (ais[i].oldv.StartsWith("ColorArgb: ")
                && ais[i].newv.StartsWith("ColorArgb: ") )
                {
                    // A colour change is shown as swatches rather than text: both value cells stay
                    // blank and take the colour as their background.
                    row = rows.Add( ais[i].item, "", "", "");
                    DataGridViewCellCollection dgvcc = rows[row].Cells;
                    DataGridViewCell dgvcOldV = dgvcc[1], dgvcNewV = dgvcc[2];
                    dgvcc[ 2].ReadOnly = dgvcc[1].ReadOnly = dgvcc[0].ReadOnly = true;
                    // The text after the prefix is a signed ARGB int; for example, "ColorArgb:
                    // -65536" gives -65536, which Color.FromArgb reads as opaque red. If either
                    // parse fails, the row keeps blank cells and no Tag.
                    if (Int32.TryParse(ais[i].oldv.Substring("ColorArgb: ".Length).Trim(), out oldArgb)
                    &&  Int32.TryParse(ais[i].newv.Substring("ColorArgb: ".Length).Trim(), out newArgb))
                    {
                        // SelectionBackColor is set as well, so the swatch still shows when the
                        // full row is selected.
                        dgvcc[1].Style.BackColor = dgvcc[1].Style.SelectionBackColor = Color.FromArgb(oldArgb);
                        dgvcc[2].Style.BackColor = dgvcc[2].Style.SelectionBackColor = Color.FromArgb(newArgb);
                        // The full text goes into the Tag because the cell value is blank;
                        // NewArchive reads the Tag first.
                        dgvcOldV.Tag = ais[i].oldv;
                        dgvcNewV.Tag = ais[i].newv;
                    }
                }
                else
                {
                    row = rows.Add(ais[i].item, ais[i].oldv, ais[i].newv, "");
                    DataGridViewCellCollection dgvcc = rows[row].Cells;
                    dgvcc[ 2].ReadOnly = dgvcc[1].ReadOnly = dgvcc[0].ReadOnly = true;
                }
            return rows.Count;
        }

        void btnOK_Click(object sender, EventArgs e)
        {
            // No archive is made when the grid has exactly one row and the note is empty or
            // whitespace; for example, the import row with a note of "  " still saves the file but
            // adds no entry.
            bool nullArchive = gvAudit.RowCount == 1
                            && string.IsNullOrEmpty(tbNote.Text.Trim());
            Archive arch = null;
            if (!nullArchive)
            {
                arch = NewArchive;
                // The archive records who saved it, taken from the login's Text and rank.
                arch.text = login.Text; // current user name
                arch.uRank = login.rank;

                // pname links the new entry to the archive that was current before it.
                if (u20.CurArchive != null) arch.pname = u20.CurArchive.name;

                // Copies the document's present method into the archive as its stored state.
                arch.method.From(u20.method); // apply method
            }

            if (u20.archives.Count == 0)
            {
                UserLabel ul = new UserLabel();
                ul.name = login.name;
                ul.rank = login.rank;
                if (login.Owner != null)
                {
                    ul.owName = login.Owner.name;
                    ul.owRank = login.Owner.rank;
                }
            }

            if (!nullArchive)
            {
                u20.archives.Add(arch);
                // The appended archive is made current by pointing idxCurArch at the last index.
                u20.idxCurArch = u20.archives.Count - 1;
            }

            // A failed write closes the form too, so OK pressed again cannot add the archive twice;
            // the archive stays current and is written by the next save.
            DialogResult = u20.Save() ? DialogResult.OK : DialogResult.Cancel;
        }

        /// <summary>
        /// Read gv line to get audit item
        /// </summary>
        Archive NewArchive
        {
            get
            {
                Archive arch = new Archive();
                // Every grid row is read in order: cell 0 is the item, 1 the old value, 2 the new
                // value and 3 the reason.
                for (int i = 0; i < gvAudit.Rows.Count; i++)
                {
                    AuditItem ai = new AuditItem();
                    DataGridViewRow dgvr = gvAudit.Rows[i];
                    ai.item = dgvr.Cells[0].Value as string;
                    // A Tag, set only on colour rows, takes precedence over the blank cell value,
                    // so the ARGB text is kept.
                    ai.oldv = dgvr.Cells[1].Tag == null ? dgvr.Cells[1].Value as string : (string)dgvr.Cells[1].Tag;
                    ai.newv = dgvr.Cells[2].Tag == null ? dgvr.Cells[2].Value as string : (string)dgvr.Cells[2].Tag;
                    ai.reason = dgvr.Cells[3].Value as string;
                    // Null or empty cells become "", so none of the four AuditItem fields is null.
                    if (string.IsNullOrEmpty(ai.item)) ai.item = "";
                    if (string.IsNullOrEmpty(ai.oldv)) ai.oldv = "";
                    if (string.IsNullOrEmpty(ai.newv)) ai.newv = "";
                    if (string.IsNullOrEmpty(ai.reason)) ai.reason = "";

                    // Rows that fail AuditItem.Valid are left out of the archive.
                    if (!ai.Valid) continue;

                    arch.ais.Add(ai);
                }
                // The note is stored as typed, without trimming, although btnOK_Click trims it for
                // its emptiness test.
                arch.note = tbNote.Text;
                return arch;
            }
        }

        /// <summary>
        /// Forbid deleting lines with read-only cells
        /// </summary>
        private void gvAudit_UserDeletingRow(object sender, DataGridViewRowCancelEventArgs e)
        {
            // A single read-only cell blocks deletion, so rows filled by ShowAuditItems stay and
            // only rows the user typed in can be removed.
            bool cancel = false;
            foreach (DataGridViewCell dgvc in e.Row.Cells)
                if (dgvc.ReadOnly)
                {
                    cancel = true;
                    break;
                }

            e.Cancel = cancel;
        }

        #region Control

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// btnCancel's DialogResult closes the modal form with Cancel without needing a handler;
        /// btnOK has no DialogResult and relies on btnOK_Click.
        /// </summary>
        private void InitializeComponent()
        {
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.gvAudit = new System.Windows.Forms.DataGridView();
            this.clmItem = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.clmOldV = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.clmNewV = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.clmReason = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.lbNote = new System.Windows.Forms.Label();
            this.tbNote = new System.Windows.Forms.TextBox();
            this.lbDate = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.gvAudit)).BeginInit();
            this.SuspendLayout();
            // 
            // btnOK
            // 
            this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOK.Location = new System.Drawing.Point(543, 354);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(83, 28);
            this.btnOK.TabIndex = 0;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(416, 354);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(83, 28);
            this.btnCancel.TabIndex = 0;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // gvAudit
            // 
            this.gvAudit.AllowUserToResizeRows = false;
            this.gvAudit.BorderStyle = System.Windows.Forms.BorderStyle.None;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.gvAudit.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle2;
            this.gvAudit.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.gvAudit.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.clmItem,
            this.clmOldV,
            this.clmNewV,
            this.clmReason});
            this.gvAudit.Dock = System.Windows.Forms.DockStyle.Top;
            this.gvAudit.Location = new System.Drawing.Point(10, 32);
            this.gvAudit.Name = "gvAudit";
            this.gvAudit.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            this.gvAudit.RowTemplate.Height = 23;
            this.gvAudit.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.gvAudit.ShowCellToolTips = false;
            this.gvAudit.Size = new System.Drawing.Size(701, 235);
            this.gvAudit.TabIndex = 5;
            this.gvAudit.UserDeletingRow += new System.Windows.Forms.DataGridViewRowCancelEventHandler(this.gvAudit_UserDeletingRow);
            this.gvAudit.RowsAdded += new System.Windows.Forms.DataGridViewRowsAddedEventHandler(this.gvAudit_RowsAdded);
            this.gvAudit.RowsRemoved += new System.Windows.Forms.DataGridViewRowsRemovedEventHandler(this.gvAudit_RowsRemoved);
            // 
            // clmItem
            // 
            this.clmItem.HeaderText = "Item";
            this.clmItem.Name = "clmItem";
            this.clmItem.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.clmItem.Width = 200;
            // 
            // clmOldV
            // 
            this.clmOldV.HeaderText = "OldV";
            this.clmOldV.Name = "clmOldV";
            this.clmOldV.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.clmOldV.Width = 120;
            // 
            // clmNewV
            // 
            this.clmNewV.HeaderText = "NewV";
            this.clmNewV.Name = "clmNewV";
            this.clmNewV.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.clmNewV.Width = 120;
            // 
            // clmReason
            // 
            this.clmReason.HeaderText = "Reason";
            this.clmReason.Name = "clmReason";
            this.clmReason.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.clmReason.Width = 200;
            // 
            // lbNote
            // 
            this.lbNote.Location = new System.Drawing.Point(10, 272);
            this.lbNote.Name = "lbNote";
            this.lbNote.Size = new System.Drawing.Size(73, 22);
            this.lbNote.TabIndex = 6;
            this.lbNote.Text = "Note";
            this.lbNote.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbNote
            // 
            this.tbNote.Location = new System.Drawing.Point(89, 273);
            this.tbNote.Multiline = true;
            this.tbNote.Name = "tbNote";
            this.tbNote.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.tbNote.Size = new System.Drawing.Size(622, 69);
            this.tbNote.TabIndex = 7;
            // 
            // lbDate
            // 
            this.lbDate.Dock = System.Windows.Forms.DockStyle.Top;
            this.lbDate.Location = new System.Drawing.Point(10, 10);
            this.lbDate.Name = "lbDate";
            this.lbDate.Size = new System.Drawing.Size(701, 22);
            this.lbDate.TabIndex = 4;
            this.lbDate.Text = "Date";
            this.lbDate.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // ChmSaveFm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(721, 391);
            this.Controls.Add(this.tbNote);
            this.Controls.Add(this.lbNote);
            this.Controls.Add(this.gvAudit);
            this.Controls.Add(this.lbDate);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.Name = "ChmSaveFm";
            this.Padding = new System.Windows.Forms.Padding(10);
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "ChmSaveFm";
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ChmSaveFm_KeyDown);
            ((System.ComponentModel.ISupportInitialize)(this.gvAudit)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion Control
    }
}
