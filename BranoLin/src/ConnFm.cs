/*
 * Picks a serial port and opens or closes the Product's connection. Load lists the sorted port
 * names, preselects the saved Product.arc.COM and sets the button and combo from ConnState. The
 * button opens or closes depending on ConnState, and closing the form copies the chosen port back
 * to Product.arc.COM. A 500 ms timer compares Product.tick with the last value seen to flash the
 * blue square.
 */
namespace BranoLin
{
    using System;
    using System.ComponentModel;
    using System.IO.Ports;
    using System.Windows.Forms;

    /// <summary>
    /// Port chooser. The blue square flashes while the chosen port is receiving data, so the right
    /// port can be found by hand.
    /// </summary>
    internal class ConnFm : Form
    {
        /// <summary>
        /// Owns timer1, so disposing the form also disposes the timer.
        /// </summary>
        private IContainer components = null;
        private Label label1;
        private Label lbStatus;
        private Button btnConn;
        private ComboBox cbComPort;
        private Product product;
        private Timer timer1;
        /// <summary>
        /// Last Product.tick seen by the timer; it starts at 0.
        /// </summary>
        private int lastTick;
        private Panel panel1;
        private Label label2;

        public ConnFm(Product product)
        {
            this.InitializeComponent();
            this.product = product;
        }

        private void btnConn_Click(object sender, EventArgs e)
        {
            // Clears any earlier message so that an old error does not stay after a new attempt.
            this.lbStatus.Text = "";
            // Any nonzero state takes the close path and disconnects.
            if (this.product.ConnState == 0)
            {
                // Connect returns 0 on failure. The button and combo stay unchanged and the error
                // is shown.
                if (0 == this.product.Connect(this.cbComPort.Text))
                {
                    this.lbStatus.Text = this.product.ConnInfo;
                    return;
                }
                // Only reached after a successful Connect; the combo is locked so the port cannot
                // change while it is open.
                this.btnConn.Text = "关闭";
                this.cbComPort.Enabled = false;
            }
            else
            {
                this.product.Disconnect();
                this.btnConn.Text = "打开";
                this.cbComPort.Enabled = true;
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

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.label1 = new System.Windows.Forms.Label();
            this.lbStatus = new System.Windows.Forms.Label();
            this.btnConn = new System.Windows.Forms.Button();
            this.cbComPort = new System.Windows.Forms.ComboBox();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.panel1 = new System.Windows.Forms.Panel();
            this.label2 = new System.Windows.Forms.Label();
            base.SuspendLayout();
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(15, 19);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(32, 14);
            this.label1.TabIndex = 7;
            this.label1.Text = "COM";
            this.lbStatus.AutoEllipsis = true;
            this.lbStatus.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lbStatus.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.lbStatus.Location = new System.Drawing.Point(0, 109);
            this.lbStatus.Name = "lbStatus";
            this.lbStatus.Size = new System.Drawing.Size(377, 18);
            this.lbStatus.TabIndex = 6;
            this.lbStatus.Text = "label4";
            this.btnConn.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnConn.Location = new System.Drawing.Point(264, 59);
            this.btnConn.Name = "btnConn";
            this.btnConn.Size = new System.Drawing.Size(83, 29);
            this.btnConn.TabIndex = 4;
            this.btnConn.Text = "打开";
            this.btnConn.UseVisualStyleBackColor = true;
            this.btnConn.Click += new System.EventHandler(this.btnConn_Click);
            this.cbComPort.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbComPort.FormattingEnabled = true;
            this.cbComPort.Location = new System.Drawing.Point(70, 16);
            this.cbComPort.Name = "cbComPort";
            this.cbComPort.Size = new System.Drawing.Size(121, 22);
            this.cbComPort.TabIndex = 8;
            this.timer1.Enabled = true;
            this.timer1.Interval = 500;
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            this.panel1.BackColor = System.Drawing.Color.Blue;
            this.panel1.Location = new System.Drawing.Point(10, 85);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(18, 16);
            this.panel1.TabIndex = 9;
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(34, 87);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(193, 14);
            this.label2.TabIndex = 10;
            this.label2.Text = "(手工定位有信号的端口: 方块闪烁)";
            base.AutoScaleDimensions = new System.Drawing.SizeF(7f, 14f);
            base.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(377, 127);
            base.Controls.Add(this.label2);
            base.Controls.Add(this.panel1);
            base.Controls.Add(this.cbComPort);
            base.Controls.Add(this.label1);
            base.Controls.Add(this.lbStatus);
            base.Controls.Add(this.btnConn);
            base.Font = new System.Drawing.Font("Tahoma", 9f);
            this.KeyPreview = true;
            base.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.MaximizeBox = false;
            base.Name = "ConnFm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            base.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "串口采集卡";
            base.Load += new System.EventHandler(this.ConnFm_Load);
            base.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ConnFm_FormClosing);
            base.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ConnFm_KeyDown);
            base.ResumeLayout(false);
            base.PerformLayout();
        }

        private void ConnFm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // The port is stored whether or not a connection was made. It reaches the file only
            // when arc.Save runs on main form closing.
            Product.arc.COM = this.cbComPort.Text.Trim();
        }

        private void ConnFm_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape)
            {
                // KeyPreview lets the form see Escape even while the combo has focus, and closing
                // still stores the port.
                this.Close();
            }
        }

        private void ConnFm_Load(object sender, EventArgs e)
        {
            string[] portNames = SerialPort.GetPortNames();
            // A plain string sort, so "COM10" comes before "COM2" because '1' sorts before '2'.
            Array.Sort(portNames);
            this.cbComPort.Items.Clear();
            this.cbComPort.Items.AddRange(portNames);
            this.lbStatus.Text = "";
            // IndexOf gives -1 when the saved port is no longer listed, which leaves nothing
            // selected.
            this.cbComPort.SelectedIndex = this.cbComPort.Items.IndexOf(Product.arc.COM);
            this.btnConn.Text = (this.product.ConnState == 0) ? "打开" : "关闭";
            // The combo is locked only in state 1. A read error (state 2) leaves it enabled while
            // the button reads close.
            this.cbComPort.Enabled = this.product.ConnState != 1;
        }

        private void timer1_Tick(object sender, EventArgs e)
        {
            // The panel toggles at most once per 500 ms tick, and only if data arrived since the
            // last tick.
            if (Product.tick != this.lastTick)
            {
                // Stored before toggling, so an unchanged tick on the next tick leaves the panel
                // as it is.
                this.lastTick = Product.tick;
                this.panel1.Visible = !this.panel1.Visible;
            }
        }
    }
}
