using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows.Forms;
using Common.MethodUC;

namespace Common.Display
{
    /// <summary>The current item of a list display changed (current may be null).</summary>
    public delegate void SelectionChanged(object current);

    /// <summary>The drawing of a frame: axes, display range and options.</summary>
    public class FrameDis
    {
        /// <summary>Shows one item at a time rather than all overlaid.</summary>
        public bool Single;
        /// <summary>Forces the next paint to redraw everything.</summary>
        public bool Must;
        public GraphOpt opt;
        public DisChain disChain = new DisChain();
        /// <summary>The units written at the axes.</summary>
        public string xUnit = "", yUnit = "";
        public Font font = Control.DefaultFont;

        /// <summary>The plot area of the last drawing, and the range it shows (never Auto).</summary>
        public RectangleF plot;
        public DisLg range = new DisLg(false);

        // The last drawing is kept in cache and drawn again as long as key, what it was drawn
        // from, stays the same; a zoom rectangle being dragged is drawn over it.
        Bitmap cache;
        List<double> key;
        Point dragFrom, dragTo;
        bool dragging;

        public PointF ToPixel(float x, float y)
        {
            return new PointF(plot.Left + (x - range.xFrom) * plot.Width / (range.xTo - range.xFrom),
                plot.Bottom - (y - range.yFrom) * plot.Height / (range.yTo - range.yFrom));
        }

        public PointF ToValue(float px, float py)
        {
            return new PointF(range.xFrom + (px - plot.Left) * (range.xTo - range.xFrom) / plot.Width,
                range.yFrom + (plot.Bottom - py) * (range.yTo - range.yFrom) / plot.Height);
        }

        /// <summary>The whole range of the data shown (xFrom, xTo, yFrom, yTo); null when there is none.</summary>
        protected virtual DisLg DataRange()
        {
            return null;
        }

        /// <summary>Draws the data inside plot, clipped to it.</summary>
        protected virtual void DrawItems(Graphics g)
        {
        }

        /// <summary>Adds to key what the drawing of the data depends on.</summary>
        protected virtual void AddKey(List<double> key)
        {
        }

        /// <summary>The range shown changed by the mouse.</summary>
        protected virtual void RangeChanged()
        {
        }

        /// <summary>A click that is not a zoom; true when the drawing changes.</summary>
        protected virtual bool Click(Point p)
        {
            return false;
        }

        /// <summary>The range current stands for: the whole data for an Auto range (or null).</summary>
        public DisLg Resolve(DisLg current)
        {
            if (current != null && !current.Auto) return current.Clone();
            DisLg lg = DataRange() ?? new DisLg(false) { xTo = 1, yTo = 1 };
            float h = lg.yTo - lg.yFrom;
            if (h <= 0) h = Math.Max(1, Math.Abs(lg.yFrom));
            lg.yFrom -= h * 0.05f;
            lg.yTo += h * 0.1f; // room for the peak names
            return lg;
        }

        /// <summary>Draws the frame, axes with ticks and labels, and the data into bounds, in range current (null: the whole data).</summary>
        public void Draw(Graphics g, Rectangle bounds, DisLg current)
        {
            range = Resolve(current);
            if (range.xTo <= range.xFrom) range.xTo = range.xFrom + 1;
            if (range.yTo <= range.yFrom) range.yTo = range.yFrom + 1;
            float fh = font.GetHeight(g);
            float left = g.MeasureString("-0000.000", font).Width + 6;
            plot = new RectangleF(bounds.Left + left, bounds.Top + fh + 6,
                Math.Max(10, bounds.Width - left - 12), Math.Max(10, bounds.Height - 3 * fh - 16));
            Ticks(g, range.xFrom, range.xTo, plot.Width / 80, true);
            Ticks(g, range.yFrom, range.yTo, plot.Height / 40, false);
            g.DrawRectangle(Pens.Black, plot.X, plot.Y, plot.Width, plot.Height);
            g.DrawString(yUnit, font, Brushes.Black, bounds.Left + 2, bounds.Top + 2);
            g.DrawString(xUnit, font, Brushes.Black, plot.Right - g.MeasureString(xUnit, font).Width, plot.Bottom + fh + 6);
            GraphicsState gs = g.Save();
            g.SetClip(plot);
            try { DrawItems(g); }
            finally { g.Restore(gs); }
        }

        void Ticks(Graphics g, float from, float to, float count, bool x)
        {
            double raw = (to - from) / Math.Max(2, count), mag = Math.Pow(10, Math.Floor(Math.Log10(raw))), f = raw / mag;
            double step = (f < 1.5 ? 1 : f < 3 ? 2 : f < 7 ? 5 : 10) * mag;
            string fmt = "F" + Math.Max(0, (int)-Math.Floor(Math.Log10(step)));
            for (double v = Math.Ceiling(from / step) * step; v <= to; v += step)
            {
                string s = v.ToString(fmt);
                SizeF sz = g.MeasureString(s, font);
                PointF p = ToPixel((float)v, (float)v);
                if (x)
                {
                    g.DrawLine(Pens.Black, p.X, plot.Bottom, p.X, plot.Bottom + 4);
                    g.DrawString(s, font, Brushes.Black, p.X - sz.Width / 2, plot.Bottom + 4);
                }
                else
                {
                    g.DrawLine(Pens.Black, plot.Left - 4, p.Y, plot.Left, p.Y);
                    g.DrawString(s, font, Brushes.Black, plot.Left - 4 - sz.Width, p.Y - sz.Height / 2);
                }
            }
        }

