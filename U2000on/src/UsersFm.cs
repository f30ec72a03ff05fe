/*
 * Shows a dialog for managing users as a tree: administrators at the root, assistants and numbered
 * users beneath them, and numbered users beneath assistants. ShowDialog(user) records the
 * signed-in user and fills the rank choices, then Load builds the tree from clones of
 * Common.Gbl.users. The radio buttons pick create, modify or delete mode, and tv_AfterSelect fills
 * the fields and enables the action button according to the signed-in user's rank. btnUser_Click
 * edits only the tree and the cloned user objects held in node tags. btnOK_Click flattens the tree
 * back into the global list and saves it.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace U2000on
{
    public partial class UsersFm : Form
    {
        public UsersFm()
        {
            InitializeComponent();

            // The rank label takes the combo box's position because it replaces the combo outside
            // create mode.
            lbRankV.Left = cbRank.Left;

            Text = Common.Txts.OnMain.UserManager;

            lbName.Text = Common.Txts.OnMain.UsrName;
            lbKey.Text = Common.Txts.OnMain.UsrKey;
            lbRank.Text = Common.Txts.OnMain.UsrRank;
            lbLevel.Text = Common.Txts.OnMain.UsrLevel;
            lbSign.Text = Common.Txts.OnMain.UsrSign;

            rbCreateUser.Text = Common.Txts.OnMain.Create;
            rbModifyUser.Text = Common.Txts.OnMain.Modify;
            rbDeleteUser.Text = Common.Txts.OnMain.Delete;

            btnOK.Text = Common.Txts.Common.Ok;
            btnCancel.Text = Common.Txts.Common.Cancel;

            // Images 0 to 2 are the normal admin, assistant and user icons, and images 3 to 5 are
            // their alternates; adding 3 to an index switches a node to its alternate icon.
            ImageList imgl = new ImageList();

            imgl.Images.Add(Common.Imgs.User.Admin);
            imgl.Images.Add(Common.Imgs.User.Assist);
            imgl.Images.Add(Common.Imgs.User.User);

            imgl.Images.Add(Common.Imgs.User.Admin2);
            imgl.Images.Add(Common.Imgs.User.Assist2);
            imgl.Images.Add(Common.Imgs.User.User2);

            tv.ImageList = imgl;
            tv.Nodes[0].Text = Common.Txts.OnMain.rkAdmin;
            tv.Nodes[0].ImageIndex = 0;

            // Puts the form into create mode at start; with no node selected, tv_AfterSelect
            // returns right after enabling the button.
            rbUser_Click(rbCreateUser, null);
        }

        private void UsersFm_Load(object sender, EventArgs e)
        {
            // LogNode is found again during the rebuild, by matching the signed-in user's name in
            // initAddUser.
            LogNode = null;

            tv.Nodes.Clear();

            // Nodes hold clones, so edits in the dialog leave Common.Gbl.users untouched until OK
            // rebuilds it. Owners must come before the users they own in the list, because
            // initAddUser looks an owner up among nodes that already exist.
            for (int i = 0; i < Common.Gbl.users.Count; i++)
                initAddUser(Common.Gbl.users[i].Clone());

            // Gives the signed-in user's node the alternate icon from the second half of the image
            // list.
            LogNode.ImageIndex += 3;
            LogNode.SelectedImageIndex += 3;
            tv.ExpandAll();

            tbName.Text = "";
            // The key box shows the NullName placeholder, which tbKey_Enter and tbKey_TextChanged
            // treat as an empty key.
            tbKey.Text = Common.Txts.OnMain.NullName;

            btnUser.Enabled = rbCreateUser.Checked;
        }

        /// <summary>
        /// Places one user at its level of the tree. Rank -1 becomes a root node, rank -2 goes
        /// under the admin whose name equals Owner.name, and a positive rank goes under a matching
        /// admin, or else under a matching second-level node. A user whose owner is not found, or
        /// whose rank is 0 or another value, gets no node and is dropped. LogUser must already be
        /// set by ShowDialog(user), because its name is read here.
        /// </summary>
        private void initAddUser(Common.UserMgr.User user)
        {
            TreeNode node = null;

            if (user.rank == -1)
                node = tv.Nodes.Add(user.name, Common.Txts.OnMain.rkAdmin, 0, 0);

            if (user.rank == -2)
            {
                if (user.Owner == null) return;
                for (int i = 0; i < tv.Nodes.Count; i++)
                    if((tv.Nodes[i].Tag as Common.UserMgr.User).name == user.Owner.name)
                    {
                        node = tv.Nodes[i].Nodes.Add(Common.Txts.OnMain.rkAssist, user.name, 1, 1);
                        break;
                    }
            }

            if (user.rank > 0)
            {
                if (user.Owner == null) return;
                for (int i = 0; i < tv.Nodes.Count; i++)
                    if ((tv.Nodes[i].Tag as Common.UserMgr.User).name == user.Owner.name)
                    {
                        // Numbered users show their rank before their name; for example, rank 3
                        // and name "bob" give "3: bob".
                        node = tv.Nodes[i].Nodes.Add(Common.Txts.OnMain.rkUser,
                            user.rank + ": " + user.name, 2, 2);
                        break;
                    }

                // This runs only when no admin matched, so the owner is searched among
                // second-level nodes, which is where assistants sit.
                if(node == null)
                for (int i = 0; i < tv.Nodes.Count; i++)
                {
                    for (int j = 0; j < tv.Nodes[i].Nodes.Count; j++)
                        if ((tv.Nodes[i].Nodes[j].Tag as Common.UserMgr.User).name == user.Owner.name)
                        {
                            node = tv.Nodes[i].Nodes[j].Nodes.Add(Common.Txts.OnMain.rkUser,
                                user.rank + ": " + user.name, 2, 2);
                            break;
                        }
                }
            }

            if (node == null) return;

            node.Tag = user;
            if (user.name == LogUser.name) LogNode = node;
        }

        private void UsersFm_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape) Close();
        }

        private Common.UserMgr.User LogUser;
        private TreeNode LogNode;

        /// <summary>
        /// Sets the signed-in user before the form loads. An administrator (rank -1) may create
        /// assistants or numbered users; anyone else may create only numbered users.
        /// </summary>
        public DialogResult ShowDialog(Common.UserMgr.User user)
        {
            LogUser = user;
            cbRank.Items.Clear();
            if (user.rank == -1)
            {
                cbRank.Items.Add(Common.Txts.OnMain.rkAssist);
                cbRank.Items.Add(Common.Txts.OnMain.rkUser);
            }
            else
                cbRank.Items.Add(Common.Txts.OnMain.rkUser);

            return base.ShowDialog();
        }

        private void tbKey_Enter(object sender, EventArgs e)
        {
            if (tbKey.Text == Common.Txts.OnMain.NullName) tbKey.Text = "";
        }

        private void tbKey_TextChanged(object sender, EventArgs e)
        {
            tbKey.ForeColor = tbKey.Text == Common.Txts.OnMain.NullName ?
                Color.Gray : Color.Black;
        }

        private void rbUser_Click(object sender, EventArgs e)
        {
            RadioButton rb = sender as RadioButton;
            rb.Checked = true;

            // The action button's caption is the mode name followed by the "User" text.
            btnUser.Text = rb.Text + Common.Txts.OnMain.User;

            bool isCreate = rb == rbCreateUser;
            cbRank.Visible = isCreate;
            if (isCreate) cbRank_SelectionChangeCommitted(null, null);
            lbRankV.Visible = !cbRank.Visible;
            // Delete mode only removes a node, so every edit field is disabled.
            tbName.Enabled = tbKey.Enabled = tbLevel.Enabled = pbSign.Enabled = !rbDeleteUser.Checked;

            // Replays the current selection so the fields and the button's enabled state match the
            // newly chosen mode.
            TreeViewEventArgs arg = new TreeViewEventArgs(tv.SelectedNode);
            tv_AfterSelect(null, arg);
        }

        private void cbRank_SelectionChangeCommitted(object sender, EventArgs e)
        {
            // Level applies only to numbered users, so its field shows only when the user rank is
            // chosen.
            lbLevel.Visible = tbLevel.Visible = (string)cbRank.SelectedItem == Common.Txts.OnMain.rkUser;
        }

        /// <summary>
        /// Only one radio button can be checked, so only one of the three mode blocks runs. Each
        /// block reports a failure through MsgE using its exception message.
        /// </summary>
        private void btnUser_Click(object sender, EventArgs e)
        {
            if(rbCreateUser.Checked)
            try
            {
                Common.UserMgr.User user = new Common.UserMgr.User();
                user.name = tbName.Text.Trim();
                if (string.IsNullOrEmpty(user.name))
                    throw new Exception(Common.Txts.OnMain.PleaseSet + ": " + Common.Txts.OnMain.UsrName);
                if (user.name.Contains("|"))
                    throw new Exception(
                        Common.Txts.OnMain.UsrName + Common.Txts.OnMain.HasInvalidChar + ": |");
                // The new name is checked against every node on all three tree levels.
                for (int i = 0; i < tv.Nodes.Count; i++)
                {
                    if ((tv.Nodes[i].Tag as Common.UserMgr.User).name == user.name)
                        throw new Exception(Common.Txts.OnMain.UsrName + Common.Txts.OnMain.Exists);
                    for (int j = 0; j < tv.Nodes[i].Nodes.Count; j++)
                    {
                        if ((tv.Nodes[i].Nodes[j].Tag as Common.UserMgr.User).name == user.name)
                            throw new Exception(Common.Txts.OnMain.UsrName + Common.Txts.OnMain.Exists);
                        for (int k = 0; k < tv.Nodes[i].Nodes[j].Nodes.Count; k++)
                            if ((tv.Nodes[i].Nodes[j].Nodes[k].Tag as Common.UserMgr.User).name == user.name)
                                throw new Exception(Common.Txts.OnMain.UsrName + Common.Txts.OnMain.Exists);
                    }
                }

                string rankText = (string)cbRank.SelectedItem;
                if (rankText == null)
                    throw new Exception(Common.Txts.OnMain.PleaseSet + ": " + Common.Txts.OnMain.UsrRank);
                if (rankText == Common.Txts.OnMain.rkAssist)
                    user.rank = -2;
                else
                {
                    string levelText = tbLevel.Text.Trim();
                    if (string.IsNullOrEmpty(levelText))
                        throw new Exception(Common.Txts.OnMain.PleaseSet + ": " + Common.Txts.OnMain.UsrLevel);
                    // Non-numeric text makes int.Parse throw, and that error reaches the same
                    // message box. Zero and negative levels are rejected because rank 0 and below
                    // mean other roles.
                    user.rank = int.Parse(levelText);
                    if (user.rank <= 0)
                        throw new Exception(Common.Txts.OnMain.UsrLevel + ": " + Common.Txts.OnMain.NaturalNum);
                }

                if (pbSign.Tag != null)
                    user.sign = pbSign.Tag as byte[];

                // The placeholder text counts as an empty key.
                string txtKey = tbKey.Text;
                if (txtKey == Common.Txts.OnMain.NullName) txtKey = "";
                user.key = Common.UserMgr.User.MakeKey(user.name, txtKey);
                user.MakeKet(txtKey);

                TreeNode node = null;
                // The new user always goes directly under the signed-in user's node, so an
                // assistant's users end up on the third level.
                if(user.rank == -2) node = LogNode.Nodes.Add(Common.Txts.OnMain.rkAssist, user.name, 1, 1);
                if(user.rank > 0) node = LogNode.Nodes.Add(Common.Txts.OnMain.rkUser, user.rank + ": " + user.name, 2, 2);
                if (node != null)
                {
                    node.Tag = user;
                    LogNode.Expand();
                }
            }
            catch(Exception err)
            {
                U2000.gbl.MsgE(btnUser.Text, err.Message);
            }

            if (rbModifyUser.Checked)
            try
            {
                // Returning here also skips the delete block below, though that block needs a
                // selection anyway.
                if (tv.SelectedNode == null) return;

                Common.UserMgr.User olduser = tv.SelectedNode.Tag as Common.UserMgr.User;

                string newname = tbName.Text.Trim();
                if (string.IsNullOrEmpty(newname))
                    throw new Exception(Common.Txts.OnMain.PleaseSet + ": " + Common.Txts.OnMain.UsrName);
                if (newname.Contains("|"))
                    throw new Exception(
                        Common.Txts.OnMain.UsrName + Common.Txts.OnMain.HasInvalidChar + ": |");

                for (int i = 0; i < tv.Nodes.Count; i++)
                {
                    Common.UserMgr.User user = tv.Nodes[i].Tag as Common.UserMgr.User;
                    // The selected user is skipped by reference, so keeping one's own name is
                    // allowed.
                    if (user != olduser && newname == user.name)
                        throw new Exception(Common.Txts.OnMain.UsrName + Common.Txts.OnMain.Exists);
                    for (int j = 0; j < tv.Nodes[i].Nodes.Count; j++)
                    {
                        user = tv.Nodes[i].Nodes[j].Tag as Common.UserMgr.User;
                        if (user != olduser && newname == user.name)
                            throw new Exception(Common.Txts.OnMain.UsrName + Common.Txts.OnMain.Exists);
                        for (int k = 0; k < tv.Nodes[i].Nodes[j].Nodes.Count; k++)
                        {
                            user = tv.Nodes[i].Nodes[j].Nodes[k].Tag as Common.UserMgr.User;
                            if (user != olduser && newname == user.name)
                                throw new Exception(Common.Txts.OnMain.UsrName + Common.Txts.OnMain.Exists);
                        }
                    }
                }

                string txtKey = tbKey.Text;
                if (txtKey == Common.Txts.OnMain.NullName) txtKey = "";

                int level = 0;

                // Only numbered users carry an editable level; admins and assistants keep their
                // fixed negative rank.
                if (olduser.rank > 0)
                {
                    level = int.Parse(tbLevel.Text.Trim());
                    if (level <= 0)
                        throw new Exception(Common.Txts.OnMain.UsrLevel + ": " + Common.Txts.OnMain.NaturalNum);
                }

                // The clone held in the node tag is changed in place, and OK later writes it into
                // the global list.
                olduser.name = newname;
                olduser.key = Common.UserMgr.User.MakeKey(newname, txtKey);
                olduser.sign = pbSign.Tag as byte[];
                olduser.MakeKet(txtKey);
                if(olduser.rank > 0) olduser.rank = level;

                // Node text is rebuilt in the same format initAddUser uses. Rank 0 has no format
                // and throws, which shows the "rbModifyUser" message.
                if (olduser.rank == -1)
                    tv.SelectedNode.Text = Common.Txts.OnMain.rkAdmin;
                else if(olduser.rank == -2)
                    tv.SelectedNode.Text = newname;
                else if(olduser.rank > 0)
                    tv.SelectedNode.Text = olduser.rank + ": " + newname;
                else
                    throw new Exception("rbModifyUser");
            }
            catch(Exception err)
            {
                U2000.gbl.MsgE(btnUser.Text, err.Message);
            }

            if (rbDeleteUser.Checked)
            {
                // Removing a node also removes its whole subtree, along with the users in it.
                if(tv.SelectedNode != null) tv.SelectedNode.Remove();
            }
        }

        /// <summary>
        /// Rebuilds Common.Gbl.users in parent-before-child order and sets each user's idxOwner to
        /// its owner's position in that list. For admin A with assistant S, user u under S and user
        /// v directly under A, the list becomes [A, S, u, v], with S and v owned by index 0 and u
        /// by index 1.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            Common.Gbl.users.Clear();
            for (int i = 0; i < tv.Nodes.Count; i++)
            {
                Common.UserMgr.User admin = tv.Nodes[i].Tag as Common.UserMgr.User;
                Common.Gbl.users.Add(admin);
                for (int j = 0; j < tv.Nodes[i].Nodes.Count; j++)
                {
                    Common.UserMgr.User assistant = tv.Nodes[i].Nodes[j].Tag as Common.UserMgr.User;
                    // Second-level numbered users are skipped in this pass and added after all of
                    // the admin's assistants and their users.
                    if (assistant.rank != -2) continue;
                    Common.Gbl.users.Add(assistant);
                    assistant.idxOwner = Common.Gbl.users.IndexOf(admin);
                    for (int k = 0; k < tv.Nodes[i].Nodes[j].Nodes.Count; k++)
                    {
                        Common.UserMgr.User numberedUser = tv.Nodes[i].Nodes[j].Nodes[k].Tag as Common.UserMgr.User;
                        if(numberedUser.rank > 0)
                        {
                            Common.Gbl.users.Add(numberedUser);
                            numberedUser.idxOwner = Common.Gbl.users.IndexOf(assistant);
                        }
                    }
                }
                for (int j = 0; j < tv.Nodes[i].Nodes.Count; j++)
                {
                    Common.UserMgr.User numberedUser = tv.Nodes[i].Nodes[j].Tag as Common.UserMgr.User;
                    if (numberedUser.rank > 0)
                    {
                        Common.Gbl.users.Add(numberedUser);
                        numberedUser.idxOwner = Common.Gbl.users.IndexOf(admin);
                    }
                }
            }

            // btnOK has DialogResult.OK, so the form closes after saving.
            Common.Gbl.SaveUsers();
        }
        
        /// <summary>
        /// Outside create mode the button needs a selected node. It then loads the selected user
        /// into the fields and narrows what the signed-in user may act on.
        /// </summary>
        private void tv_AfterSelect(object sender, TreeViewEventArgs e)
        {
            if (!rbCreateUser.Checked && tv.SelectedNode == null) btnUser.Enabled = false;
            else btnUser.Enabled = true;

            // The sender is null when rbUser_Click replays the selection; e.Node is null when
            // nothing is selected.
            if (rbCreateUser.Checked || e.Node == null) return;

            Common.UserMgr.User user = e.Node.Tag as Common.UserMgr.User;
            tbName.Text = user.name;

            lbLevel.Visible = tbLevel.Visible = false;
            // An assistant may modify only itself and the numbered users directly under its own
            // node, and never an administrator.
            if (rbModifyUser.Checked && LogUser.rank == -2)
            {
                if (user.rank == -1 || (user.rank == -2 && e.Node != LogNode))
                    btnUser.Enabled = false;

                if (btnUser.Enabled && user.rank > 0 &&
                    e.Node.Parent != null && e.Node.Parent != LogNode)
                    btnUser.Enabled = false;
            }

            if (rbDeleteUser.Checked)
            {
                // Nobody may delete an administrator or anyone with the same rank as themselves;
                // for example, an assistant cannot delete another assistant.
                if (user.rank == -1 || user.rank == LogUser.rank)
                    btnUser.Enabled = false;

                // An assistant may delete only nodes whose parent is its own node; root nodes have
                // no parent and were already excluded as administrators.
                if (btnUser.Enabled && LogUser.rank == -2 && e.Node.Parent != null &&
                    e.Node.Parent != LogNode)
                    btnUser.Enabled = false;
            }

            switch (user.rank)
            {
                case -1:
                    lbRankV.Text = Common.Txts.OnMain.rkAdmin;
                    break;
                case -2:
                    lbRankV.Text = Common.Txts.OnMain.rkAssist;
                    break;
                case 0:
                    lbRankV.Text = Common.Txts.OnMain.rkGuest;
                    break;
                default:
                    lbRankV.Text = Common.Txts.OnMain.rkUser;
                    lbLevel.Visible = tbLevel.Visible = true;
                    tbLevel.Text = user.rank.ToString();
                    break;
            }

            // The key is shown only when the user may be acted on; otherwise the placeholder hides
            // it.
            tbKey.Text = btnUser.Enabled ? user.KeyText : Common.Txts.OnMain.NullName;

            // An empty byte array means no signature. The MemoryStream is left open because an
            // image made by Image.FromStream needs its stream for as long as the image exists.
            pbSign.Image = user.sign.Length > 0 ?
                Image.FromStream(new System.IO.MemoryStream(user.sign)) : null;
            // The tag keeps the raw bytes, which create and modify save as the user's signature.
            pbSign.Tag = user.sign;
        }

        /// <summary>
        /// Made on the first left click and reused, so it remembers the last folder used.
        /// </summary>
        private OpenFileDialog ofdSign;

        private void pbSign_MouseClick(object sender, MouseEventArgs e)
        {
            // A left click loads a signature image from a file, and a right click clears it.
            if (e.Button == MouseButtons.Left)
            {
                if (ofdSign == null)
                {
                    ofdSign = new OpenFileDialog();
                    ofdSign.Title = Common.Txts.OnMain.User + Common.Txts.OnMain.UsrSign;
                    ofdSign.Filter = "(*.JPG)|*.JPG|(*.JPEG)|*.JPEG|(*.PNG)|*.PNG|(*.BMP)|*.BMP";
                    ofdSign.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory);
                }

                if (ofdSign.ShowDialog() != DialogResult.OK) return;

                // The next dialog opens in the folder of the file just chosen.
                ofdSign.InitialDirectory = System.IO.Path.GetDirectoryName(ofdSign.FileName);

                using (System.IO.FileStream fs = new System.IO.FileStream(ofdSign.FileName, System.IO.FileMode.Open, System.IO.FileAccess.Read))
                {
                    byte[] buf = new byte[fs.Length];
                    // A short read clears the signature rather than keeping a partial image.
                    if (fs.Read(buf, 0, buf.Length) != fs.Length)
                    {
                        pbSign.Image = null;
                        pbSign.Tag = new byte[0];
                        return;
                    }

                    // If the bytes cannot be decoded as an image, the previous image and tag stay
                    // as they were.
                    try { pbSign.Image = Image.FromStream(new System.IO.MemoryStream(buf)); }
                    catch (Exception err) { U2000.gbl.MsgE(ofdSign.Title, err.Message); return; }
                    pbSign.Tag = buf;
                }
            }

            if(e.Button == MouseButtons.Right)
            {
                pbSign.Image = null;
                // An empty array, not null, marks "no signature" so that tv_AfterSelect can read
                // its Length.
                pbSign.Tag = new byte[0];
            }
        }
    }
}
