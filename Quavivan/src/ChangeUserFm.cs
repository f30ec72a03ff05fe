/*
 * Lets a logged-in admin or assistant pick a new holder for a file and writes that pick back to
 * the file. The public ShowDialog overload first checks the login's rank and the file's write
 * right, and only then shows the form. On load, the user list becomes a tree of admins, their
 * assistants and users, plus a guest node, and the current holder gets a marked icon. Selecting a
 * node stores its user in selUser and enables OK unless the pick is not allowed. OK copies selUser
 * into the file's Current.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Common;
using Common.UserMgr;
using U2000;
using U2000.data;
using User = Common.UserMgr.User;

namespace Quavivan
{
    public class ChangeUserFm : Form
    {
        TreeView tv;
        Button btnCancel;
        Button btnOK;
        Label lbSampleUser;
        Label lbSampleUserV;

        /// <summary>
        /// Both are set by the ShowDialog overload before the form opens, and tv_AfterSelect reads
        /// both, so the form must be shown through that overload.
        /// </summary>
        User LogUser;
        User FileHolder;
        // The chosen node's user, kept as it is selected: Mono clears tv.SelectedNode when the dialog closes.
        User selUser;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null)) components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.tv = new System.Windows.Forms.TreeView();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOK = new System.Windows.Forms.Button();
            this.lbSampleUser = new System.Windows.Forms.Label();
            this.lbSampleUserV = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // tv
            // 
            this.tv.Location = new System.Drawing.Point(12, 12);
            this.tv.Name = "tv";
            this.tv.Size = new System.Drawing.Size(340, 354);
            this.tv.TabIndex = 0;
            this.tv.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.tv_AfterSelect);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(121, 406);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(84, 28);
            this.btnCancel.TabIndex = 6;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // btnOK
            // 
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.Location = new System.Drawing.Point(231, 406);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(84, 28);
            this.btnOK.TabIndex = 5;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            // 
            // lbSampleUser
            // 
            this.lbSampleUser.AutoSize = true;
            this.lbSampleUser.Location = new System.Drawing.Point(12, 371);
            this.lbSampleUser.Name = "lbSampleUser";
            this.lbSampleUser.Size = new System.Drawing.Size(70, 14);
            this.lbSampleUser.TabIndex = 7;
            this.lbSampleUser.Text = "SampleUser";
            // 
            // lbSampleUserV
            // 
            this.lbSampleUserV.AutoSize = true;
            this.lbSampleUserV.Location = new System.Drawing.Point(88, 371);
            this.lbSampleUserV.Name = "lbSampleUserV";
            this.lbSampleUserV.Size = new System.Drawing.Size(78, 14);
            this.lbSampleUserV.TabIndex = 7;
            this.lbSampleUserV.Text = "SampleUserV";
            // 
            // ChangeUserFm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(364, 444);
            this.Controls.Add(this.lbSampleUserV);
            this.Controls.Add(this.lbSampleUser);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.tv);
            this.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.Name = "ChangeUserFm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "ChangeUserFm";
            this.Load += new System.EventHandler(this.ChangeUserFm_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ChangeUserFm_KeyDown);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        /// <summary>
        /// Never assigned in this class, so Dispose just passes on to the base form.
        /// </summary>
        System.ComponentModel.IContainer components = null;

        public ChangeUserFm()
        {
            InitializeComponent();
            Icon = Imgs.GetIcon(Imgs.User.Admin);
            lbSampleUser.Text = Txts.OffMain.SampleUser;
            btnOK.Text = Txts.Common.Ok;
            btnCancel.Text = Txts.Common.Cancel;

            // The order fixes the image indices used below. Indices 0 to 3 are admin, assistant,
            // user and guest, and 4 to 7 are the same four in the second style, so adding 4 to an
            // index switches a node to its marked image.
            var ils = new ImageList();
            ils.Images.Add(Imgs.User.Admin);
            ils.Images.Add(Imgs.User.Assist);
            ils.Images.Add(Imgs.User.User);
            ils.Images.Add(Imgs.User.Guest);

            ils.Images.Add(Imgs.User.Admin2);
            ils.Images.Add(Imgs.User.Assist2);
            ils.Images.Add(Imgs.User.User2);
            ils.Images.Add(Imgs.User.Guest2);
            tv.ImageList = ils;
        }

        void ChangeUserFm_KeyDown(object sender, KeyEventArgs e)
        {
            // KeyPreview lets the form see Escape before the focused control does, and closing a
            // modal form this way returns Cancel.
            if (e.KeyCode == Keys.Escape) Close();
        }

        void ChangeUserFm_Load(object sender, EventArgs e)
        {
            tv.Nodes.Clear();
            // Users are added in list order, and assistants and users only look among nodes
            // already in the tree, so members listed before their owner are left out.
            for (int i = 0; i < Gbl.users.Count; i++) initAddUser(Gbl.users[i]);
            // The guest is always the last top-level node, with image 3.
            var guest = tv.Nodes.Add("", Txts.OnMain.rkGuest, 3, 3);
            guest.Tag = Gbl.guest;

            tv.ExpandAll();
            // The file's current holder is matched by name and rank; a holder with no node in the
            // tree (rank 0, or a missing owner) gets no mark.
            tv.SelectedNode = FindNode(tv.Nodes, FileHolder);
            if (tv.SelectedNode == null) return;
            // For example, an assistant holder shown with image 1 gets image 5.
            tv.SelectedNode.ImageIndex += 4;
            tv.SelectedNode.SelectedImageIndex += 4;
        }

        private TreeNode FindNode(TreeNodeCollection nodes, User current)
        {
            // Checks the current level first, then each child subtree in turn. A match needs both
            // name and rank equal, so the same name at another rank is not taken.
            foreach (TreeNode node in nodes)
            {
                var u = node.Tag as User;
                if (u.name == current.name && u.rank == current.rank) return node;
            }
            foreach (TreeNode node in nodes)
            {
                var tn = FindNode(node.Nodes, current);
                if (tn != null) return tn;
            }
            return null;
        }

        public DialogResult ShowDialog(Common.Data.U20 u20, User login)
        {
            FileHolder = u20.Current;
            // Only negative ranks (admin -1, assistant -2) may reassign. Rank 0 or above, or a
            // file without write right, gets a message and None without showing the form.
            if (login.rank >= 0)
            {
                gbl.MsgI(Txts.OffMain.ChangeUser, Txts.OffMain.AssistUp);
                return DialogResult.None;
            }
            if (!u20.rWrite)
            {
                gbl.MsgI(Txts.OffMain.ChangeUser, Txts.OffMain.NoWriteRight);
                return DialogResult.None;
            }
            LogUser = login;
            // The title shows the file's name.
            this.Text = Txts.OffMain.ChangeUser + ": " + u20.name;
            // Adding an empty string turns the sample value into text, and a null value into an
            // empty label.
            lbSampleUserV.Text = u20.U2000_sample + "";
            var r = ShowDialog();
            if (r == DialogResult.OK)
            {
                // Only OK replaces the holder; Cancel, Escape or closing the window leave
                // u20.Current unchanged.
                u20.Current = selUser;
            }
            return r;
        }

        void initAddUser(User user)
        {
            TreeNode tn = null;

            //boss
            if (user.rank == -1) tn = tv.Nodes.Add(Txts.OnMain.rkAdmin, user.name, 0, 0);

            //assist
            if (user.rank == -2)
            {
                var owner = user.Owner;
                // A member with no owner, or whose owner has no node yet, leaves tn null and is
                // not added.
                if (owner == null) return;
                for (int i = 0; i < tv.Nodes.Count; i++)
                {
                    var team = tv.Nodes[i];
                    if ((team.Tag as User).name != owner.name) continue;
                    tn = team.Nodes.Add(Txts.OnMain.rkAssist, user.name, 1, 1);
                    break;
                }
            }
            //user
            if (user.rank > 0)
            {
                var owner = user.Owner;
                if (owner == null) return;
                for (int i = 0; i < tv.Nodes.Count; i++)
                {
                    var team = tv.Nodes[i];
                    if ((team.Tag as User).name != owner.name) continue;
                    // A user of rank 3 shows as "3: " followed by the name, with image 2.
                    tn = team.Nodes.Add(Txts.OnMain.rkUser, user.rank + ": " + user.name, 2, 2);
                    break;
                }
                // A user whose owner is not a top-level node is placed under the first matching
                // assistant, one level down.
                if (tn == null)
                {
                    for (int i = 0; tn == null && i < tv.Nodes.Count; i++)
                    {
                        for (int j = 0; j < tv.Nodes[i].Nodes.Count; j++)
                        {
                            var team = tv.Nodes[i].Nodes[j];
                            if ((team.Tag as User).name != owner.name) continue;
                            tn = team.Nodes.Add(Txts.OnMain.rkUser, user.rank + ": " + user.name, 2, 2);
                            break;
                        }
                    }
                }
            }
            // Ranks that match no branch, such as 0, leave tn null and get no node.
            if (tn == null) return;
            tn.Tag = user;
        }

        private void tv_AfterSelect(object sender, TreeViewEventArgs e)
        {
            // OK starts disabled on each selection. It stays off when the pick equals the current
            // holder by name and rank, or when an assistant picks an admin.
            btnOK.Enabled = false;
            var user = selUser = e.Node.Tag as User;
            if (user.name == FileHolder.name && user.rank == FileHolder.rank) return;

            if (LogUser.rank == -2 && user.rank == -1) return;
            btnOK.Enabled = true;
        }

    }
}
