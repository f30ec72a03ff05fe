/*
 * Panel for a Channel that shows the acquisition frequency and lets the user edit the detector
 * unit, committing it through the channel.
 */
using System;
using System.Windows.Forms;

namespace Solvaro
{
    partial class ChannelUC : UserControl
    {
        Channel channel;

        public ChannelUC(Channel channel)
        {
            InitializeComponent();

            this.channel = channel;
        }

        /// <summary>
        /// Storing and then reloading leaves the textbox equal to the stored unit and Adopt
        /// disabled again.
        /// </summary>
        private void btnAdopt_Click(object sender, EventArgs e)
        {
            channel.DisplayMethodRefresh(false);
            channel.DisplayMethodRefresh(true);
        }

        private void tbDetectorUnit_KeyUp(object sender, KeyEventArgs e)
        {
            // Adopt is enabled while the typed unit differs from the stored one.
            btnAdopt.Enabled = tbDetectorUnit.Text != channel.DetectorUnit;
        }
    }
}
