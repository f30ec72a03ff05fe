/*
 * Wraps a DisPicBox holding a U20Dis, with a label for noise and drift docked at the top. The U20
 * methods hand straight to the display's item list and then invalidate the box so it repaints. The
 * getters read the list back with as-casts, which give null for items that are not U20. The label
 * shows only while lbNoiseDrift_CanShow is set and its text is not empty.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Common.Data;
using Common.Display;

namespace Common
{
    /// <summary>The chromatogram viewer: a U20Dis in picbox, and the noise and drift label above it.</summary>
    public class DisU20UC : UserControl
    {
        public DisPicBox picbox = new DisPicBox { dis = new U20Dis() };
        public Label lbNoiseDrift = new Label();
        /// <summary>The noise and drift label may be shown.</summary>
        public bool lbNoiseDrift_CanShow;

        public DisU20UC()
        {
            picbox.Dock = DockStyle.Fill;
            lbNoiseDrift.Dock = DockStyle.Top;
            lbNoiseDrift.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            lbNoiseDrift.Visible = false;
            // Visibility is judged only when the text changes, so setting lbNoiseDrift_CanShow
            // alone takes effect at the next text change.
            lbNoiseDrift.TextChanged += (s, e) => lbNoiseDrift.Visible = lbNoiseDrift_CanShow && lbNoiseDrift.Text != "";
            Controls.Add(picbox);
            Controls.Add(lbNoiseDrift);
        }

        public U20 CurU20 { get { return picbox.dis.Current as U20; } }
        /// <summary>
        /// A new array on each call, in list order from index 0.
        /// </summary>
        public U20[] AllU20s { get { return Enumerable.Range(0, ListCount).Select(RetU20).ToArray(); } }
        public int ListCount { get { return picbox.dis.Count; } }

        public U20 RetU20(int index)
        {
            return picbox.dis[index] as U20;
        }

        public void AppendU20(params U20[] u20s)
        {
            // A null array is ignored; each item is added to the display in the order given.
            if (u20s == null) return;
            foreach (U20 u20 in u20s) picbox.dis.AddItem(u20);
            picbox.Invalidate();
        }

        public void DeleteU20(U20 u20)
        {
            picbox.dis.RemoveItem(u20);
            picbox.Invalidate();
        }

        public void ClearU20s()
        {
            picbox.dis.ClearItems();
            picbox.Invalidate();
        }

        /// <summary>Shows the signal of u20 in unit (null: its own detector unit).</summary>
        public void SetSignal(U20 u20, string unit)
        {
            // An explicit unit wins; with null the current u20's detector unit is used, and with
            // both null the unit is empty.
            picbox.dis.yUnit = unit ?? (u20 == null ? "" : u20.detector_unit);
            picbox.Invalidate();
        }
    }
}
