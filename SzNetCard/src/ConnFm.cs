/*
 * Lets the user enter the card's address and connect to or disconnect from it through the shared
 * ComProtocol. Load fills the box from the stored settings and sets the button label from
 * ConnState, where 0 means disconnected. The button then either connects and locks the address box
 * or disconnects and unlocks it. Closing saves the typed address back to the settings, and Escape
 * closes the form.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace SzNetCard
{
    /// <summary>
    /// Connection dialog of the card: its IP address (the port is fixed at 2000) and a button that
    /// connects or disconnects.
    /// </summary>
    internal class ConnFm : Form
    {
        private IContainer components = null;
        private Label label1;
        private Label lbStatus;
        private Button btnConn;
        private TextBox tbIP;
        private ComProtocol comProtocol;

        public ConnFm(ComProtocol comProtocol)
        {
            this.InitializeComponent();
            this.comProtocol = comProtocol;
        }

        private void btnConn_Click(object sender, EventArgs e)
        {
            this.lbStatus.Text = "";
            // Any nonzero state takes the disconnect branch.
            if (this.comProtocol.ConnState == 0)
            {
                // Connect returns 0 on failure; the reason is shown and nothing else changes.
                if (0 == this.comProtocol.Connect(this.tbIP.Text.Trim(), 500))
                {
                    this.lbStatus.Text = this.comProtocol.ConnInfo;
                    return;
                }
                // The label and the lock change only after a successful connect.
                this.btnConn.Text = "断开";
                this.tbIP.Enabled = false;
            }
            else
            {
                this.comProtocol.Disconnect();
                this.btnConn.Text = "连接";
                this.tbIP.Enabled = true;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// KeyPreview is turned on so Escape reaches ConnFm_KeyDown even while the address box has
        /// focus.
        /// </summary>
        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.lbStatus = new System.Windows.Forms.Label();
            this.btnConn = new System.Windows.Forms.Button();
            this.tbIP = new System.Windows.Forms.TextBox();
            base.SuspendLayout();
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(15, 19);
            this.label1.Name = "label1";
            this.label1.Text = "IP";
            this.lbStatus.AutoEllipsis = true;
            this.lbStatus.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lbStatus.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.lbStatus.Name = "lbStatus";
            this.lbStatus.Size = new System.Drawing.Size(377, 18);
            this.btnConn.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnConn.Location = new System.Drawing.Point(264, 59);
            this.btnConn.Name = "btnConn";
            this.btnConn.Size = new System.Drawing.Size(83, 29);
            this.btnConn.Text = "连接";
            this.btnConn.UseVisualStyleBackColor = true;
            this.btnConn.Click += new System.EventHandler(this.btnConn_Click);
            this.tbIP.Location = new System.Drawing.Point(70, 16);
            this.tbIP.Name = "tbIP";
            this.tbIP.Size = new System.Drawing.Size(121, 22);
            base.AutoScaleDimensions = new System.Drawing.SizeF(7f, 14f);
            base.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(377, 111);
            base.Controls.Add(this.tbIP);
            base.Controls.Add(this.label1);
            base.Controls.Add(this.lbStatus);
            base.Controls.Add(this.btnConn);
            base.Font = new System.Drawing.Font("Tahoma", 9f);
            this.KeyPreview = true;
            this.MaximizeBox = false;
            base.Name = "ConnFm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            base.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "网口采集卡";
            base.Load += new System.EventHandler(this.ConnFm_Load);
            base.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ConnFm_FormClosing);
            base.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ConnFm_KeyDown);
            base.ResumeLayout(false);
            base.PerformLayout();
        }

        private void ConnFm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Kept in the settings, which reach the file when the main window closes.
            ComProtocol.arc.IP = this.tbIP.Text.Trim();
        }

        private void ConnFm_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape)
            {
                this.Close();
            }
        }

        private void ConnFm_Load(object sender, EventArgs e)
        {
            this.tbIP.Text = ComProtocol.arc.IP;
            this.lbStatus.Text = "";
            this.btnConn.Text = (this.comProtocol.ConnState == 0) ? "连接" : "断开";
            // Only state 1 locks the address box; any other nonzero state shows the disconnect
            // label but leaves the box editable.
            this.tbIP.Enabled = this.comProtocol.ConnState != 1;
        }
    }
}
