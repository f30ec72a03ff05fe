using System.Drawing;
using System.Windows.Forms;

namespace U2000on
{
    partial class MainFm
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

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要修改
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainFm));
            msMain = new MenuStrip();
            miWindow = new ToolStripMenuItem();
            miWinHorz = new ToolStripMenuItem();
            miWinVert = new ToolStripMenuItem();
            miHelp = new ToolStripMenuItem();
            miHlpAbout = new ToolStripMenuItem();
            tsMain = new ToolStrip();
            btnInstru0 = new ToolStripButton();
            btnInstru0Start = new ToolStripButton();
            btnInstru0Stop = new ToolStripButton();
            toolStripSeparator3 = new ToolStripSeparator();
            btnInstru1 = new ToolStripButton();
            btnInstru1Start = new ToolStripButton();
            btnInstru1Stop = new ToolStripButton();
            toolStripSeparator4 = new ToolStripSeparator();
            btnWinHorz = new ToolStripButton();
            btnWinVert = new ToolStripButton();
            toolStripSeparator5 = new ToolStripSeparator();
            btnLog = new ToolStripButton();
            tslbSoftWare = new Common.MyToolLabel();
            btnUsrManager = new ToolStripButton();
            btnBackup = new ToolStripButton();
            toolStripSeparator2 = new ToolStripSeparator();
            btnInsConfig = new ToolStripButton();
            btnInjectTime = new ToolStripButton();
            ssMain = new StatusStrip();
            lbCompany = new ToolStripStatusLabel();
            msMain.SuspendLayout();
            tsMain.SuspendLayout();
            ssMain.SuspendLayout();
            SuspendLayout();
            // 
            // msMain
            // 
            msMain.Font = new Font("Tahoma", 9F, FontStyle.Regular, GraphicsUnit.Point, 0);
            msMain.Items.AddRange(new ToolStripItem[] { miWindow, miHelp });
            msMain.Location = new Point(0, 0);
            msMain.Name = "msMain";
            msMain.Padding = new Padding(7, 2, 0, 2);
            msMain.Size = new Size(1184, 24);
            msMain.TabIndex = 1;
            msMain.Text = "menuStrip1";
            // 
            // miWindow
            // 
            miWindow.DropDownItems.AddRange(new ToolStripItem[] { miWinHorz, miWinVert });
            miWindow.Name = "miWindow";
            miWindow.Size = new Size(64, 20);
            miWindow.Text = "Window";
            // 
            // miWinHorz
            // 
            miWinHorz.Name = "miWinHorz";
            miWinHorz.Size = new Size(127, 22);
            miWinHorz.Text = "Horizontal";
            miWinHorz.Click += miWindow_Click;
            // 
            // miWinVert
            // 
            miWinVert.Name = "miWinVert";
            miWinVert.Size = new Size(127, 22);
            miWinVert.Text = "Vertical";
            miWinVert.Click += miWindow_Click;
            // 
            // miHelp
            // 
            miHelp.DropDownItems.AddRange(new ToolStripItem[] { miHlpAbout });
            miHelp.Name = "miHelp";
            miHelp.Size = new Size(43, 20);
            miHelp.Text = "Help";
            // 
            // miHlpAbout
            // 
            miHlpAbout.Name = "miHlpAbout";
            miHlpAbout.Size = new Size(108, 22);
            miHlpAbout.Text = "About";
            miHlpAbout.Click += miHelp_Click;
            // 
            // tsMain
            // 
            tsMain.Font = new Font("Tahoma", 9F, FontStyle.Regular, GraphicsUnit.Point, 0);
            tsMain.GripStyle = ToolStripGripStyle.Hidden;
            tsMain.ImageScalingSize = new Size(32, 32);
            tsMain.Items.AddRange(new ToolStripItem[] { btnInstru0, btnInstru0Start, btnInstru0Stop, toolStripSeparator3, btnInstru1, btnInstru1Start, btnInstru1Stop, toolStripSeparator4, btnWinHorz, btnWinVert, toolStripSeparator5, btnLog, tslbSoftWare, btnUsrManager, btnBackup, toolStripSeparator2, btnInsConfig, btnInjectTime });
            tsMain.Location = new Point(0, 24);
            tsMain.Name = "tsMain";
            tsMain.ShowItemToolTips = false;
            tsMain.Size = new Size(1184, 56);
            tsMain.TabIndex = 2;
            tsMain.Text = "toolStrip1";
            // 
            // btnInstru0
            // 
            btnInstru0.ImageTransparentColor = Color.Magenta;
            btnInstru0.Margin = new Padding(4, 1, 0, 2);
            btnInstru0.Name = "btnInstru0";
            btnInstru0.Size = new Size(43, 53);
            btnInstru0.Tag = "";
            btnInstru0.Text = "Instru";
            btnInstru0.TextImageRelation = TextImageRelation.ImageAboveText;
            btnInstru0.Click += btnInstru_Click;
            // 
            // btnInstru0Start
            // 
            btnInstru0Start.ImageTransparentColor = Color.Magenta;
            btnInstru0Start.Name = "btnInstru0Start";
            btnInstru0Start.Size = new Size(38, 53);
            btnInstru0Start.Tag = "";
            btnInstru0Start.Text = "Start";
            btnInstru0Start.TextImageRelation = TextImageRelation.ImageAboveText;
            btnInstru0Start.Click += btnInstru_Click;
            // 
            // btnInstru0Stop
            // 
            btnInstru0Stop.Image = (Image)resources.GetObject("btnInstru0Stop.Image");
            btnInstru0Stop.ImageTransparentColor = Color.Magenta;
            btnInstru0Stop.Name = "btnInstru0Stop";
            btnInstru0Stop.Size = new Size(37, 53);
            btnInstru0Stop.Tag = "";
            btnInstru0Stop.Text = "Stop";
            btnInstru0Stop.TextImageRelation = TextImageRelation.ImageAboveText;
            btnInstru0Stop.Click += btnInstru_Click;
            // 
            // toolStripSeparator3
            // 
            toolStripSeparator3.Name = "toolStripSeparator3";
            toolStripSeparator3.Size = new Size(6, 56);
            // 
            // btnInstru1
            // 
            btnInstru1.ImageTransparentColor = Color.Magenta;
            btnInstru1.Name = "btnInstru1";
            btnInstru1.Size = new Size(43, 53);
            btnInstru1.Tag = "";
            btnInstru1.Text = "Instru";
            btnInstru1.TextImageRelation = TextImageRelation.ImageAboveText;
            btnInstru1.Click += btnInstru_Click;
            // 
            // btnInstru1Start
            // 
            btnInstru1Start.ImageTransparentColor = Color.Magenta;
            btnInstru1Start.Name = "btnInstru1Start";
            btnInstru1Start.Size = new Size(38, 53);
            btnInstru1Start.Tag = "";
            btnInstru1Start.Text = "Start";
            btnInstru1Start.TextImageRelation = TextImageRelation.ImageAboveText;
            btnInstru1Start.Click += btnInstru_Click;
            // 
            // btnInstru1Stop
            // 
            btnInstru1Stop.Image = (Image)resources.GetObject("btnInstru1Stop.Image");
            btnInstru1Stop.ImageTransparentColor = Color.Magenta;
            btnInstru1Stop.Name = "btnInstru1Stop";
            btnInstru1Stop.Size = new Size(37, 53);
            btnInstru1Stop.Tag = "";
            btnInstru1Stop.Text = "Stop";
            btnInstru1Stop.TextImageRelation = TextImageRelation.ImageAboveText;
            btnInstru1Stop.Click += btnInstru_Click;
            // 
            // toolStripSeparator4
            // 
            toolStripSeparator4.Name = "toolStripSeparator4";
            toolStripSeparator4.Size = new Size(6, 56);
            // 
            // btnWinHorz
            // 
            btnWinHorz.Image = (Image)resources.GetObject("btnWinHorz.Image");
            btnWinHorz.ImageTransparentColor = Color.Magenta;
            btnWinHorz.Name = "btnWinHorz";
            btnWinHorz.Size = new Size(64, 53);
            btnWinHorz.Text = "Horizontal";
            btnWinHorz.TextImageRelation = TextImageRelation.ImageAboveText;
            btnWinHorz.Click += miWindow_Click;
            // 
            // btnWinVert
            // 
            btnWinVert.Image = (Image)resources.GetObject("btnWinVert.Image");
            btnWinVert.ImageTransparentColor = Color.Magenta;
            btnWinVert.Name = "btnWinVert";
            btnWinVert.Size = new Size(51, 53);
            btnWinVert.Text = "Vertical";
            btnWinVert.TextImageRelation = TextImageRelation.ImageAboveText;
            btnWinVert.Click += miWindow_Click;
            // 
            // toolStripSeparator5
            // 
            toolStripSeparator5.Name = "toolStripSeparator5";
            toolStripSeparator5.Size = new Size(6, 56);
            // 
            // btnLog
            // 
            btnLog.Image = (Image)resources.GetObject("btnLog.Image");
            btnLog.ImageTransparentColor = Color.Magenta;
            btnLog.Name = "btnLog";
            btnLog.Size = new Size(36, 53);
            btnLog.Text = "Log";
            btnLog.TextImageRelation = TextImageRelation.ImageAboveText;
            btnLog.ToolTipText = "日志";
            btnLog.Click += btnLog_Click;
            // 
            // tslbSoftWare
            // 
            tslbSoftWare.Alignment = ToolStripItemAlignment.Right;
            tslbSoftWare.AutoSize = false;
            tslbSoftWare.ImageScaling = ToolStripItemImageScaling.None;
            tslbSoftWare.Name = "tslbSoftWare";
            tslbSoftWare.Size = new Size(200, 53);
            tslbSoftWare.Text = "(U2000)";
            tslbSoftWare.Click += tslbSoftWare_Click;
            // 
            // btnUsrManager
            // 
            btnUsrManager.Alignment = ToolStripItemAlignment.Right;
            btnUsrManager.Image = (Image)resources.GetObject("btnUsrManager.Image");
            btnUsrManager.ImageTransparentColor = Color.Magenta;
            btnUsrManager.Name = "btnUsrManager";
            btnUsrManager.Size = new Size(40, 53);
            btnUsrManager.Text = "Users";
            btnUsrManager.TextImageRelation = TextImageRelation.ImageAboveText;
            btnUsrManager.Click += btnUsrManager_Click;
            // 
            // btnBackup
            // 
            btnBackup.Alignment = ToolStripItemAlignment.Right;
            btnBackup.Image = (Image)resources.GetObject("btnBackup.Image");
            btnBackup.ImageTransparentColor = Color.Magenta;
            btnBackup.Name = "btnBackup";
            btnBackup.Size = new Size(50, 53);
            btnBackup.Text = "Backup";
            btnBackup.TextImageRelation = TextImageRelation.ImageAboveText;
            btnBackup.Click += btnBackup_Click;
            // 
            // toolStripSeparator2
            // 
            toolStripSeparator2.Alignment = ToolStripItemAlignment.Right;
            toolStripSeparator2.Name = "toolStripSeparator2";
            toolStripSeparator2.Size = new Size(6, 56);
            // 
            // btnInsConfig
            // 
            btnInsConfig.Alignment = ToolStripItemAlignment.Right;
            btnInsConfig.Image = (Image)resources.GetObject("btnInsConfig.Image");
            btnInsConfig.ImageTransparentColor = Color.Magenta;
            btnInsConfig.Name = "btnInsConfig";
            btnInsConfig.Size = new Size(61, 53);
            btnInsConfig.Text = "InsConfig";
            btnInsConfig.TextImageRelation = TextImageRelation.ImageAboveText;
            btnInsConfig.Click += btnInsConfig_Click;
            // 
            // btnInjectTime
            // 
            btnInjectTime.Image = (Image)resources.GetObject("btnInjectTime.Image");
            btnInjectTime.ImageTransparentColor = Color.Magenta;
            btnInjectTime.Name = "btnInjectTime";
            btnInjectTime.Size = new Size(70, 53);
            btnInjectTime.Text = "InjectTime";
            btnInjectTime.TextImageRelation = TextImageRelation.ImageAboveText;
            btnInjectTime.Click += btnInjectTime_Click;
            // 
            // ssMain
            // 
            ssMain.Font = new Font("Tahoma", 9F, FontStyle.Regular, GraphicsUnit.Point, 0);
            ssMain.Items.AddRange(new ToolStripItem[] { lbCompany });
            ssMain.Location = new Point(0, 740);
            ssMain.Name = "ssMain";
            ssMain.Padding = new Padding(1, 0, 16, 0);
            ssMain.Size = new Size(1184, 22);
            ssMain.TabIndex = 3;
            ssMain.Text = "statusStrip1";
            // 
            // lbCompany
            // 
            lbCompany.AutoSize = false;
            lbCompany.Name = "lbCompany";
            lbCompany.Size = new Size(400, 17);
            lbCompany.Text = "Company";
            // 
            // MainFm
            // 
            AutoScaleDimensions = new SizeF(7F, 14F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(1184, 762);
            Controls.Add(ssMain);
            Controls.Add(tsMain);
            Controls.Add(msMain);
            Font = new Font("Tahoma", 9F, FontStyle.Regular, GraphicsUnit.Point, 0);
            IsMdiContainer = true;
            KeyPreview = true;
            MainMenuStrip = msMain;
            Name = "MainFm";
            StartPosition = FormStartPosition.CenterScreen;
            Load += Main_Load;
            Shown += MainFm_Shown;
            MdiChildActivate += Main_MdiChildActivate;
            FormClosing += Main_FormClosing;
            KeyDown += Main_KeyDown;
            msMain.ResumeLayout(false);
            msMain.PerformLayout();
            tsMain.ResumeLayout(false);
            tsMain.PerformLayout();
            ssMain.ResumeLayout(false);
            ssMain.PerformLayout();
            ResumeLayout(false);
            PerformLayout();
        }
        #endregion

        private MenuStrip msMain;
        private ToolStripMenuItem miWindow;
        private ToolStripMenuItem miHelp;
        private ToolStrip tsMain;
        private ToolStripButton btnInstru0Start;
        private ToolStripButton btnInstru0Stop;
        private ToolStripSeparator toolStripSeparator3;
        private ToolStripButton btnInstru1Start;
        private ToolStripButton btnInstru1Stop;
        private ToolStripSeparator toolStripSeparator4;
        private ToolStripButton btnWinHorz;
        private ToolStripButton btnWinVert;
        private ToolStripSeparator toolStripSeparator5;
        private ToolStripButton btnLog;
        private StatusStrip ssMain;
        private ToolStripMenuItem miHlpAbout;
        private ToolStripButton btnInstru0;
        private ToolStripButton btnInstru1;
        private ToolStripMenuItem miWinHorz;
        private ToolStripMenuItem miWinVert;
        private Common.MyToolLabel tslbSoftWare;
        private ToolStripStatusLabel lbCompany;
        private ToolStripButton btnInsConfig;
        private ToolStripSeparator toolStripSeparator2;
        private ToolStripButton btnBackup;
        private ToolStripButton btnInjectTime;
        private ToolStripButton btnUsrManager;
    }
}
