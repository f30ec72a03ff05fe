using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using Common.Data;
using U2000.analysis;

namespace Common.Display
{
    /// <summary>
    /// The display of chromatograms: each one's signal against minutes in its colour, the current
    /// one on top with its result peaks (baselines, apex marks, names), and the auxiliary curves.
    /// The range of the current chromatogram is kept in its TempToSave.
    /// </summary>
    public class U20Dis : ListDis
    {
        /// <summary>How auxiliary curves are drawn: 0 not at all, otherwise each scaled to its own maximum over the plot height.</summary>
        public int auxStyle = 1;

        public U20Dis()
        {
            xUnit = "min";
        }

        U20 At(int i)
        {
            return (U20)items[i];
        }

        /// <summary>The signal drawn: the smoothed one once the chromatogram is analysed.</summary>
        static List<float> Signal(U20 u)
        {
            return u.analyse.smooth.Count > 0 ? u.analyse.smooth : u.ordinate_values;
        }

        /// <summary>Gray for a background; a chromatogram drawn with its own method's options takes their colour, others keep theirs.</summary>
        public override Color ItemColor(int index)
        {
            U20 u = At(index);
            return u.IsBkGnd ? Color.Gray : u.MultiColor.A != 0 && opt != u.method.GraphOpt ? u.MultiColor : Palette(index);
        }

        protected override string ItemName(object item)
        {
            return (item as U20).name ?? "";
        }

        protected override void Adding(int index)
        {
            if (At(index).MultiColor.A == 0) At(index).MultiColor = Palette(index);
        }

        protected override void Selected(object item)
        {
            DisLg lg = (item as U20).TempToSave;
            if (lg == null) return;
            disChain.Reset();
            disChain.Push(lg.Clone());
        }

        protected override void Closing(object item)
        {
            U20 u = item as U20;
            if (u.TempToSave == null) u.TempToSave = Resolve(disChain.Current);
        }

        protected override void RangeChanged()
        {
            if (Current != null) (Current as U20).TempToSave = Resolve(disChain.Current);
        }

        protected override DisLg DataRange()
        {
            DisLg lg = null;
            foreach (int i in Shown())
            {
                List<float> v = Signal(At(i));
                float f60 = At(i).analyse.Freq60;
                if (v.Count == 0 || f60 <= 0) continue;
                if (lg == null) lg = new DisLg(false) { yFrom = float.MaxValue, yTo = float.MinValue };
                lg.xTo = Math.Max(lg.xTo, (v.Count - 1) / f60);
                for (int n = 0; n < v.Count; n++)
                {
                    if (v[n] < lg.yFrom) lg.yFrom = v[n];
                    if (v[n] > lg.yTo) lg.yTo = v[n];
                }
            }
            return lg == null || lg.yFrom > lg.yTo ? null : lg;
        }

        protected override void AddKey(List<double> key)
        {
            base.AddKey(key);
            key.Add(auxStyle);
            key.Add(opt != null && opt.AuxiCurrent ? 1 : 0);
            for (int i = 0; i < items.Count; i++)
            {
                U20 u = At(i);
                key.Add(Signal(u).Count);
                key.Add(u.RltPeaks.Count);
                foreach (peak pk in u.RltPeaks.ToArray())
                    key.Add(pk.PeakNumber + pk.LeftFoot * 3.0 + pk.RightFoot * 7.0 + (pk.name ?? "").GetHashCode());
                foreach (ShowCurve sc in u.scAuxis.ToArray()) key.Add(sc.values.Count);
            }
        }

        protected override void DrawItem(Graphics g, int i, bool current)
        {
            U20 u = At(i);
            float f60 = u.analyse.Freq60;
            if (f60 <= 0) return;
            Color c = ItemColor(i);
            List<float> v = Signal(u);
            using (Pen pen = new Pen(c, current ? 2 : 1))
                Lines(g, pen, Math.Max(0, (int)(range.xFrom * f60) - 1), Math.Min(v.Count - 1, (int)Math.Ceiling(range.xTo * f60) + 1),
                    n => ToPixel(n / f60, v[n]));
            if (auxStyle != 0 && (current || opt == null || !opt.AuxiCurrent)) DrawAuxis(g, u, f60, c);
            if (current) DrawPeaks(g, u, f60);
        }

        void DrawAuxis(Graphics g, U20 u, float f60, Color c)
        {
            using (Pen pen = new Pen(c) { DashStyle = DashStyle.Dash })
            using (SolidBrush brush = new SolidBrush(c))
                foreach (ShowCurve sc in u.scAuxis.ToArray())
                {
                    int n = Math.Min(sc.auxNs.Count, sc.values.Count);
                    if (n == 0 || sc.maxV <= 0) continue;
                    Func<int, PointF> at = k => new PointF(ToPixel(sc.auxNs[k] / f60, 0).X, plot.Bottom - sc.values[k] / sc.maxV * plot.Height);
                    Lines(g, pen, 0, n - 1, at);
                    string s = sc.name + " " + sc.unit;
                    PointF p = at(n - 1);
                    g.DrawString(s, font, brush, p.X - g.MeasureString(s, font).Width, p.Y);
                }
        }

        void DrawPeaks(Graphics g, U20 u, float f60)
        {
            foreach (peak pk in u.RltPeaks.ToArray())
            {
                if (pk.PeakNumber < 0) continue;
                float[] bv = pk.BaselineValues;
                if (bv != null && bv.Length > 0)
                {
                    // The baseline from foot to foot, and the drop lines from it to the signal.
                    PointF a = ToPixel(pk.LeftFoot / f60, bv[0]), b = ToPixel((pk.LeftFoot + bv.Length - 1) / f60, bv[bv.Length - 1]);
                    g.DrawLine(Pens.Black, a, b);
                    g.DrawLine(Pens.Black, a, ToPixel(pk.LeftFootPoint.X, pk.LeftFootPoint.Y));
                    g.DrawLine(Pens.Black, b, ToPixel(pk.RightFootPoint.X, pk.RightFootPoint.Y));
                }
                // The mark and name stand above a positive apex and below a negative one.
                PointF t = ToPixel(pk.PeakPoint.X, pk.PeakPoint.Y);
                float s = pk.Positive ? -1 : 1;
                g.DrawLine(Pens.Black, t.X, t.Y + s * 3, t.X, t.Y + s * 10);
                if (string.IsNullOrEmpty(pk.name)) continue;
                SizeF sz = g.MeasureString(pk.name, font);
                g.DrawString(pk.name, font, Brushes.Black, t.X - sz.Width / 2, pk.Positive ? t.Y - 10 - sz.Height : t.Y + 10);
            }
        }
    }
}
