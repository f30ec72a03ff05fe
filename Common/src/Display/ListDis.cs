using System;

namespace Common.Display
{
    /// <summary>A frame display of a list of items, one of them current.</summary>
    public class ListDis : FrameDis
    {
        public event SelectionChanged OnSelectionChanged;
        /// <summary>Raised with the item being closed.</summary>
        public event MyHandler OnClosingItem;

        public int CurIndex { get { throw new NotImplementedException(); } }
        public int Count { get { throw new NotImplementedException(); } }

        public void ClearItems()
        {
            throw new NotImplementedException();
        }
    }
}
