using System;
using System.Drawing.Printing;
using System.Windows.Forms;

namespace Common
{
    /// <summary>The page set-up dialog that prints a job through the given callbacks.</summary>
    public class PagePrintFm : Form
    {
        public RptPage Page = new RptPage();

        public DialogResult ShowDialog(PrintEventHandler beginPrint, PrintPageEventHandler printPage)
        {
            throw new NotImplementedException();
        }
    }
}
