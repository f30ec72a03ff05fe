/*
 * Shows one channel's acquisition frequency, read-only and filled by the channel on login, and its
 * detector unit. Typing in the unit box enables Adopt while the text differs from the stored unit.
 * Adopt copies the text into the method data and then reads it back, and that read disables Adopt
 * again.
 */
namespace SzNetCard
{
    using System;
    using System.ComponentModel;
    using System.Windows.Forms;

    /// <summary>
    /// Settings panel bound to one Channel; the channel passed in must already exist, because both
    /// handlers below reach it.
    /// </summary>
    internal class ChannelUC : UserControl
    {
        private IContainer components = null;
        private Channel channel;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        /// <summary>
        /// Public so the owning Channel can fill and read these controls directly from
        /// DisplayMethodRefresh and ShowFreq.
        /// </summary>
        public System.Windows.Forms.TextBox tbFreq;
        public System.Windows.Forms.TextBox tbDetectorUnit;
        public System.Windows.Forms.Button btnAdopt;

        public ChannelUC(Channel channel)
        {
            this.InitializeComponent();
            this.channel = channel;
        }

        /// <summary>
        /// Writing first and then reading back leaves the box and the stored unit equal, so Adopt
        /// ends up disabled.
        /// </summary>
        private void btnAdopt_Click(object sender, EventArgs e)
        {
            // The false call always runs before the true call.
            this.channel.DisplayMethodRefresh(false);
            this.channel.DisplayMethodRefresh(true);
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
            this.label1 = new System.Windows.Forms.Label();
            this.tbFreq = new System.Windows.Forms.TextBox();
            this.tbDetectorUnit = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.btnAdopt = new System.Windows.Forms.Button();
            base.SuspendLayout();
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(42, 42);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(78, 14);
            this.label1.TabIndex = 0;
            this.label1.Text = "采集频率[Hz]";
            this.tbFreq.Location = new System.Drawing.Point(139, 39);
            this.tbFreq.Name = "tbFreq";
            this.tbFreq.ReadOnly = true;
            this.tbFreq.Size = new System.Drawing.Size(84, 22);
            this.tbFreq.TabIndex = 1;
            this.tbFreq.Text = "40";
            this.tbDetectorUnit.Location = new System.Drawing.Point(139, 76);
            this.tbDetectorUnit.Name = "tbDetectorUnit";
            this.tbDetectorUnit.Size = new System.Drawing.Size(84, 22);
            this.tbDetectorUnit.TabIndex = 0;
            this.tbDetectorUnit.KeyUp += new System.Windows.Forms.KeyEventHandler(this.tbDetectorUnit_KeyUp);
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(42, 79);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(55, 14);
            this.label2.TabIndex = 2;
            this.label2.Text = "信号单位";
            this.btnAdopt.Location = new System.Drawing.Point(268, 130);
            this.btnAdopt.Name = "btnAdopt";
            this.btnAdopt.Size = new System.Drawing.Size(75, 27);
            this.btnAdopt.TabIndex = 4;
            this.btnAdopt.Text = "采用";
            this.btnAdopt.UseVisualStyleBackColor = true;
            this.btnAdopt.Click += new System.EventHandler(this.btnAdopt_Click);
            base.AutoScaleDimensions = new System.Drawing.SizeF(7f, 14f);
            base.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            base.Controls.Add(this.btnAdopt);
            base.Controls.Add(this.tbDetectorUnit);
            base.Controls.Add(this.label2);
            base.Controls.Add(this.tbFreq);
            base.Controls.Add(this.label1);
            base.Font = new System.Drawing.Font("Tahoma", 9f);
            base.Name = "ChannelUC";
            base.Size = new System.Drawing.Size(377, 257);
            base.ResumeLayout(false);
            base.PerformLayout();
        }

        private void tbDetectorUnit_KeyUp(object sender, KeyEventArgs e)
        {
            // Method must be a ChannelData here, or the cast yields null and this line throws.
            // Adopt stays enabled only while the typed unit differs from the stored one.
            this.btnAdopt.Enabled = this.tbDetectorUnit.Text != (this.channel.Method as ChannelData).DetectorUnit;
        }
    }
}
