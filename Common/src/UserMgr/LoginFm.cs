using System;
using System.Windows.Forms;

namespace Common.UserMgr
{
    /// <summary>The login dialog.</summary>
    public class LoginFm : Form
    {
        /// <summary>The user who logged in last.</summary>
        public User LoginUser;

        /// <summary>Asks for a login, restricted to the given ranks when ranks is not null; true when a user logged in.</summary>
        public bool ModelShow(int[] ranks = null)
        {
            throw new NotImplementedException();
        }
    }
}
