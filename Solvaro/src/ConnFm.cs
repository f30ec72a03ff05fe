/*
 * Dialog that opens or closes the product's serial connection. On load it lists the sorted port
 * names, selects the saved port, and sets the button and port list from ConnState. The button
 * calls Connect or Disconnect and shows any failure text in the status bar. The chosen port name
 * goes back into the shared settings when the dialog closes.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Solvaro
{
    partial class ConnFm : Form
    {
        Product product;

        public ConnFm(Product product)
        {
            InitializeComponent();

            this.product = product;
        }

        private void ConnFm_Load(object sender, EventArgs e)
        {
            string[] ports = System.IO.Ports.SerialPort.GetPortNames();
            Array.Sort(ports);
            cbComPort.Items.Clear();
            cbComPort.Items.AddRange(ports);

            lbStatus.Text = "";

            // IndexOf gives -1 when the saved port is not present, which leaves the list with no
            // selection.
            cbComPort.SelectedIndex = cbComPort.Items.IndexOf(Product.arc.COM);
            btnConn.Text = product.ConnState == 0 ? "打开" : "关闭";
            // The list stays enabled for states 0 and 2; only an open port (state 1) locks it.
            cbComPort.Enabled = product.ConnState != 1;
        }

        private void ConnFm_FormClosing(object sender, FormClosingEventArgs e)
        {
            Product.arc.COM = cbComPort.Text.Trim();
        }

        private void ConnFm_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape) Close();
        }

        private void btnConn_Click(object sender, EventArgs e)
        {
            lbStatus.Text = "";

            if (product.ConnState == 0)
            {
                // Connect returns 0 on failure, with the reason in ConnInfo.
                int state = product.Connect(cbComPort.Text);
                if (state == 0) lbStatus.Text = product.ConnInfo;
                else
                {
                    btnConn.Text = "关闭";
                    cbComPort.Enabled = false;
                }
            }
            else
            {
                product.Disconnect();
                btnConn.Text = "打开";
                cbComPort.Enabled = true;
            }
        }
    }
}
