namespace U2000on
{
    partial class UsersFm
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.Windows.Forms.TreeNode treeNode1 = new System.Windows.Forms.TreeNode("节点0");
            this.tv = new System.Windows.Forms.TreeView();
            this.lbName = new System.Windows.Forms.Label();
            this.tbName = new System.Windows.Forms.TextBox();
            this.lbKey = new System.Windows.Forms.Label();
            this.tbKey = new System.Windows.Forms.TextBox();
            this.lbLevel = new System.Windows.Forms.Label();
            this.cbRank = new System.Windows.Forms.ComboBox();
            this.btnUser = new System.Windows.Forms.Button();
            this.tbLevel = new System.Windows.Forms.TextBox();
            this.lbRank = new System.Windows.Forms.Label();
            this.rbCreateUser = new System.Windows.Forms.RadioButton();
            this.rbModifyUser = new System.Windows.Forms.RadioButton();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.lbRankV = new System.Windows.Forms.Label();
            this.rbDeleteUser = new System.Windows.Forms.RadioButton();
            this.lbSign = new System.Windows.Forms.Label();
            this.pbSign = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.pbSign)).BeginInit();
            this.SuspendLayout();
            // 
            // tv
            // 
            this.tv.Location = new System.Drawing.Point(14, 14);
            this.tv.Name = "tv";
            treeNode1.Name = "节点0";
            treeNode1.Text = "节点0";
            this.tv.Nodes.AddRange(new System.Windows.Forms.TreeNode[] {
            treeNode1});
            this.tv.Size = new System.Drawing.Size(243, 493);
            this.tv.TabIndex = 0;
            this.tv.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.tv_AfterSelect);
            // 
            // lbName
            // 
            this.lbName.AutoSize = true;
            this.lbName.Location = new System.Drawing.Point(270, 30);
            this.lbName.Name = "lbName";
            this.lbName.Size = new System.Drawing.Size(38, 14);
            this.lbName.TabIndex = 1;
            this.lbName.Text = "Name";
            // 
            // tbName
            // 
            this.tbName.Location = new System.Drawing.Point(330, 27);
            this.tbName.Name = "tbName";
            this.tbName.Size = new System.Drawing.Size(234, 22);
            this.tbName.TabIndex = 2;
            // 
            // lbKey
            // 
            this.lbKey.AutoSize = true;
            this.lbKey.Location = new System.Drawing.Point(270, 60);
            this.lbKey.Name = "lbKey";
            this.lbKey.Size = new System.Drawing.Size(27, 14);
            this.lbKey.TabIndex = 1;
            this.lbKey.Text = "Key";
            // 
            // tbKey
            // 
            this.tbKey.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.tbKey.Location = new System.Drawing.Point(330, 56);
            this.tbKey.Name = "tbKey";
            this.tbKey.Size = new System.Drawing.Size(234, 22);
            this.tbKey.TabIndex = 2;
            this.tbKey.TextChanged += new System.EventHandler(this.tbKey_TextChanged);
            this.tbKey.Enter += new System.EventHandler(this.tbKey_Enter);
            // 
            // lbLevel
            // 
            this.lbLevel.AutoSize = true;
            this.lbLevel.Location = new System.Drawing.Point(270, 120);
            this.lbLevel.Name = "lbLevel";
            this.lbLevel.Size = new System.Drawing.Size(35, 14);
            this.lbLevel.TabIndex = 1;
            this.lbLevel.Text = "Level";
            // 
            // cbRank
            // 
            this.cbRank.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbRank.FormattingEnabled = true;
            this.cbRank.Location = new System.Drawing.Point(330, 86);
            this.cbRank.Name = "cbRank";
            this.cbRank.Size = new System.Drawing.Size(156, 22);
            this.cbRank.TabIndex = 3;
            this.cbRank.SelectionChangeCommitted += new System.EventHandler(this.cbRank_SelectionChangeCommitted);
            // 
            // btnUser
            // 
            this.btnUser.Location = new System.Drawing.Point(480, 233);
            this.btnUser.Name = "btnUser";
            this.btnUser.Size = new System.Drawing.Size(84, 28);
            this.btnUser.TabIndex = 4;
            this.btnUser.Text = "User";
            this.btnUser.UseVisualStyleBackColor = true;
            this.btnUser.Click += new System.EventHandler(this.btnUser_Click);
            // 
            // tbLevel
            // 
            this.tbLevel.Location = new System.Drawing.Point(330, 117);
            this.tbLevel.Name = "tbLevel";
            this.tbLevel.Size = new System.Drawing.Size(156, 22);
            this.tbLevel.TabIndex = 2;
            // 
            // lbRank
            // 
            this.lbRank.AutoSize = true;
            this.lbRank.Location = new System.Drawing.Point(270, 90);
            this.lbRank.Name = "lbRank";
            this.lbRank.Size = new System.Drawing.Size(33, 14);
            this.lbRank.TabIndex = 1;
            this.lbRank.Text = "Rank";
            // 
            // rbCreateUser
            // 
            this.rbCreateUser.AutoSize = true;
            this.rbCreateUser.Checked = true;
            this.rbCreateUser.Location = new System.Drawing.Point(284, 233);
            this.rbCreateUser.Name = "rbCreateUser";
            this.rbCreateUser.Size = new System.Drawing.Size(85, 18);
            this.rbCreateUser.TabIndex = 5;
            this.rbCreateUser.TabStop = true;
            this.rbCreateUser.Text = "CreateUser";
            this.rbCreateUser.UseVisualStyleBackColor = true;
            this.rbCreateUser.Click += new System.EventHandler(this.rbUser_Click);
            // 
            // rbModifyUser
            // 
            this.rbModifyUser.AutoSize = true;
            this.rbModifyUser.Location = new System.Drawing.Point(284, 257);
            this.rbModifyUser.Name = "rbModifyUser";
            this.rbModifyUser.Size = new System.Drawing.Size(84, 18);
            this.rbModifyUser.TabIndex = 5;
            this.rbModifyUser.Text = "ModifyUser";
            this.rbModifyUser.UseVisualStyleBackColor = true;
            this.rbModifyUser.Click += new System.EventHandler(this.rbUser_Click);
            // 
            // btnOK
            // 
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.Location = new System.Drawing.Point(452, 458);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(84, 28);
            this.btnOK.TabIndex = 4;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(340, 458);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(84, 28);
            this.btnCancel.TabIndex = 4;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // lbRankV
            // 
            this.lbRankV.AutoSize = true;
            this.lbRankV.Location = new System.Drawing.Point(492, 90);
            this.lbRankV.Name = "lbRankV";
            this.lbRankV.Size = new System.Drawing.Size(41, 14);
            this.lbRankV.TabIndex = 1;
            this.lbRankV.Text = "RankV";
            // 
            // rbDeleteUser
            // 
            this.rbDeleteUser.AutoSize = true;
            this.rbDeleteUser.Location = new System.Drawing.Point(284, 281);
            this.rbDeleteUser.Name = "rbDeleteUser";
            this.rbDeleteUser.Size = new System.Drawing.Size(85, 18);
            this.rbDeleteUser.TabIndex = 5;
            this.rbDeleteUser.Text = "DeleteUser";
            this.rbDeleteUser.UseVisualStyleBackColor = true;
            this.rbDeleteUser.Click += new System.EventHandler(this.rbUser_Click);
            // 
            // lbSign
            // 
            this.lbSign.AutoSize = true;
            this.lbSign.Location = new System.Drawing.Point(270, 150);
            this.lbSign.Name = "lbSign";
            this.lbSign.Size = new System.Drawing.Size(30, 14);
            this.lbSign.TabIndex = 1;
            this.lbSign.Text = "Sign";
            // 
            // pbSign
            // 
            this.pbSign.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.pbSign.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pbSign.Location = new System.Drawing.Point(330, 148);
            this.pbSign.Name = "pbSign";
            this.pbSign.Size = new System.Drawing.Size(234, 71);
            this.pbSign.TabIndex = 6;
            this.pbSign.TabStop = false;
            this.pbSign.MouseClick += new System.Windows.Forms.MouseEventHandler(this.pbSign_MouseClick);
            // 
            // UsersFm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(582, 525);
            this.Controls.Add(this.pbSign);
            this.Controls.Add(this.rbDeleteUser);
            this.Controls.Add(this.rbModifyUser);
            this.Controls.Add(this.rbCreateUser);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnUser);
            this.Controls.Add(this.cbRank);
            this.Controls.Add(this.tbLevel);
            this.Controls.Add(this.tbKey);
            this.Controls.Add(this.lbRankV);
            this.Controls.Add(this.lbRank);
            this.Controls.Add(this.lbSign);
            this.Controls.Add(this.lbLevel);
            this.Controls.Add(this.lbKey);
            this.Controls.Add(this.tbName);
            this.Controls.Add(this.lbName);
            this.Controls.Add(this.tv);
            this.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.Name = "UsersFm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "UsersFm";
            this.Load += new System.EventHandler(this.UsersFm_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.UsersFm_KeyDown);
            ((System.ComponentModel.ISupportInitialize)(this.pbSign)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.TreeView tv;
        private System.Windows.Forms.Label lbName;
        private System.Windows.Forms.TextBox tbName;
        private System.Windows.Forms.Label lbKey;
        private System.Windows.Forms.TextBox tbKey;
        private System.Windows.Forms.Label lbLevel;
        private System.Windows.Forms.ComboBox cbRank;
        private System.Windows.Forms.Button btnUser;
        private System.Windows.Forms.TextBox tbLevel;
        private System.Windows.Forms.Label lbRank;
        private System.Windows.Forms.RadioButton rbCreateUser;
        private System.Windows.Forms.RadioButton rbModifyUser;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Label lbRankV;
        private System.Windows.Forms.RadioButton rbDeleteUser;
        private System.Windows.Forms.Label lbSign;
        private System.Windows.Forms.PictureBox pbSign;
    }
}
