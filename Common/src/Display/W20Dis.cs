/*
 * A ListDis for W20 wavelength scans, with nanometres on the x axis. It fills in the base
 * display's hooks. Adding gives a scan without a colour one from the palette, and DataRange spans
 * the shown scans. AddKey adds each scan's absorbance list to the key, and DrawItem draws one scan
 * as connected lines. Every item is cast to W20, so only W20 items may be added.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using Common.Data;

namespace Common.Display
{
    /// <summary>The display of wavelength scans: each one's absorbance against the wavelength, in its colour, the current one on top.</summary>
    public class W20Dis : ListDis
    {
        public W20Dis()
        {
            xUnit = "nm";
        }

        W20 At(int i)
        {
            return (W20)items[i];
        }

        public override Color ItemColor(int index)
        {
            W20 w = At(index);
            // A background scan is always gray; otherwise its own colour is used when its alpha is
            // non-zero, and the palette colour for its index otherwise.
            return w.IsBkGnd ? Color.Gray : w.MultiColor.A != 0 ? w.MultiColor : Palette(index);
        }

        protected override string ItemName(object item)
        {
            return (item as W20).name ?? "";
        }

        protected override void Adding(int index)
        {
            // The palette colour is stored on the scan once, so it keeps that colour if its index
            // later changes.
            if (At(index).MultiColor.A == 0) At(index).MultiColor = Palette(index);
        }

        protected override DisLg DataRange()
        {
            // Stays null when no shown scan has a point, which the base display has to accept.
            DisLg lg = null;
            foreach (int i in Shown())
            {
                List<float> x = At(i).waves, y = At(i).absorbs;
                // Points pair up only to the shorter of the two lists.
                for (int n = 0; n < Math.Min(x.Count, y.Count); n++)
                {
                    // NaN absorbances are skipped, so a gap never stretches the range; wavelengths
                    // are not checked.
                    if (float.IsNaN(y[n])) continue;
                    // The first valid point seeds all four bounds, and later points only widen
                    // them.
                    if (lg == null) lg = new DisLg(false) { xFrom = x[n], xTo = x[n], yFrom = y[n], yTo = y[n] };
                    lg.xFrom = Math.Min(lg.xFrom, x[n]);
                    lg.xTo = Math.Max(lg.xTo, x[n]);
                    lg.yFrom = Math.Min(lg.yFrom, y[n]);
                    lg.yTo = Math.Max(lg.yTo, y[n]);
                }
            }
            return lg;
        }

        protected override void AddKey(List<double> key)
        {
            base.AddKey(key);
            for (int i = 0; i < items.Count; i++)
            {
                List<float> y = At(i).absorbs;
                // Absorbances made anew for another sensor are another list.
                key.Add(y.Count);
                // List<float> keeps object's hash code, so this value follows the list object
                // rather than its contents; together with the count it marks a swapped or resized
                // list.
                key.Add(y.GetHashCode());
            }
        }

        protected override void DrawItem(Graphics g, int i, bool current)
        {
            List<float> x = At(i).waves, y = At(i).absorbs;
            using (Pen pen = new Pen(ItemColor(i), current ? 2 : 1))
                Lines(g, pen, 0, Math.Min(x.Count, y.Count) - 1, n => ToPixel(x[n], y[n]));
        }
    }
}
