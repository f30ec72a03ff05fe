using System.Windows.Forms;

namespace U2000on
{
    /// <summary>
    /// The instrument configuration dialog: binds the loaded plug-in controls (MainFm.Ctrls) to
    /// instrument 1 or 2 (MainFm.CCIs) and opens each product's connection dialog.
    /// </summary>
    public class InsConfigFm : Form
    {
    }
}
