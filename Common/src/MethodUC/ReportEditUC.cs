using System;
using System.Windows.Forms;

namespace Common.MethodUC
{
    /// <summary>The editor of the report settings.</summary>
    public class ReportEditUC : mPartUC
    {
        /// <summary>Print the audit trail.</summary>
        public CheckBox cbAudit = new CheckBox();

        protected override bool Refresh(bool read)
        {
            throw new NotImplementedException();
        }
    }
}
