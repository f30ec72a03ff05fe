using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading;

namespace Common.Data
{
    /// <summary>
    /// The backup server: HTTP to the target, a file at target/folder/name. PUT with ?key= uploads, GET
    /// downloads (and so verifies), DELETE deletes, GET of folder/ with ?key= lists it, POST ?key=&amp;newkey=
    /// changes the key (stubs/backupserver is its stand-in).
    /// </summary>
    public partial class U20
    {
        /// <summary>
        /// The address at the backup server: the target ("host[:port]" or "http://host[:port]/"), then the
        /// relative folder ("*" the root) and the name, each part escaped; an empty name addresses the folder.
        /// </summary>
        public static string BackupUrl(string target, string folder, string name)
        {
            target = target.Trim();
            if (!target.Contains("://")) target = "http://" + target;
            string url = target.TrimEnd('/');
            foreach (string part in (folder + "/" + name).Split('/', '\\'))
                if (part != "" && part != "*") url += "/" + Uri.EscapeDataString(part);
            return name == "" ? url + "/" : url;
        }

        /// <summary>The query that carries the key.</summary>
        public static string BackupKey(string key)
        {
            return "?key=" + Uri.EscapeDataString(key);
        }

        /// <summary>
        /// Sends one request to the backup server and returns the answer's body, telling the share received
        /// (0..100) as it comes. A refusal (wrong key, no such file) or a server that doesn't answer throws.
        /// </summary>
        public static byte[] BackupRequest(string method, string url, byte[] data, Action<float> progress)
        {
            HttpWebRequest rq = (HttpWebRequest)WebRequest.Create(url);
            rq.Method = method;
            rq.Timeout = rq.ReadWriteTimeout = 15000;
            if (data != null)
            {
                rq.ContentLength = data.Length;
                using (Stream s = rq.GetRequestStream()) s.Write(data, 0, data.Length);
            }
            using (WebResponse rp = rq.GetResponse())
            using (Stream s = rp.GetResponseStream())
            {
                MemoryStream ms = new MemoryStream();
                byte[] buf = new byte[8192];
                for (int n; (n = s.Read(buf, 0, buf.Length)) > 0; )
                {
                    ms.Write(buf, 0, n);
                    if (progress != null && rp.ContentLength > 0) progress(100f * ms.Length / rp.ContentLength);
                }
                return ms.ToArray();
            }
        }

        /// <summary>The folder of this file, with its separator.</summary>
        private string bkDir { get { return fullname.Substring(0, fullname.LastIndexOfAny(new char[] { '\\', '/' }) + 1); } }

        /// <summary>
        /// Uploads this file to target/folder under its file name with the key. The copy sent is the file
        /// marked with where it goes (BackupTarget, BackupFolder, BackupName); the file is left so marked only
        /// when the server has taken it. Throws when refused.
        /// </summary>
        public void BackupUpload(string target, string folder, string key)
        {
            byte[] old = File.ReadAllBytes(fullname);
            BackupTarget = BackupUrl(target, "", "");
            BackupFolder = folder;
            BackupName = fullname.Substring(bkDir.Length);
            try
            {
                if (!Save()) throw new IOException(fullname);
                BackupRequest("PUT", BackupUrl(target, folder, BackupName) + BackupKey(key), SaveBytes, null);
            }
            catch
            {
                File.WriteAllBytes(fullname, old);
                BackupTarget = BackupFolder = BackupName = "";
                throw;
            }
        }

        /// <summary>Runs a backup command on this file at the backup server (3 download, 4 delete).</summary>
        public void CmdBackup(string target, string folder, string name, int cmd)
        {
            new Thread(delegate() { backup_cmd(target, folder, name, cmd); }) { IsBackground = true }.Start();
        }

        /// <summary>Checks this file against its copy at the backup server.</summary>
        public void CmdBackupVerify(string target, string folder, string name)
        {
            CmdBackup(target, folder, name, 2);
        }

        /// <summary>
        /// Verifies (2: the copy is the same as the file), downloads (3: the copy is written as name in the
        /// file's folder) or deletes (4) the copy at target/folder/name, telling the status as it goes.
        /// </summary>
        private void backup_cmd(string target, string folder, string name, int cmd)
        {
            string url = BackupUrl(target, folder, name), status = Txts.Help.Success;
            BackupInfo = "";
            try
            {
                if (cmd == 4) BackupRequest("DELETE", url, null, null);
                else
                {
                    BackupGetV = 0;
                    byte[] copy = BackupRequest("GET", url, null, delegate(float v)
                    {
                        if ((int)v == (int)BackupGetV) return;
                        BackupGetV = v;
                        backup_show();
                    });
                    if (cmd == 3) File.WriteAllBytes(BackupInfo = bkDir + name, copy);
                    else if (!copy.SequenceEqual(File.ReadAllBytes(fullname)))
                    {
                        status = Txts.Help.Failed;
                        BackupInfo = Txts.Backup.FileModified;
                    }
                }
            }
            catch (Exception ex)
            {
                status = Txts.Help.Failed;
                BackupInfo = ex.Message;
            }
            if (cmd == 2) BackupVerify = status;
            else if (cmd == 3) BackupGetFile = status;
            else BackupDelete = status;
            backup_show();
        }
    }
}
