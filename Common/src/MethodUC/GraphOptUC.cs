using System;
using System.Windows.Forms;

namespace Common.MethodUC
{
    /// <summary>The editor of the display options.</summary>
    public class GraphOptUC : mPartUC
    {
        protected Label lbChromColor = new Label();
        protected Panel pnlForeColor = new Panel();

        protected override bool Refresh(bool read)
        {
            throw new NotImplementedException();
        }
    }
}
