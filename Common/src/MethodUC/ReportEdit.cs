namespace Common.MethodUC
{
    /// <summary>The report settings of a method.</summary>
    public class ReportEdit : mPart
    {
        public RptPage Page = new RptPage();
        public bool Audit;
    }
}
