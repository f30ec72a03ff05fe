/*
 * Settings panel whose buttons forward to the matching Operate command methods. Two always-on
 * timers poll static counters on ComProtocol, and each indicator picture box flips visibility when
 * its counter differs from the value seen at the last tick, making it blink while traffic occurs.
 */
using System;
using System.Windows.Forms;

namespace SzNetCard {
    partial class OperateUC : UserControl {
        private Operate operate;
        /// <summary>
        /// Last counter values seen by the timers, starting at 0.
        /// </summary>
        private int ticks0 = 0;
        private int ticks1 = 0;
        private int ticksa = 0;

        public OperateUC(Operate operate) {
            InitializeComponent();

            this.operate = operate;
            // The last column takes whatever width the other two leave, less a fixed margin.
            clmDB.Width = lvReceive.Width - clmExpress.Width - clmRWC.Width - 26;
            // Items are boxed bytes, which the (byte) unboxing in btnFreqWrite_Click relies on.
            // SelectedIndex 1 preselects 20.
            cbFreqs.Items.Add((byte)10);
            cbFreqs.Items.Add((byte)20);
            cbFreqs.Items.Add((byte)40);
            cbFreqs.Items.Add((byte)50);
            cbFreqs.Items.Add((byte)80);
            cbFreqs.Items.Add((byte)100);
            cbFreqs.SelectedIndex = 1;
        }

        private void btnIdentify_Click(object sender, EventArgs e) {
            lbIdentifyV.Text = "";
            operate.CmdIdentify();
        }
        private void btnFreqRead_Click(object sender, EventArgs e) {
            lbFreqV.Text = "";
            operate.CmdFreqRead();
        }
        private void btnFreqWrite_Click(object sender, EventArgs e) {
            // DropDownList style plus the preset index keep an item always selected, so the
            // unboxing cast has a byte to read.
            byte freq = (byte)cbFreqs.SelectedItem;
            operate.CmdFreqWrite(freq);
        }
        private void btnModeA_Click(object sender, EventArgs e) {
            operate.CmdModeA();
        }
        /// <summary>
        /// Runs every 1000 ms. Several counter changes within one interval still produce a single
        /// flip.
        /// </summary>
        private void tmr_Tick(object sender, EventArgs e) {
            if (ticks0 != ComProtocol.ticks0) {
                ticks0 = ComProtocol.ticks0;
                pb0.Visible = !pb0.Visible;
            }
            if (ticks1 != ComProtocol.ticks1) {
                ticks1 = ComProtocol.ticks1;
                pb1.Visible = !pb1.Visible;
            }
        }
        /// <summary>
        /// Same blink scheme for the third counter, polled every 500 ms.
        /// </summary>
        private void tmra_Tick(object sender, EventArgs e) {
            if (ticksa != ComProtocol.ticksa) {
                ticksa = ComProtocol.ticksa;
                pba.Visible = !pba.Visible;
            }
        }
    }
}
