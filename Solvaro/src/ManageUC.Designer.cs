namespace Solvaro
{
    partial class ManageUC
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
            if ( disposing && ( components != null ) )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        #region Windows 窗体设计器生成的代码

        /// <summary> 
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.rbsmStartStop = new System.Windows.Forms.RadioButton();
            this.rbsmStartStart = new System.Windows.Forms.RadioButton();
            this.rbsmOnlyStart = new System.Windows.Forms.RadioButton();
            this.groupBox2.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add( this.rbsmStartStop );
            this.groupBox2.Controls.Add( this.rbsmStartStart );
            this.groupBox2.Controls.Add( this.rbsmOnlyStart );
            this.groupBox2.Location = new System.Drawing.Point( 42, 31 );
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size( 178, 100 );
            this.groupBox2.TabIndex = 34;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "触发方式";
            // 
            // rbsmStartStop
            // 
            this.rbsmStartStop.AutoSize = true;
            this.rbsmStartStop.Location = new System.Drawing.Point( 19, 69 );
            this.rbsmStartStop.Name = "rbsmStartStop";
            this.rbsmStartStop.Size = new System.Drawing.Size( 85, 18 );
            this.rbsmStartStop.TabIndex = 33;
            this.rbsmStartStop.TabStop = true;
            this.rbsmStartStop.Text = "开始 - 停止";
            this.rbsmStartStop.UseVisualStyleBackColor = true;
            this.rbsmStartStop.Click += new System.EventHandler(this.rbsmOnlyStart_Click);
            // 
            // rbsmStartStart
            // 
            this.rbsmStartStart.AutoSize = true;
            this.rbsmStartStart.Location = new System.Drawing.Point( 19, 45 );
            this.rbsmStartStart.Name = "rbsmStartStart";
            this.rbsmStartStart.Size = new System.Drawing.Size( 85, 18 );
            this.rbsmStartStart.TabIndex = 33;
            this.rbsmStartStart.TabStop = true;
            this.rbsmStartStart.Text = "开始 - 开始";
            this.rbsmStartStart.UseVisualStyleBackColor = true;
            this.rbsmStartStart.Click += new System.EventHandler(this.rbsmOnlyStart_Click);
            // 
            // rbsmOnlyStart
            // 
            this.rbsmOnlyStart.AutoSize = true;
            this.rbsmOnlyStart.Location = new System.Drawing.Point( 19, 21 );
            this.rbsmOnlyStart.Name = "rbsmOnlyStart";
            this.rbsmOnlyStart.Size = new System.Drawing.Size( 61, 18 );
            this.rbsmOnlyStart.TabIndex = 33;
            this.rbsmOnlyStart.TabStop = true;
            this.rbsmOnlyStart.Text = "仅开始";
            this.rbsmOnlyStart.UseVisualStyleBackColor = true;
            this.rbsmOnlyStart.Click += new System.EventHandler(this.rbsmOnlyStart_Click);
            // 
            // ManageUC
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF( 7F, 14F );
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add( this.groupBox2 );
            this.Font = new System.Drawing.Font( "Tahoma", 9F );
            this.Name = "ManageUC";
            this.Size = new System.Drawing.Size( 373, 316 );
            this.groupBox2.ResumeLayout( false );
            this.groupBox2.PerformLayout();
            this.ResumeLayout( false );

        }

        #endregion

        private Manage manage;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.RadioButton rbsmStartStop;
        private System.Windows.Forms.RadioButton rbsmStartStart;
        private System.Windows.Forms.RadioButton rbsmOnlyStart;
    }
}
