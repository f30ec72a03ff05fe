using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using Common.Data;

namespace Common.UserMgr
{
    /// <summary>
    /// A user account. rank: -1 administrator, -2 assistant, 0 guest, 1.. user level; an assistant's
    /// or user's Owner is the account above it, stored as idxOwner in the user list.
    /// </summary>
    public class User
    {
        public string name = "";
        public int rank;
        public User Owner;
        public int idxOwner = -1;
        /// <summary>The key as made by MakeKey from name and key text.</summary>
        public string key = "";
        /// <summary>The signature image file; empty when there is none.</summary>
        public byte[] sign = new byte[0];
        string ket = "";

        /// <summary>The readable key text, as stored by MakeKet.</summary>
        public string KeyText
        {
            get { return ket; }
        }

        /// <summary>The display name: rank and name.</summary>
        public string Text
        {
            get
            {
                string rk = rank == -1 ? Txts.OnMain.rkAdmin : rank == -2 ? Txts.OnMain.rkAssist :
                    rank == 0 ? Txts.OnMain.rkGuest : Txts.OnMain.rkUser + rank;
                return rk + ": " + name;
            }
        }

        /// <summary>The label of this user (name, rank, owner) that is stored in a sample file.</summary>
        public UserLabel UI
        {
            get
            {
                UserLabel ul = new UserLabel();
                ul.name = name;
                ul.rank = rank;
                if (Owner != null)
                {
                    ul.owName = Owner.name;
                    ul.owRank = Owner.rank;
                }
                return ul;
            }
        }

        public User Clone()
        {
            User user = (User)MemberwiseClone();
            user.sign = (byte[])sign.Clone();
            return user;
        }

        /// <summary>A hash of name and key text, so the key itself is not what a login compares.</summary>
        public static string MakeKey(string name, string key)
        {
            using (SHA256 sha = SHA256.Create())
                return BitConverter.ToString(sha.ComputeHash(Encoding.UTF8.GetBytes(name + "\n" + key))).Replace("-", "");
        }

        /// <summary>Stores the readable form of the key text.</summary>
        public void MakeKet(string key)
        {
            ket = key;
        }

        public void Write(BinaryWriter bw)
        {
            bw.Write(name);
            bw.Write(rank);
            bw.Write(idxOwner);
            bw.Write(key);
            bw.Write(ket);
            bw.Write(sign.Length);
            bw.Write(sign);
        }

        public void Read(BinaryReader br)
        {
            name = br.ReadString();
            rank = br.ReadInt32();
            idxOwner = br.ReadInt32();
            key = br.ReadString();
            ket = br.ReadString();
            sign = br.ReadBytes(br.ReadInt32());
        }
    }
}
