using System.Collections.Generic;
using System.Drawing;
using Common.MethodUC;

namespace Common.Display
{
    /// <summary>A frame display of a list of items, one of them current.</summary>
    public class ListDis : FrameDis
    {
        public event SelectionChanged OnSelectionChanged;
        /// <summary>Raised with the item being closed.</summary>
        public event MyHandler OnClosingItem;

        protected List<object> items = new List<object>();
        int curIndex = -1;
        // Where the last drawing put each item's name, for a click to select it.
        List<RectangleF> legend = new List<RectangleF>();
        static GraphOpt dftOpt;

        public int CurIndex { get { return curIndex; } }
        public int Count { get { return items.Count; } }
        public object Current { get { return curIndex < 0 ? null : items[curIndex]; } }
        public object this[int index] { get { return items[index]; } }

        /// <summary>Appends an item not yet shown; the first one becomes current.</summary>
        public void AddItem(object item)
        {
            if (item == null || items.Contains(item)) return;
            items.Add(item);
            Adding(items.Count - 1);
            if (curIndex < 0) Select(items.Count - 1);
        }

        public void RemoveItem(object item)
        {
            int i = items.IndexOf(item);
            if (i < 0) return;
            Close(item);
            items.RemoveAt(i);
            if (i < curIndex) curIndex--;
            else if (i == curIndex) Select(System.Math.Min(i, items.Count - 1));
        }

        public void ClearItems()
        {
            foreach (object item in items.ToArray()) Close(item);
            items.Clear();
            disChain.Reset();
            if (curIndex >= 0) Select(-1);
        }

        public void Select(int index)
        {
            curIndex = index;
            if (index >= 0) Selected(items[index]);
            if (OnSelectionChanged != null) OnSelectionChanged(Current);
        }

        void Close(object item)
        {
            Closing(item);
            if (OnClosingItem != null) OnClosingItem(item);
        }

        /// <summary>The item at index was appended.</summary>
        protected virtual void Adding(int index)
        {
        }

        /// <summary>The item became current.</summary>
        protected virtual void Selected(object item)
        {
        }

        /// <summary>The item is about to be closed.</summary>
        protected virtual void Closing(object item)
        {
        }

        protected virtual string ItemName(object item)
        {
            return item.ToString();
        }

        public virtual Color ItemColor(int index)
        {
            return Palette(index);
        }

        /// <summary>The colour of the index-th item in the options (or in the default options).</summary>
        protected Color Palette(int index)
        {
            Color[] cs = (opt ?? (dftOpt = dftOpt ?? new GraphOpt())).Colors;
            return cs.Length == 0 ? Color.Blue : cs[index % cs.Length];
        }

        /// <summary>Draws one item; the current one is drawn last, on top.</summary>
        protected virtual void DrawItem(Graphics g, int index, bool current)
        {
        }

        protected override void DrawItems(Graphics g)
        {
            foreach (int i in Shown())
                if (i != curIndex) DrawAt(g, i, false);
            if (curIndex >= 0) DrawAt(g, curIndex, true);
            DrawLegend(g);
        }

        void DrawAt(Graphics g, int i, bool current)
        {
            // Overlaid items are set apart by the offset of the options, in pixels, one step per item.
            PointF off = opt == null ? PointF.Empty : new PointF(opt.Offset.X * i, -opt.Offset.Y * i);
            g.TranslateTransform(off.X, off.Y);
            DrawItem(g, i, current);
            g.TranslateTransform(-off.X, -off.Y);
        }

        /// <summary>The items drawn: the current one alone when Single.</summary>
        protected IEnumerable<int> Shown()
        {
            for (int i = 0; i < items.Count; i++)
                if (!Single || i == curIndex) yield return i;
        }

        protected override void AddKey(List<double> key)
        {
            key.Add(curIndex);
            for (int i = 0; i < items.Count; i++) key.Add(ItemColor(i).ToArgb());
        }

        /// <summary>Draws the items' names at the top left of the plot, the current one in bold.</summary>
        void DrawLegend(Graphics g)
        {
            legend.Clear();
            float y = plot.Top + 2, h = font.GetHeight(g);
            using (Font bold = new Font(font, FontStyle.Bold))
                for (int i = 0; i < items.Count; i++)
                {
                    string s = ItemName(items[i]);
                    Font f = i == curIndex ? bold : font;
                    RectangleF rc = new RectangleF(plot.Left + 4, y, h + 4 + g.MeasureString(s, f).Width, h);
                    using (SolidBrush b = new SolidBrush(ItemColor(i)))
                        g.FillRectangle(b, rc.X, rc.Y + h / 4, h / 2, h / 2);
                    g.DrawString(s, f, Brushes.Black, rc.X + h / 2 + 4, rc.Y);
                    legend.Add(rc);
                    y += h;
                }
        }

        protected override bool Click(Point p)
        {
            int i = legend.FindIndex(rc => rc.Contains(p));
            if (i < 0 || i >= items.Count || i == curIndex) return false;
            Select(i);
            return true;
        }
    }
}
