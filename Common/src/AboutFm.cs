using System;
using System.Windows.Forms;

namespace Common
{
    /// <summary>The About dialog, with a tab showing a device example.</summary>
    public class AboutFm : Form
    {
        public void Hide_tpDevExample()
        {
            throw new NotImplementedException();
        }

        public DialogResult ShowDialog(string title, string description)
        {
            throw new NotImplementedException();
        }
    }
}
