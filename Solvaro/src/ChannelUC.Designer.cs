namespace Solvaro
{
    partial class ChannelUC
    {
        /// <summary> 
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 组件设计器生成的代码

        /// <summary> 
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.tbFreq = new System.Windows.Forms.TextBox();
            this.tbDetectorUnit = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.btnAdopt = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(38, 33);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(78, 14);
            this.label1.TabIndex = 0;
            this.label1.Text = "采集频率[Hz]";
            // 
            // tbFreq
            // 
            this.tbFreq.Location = new System.Drawing.Point(135, 30);
            this.tbFreq.Name = "tbFreq";
            this.tbFreq.ReadOnly = true;
            this.tbFreq.Size = new System.Drawing.Size(84, 22);
            this.tbFreq.TabIndex = 1;
            this.tbFreq.Text = "40";
            // 
            // tbDetectorUnit
            // 
            this.tbDetectorUnit.Location = new System.Drawing.Point(135, 67);
            this.tbDetectorUnit.Name = "tbDetectorUnit";
            this.tbDetectorUnit.Size = new System.Drawing.Size(84, 22);
            this.tbDetectorUnit.TabIndex = 0;
            this.tbDetectorUnit.KeyUp += new System.Windows.Forms.KeyEventHandler(this.tbDetectorUnit_KeyUp);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(38, 70);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(55, 14);
            this.label2.TabIndex = 2;
            this.label2.Text = "信号单位";
            // 
            // btnAdopt
            // 
            this.btnAdopt.Location = new System.Drawing.Point(198, 122);
            this.btnAdopt.Name = "btnAdopt";
            this.btnAdopt.Size = new System.Drawing.Size(75, 27);
            this.btnAdopt.TabIndex = 4;
            this.btnAdopt.Text = "采用";
            this.btnAdopt.UseVisualStyleBackColor = true;
            this.btnAdopt.Click += new System.EventHandler(this.btnAdopt_Click);
            // 
            // ChannelUC
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.btnAdopt);
            this.Controls.Add(this.tbDetectorUnit);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.tbFreq);
            this.Controls.Add(this.label1);
            this.Font = new System.Drawing.Font("Tahoma", 9F);
            this.Name = "ChannelUC";
            this.Size = new System.Drawing.Size(327, 445);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        private System.Windows.Forms.Label label1;
        public System.Windows.Forms.TextBox tbFreq;
        public System.Windows.Forms.TextBox tbDetectorUnit;
        private System.Windows.Forms.Label label2;
        public System.Windows.Forms.Button btnAdopt;


        #endregion
    }
}
