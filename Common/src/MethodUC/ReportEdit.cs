using System.Drawing;

namespace Common.MethodUC
{
    /// <summary>The report settings of a method.</summary>
    public class ReportEdit : mPart
    {
        public RptPage Page = new RptPage();
        /// <summary>The blocks of the sample report.</summary>
        public bool ExpInfo = true, InsConfig = true, ShowGraph = true, Result = true, Audit;
        /// <summary>The graph shows the range kept for the file (TempToSave) rather than the whole run.</summary>
        public bool DisLgCur;
        /// <summary>The graph's width and height in percent of the printable area.</summary>
        public SizeF GraphSize = new SizeF(80, 20);
    }
}
