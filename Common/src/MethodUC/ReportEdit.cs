/*
 * Stores a method's report page settings and audit flag, comparing, copying and saving them after
 * the mPart base data. Storage writes a version tag 0 before the page and flag; Read skips both
 * for any other tag, keeping the current values.
 */
using System.IO;

namespace Common.MethodUC
{
    /// <summary>The report settings of a method.</summary>
    public class ReportEdit : mPart
    {
        public RptPage Page = new RptPage();
        /// <summary>The audit trail (archives) is printed with the report (ReportEditUC.cbAudit).</summary>
        public bool Audit;

        public override bool Identical(mPart part)
        {
            ReportEdit re = part as ReportEdit;
            return base.Identical(part) && Page.Identical(re.Page) && Audit == re.Audit;
        }

        public override void From(mPart part)
        {
            base.From(part);
            ReportEdit re = part as ReportEdit;
            // Page is copied field by field into this part's own RptPage, not replaced.
            Page.From(re.Page);
            Audit = re.Audit;
        }

        public override void Read(BinaryReader br)
        {
            base.Read(br);
            switch (br.ReadInt32())
            {
                case 0:
                    Page.Read(br);
                    Audit = br.ReadBoolean();
                    break;
            }
        }

        public override void Write(BinaryWriter bw)
        {
            base.Write(bw);
            bw.Write(0);
            Page.Write(bw);
            bw.Write(Audit);
        }
    }
}
