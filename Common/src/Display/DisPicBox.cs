/*
 * A PictureBox that hands its painting and mouse input to a ListDis. Each paint passes the box's
 * Font and client rectangle to the display. Each mouse handler calls the display and repaints only
 * when the display returns true. dis must be set before the box first paints or takes input.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Common.Display
{
    /// <summary>The picture box a display draws into; the mouse zooms and selects through it.</summary>
    public class DisPicBox : PictureBox
    {
        public ListDis dis;

        public DisPicBox()
        {
            BackColor = Color.White;
            // Double buffering with all painting in WM_PAINT avoids flicker, and ResizeRedraw
            // repaints the whole box on every resize.
            SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint | ControlStyles.ResizeRedraw, true);
        }

        protected override void OnPaint(PaintEventArgs pe)
        {
            base.OnPaint(pe);
            // The font is handed over on every paint, so a change of the box's Font shows at the
            // next repaint.
            dis.font = Font;
            dis.Paint(pe.Graphics, ClientRectangle);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            if (dis.MouseDown(e)) Invalidate();
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (dis.MouseMove(e)) Invalidate();
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            if (dis.MouseUp(e)) Invalidate();
        }

        protected override void OnDoubleClick(EventArgs e)
        {
            base.OnDoubleClick(e);
            if (dis.DoubleClick()) Invalidate();
        }
    }
}