        /// <summary>
        /// Draws the points at(n0..n1) as one line, thinned to the first, lowest, highest and last
        /// point of each pixel column, so that long runs draw as fast as short ones.
        /// </summary>
        protected void Lines(Graphics g, Pen pen, int n0, int n1, Func<int, PointF> at)
        {
            List<PointF> pts = new List<PointF>();
            int col = int.MinValue;
            PointF lo = PointF.Empty, hi = PointF.Empty, last = PointF.Empty;
            for (int n = n0; n <= n1; n++)
            {
                PointF p = at(n);
                if (float.IsNaN(p.X) || float.IsNaN(p.Y)) continue;
                // Far outside the plot a point is clipped anyway; the graphics cannot take huge coordinates.
                p = new PointF(Math.Max(-1e5f, Math.Min(1e5f, p.X)), Math.Max(-1e5f, Math.Min(1e5f, p.Y)));
                if ((int)p.X == col)
                {
                    if (p.Y < lo.Y) lo = p;
                    if (p.Y > hi.Y) hi = p;
                    last = p;
                    continue;
                }
                if (col != int.MinValue) pts.AddRange(new[] { lo, hi, last });
                col = (int)p.X;
                pts.Add(p);
                lo = hi = last = p;
            }
            if (col != int.MinValue) pts.AddRange(new[] { lo, hi, last });
            if (pts.Count > 1) g.DrawLines(pen, pts.ToArray());
        }

        /// <summary>Paints into a picture box: the drawing is made again only when what it shows changed, or Must is set.</summary>
        public void Paint(Graphics g, Rectangle client)
        {
            if (client.Width < 20 || client.Height < 20) return;
            DisLg cur = disChain.Current;
            List<double> k = new List<double> { client.Width, client.Height, cur.Auto ? 1 : 0, cur.xFrom, cur.xTo,
                cur.yFrom, cur.yTo, Single ? 1 : 0, yUnit.GetHashCode(), font.GetHashCode(), opt == null ? 0 : opt.Offset.X, opt == null ? 0 : opt.Offset.Y };
            AddKey(k);
            if (Must || cache == null || key == null || !k.SequenceEqual(key))
            {
                Must = false;
                key = k;
                if (cache == null || cache.Size != client.Size)
                {
                    if (cache != null) cache.Dispose();
                    cache = new Bitmap(client.Width, client.Height);
                }
                using (Graphics cg = Graphics.FromImage(cache))
                {
                    cg.Clear(Color.White);
                    // Data still being processed in the background may change under the drawing:
                    // it is drawn again at the next paint.
                    try { Draw(cg, new Rectangle(Point.Empty, client.Size), cur); }
                    catch (Exception) { key = null; }
                }
            }
            g.DrawImageUnscaled(cache, client.Location);
            if (dragging)
                using (Pen pen = new Pen(Color.Gray) { DashStyle = DashStyle.Dash })
                    g.DrawRectangle(pen, Rectangle.FromLTRB(Math.Min(dragFrom.X, dragTo.X), Math.Min(dragFrom.Y, dragTo.Y),
                        Math.Max(dragFrom.X, dragTo.X), Math.Max(dragFrom.Y, dragTo.Y)));
        }

        // Left drag: zoom into the rectangle; left click: Click; right click: back one zoom;
        // double click: the whole range. Each returns true when the picture box must repaint.
        public bool MouseDown(MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Left) return false;
            dragging = true;
            dragFrom = dragTo = e.Location;
            return false;
        }

        public bool MouseMove(MouseEventArgs e)
        {
            if (!dragging) return false;
            dragTo = e.Location;
            return true;
        }

        public bool MouseUp(MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                if (!disChain.Back()) return false;
                RangeChanged();
                return true;
            }
            if (!dragging) return false;
            dragging = false;
            dragTo = e.Location;
            if (Math.Abs(dragTo.X - dragFrom.X) < 4 || Math.Abs(dragTo.Y - dragFrom.Y) < 4)
            {
                Click(dragFrom);
                return true;
            }
            PointF a = ToValue(Math.Min(dragFrom.X, dragTo.X), Math.Max(dragFrom.Y, dragTo.Y));
            PointF b = ToValue(Math.Max(dragFrom.X, dragTo.X), Math.Min(dragFrom.Y, dragTo.Y));
            disChain.Push(new DisLg(false) { xFrom = a.X, yFrom = a.Y, xTo = b.X, yTo = b.Y });
            RangeChanged();
            return true;
        }

        public bool DoubleClick()
        {
            disChain.Reset();
            RangeChanged();
            return true;
        }
    }
}
