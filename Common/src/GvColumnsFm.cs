/*
 * Lets the user pick which grid columns show, in what order, and with what width and format. Each
 * gvColumnItem describes one column and can be written to and read back from a binary stream.
 * GvColumnsFm lists the items as rows of its own grid, with each row's Tag holding its item, and
 * Up and Down move rows. OK writes the cells back into those same item objects and refills the
 * caller's list in the new row order. Cancel leaves the list and its values as they were, but clm
 * may still have been relinked while the dialog was filled.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace Common
{
    /// <summary>The description of one grid column: name, header, alignment, visibility, width and cell format.</summary>
    public class gvColumnItem
    {
        public string clm_name = "";
        public string header = "";
        public StringAlignment align;
        public bool visible = true;
        public int width;
        public string format = "";
        /// <summary>The column of a linked grid this item takes its header and style from.</summary>
        public DataGridViewColumn clm;

        /// <summary>
        /// MemberwiseClone gives a shallow copy, so the clone and the original share the same clm
        /// column object.
        /// </summary>
        public gvColumnItem Clone()
        {
            return (gvColumnItem)MemberwiseClone();
        }

        /// <summary>Links the column of that grid named clm_name; null when the grid has none.</summary>
        public void LinkColumn(DataGridView gv)
        {
            // Looks the column up by name, so the link breaks if the grid's column is renamed.
            clm = gv != null && gv.Columns.Contains(clm_name) ? gv.Columns[clm_name] : null;
        }

        public void Read(BinaryReader br)
        {
            // The leading Int32 is read and thrown away; it pairs with the 0 that Write puts
            // first, and the field order must match Write exactly.
            br.ReadInt32();
            clm_name = br.ReadString();
            header = br.ReadString();
            align = (StringAlignment)br.ReadInt32();
            visible = br.ReadBoolean();
            width = br.ReadInt32();
            format = br.ReadString();
        }

        public void Write(BinaryWriter bw)
        {
            // A leading 0 that Read skips, followed by the fields in the same order Read expects
            // them.
            bw.Write(0);
            bw.Write(clm_name);
            bw.Write(header);
            // The alignment is stored as its int value and cast back in Read.
            bw.Write((int)align);
            bw.Write(visible);
            bw.Write(width);
            bw.Write(format);
        }
    }

    /// <summary>The dialog that edits the visibility, order, width and format of grid columns.</summary>
    public class GvColumnsFm : Form
    {
        /// <summary>
        /// The dialog's own grid, with a visible check, a read-only header, a width and a format
        /// column.
        /// </summary>
        DataGridView gv = new DataGridView();
        DataGridViewCheckBoxColumn clmVisible = new DataGridViewCheckBoxColumn();
        DataGridViewTextBoxColumn clmHeader = new DataGridViewTextBoxColumn();
        DataGridViewTextBoxColumn clmWidth = new DataGridViewTextBoxColumn();
        DataGridViewTextBoxColumn clmFormat = new DataGridViewTextBoxColumn();
        Button btnUp = new Button(), btnDown = new Button(), btnOK = new Button(), btnCancel = new Button();
        /// <summary>
        /// The caller's list, kept so that OK can clear and refill it in row order.
        /// </summary>
        List<gvColumnItem> items;

        public GvColumnsFm()
        {
            Gbl.InitDialog(this, 420, 360, btnOK, btnCancel);

            gv.SetBounds(10, 10, 310, 340);
            gv.AllowUserToAddRows = gv.AllowUserToDeleteRows = gv.AllowUserToResizeRows = false;
            gv.RowHeadersVisible = false;
            gv.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            gv.MultiSelect = false;
            clmHeader.ReadOnly = true;
            clmHeader.Width = 120;
            clmVisible.Width = clmWidth.Width = 50;
            // Typing the width column as int makes the grid parse entered text; bad text raises
            // DataError, handled below.
            clmWidth.ValueType = typeof(int);
            clmFormat.Width = 70;
            clmVisible.Name = "clmVisible"; clmHeader.Name = "clmHeader"; clmWidth.Name = "clmWidth"; clmFormat.Name = "clmFormat";
            gv.Columns.AddRange(new DataGridViewColumn[] { clmVisible, clmHeader, clmWidth, clmFormat });
            gv.Name = "gv";
            // Handling DataError stops the grid's default error dialog, and Cancel keeps the bad
            // edit from being committed.
            gv.DataError += (s, e) => e.Cancel = true;

            btnUp.SetBounds(330, 10, 80, 26);
            btnDown.SetBounds(330, 42, 80, 26);
            btnOK.SetBounds(330, 290, 80, 26);
            btnCancel.SetBounds(330, 322, 80, 26);
            btnUp.Name = "btnUp"; btnDown.Name = "btnDown"; btnOK.Name = "btnOK"; btnCancel.Name = "btnCancel";
            btnUp.Click += btnMove_Click;
            btnDown.Click += btnMove_Click;
            btnOK.Click += btnOK_Click;
            Controls.AddRange(new Control[] { gv, btnUp, btnDown, btnOK, btnCancel });
        }

        /// <summary>Edits the columns of the grid itself.</summary>
        public DialogResult ShowDialog(DataGridView gv)
        {
            // The grid's current column settings are edited, and they are applied back to the grid
            // only when the dialog returns OK.
            List<gvColumnItem> cis = Gbl.gvRetCurrentCI(gv);
            DialogResult dr = ShowDialog(cis, gv);
            if (dr == DialogResult.OK) Gbl.gvApplyCI(gv, cis);
            return dr;
        }

        /// <summary>Edits the items in place (their order in the list too); the grids give the headers of items that have none.</summary>
        public DialogResult ShowDialog(List<gvColumnItem> cis, params DataGridView[] gvs)
        {
            Text = Txts.Common.ColumnSet;
            clmVisible.HeaderText = Txts.Common.Visible;
            clmHeader.HeaderText = Txts.Common.Column;
            clmWidth.HeaderText = Txts.Common.Width;
            clmFormat.HeaderText = Txts.Common.Format;
            btnUp.Text = Txts.Common.Up;
            btnDown.Text = Txts.Common.Down;
            btnOK.Text = Txts.Common.Ok;
            btnCancel.Text = Txts.Common.Cancel;

            items = cis;
            gv.Rows.Clear();
            foreach (gvColumnItem ci in cis)
            {
                string header = ci.header;
                // Tries the grids in turn until one gives a header. A grid whose column has an
                // empty HeaderText does not stop the search, and each try relinks clm, so clm ends
                // on the last grid tried.
                for (int i = 0; i < gvs.Length && string.IsNullOrEmpty(header); i++)
                {
                    ci.LinkColumn(gvs[i]);
                    if (ci.clm != null) header = ci.clm.HeaderText;
                }
                // Falls back to clm_name when no header is found, and flattens multi-line headers:
                // "Area\n[min]" shows as "Area [min]".
                int r = gv.Rows.Add(ci.visible, string.IsNullOrEmpty(header) ? ci.clm_name : header.Replace("\n", " "), ci.width, ci.format);
                // The Tag carries the item with its row, so moving rows also moves the items.
                gv.Rows[r].Tag = ci;
            }
            return ShowDialog();
        }

        private void btnMove_Click(object sender, EventArgs e)
        {
            // EndEdit commits a pending cell edit before the row is taken out, so the typed value
            // is not lost.
            if (gv.CurrentRow == null) return;
            gv.EndEdit();
            int r = gv.CurrentRow.Index, to = sender == btnUp ? r - 1 : r + 1;
            // Stops at the edges: Up on row 0 gives to = -1 and does nothing, and Down on the last
            // row gives to = RowCount.
            if (to < 0 || to >= gv.RowCount) return;
            DataGridViewRow row = gv.Rows[r];
            // The same row object is removed and put back, so its cell values and Tag go with it.
            gv.Rows.RemoveAt(r);
            gv.Rows.Insert(to, row);
            // Moves the current cell to the moved row, so repeated clicks keep moving that same
            // row.
            gv.CurrentCell = gv.Rows[to].Cells[clmHeader.Index];
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            gv.EndEdit();
            // Refilling the list in row order makes its order match the dialog; the items are the
            // same instances and are changed in place.
            items.Clear();
            foreach (DataGridViewRow row in gv.Rows)
            {
                gvColumnItem ci = row.Tag as gvColumnItem;
                // Convert treats a null cell as false, 0 or "" respectively.
                ci.visible = Convert.ToBoolean(row.Cells[clmVisible.Index].Value);
                ci.width = Convert.ToInt32(row.Cells[clmWidth.Index].Value);
                ci.format = Convert.ToString(row.Cells[clmFormat.Index].Value);
                items.Add(ci);
            }
            // Setting DialogResult closes the modal dialog and makes ShowDialog return OK.
            DialogResult = DialogResult.OK;
        }
    }
}
