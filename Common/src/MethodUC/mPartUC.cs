using System;
using System.Drawing;
using System.Windows.Forms;

namespace Common.MethodUC
{
    /// <summary>
    /// The editor of one method part. ShowPart keeps the given part as ptFmMtd and edits a copy in
    /// part; Adopt writes the controls back and raises OnAdopt once OnCanWrite allows it.
    /// </summary>
    public class mPartUC : UserControl
    {
        /// <summary>Enabled while there are edits not yet adopted.</summary>
        public Button btnAdopt = new Button();
        /// <summary>The copy being edited.</summary>
        protected mPart part;
        /// <summary>The part from the method.</summary>
        protected mPart ptFmMtd;

        /// <summary>Asked before adopting; the reply object[]{bool} decides.</summary>
        public event MyHandler OnCanWrite;
        /// <summary>Raised after the edits were adopted into the part.</summary>
        public event MyHandler OnAdopt;

        public mPartUC()
        {
            btnAdopt.Text = Txts.Editors.Adopt;
            btnAdopt.Size = new Size(88, 28);
            btnAdopt.Enabled = false;
            btnAdopt.Click += btnAdopt_Click;
            Controls.Add(btnAdopt);
        }

        public void ShowPart(mPart p)
        {
            ptFmMtd = p;
            if (part == null || part.GetType() != p.GetType()) part = (mPart)Activator.CreateInstance(p.GetType());
            part.From(p);
            Refresh(true);
            btnAdopt.Enabled = false;
        }

        /// <summary>Enables btnAdopt when the controls differ from the part.</summary>
        public void RefreshAdopt()
        {
            btnAdopt.Enabled = ptFmMtd != null && (!ReadControls() || !part.Identical(ptFmMtd));
        }

        /// <summary>The part with the controls written over it; false when a value is refused.</summary>
        bool ReadControls()
        {
            part.From(ptFmMtd);
            try { return Refresh(false); }
            catch { return false; }
        }

        void btnAdopt_Click(object sender, EventArgs e)
        {
            if (ptFmMtd == null) return;
            object[] reply = OnCanWrite == null ? null : OnCanWrite(this);
            if (reply != null && reply.Length > 0 && reply[0] is bool && !(bool)reply[0])
            {
                // Refused: the controls show the part again.
                ShowPart(ptFmMtd);
                return;
            }
            if (!ReadControls()) return;
            ptFmMtd.From(part);
            ptFmMtd.AdoptChanged = true;
            ShowPart(ptFmMtd);
            if (OnAdopt != null) OnAdopt(this);
        }

        /// <summary>read: part to the controls; otherwise the controls to part. False when a value is invalid.</summary>
        protected virtual bool Refresh(bool read)
        {
            return part != null;
        }

        /// <summary>
        /// The number in a cell: the value it was given, or the text typed into it. Text that is no
        /// number marks the cell and leaves v as it is.
        /// </summary>
        protected static bool Num(DataGridViewCell cell, ref float v)
        {
            object o = cell.Value;
            float f;
            bool ok = o is float || float.TryParse(Convert.ToString(o).Trim(), out f);
            cell.ErrorText = ok ? "" : Txts.Editors.NotNumber;
            if (ok) v = o is float ? (float)o : float.Parse(Convert.ToString(o).Trim());
            return ok;
        }

        /// <summary>A grid of the editors' style: no row headers to resize, whole columns.</summary>
        protected static DataGridView Grid(DataGridView gv, params DataGridViewColumn[] clms)
        {
            gv.BackgroundColor = Color.White;
            gv.AllowUserToResizeRows = false;
            gv.RowHeadersWidth = 30;
            gv.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            foreach (DataGridViewColumn clm in clms) clm.SortMode = DataGridViewColumnSortMode.NotSortable;
            gv.Columns.AddRange(clms);
            return gv;
        }

        /// <summary>A column of the editors' grids: name, header, width and cell format.</summary>
        protected static T Clm<T>(string name, string header, int width, string format = "") where T : DataGridViewColumn, new()
        {
            T clm = new T { Name = name, HeaderText = header, Width = width };
            if (!string.IsNullOrEmpty(format))
            {
                clm.DefaultCellStyle.Format = format;
                clm.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
            }
            return clm;
        }

        /// <summary>An item-value grid: one row per item, the value cell as given (text when null).</summary>
        protected static void Items(DataGridView gv, params object[] itemCells)
        {
            Grid(gv, Clm<DataGridViewTextBoxColumn>("clmItem", Txts.ReportEdit.Item, 160),
                Clm<DataGridViewTextBoxColumn>("clmValue", Txts.ReportEdit.Value, 140));
            gv.Columns[0].ReadOnly = true;
            gv.AllowUserToAddRows = gv.AllowUserToDeleteRows = false;
            for (int i = 0; i < itemCells.Length; i += 2)
            {
                DataGridViewRow row = gv.Rows[gv.Rows.Add(itemCells[i])];
                if (itemCells[i + 1] != null) row.Cells[1] = (DataGridViewCell)itemCells[i + 1];
            }
        }

        /// <summary>A drop-down cell offering the texts of a comma list.</summary>
        protected static DataGridViewComboBoxCell Choice(string list)
        {
            DataGridViewComboBoxCell c = new DataGridViewComboBoxCell();
            c.Items.AddRange(list.Split(','));
            return c;
        }

        /// <summary>The index of a drop-down cell's text in its list (0 when none).</summary>
        protected static int Index(DataGridViewCell cell, string list)
        {
            return Math.Max(0, Array.IndexOf(list.Split(','), Convert.ToString(cell.Value)));
        }

        /// <summary>The text at index in a comma list.</summary>
        protected static string ListText(string list, int index)
        {
            string[] ts = list.Split(',');
            return ts[index >= 0 && index < ts.Length ? index : 0];
        }
    }
}
