using System;
using System.Drawing;
using System.Windows.Forms;

namespace Common.UserMgr
{
    /// <summary>The login dialog: a user of Gbl.users, its key, and the ranks the caller allows.</summary>
    public class LoginFm : Form
    {
        /// <summary>The user who logged in last.</summary>
        public User LoginUser;

        Label lbName = new Label(), lbKey = new Label(), lbInfo = new Label();
        ComboBox cbName = new ComboBox();
        TextBox tbKey = new TextBox();
        Button btnOK = new Button(), btnCancel = new Button();
        int[] ranks;

        public LoginFm()
        {
            Gbl.InitDialog(this, 300, 150, btnOK, btnCancel);

            lbName.SetBounds(15, 18, 80, 20);
            cbName.SetBounds(100, 15, 180, 20);
            lbKey.SetBounds(15, 50, 80, 20);
            tbKey.SetBounds(100, 47, 180, 20);
            tbKey.PasswordChar = '*';
            lbInfo.SetBounds(15, 80, 270, 20);
            lbInfo.ForeColor = Color.Red;
            btnOK.SetBounds(110, 110, 80, 26);
            btnCancel.SetBounds(200, 110, 80, 26);
            lbName.Name = "lbName"; cbName.Name = "cbName"; lbKey.Name = "lbKey"; tbKey.Name = "tbKey";
            lbInfo.Name = "lbInfo"; btnOK.Name = "btnOK"; btnCancel.Name = "btnCancel";
            btnOK.Click += btnOK_Click;
            Controls.AddRange(new Control[] { lbName, cbName, lbKey, tbKey, lbInfo, btnOK, btnCancel });
        }

        /// <summary>Asks for a login, restricted to the given ranks when ranks is not null; true when a user logged in.</summary>
        public bool ModelShow(int[] ranks = null)
        {
            this.ranks = ranks;
            // Texts are set on each show, since the text file may be read after this form is made.
            Text = Txts.OnMain.Login;
            lbName.Text = Txts.OnMain.UsrName;
            lbKey.Text = Txts.OnMain.UsrKey;
            btnOK.Text = Txts.Common.Ok;
            btnCancel.Text = Txts.Common.Cancel;
            cbName.Items.Clear();
            foreach (User user in Gbl.users) cbName.Items.Add(user.name);
            tbKey.Text = lbInfo.Text = "";
            return ShowDialog() == DialogResult.OK;
        }

        /// <summary>Refuses, with its message, an empty or unknown name, a wrong key and a rank not allowed.</summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            string name = cbName.Text.Trim();
            User user = Gbl.users.Find(u => u.name == name);
            if (name.Length == 0)
                lbInfo.Text = Txts.OnMain.PleaseSet + ": " + Txts.OnMain.UsrName;
            else if (user == null)
                lbInfo.Text = Txts.OnMain.NoUser;
            else if (User.MakeKey(name, tbKey.Text) != user.key)
                lbInfo.Text = Txts.OnMain.WrongKey;
            else if (ranks != null && Array.IndexOf(ranks, user.rank) < 0)
                lbInfo.Text = Txts.OnMain.NoRight;
            else
            {
                LoginUser = user;
                DialogResult = DialogResult.OK;
            }
        }
    }
}
