using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
namespace SzNetCard {
	partial class OperateUC{
		/// <summary>
		/// 必需的设计器变量。
		/// </summary>
		private IContainer components = null;

		/// <summary>
		/// 清理所有正在使用的资源。
		/// </summary>
		/// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
		protected override void Dispose(bool disposing) {
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}


		#region Windows 窗体设计器生成的代码

		/// <summary>
		/// 设计器支持所需的方法 - 不要
		/// 使用代码编辑器修改此方法的内容。
		/// </summary>
		private void InitializeComponent() {
			this.components = new System.ComponentModel.Container();
			this.gbHardCmd = new System.Windows.Forms.GroupBox();
			this.pba = new System.Windows.Forms.PictureBox();
			this.pictureBox4 = new System.Windows.Forms.PictureBox();
			this.cbFreqs = new System.Windows.Forms.ComboBox();
			this.lbFreqV = new System.Windows.Forms.Label();
			this.btnModeA = new System.Windows.Forms.Button();
			this.btnFreqWrite = new System.Windows.Forms.Button();
			this.label2 = new System.Windows.Forms.Label();
			this.lbIdentifyV = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.btnIdentify = new System.Windows.Forms.Button();
			this.btnFreqRead = new System.Windows.Forms.Button();
			this.pb1 = new System.Windows.Forms.PictureBox();
			this.pb0 = new System.Windows.Forms.PictureBox();
			this.pictureBox2 = new System.Windows.Forms.PictureBox();
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.lvReceive = new System.Windows.Forms.ListView();
			this.clmRWC = new System.Windows.Forms.ColumnHeader();
			this.clmExpress = new System.Windows.Forms.ColumnHeader();
			this.clmDB = new System.Windows.Forms.ColumnHeader();
			this.tmr = new System.Windows.Forms.Timer(this.components);
			this.tmra = new System.Windows.Forms.Timer(this.components);
			this.label1 = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.label5 = new System.Windows.Forms.Label();
			this.gbHardCmd.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pba)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox4)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pb1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pb0)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// gbHardCmd
			// 
			this.gbHardCmd.Controls.Add(this.cbFreqs);
			this.gbHardCmd.Controls.Add(this.lbFreqV);
			this.gbHardCmd.Controls.Add(this.btnModeA);
			this.gbHardCmd.Controls.Add(this.btnFreqWrite);
			this.gbHardCmd.Controls.Add(this.label2);
			this.gbHardCmd.Controls.Add(this.lbIdentifyV);
			this.gbHardCmd.Controls.Add(this.label3);
			this.gbHardCmd.Controls.Add(this.btnIdentify);
			this.gbHardCmd.Controls.Add(this.btnFreqRead);
			this.gbHardCmd.Location = new System.Drawing.Point(48, 20);
			this.gbHardCmd.Name = "gbHardCmd";
			this.gbHardCmd.Size = new System.Drawing.Size(244, 159);
			this.gbHardCmd.TabIndex = 30;
			this.gbHardCmd.TabStop = false;
			this.gbHardCmd.Text = "硬件命令";
			// 
			// pba
			// 
			this.pba.Location = new System.Drawing.Point(32, 467);
			this.pba.Name = "pba";
			this.pba.Size = new System.Drawing.Size(19, 16);
			this.pba.TabIndex = 37;
			this.pba.TabStop = false;
			// 
			// pictureBox4
			// 
			this.pictureBox4.BackColor = System.Drawing.Color.DarkRed;
			this.pictureBox4.Location = new System.Drawing.Point(32, 467);
			this.pictureBox4.Name = "pictureBox4";
			this.pictureBox4.Size = new System.Drawing.Size(19, 16);
			this.pictureBox4.TabIndex = 36;
			this.pictureBox4.TabStop = false;
			// 
			// cbFreqs
			// 
			this.cbFreqs.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbFreqs.FormattingEnabled = true;
			this.cbFreqs.Location = new System.Drawing.Point(67, 90);
			this.cbFreqs.Name = "cbFreqs";
			this.cbFreqs.Size = new System.Drawing.Size(74, 22);
			this.cbFreqs.TabIndex = 31;
			// 
			// lbFreqV
			// 
			this.lbFreqV.Location = new System.Drawing.Point(64, 60);
			this.lbFreqV.Name = "lbFreqV";
			this.lbFreqV.Size = new System.Drawing.Size(77, 14);
			this.lbFreqV.TabIndex = 30;
			// 
			// btnModeA
			// 
			this.btnModeA.Location = new System.Drawing.Point(156, 120);
			this.btnModeA.Name = "btnModeA";
			this.btnModeA.Size = new System.Drawing.Size(73, 28);
			this.btnModeA.TabIndex = 29;
			this.btnModeA.Text = "A模式";
			this.btnModeA.UseVisualStyleBackColor = true;
			this.btnModeA.Click += new System.EventHandler(this.btnModeA_Click);
			// 
			// btnFreqWrite
			// 
			this.btnFreqWrite.Location = new System.Drawing.Point(156, 86);
			this.btnFreqWrite.Name = "btnFreqWrite";
			this.btnFreqWrite.Size = new System.Drawing.Size(73, 28);
			this.btnFreqWrite.TabIndex = 28;
			this.btnFreqWrite.Text = "写";
			this.btnFreqWrite.UseVisualStyleBackColor = true;
			this.btnFreqWrite.Click += new System.EventHandler(this.btnFreqWrite_Click);
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(19, 60);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(35, 14);
			this.label2.TabIndex = 26;
			this.label2.Text = "频率:";
			// 
			// lbIdentifyV
			// 
			this.lbIdentifyV.Location = new System.Drawing.Point(64, 26);
			this.lbIdentifyV.Name = "lbIdentifyV";
			this.lbIdentifyV.Size = new System.Drawing.Size(77, 14);
			this.lbIdentifyV.TabIndex = 26;
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Location = new System.Drawing.Point(19, 26);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(35, 14);
			this.label3.TabIndex = 26;
			this.label3.Text = "认证:";
			// 
			// btnIdentify
			// 
			this.btnIdentify.Location = new System.Drawing.Point(156, 18);
			this.btnIdentify.Name = "btnIdentify";
			this.btnIdentify.Size = new System.Drawing.Size(73, 28);
			this.btnIdentify.TabIndex = 28;
			this.btnIdentify.Text = "!";
			this.btnIdentify.UseVisualStyleBackColor = true;
			this.btnIdentify.Click += new System.EventHandler(this.btnIdentify_Click);
			// 
			// btnFreqRead
			// 
			this.btnFreqRead.Location = new System.Drawing.Point(156, 52);
			this.btnFreqRead.Name = "btnFreqRead";
			this.btnFreqRead.Size = new System.Drawing.Size(73, 28);
			this.btnFreqRead.TabIndex = 28;
			this.btnFreqRead.Text = "读";
			this.btnFreqRead.UseVisualStyleBackColor = true;
			this.btnFreqRead.Click += new System.EventHandler(this.btnFreqRead_Click);
			// 
			// pb1
			// 
			this.pb1.Location = new System.Drawing.Point(32, 445);
			this.pb1.Name = "pb1";
			this.pb1.Size = new System.Drawing.Size(19, 16);
			this.pb1.TabIndex = 35;
			this.pb1.TabStop = false;
			// 
			// pb0
			// 
			this.pb0.Location = new System.Drawing.Point(32, 423);
			this.pb0.Name = "pb0";
			this.pb0.Size = new System.Drawing.Size(19, 16);
			this.pb0.TabIndex = 34;
			this.pb0.TabStop = false;
			// 
			// pictureBox2
			// 
			this.pictureBox2.BackColor = System.Drawing.Color.SlateBlue;
			this.pictureBox2.Location = new System.Drawing.Point(32, 445);
			this.pictureBox2.Name = "pictureBox2";
			this.pictureBox2.Size = new System.Drawing.Size(19, 16);
			this.pictureBox2.TabIndex = 33;
			this.pictureBox2.TabStop = false;
			// 
			// pictureBox1
			// 
			this.pictureBox1.BackColor = System.Drawing.Color.Green;
			this.pictureBox1.Location = new System.Drawing.Point(32, 423);
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.Size = new System.Drawing.Size(19, 16);
			this.pictureBox1.TabIndex = 32;
			this.pictureBox1.TabStop = false;
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.lvReceive);
			this.groupBox1.Location = new System.Drawing.Point(20, 185);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(636, 232);
			this.groupBox1.TabIndex = 32;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "接收";
			// 
			// lvReceive
			// 
			this.lvReceive.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.clmRWC,
            this.clmExpress,
            this.clmDB});
			this.lvReceive.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lvReceive.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
			this.lvReceive.Location = new System.Drawing.Point(3, 18);
			this.lvReceive.MultiSelect = false;
			this.lvReceive.Name = "lvReceive";
			this.lvReceive.Size = new System.Drawing.Size(630, 211);
			this.lvReceive.TabIndex = 0;
			this.lvReceive.UseCompatibleStateImageBehavior = false;
			this.lvReceive.View = System.Windows.Forms.View.Details;
			// 
			// clmRWC
			// 
			this.clmRWC.Text = "";
			this.clmRWC.Width = 80;
			// 
			// clmExpress
			// 
			this.clmExpress.Width = 100;
			// 
			// clmDB
			// 
			this.clmDB.Width = 200;
			// 
			// tmr
			// 
			this.tmr.Enabled = true;
			this.tmr.Interval = 1000;
			this.tmr.Tick += new System.EventHandler(this.tmr_Tick);
			// 
			// tmra
			// 
			this.tmra.Enabled = true;
			this.tmra.Interval = 500;
			this.tmra.Tick += new System.EventHandler(this.tmra_Tick);
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(57, 424);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(31, 14);
			this.label1.TabIndex = 38;
			this.label1.Text = "收发";
			// 
			// label4
			// 
			this.label4.AutoSize = true;
			this.label4.Location = new System.Drawing.Point(57, 446);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(31, 14);
			this.label4.TabIndex = 38;
			this.label4.Text = "解析";
			// 
			// label5
			// 
			this.label5.AutoSize = true;
			this.label5.Location = new System.Drawing.Point(57, 467);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(31, 14);
			this.label5.TabIndex = 38;
			this.label5.Text = "上传";
			// 
			// OperateUC
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.label5);
			this.Controls.Add(this.label4);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.pba);
			this.Controls.Add(this.pictureBox4);
			this.Controls.Add(this.pb1);
			this.Controls.Add(this.pb0);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.pictureBox2);
			this.Controls.Add(this.gbHardCmd);
			this.Controls.Add(this.pictureBox1);
			this.Font = new System.Drawing.Font("Tahoma", 9F);
			this.Name = "OperateUC";
			this.Size = new System.Drawing.Size(687, 500);
			this.gbHardCmd.ResumeLayout(false);
			this.gbHardCmd.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.pba)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox4)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pb1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pb0)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
			this.groupBox1.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();

	}
		#endregion

		private GroupBox gbHardCmd;
		private Button btnModeA;
		private Button btnFreqWrite;
		private Label label2;
		private Label label3;
		private Button btnIdentify;
		private Button btnFreqRead;
		private GroupBox groupBox1;
		private ColumnHeader clmRWC;
		private ColumnHeader clmExpress;
		private ColumnHeader clmDB;
		public ListView lvReceive;
		public Label lbIdentifyV;
		public Label lbFreqV;
		public ComboBox cbFreqs;
		private Timer tmr;
		private PictureBox pb1;
		private PictureBox pb0;
		private PictureBox pictureBox2;
		private PictureBox pictureBox1;
		private System.Windows.Forms.PictureBox pba;
		private System.Windows.Forms.PictureBox pictureBox4;
		private System.Windows.Forms.Timer tmra;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label label5;
	}
}
