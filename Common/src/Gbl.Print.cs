using System.Windows.Forms;

namespace Common
{
    public static partial class Gbl
    {
        /// <summary>The shared printer choice.</summary>
        public static PrintDialog dlgPrint = new PrintDialog();
        /// <summary>The page set-up and print dialog.</summary>
        public static PagePrintFm dlgPagePrint = new PagePrintFm();
    }
}
