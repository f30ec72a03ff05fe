using System;
using System.Windows.Forms;

namespace Common
{
    /// <summary>The tool-strip label that shows the software's mark.</summary>
    public class MyToolLabel : ToolStripLabel
    {
        /// <summary>True while this label sits on that strip of that form.</summary>
        public bool IsValid(Form owner, ToolStrip strip)
        {
            throw new NotImplementedException();
        }
    }
}
