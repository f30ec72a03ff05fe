/*
 * Lets the user edit a ReportEdit part through an RptPageUC and an audit check box, with the adopt
 * button placed below them.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Common.MethodUC
{
    /// <summary>The editor of the report settings: the page and whether the audit trail is printed.</summary>
    public class ReportEditUC : mPartUC
    {
        /// <summary>Print the audit trail.</summary>
        public CheckBox cbAudit = new CheckBox();
        RptPageUC page = new RptPageUC();

        public ReportEditUC()
        {
            page.Location = new Point(6, 6);
            cbAudit.Text = Txts.Editors.Audit;
            cbAudit.AutoSize = true;
            // Controls are stacked from the page editor's bounds, and the whole control is at
            // least 400 pixels wide.
            cbAudit.Location = new Point(12, page.Bottom + 8);
            btnAdopt.Location = new Point(12, cbAudit.Bottom + 12);
            Controls.AddRange(new Control[] { page, cbAudit });
            Size = new Size(Math.Max(400, page.Right + 6), btnAdopt.Bottom + 6);
            part = new ReportEdit();
        }

        protected override bool Refresh(bool read)
        {
            if (!base.Refresh(read)) return false;
            ReportEdit re = part as ReportEdit;
            if (read)
            {
                // The part's settings are copied into the editor's RptPage before it shows them.
                page.rptPage.From(re.Page);
                page.Refresh(true);
                cbAudit.Checked = re.Audit;
                return true;
            }
            // The editor's values are copied back even when its check fails, and that result is
            // what Refresh returns.
            bool ok = page.Refresh(false);
            re.Page.From(page.rptPage);
            re.Audit = cbAudit.Checked;
            return ok;
        }
    }
}
