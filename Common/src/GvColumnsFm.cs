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

        public gvColumnItem Clone()
        {
            throw new NotImplementedException();
        }

        public void LinkColumn(DataGridView gv)
        {
            throw new NotImplementedException();
        }

        public void Read(BinaryReader br)
        {
            throw new NotImplementedException();
        }

        public void Write(BinaryWriter bw)
        {
            throw new NotImplementedException();
        }
    }

    /// <summary>The dialog that edits the visibility, order, width and format of grid columns.</summary>
    public class GvColumnsFm : Form
    {
        public DialogResult ShowDialog(DataGridView gv)
        {
            throw new NotImplementedException();
        }

        public DialogResult ShowDialog(List<gvColumnItem> cis, params DataGridView[] gvs)
        {
            throw new NotImplementedException();
        }
    }
}
