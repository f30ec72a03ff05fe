/*
 * Shows the backup settings and status of one U20 instrument and sends backup commands to it. A
 * caller passes the instrument to ShowBackupInfo, which stores it as CurU20, fills the three text
 * boxes and then refreshes the labels and progress bar through ShowBackupStatus. Later refreshes
 * can call ShowBackupStatus alone. The Verify, Download and Delete buttons read the three text
 * boxes and pass them to CurU20, and they do nothing until a non-null instrument has been shown.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Common;
using Common.Data;

namespace Quavivan
{
    public class BackupUC : UserControl
    {
        #region 设计器代码
        private System.ComponentModel.IContainer components = null;
        private TextBox tbbkName;
        private Panel panel3;
        private ProgressBar pbbkGet;
        private Label lbbkInfo;
        private Button btnbkDelete;
        private Button btnbkDownload;
        private Button btnbkVerify;
        private Label lbbkGetFile;
        private Label lbbkVerify;
        private Label lbbkDeleteV;
        private Label lbbkVerifyV;
        private Label lbbkGetFileV;
        private Label lbbkName;
        private TextBox tbbkFolder;
        private Label lbbkFolder;
        private TextBox tbbkTarget;
        private Label lbbkTarget;

        /// <summary>
        /// Only the designer container is disposed here, and the base UserControl disposes the
        /// child controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The captions set here are placeholders that the constructor replaces with Txts.Backup
        /// texts, while the target box keeps its default text until ShowBackupInfo fills it.
        /// </summary>
        private void InitializeComponent()
        {
            this.tbbkName = new TextBox();
            this.panel3 = new Panel();
            this.pbbkGet = new ProgressBar();
            this.lbbkInfo = new Label();
            this.btnbkDelete = new Button();
            this.btnbkDownload = new Button();
            this.btnbkVerify = new Button();
            this.lbbkGetFile = new Label();
            this.lbbkVerify = new Label();
            this.lbbkDeleteV = new Label();
            this.lbbkVerifyV = new Label();
            this.lbbkGetFileV = new Label();
            this.lbbkName = new Label();
            this.tbbkFolder = new TextBox();
            this.lbbkFolder = new Label();
            this.tbbkTarget = new TextBox();
            this.lbbkTarget = new Label();
            this.panel3.SuspendLayout();
            this.SuspendLayout();
            // 
            // tbbkName
            // 
            this.tbbkName.Location = new Point(118, 67);
            this.tbbkName.Name = "tbbkName";
            this.tbbkName.Size = new Size(497, 22);
            this.tbbkName.TabIndex = 26;
            // 
            // panel3
            // 
            this.panel3.BorderStyle = BorderStyle.Fixed3D;
            this.panel3.Controls.Add(this.pbbkGet);
            this.panel3.Controls.Add(this.lbbkInfo);
            this.panel3.Location = new Point(8, 218);
            this.panel3.Name = "panel3";
            this.panel3.Padding = new Padding(3);
            this.panel3.Size = new Size(719, 60);
            this.panel3.TabIndex = 25;
            // 
            // pbbkGet
            // 
            this.pbbkGet.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.pbbkGet.Location = new Point(607, 8);
            this.pbbkGet.Name = "pbbkGet";
            this.pbbkGet.RightToLeft = RightToLeft.Yes;
            this.pbbkGet.RightToLeftLayout = true;
            this.pbbkGet.Size = new Size(100, 23);
            this.pbbkGet.TabIndex = 9;
            // 
            // lbbkInfo
            // 
            this.lbbkInfo.Dock = DockStyle.Left;
            this.lbbkInfo.Location = new Point(3, 3);
            this.lbbkInfo.Name = "lbbkInfo";
            this.lbbkInfo.Size = new Size(598, 50);
            this.lbbkInfo.TabIndex = 7;
            this.lbbkInfo.Text = "Info";
            // 
            // btnbkDelete
            // 
            this.btnbkDelete.Location = new Point(633, 183);
            this.btnbkDelete.Name = "btnbkDelete";
            this.btnbkDelete.Size = new Size(84, 28);
            this.btnbkDelete.TabIndex = 22;
            this.btnbkDelete.Text = "Delete";
            this.btnbkDelete.UseVisualStyleBackColor = true;
            this.btnbkDelete.Click += new EventHandler(this.btnbkDelete_Click);
            // 
            // btnbkDownload
            // 
            this.btnbkDownload.Location = new Point(633, 126);
            this.btnbkDownload.Name = "btnbkDownload";
            this.btnbkDownload.Size = new Size(84, 28);
            this.btnbkDownload.TabIndex = 23;
            this.btnbkDownload.Text = "Download";
            this.btnbkDownload.UseVisualStyleBackColor = true;
            this.btnbkDownload.Click += new EventHandler(this.btnbkDownload_Click);
            // 
            // btnbkVerify
            // 
            this.btnbkVerify.Location = new Point(633, 91);
            this.btnbkVerify.Name = "btnbkVerify";
            this.btnbkVerify.Size = new Size(84, 28);
            this.btnbkVerify.TabIndex = 24;
            this.btnbkVerify.Text = "Verify";
            this.btnbkVerify.UseVisualStyleBackColor = true;
            this.btnbkVerify.Click += new EventHandler(this.btnbkVerify_Click);
            // 
            // lbbkGetFile
            // 
            this.lbbkGetFile.AutoSize = true;
            this.lbbkGetFile.Location = new Point(16, 126);
            this.lbbkGetFile.Name = "lbbkGetFile";
            this.lbbkGetFile.Size = new Size(44, 14);
            this.lbbkGetFile.TabIndex = 20;
            this.lbbkGetFile.Text = "GetFile";
            // 
            // lbbkVerify
            // 
            this.lbbkVerify.AutoSize = true;
            this.lbbkVerify.Location = new Point(16, 98);
            this.lbbkVerify.Name = "lbbkVerify";
            this.lbbkVerify.Size = new Size(38, 14);
            this.lbbkVerify.TabIndex = 21;
            this.lbbkVerify.Text = "Verify";
            // 
            // lbbkDeleteV
            // 
            this.lbbkDeleteV.AutoSize = true;
            this.lbbkDeleteV.Location = new Point(115, 191);
            this.lbbkDeleteV.Name = "lbbkDeleteV";
            this.lbbkDeleteV.Size = new Size(51, 14);
            this.lbbkDeleteV.TabIndex = 19;
            this.lbbkDeleteV.Text = "DeleteV";
            // 
            // lbbkVerifyV
            // 
            this.lbbkVerifyV.AutoSize = true;
            this.lbbkVerifyV.Location = new Point(115, 98);
            this.lbbkVerifyV.Name = "lbbkVerifyV";
            this.lbbkVerifyV.Size = new Size(46, 14);
            this.lbbkVerifyV.TabIndex = 16;
            this.lbbkVerifyV.Text = "VerifyV";
            // 
            // lbbkGetFileV
            // 
            this.lbbkGetFileV.Location = new Point(115, 126);
            this.lbbkGetFileV.Name = "lbbkGetFileV";
            this.lbbkGetFileV.Size = new Size(512, 51);
            this.lbbkGetFileV.TabIndex = 17;
            this.lbbkGetFileV.Text = "GetFileV";
            // 
            // lbbkName
            // 
            this.lbbkName.AutoSize = true;
            this.lbbkName.Location = new Point(16, 70);
            this.lbbkName.Name = "lbbkName";
            this.lbbkName.Size = new Size(38, 14);
            this.lbbkName.TabIndex = 18;
            this.lbbkName.Text = "Name";
            // 
            // tbbkFolder
            // 
            this.tbbkFolder.Location = new Point(118, 39);
            this.tbbkFolder.Name = "tbbkFolder";
            this.tbbkFolder.Size = new Size(497, 22);
            this.tbbkFolder.TabIndex = 14;
            // 
            // lbbkFolder
            // 
            this.lbbkFolder.AutoSize = true;
            this.lbbkFolder.Location = new Point(16, 42);
            this.lbbkFolder.Name = "lbbkFolder";
            this.lbbkFolder.Size = new Size(40, 14);
            this.lbbkFolder.TabIndex = 12;
            this.lbbkFolder.Text = "Folder";
            // 
            // tbbkTarget
            // 
            this.tbbkTarget.Location = new Point(118, 11);
            this.tbbkTarget.Name = "tbbkTarget";
            this.tbbkTarget.Size = new Size(497, 22);
            this.tbbkTarget.TabIndex = 15;
            this.tbbkTarget.Text = "http://127.0.0.1/";
            // 
            // lbbkTarget
            // 
            this.lbbkTarget.AutoSize = true;
            this.lbbkTarget.Location = new Point(16, 14);
            this.lbbkTarget.Name = "lbbkTarget";
            this.lbbkTarget.Size = new Size(44, 14);
            this.lbbkTarget.TabIndex = 13;
            this.lbbkTarget.Text = "Target";
            // 
            // BackupUC
            // 
            this.AutoScaleDimensions = new SizeF(7F, 14F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.tbbkName);
            this.Controls.Add(this.panel3);
            this.Controls.Add(this.btnbkDelete);
            this.Controls.Add(this.btnbkDownload);
            this.Controls.Add(this.btnbkVerify);
            this.Controls.Add(this.lbbkGetFile);
            this.Controls.Add(this.lbbkVerify);
            this.Controls.Add(this.lbbkDeleteV);
            this.Controls.Add(this.lbbkVerifyV);
            this.Controls.Add(this.lbbkGetFileV);
            this.Controls.Add(this.lbbkName);
            this.Controls.Add(this.tbbkFolder);
            this.Controls.Add(this.lbbkFolder);
            this.Controls.Add(this.tbbkTarget);
            this.Controls.Add(this.lbbkTarget);
            this.Font = new Font("Tahoma", 9F);
            this.Name = "BackupUC";
            this.Size = new Size(741, 303);
            this.panel3.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
        public BackupUC()
        {
            InitializeComponent();
            // Only when Gbl.SUPER is set can the target, folder and name be edited, and only then
            // are the delete status and button shown.
            tbbkTarget.Enabled = tbbkFolder.Enabled = tbbkName.Enabled =
                lbbkDeleteV.Visible = btnbkDelete.Visible = Gbl.SUPER;
            // Because these assignments run after InitializeComponent, caption changes belong in
            // Txts.Backup and not in the designer code.
            lbbkTarget.Text = Txts.Backup.Target;
            lbbkFolder.Text = Txts.Backup.Folder;
            lbbkName.Text = Txts.Backup.File;
            lbbkVerify.Text = Txts.Backup.Verify1;
            btnbkVerify.Text = Txts.Backup.Verify2;
            lbbkGetFile.Text = Txts.Backup.GetFile;
            btnbkDownload.Text = Txts.Backup.Download;
            btnbkDelete.Text = Txts.Backup.Delete;
        }
        #region 深度备份仪器
        public void ShowBackupInfo(U20 u20)
        {
            // This is stored before the null check so that the buttons do nothing once no
            // instrument is shown.
            CurU20 = u20;
            if (u20 == null)
            {
                tbbkTarget.Text = "";
                tbbkFolder.Text = "";
                tbbkName.Text = "";
                lbbkVerifyV.Text = "";
                lbbkGetFileV.Text = "";
                lbbkDeleteV.Text = "";
                // The bar's Minimum is never changed from its default of zero, so this reset stays
                // inside the range and cannot throw.
                pbbkGet.Value = 0;
                lbbkInfo.Text = "";
            }
            else
            {
                tbbkTarget.Text = u20.BackupTarget;
                tbbkFolder.Text = u20.BackupFolder;
                tbbkName.Text = u20.BackupName;
                ShowBackupStatus(u20);
            }
        }
        /// <summary>
        /// This only refreshes the status fields and leaves the text boxes alone, so it can be
        /// called repeatedly without overwriting what the user typed.
        /// </summary>
        public void ShowBackupStatus(U20 u20)
        {
            // u20 must not be null, because this method has no null check of its own, unlike
            // ShowBackupInfo.
            lbbkVerifyV.Text = u20.BackupVerify;
            lbbkGetFileV.Text = u20.BackupGetFile;
            lbbkDeleteV.Text = u20.BackupDelete;
            // A value outside the bar's range would make ProgressBar.Value throw, so it is skipped
            // and the bar keeps its last position.
            int progress = (int)u20.BackupGetV;
            // With the default range of 0 to 100, a value of 150 or -1 fails this test and leaves
            // the bar where it was.
            if (!(progress < pbbkGet.Minimum || progress > pbbkGet.Maximum))
                pbbkGet.Value = progress;
            lbbkInfo.Text = u20.BackupInfo;
        }
        #endregion
        #region BackupUC的成员变量和方法
        /// <summary>
        /// Only ShowBackupInfo sets this field. Null means no instrument is shown, and each click
        /// handler returns early in that case.
        /// </summary>
        private U20 CurU20;
        private void btnbkVerify_Click(object sender, EventArgs e)
        {
            if (CurU20 == null) return;
            // The current text box values are sent, which may differ from what the instrument last
            // reported.
            CurU20.CmdBackupVerify(tbbkTarget.Text, tbbkFolder.Text, tbbkName.Text);
        }
        private void btnbkDownload_Click(object sender, EventArgs e)
        {
            if (CurU20 == null) return;
            // Mode 3 downloads the backup. The result appears through later ShowBackupStatus calls.
            CurU20.CmdBackup(tbbkTarget.Text, tbbkFolder.Text, tbbkName.Text, 3);
        }
        private void btnbkDelete_Click(object sender, EventArgs e)
        {
            if (CurU20 == null) return;
            // Mode 4 deletes the backup on the instrument. The button is only visible when
            // Gbl.SUPER is set.
            CurU20.CmdBackup(tbbkTarget.Text, tbbkFolder.Text, tbbkName.Text, 4);
        }
        #endregion
    }
}
