using System;

namespace Common.Data
{
    public partial class U20
    {
        /// <summary>Runs a backup command on this file at the backup server (3 download, 4 delete).</summary>
        public void CmdBackup(string target, string folder, string name, int cmd)
        {
            throw new NotImplementedException();
        }

        /// <summary>Checks this file against its copy at the backup server.</summary>
        public void CmdBackupVerify(string target, string folder, string name)
        {
            throw new NotImplementedException();
        }
    }
}
