using System;
using System.Drawing.Printing;

namespace Common.Data
{
    /// <summary>The print document of the reports; a print is recorded in the audit log.</summary>
    public class MyPrintDoc
    {
        public void Print(RptPage page, PrintEventHandler beginPrint, PrintPageEventHandler printPage, string category, string title, string file)
        {
            throw new NotImplementedException();
        }
    }
}
