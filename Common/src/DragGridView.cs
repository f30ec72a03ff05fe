/*
 * A DataGridView whose rows move by dragging. A left press records the row under the mouse. Moving
 * onto another row starts a drag of the recorded row. Dropping it on a row of this grid removes it
 * and inserts it at that row's index.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Common
{
    /// <summary>A grid whose rows can be dragged to another place with the left mouse button.</summary>
    public class DragGridView : DataGridView
    {
        int dragRow = -1;

        public DragGridView()
        {
            AllowDrop = true;
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            // Other buttons, or a press off any row, store -1 and so allow no drag.
            dragRow = e.Button == MouseButtons.Left ? HitTest(e.X, e.Y).RowIndex : -1;
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            // The drag begins only once the mouse leaves the pressed row, so an ordinary click or
            // a selection inside one row stays as it is.
            if (e.Button == MouseButtons.Left && dragRow >= 0 && HitTest(e.X, e.Y).RowIndex != dragRow)
                DoDragDrop(Rows[dragRow], DragDropEffects.Move);
        }

        protected override void OnDragOver(DragEventArgs e)
        {
            base.OnDragOver(e);
            // Only a dragged DataGridViewRow is accepted, as a move.
            e.Effect = e.Data.GetDataPresent(typeof(DataGridViewRow)) ? DragDropEffects.Move : DragDropEffects.None;
        }

        protected override void OnDragDrop(DragEventArgs e)
        {
            base.OnDragDrop(e);
            DataGridViewRow row = e.Data.GetData(typeof(DataGridViewRow)) as DataGridViewRow;
            // Drop coordinates are screen points, so they are turned into client points before the
            // hit test.
            Point p = PointToClient(new Point(e.X, e.Y));
            int to = HitTest(p.X, p.Y).RowIndex;
            // Rows from another grid, drops off the rows, and drops onto the row itself are
            // ignored.
            if (row == null || row.DataGridView != this || to < 0 || to == row.Index) return;
            Rows.Remove(row);
            // The index is used after removal: in rows 0 to 4, row 1 dropped on row 3 ends at
            // index 3, after the old row 3, while row 3 dropped on row 1 ends before it.
            Rows.Insert(to, row);
            // The recorded row is cleared only after a completed move.
            dragRow = -1;
        }
    }
}
