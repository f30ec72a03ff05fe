using System;
using System.Drawing.Printing;
using System.IO;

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

    /// <summary>A print job as stored in the audit log, printed again from there.</summary>
    public class asRptPrintTag
    {
        public void Read(BinaryReader br)
        {
            throw new NotImplementedException();
        }

        public void Print(PrinterSettings settings)
        {
            throw new NotImplementedException();
        }
    }
}
