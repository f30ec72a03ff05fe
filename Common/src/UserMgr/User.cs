using System;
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

        /// <summary>The readable key text, as stored by MakeKet.</summary>
        public string KeyText
        {
            get { throw new NotImplementedException(); }
        }

        /// <summary>The display name.</summary>
        public string Text
        {
            get { throw new NotImplementedException(); }
        }

        /// <summary>The label of this user (name, rank, owner) that is stored in a sample file.</summary>
        public UserLabel UI
        {
            get { throw new NotImplementedException(); }
        }

        public User Clone()
        {
            throw new NotImplementedException();
        }

        public static string MakeKey(string name, string key)
        {
            throw new NotImplementedException();
        }

        /// <summary>Stores the readable form of the key text.</summary>
        public void MakeKet(string key)
        {
            throw new NotImplementedException();
        }
    }
}
