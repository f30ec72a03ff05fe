using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;

namespace Common.Data
{
    /// <summary>The status of a chromatogram's backup has changed (raised from any thread).</summary>
    public delegate void ShowBackupInfoHandler(U20 u20);

    /// <summary>One archive of a sample file: the method as saved, who saved it, why, and its parent archive.</summary>
    public partial class Archive
    {
        /// <summary>The unique key of the archive, its creation time (yyyyMMddHHmmssfff); pname is the key of its parent.</summary>
        public string name = DateTime.Now.ToString("yyyyMMddHHmmssfff");
        public string pname = "";
        /// <summary>The label of the user who saved it.</summary>
        public string text = "";
        public int uRank;
        public string note = "";
        public Method method = new Method();
        public List<AuditItem> ais = new List<AuditItem>();
        /// <summary>The audit image, drawn once and kept.</summary>
        public Bitmap image;

        /// <summary>The user-icon index (0..3) of uRank: administrator, assistant, user, guest.</summary>
        public int ImgIndex { get { return uRank == -1 ? 0 : uRank == -2 ? 1 : uRank > 0 ? 2 : 3; } }

        public void Read(BinaryReader br)
        {
            switch (br.ReadInt32())
            {
                case 0:
                    name = br.ReadString();
                    pname = br.ReadString();
                    text = br.ReadString();
                    uRank = br.ReadInt32();
                    note = br.ReadString();
                    method.MtdRead(br);
                    ais.Clear();
                    int n = br.ReadInt32();
                    for (int i = 0; i < n; i++)
                        ais.Add(new AuditItem { item = br.ReadString(), oldv = br.ReadString(), newv = br.ReadString(), reason = br.ReadString() });
                    break;
            }
        }

        public void Write(BinaryWriter bw)
        {
            bw.Write(0);
            bw.Write(name);
            bw.Write(pname);
            bw.Write(text);
            bw.Write(uRank);
            bw.Write(note ?? "");
            method.MtdWrite(bw);
            bw.Write(ais.Count);
            foreach (AuditItem ai in ais)
            {
                bw.Write(ai.item ?? "");
                bw.Write(ai.oldv ?? "");
                bw.Write(ai.newv ?? "");
                bw.Write(ai.reason ?? "");
            }
        }
    }

    /// <summary>One audited change: the setting, its old and new value and the reason.</summary>
    public class AuditItem
    {
        public string item = "";
        public string oldv = "";
        public string newv = "";
        public string reason = "";

        /// <summary>Not a blank row.</summary>
        public bool Valid
        {
            get { return !string.IsNullOrEmpty(item) || !string.IsNullOrEmpty(oldv) || !string.IsNullOrEmpty(newv) || !string.IsNullOrEmpty(reason); }
        }
    }

    /// <summary>A user as stored in a sample file: name, rank and owner.</summary>
    public class UserLabel
    {
        public string name = "";
        public int rank;
        public string owName = "";
        public int owRank;

        /// <summary>The rank and name, as User.Text gives them, e.g. "管理员: wang" or "用户1: li".</summary>
        public override string ToString()
        {
            if (string.IsNullOrEmpty(name)) return "";
            string rk = rank == -1 ? Txts.OnMain.rkAdmin : rank == -2 ? Txts.OnMain.rkAssist
                : rank == 0 ? Txts.OnMain.rkGuest : Txts.OnMain.rkUser + rank;
            return rk + ": " + name;
        }

        public void Read(BinaryReader br)
        {
            name = br.ReadString();
            rank = br.ReadInt32();
            owName = br.ReadString();
            owRank = br.ReadInt32();
        }

        public void Write(BinaryWriter bw)
        {
            bw.Write(name ?? "");
            bw.Write(rank);
            bw.Write(owName ?? "");
            bw.Write(owRank);
        }
    }

    /// <summary>A user label with the time of an act (a signature).</summary>
    public class UserLabelTime : UserLabel
    {
        public DateTime time;
    }
}
