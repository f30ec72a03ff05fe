/*
 * Edits the chromatogram colour, the first entry of a GraphOpt part's Colors, through a clickable
 * swatch panel; Refresh copies that colour from the part into the swatch when reading and back
 * when writing, only after the base refresh succeeds.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Common.MethodUC
{
    /// <summary>The editor of the display options: the chromatogram's colour (the first of Colors); a click on it picks another.</summary>
    public class GraphOptUC : mPartUC
    {
        protected Label lbChromColor = new Label();
        protected Panel pnlForeColor = new Panel();
        /// <summary>
        /// Created on the first click of the swatch and reused afterwards.
        /// </summary>
        ColorDialog dlgColor;

        public GraphOptUC()
        {
            lbChromColor.Text = Txts.Editors.ChromColor;
            lbChromColor.SetBounds(20, 22, 80, 20);
            pnlForeColor.SetBounds(110, 18, 60, 24);
            pnlForeColor.BorderStyle = BorderStyle.FixedSingle;
            pnlForeColor.Cursor = Cursors.Hand;
            pnlForeColor.Click += delegate
            {
                if (dlgColor == null) dlgColor = new ColorDialog();
                // The dialog opens on the swatch's current colour; a cancelled dialog leaves the
                // swatch unchanged.
                dlgColor.Color = pnlForeColor.BackColor;
                if (dlgColor.ShowDialog() == DialogResult.OK) pnlForeColor.BackColor = dlgColor.Color;
            };
            btnAdopt.Location = new Point(20, 60);
            Controls.AddRange(new Control[] { lbChromColor, pnlForeColor });
            part = new GraphOpt();
        }

        protected override bool Refresh(bool read)
        {
            if (!base.Refresh(read)) return false;
            Color[] cs = (part as GraphOpt).Colors;
            // With an empty Colors array the swatch shows this control's ForeColor, and writing
            // stores nothing because there is no slot.
            if (read) pnlForeColor.BackColor = cs.Length > 0 ? cs[0] : ForeColor;
            else if (cs.Length > 0) cs[0] = pnlForeColor.BackColor;
            return true;
        }
    }
}
