using System;
using System.Drawing;
using Common.MethodUC;

namespace Common.Data
{
    public partial class Archive
    {
        /// <summary>Prepares the printing of this archive with the report settings.</summary>
        public void Init(ReportEdit rptEdit)
        {
            throw new NotImplementedException();
        }

        /// <summary>Draws this archive's audit block and moves ytop below it.</summary>
        public void Print(Graphics g, Rectangle margin, ref float ytop)
        {
            throw new NotImplementedException();
        }
    }
}
