using System;
using System.Windows.Forms;

namespace Common
{
    /// <summary>The editor of a report's page settings.</summary>
    public class RptPageUC : UserControl
    {
        public RptPage rptPage = new RptPage();

        /// <summary>Prepares the list of paper sizes.</summary>
        public static void InitPaperSize()
        {
            throw new NotImplementedException();
        }

        /// <summary>read: rptPage to the controls; otherwise the controls to rptPage.</summary>
        public bool Refresh(bool read)
        {
            throw new NotImplementedException();
        }
    }
}
