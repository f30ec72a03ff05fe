using System;
using System.Drawing;
using System.Windows.Forms;

namespace Common
{
    /// <summary>The tool-strip label that shows the software's mark.</summary>
    public class MyToolLabel : ToolStripLabel
    {
        public MyToolLabel()
        {
            // The mark: the software's name, drawn as the label's image.
            Bitmap mark = new Bitmap(200, 53);
            using (Graphics g = Graphics.FromImage(mark))
            using (Font font = new Font(FontFamily.GenericSansSerif, 20, FontStyle.Bold))
                g.DrawString(U2000.gbl.SoftName, font, Brushes.SteelBlue, new RectangleF(0, 0, 200, 53),
                    new StringFormat { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center });
            Image = mark;
        }

        /// <summary>True while this label sits on that strip of that form.</summary>
        public bool IsValid(Form owner, ToolStrip strip)
        {
            return Owner == strip && strip.FindForm() == owner;
        }
    }
}
