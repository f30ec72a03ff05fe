/*
 * Maps the trigger style to three radio buttons and back. Any button click at once writes the
 * selection into the Manage's method data.
 */
using System;
using System.Windows.Forms;

namespace Solvaro
{
    internal partial class ManageUC : UserControl
    {
        public ManageUC( Manage manage )
        {
            InitializeComponent();
            this.manage = manage;
        }
        public void Show( int style )
        {
            // Any value other than 0 or 1 selects start-stop, for example 7.
            if ( style == 0 ) rbsmOnlyStart.Checked = true;
            else if ( style == 1 ) rbsmStartStart.Checked = true;
            else rbsmStartStop.Checked = true;
        }

        public int GetStyle()
        {
            // If no button is checked, the result falls through to 2.
            if ( rbsmOnlyStart.Checked ) return 0;
            else if ( rbsmStartStart.Checked ) return 1;
            else return 2; //rbsmStartStop
        }

        private void rbsmOnlyStart_Click(object sender, EventArgs e)
        {
            manage.DisplayMethodRefresh( false );
        }
    }
}
