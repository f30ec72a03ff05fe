using System;
using System.Collections.Generic;
using System.Drawing;

namespace Common.Data
{
    /// <summary>The status of a chromatogram's backup has changed (raised from any thread).</summary>
    public delegate void ShowBackupInfoHandler(U20 u20);

    /// <summary>One archive of a sample file: the method as saved, who saved it, why, and its parent archive.</summary>
    public partial class Archive
    {
        /// <summary>The unique key of the archive; pname is the key of its parent.</summary>
        public string name = "";
        public string pname = "";
        /// <summary>The label of the user who saved it.</summary>
        public string text = "";
        public int uRank;
        public string note = "";
        public Method method = new Method();
        public List<AuditItem> ais = new List<AuditItem>();
        /// <summary>The audit image, drawn once and kept.</summary>
        public Bitmap image;

        /// <summary>The user-icon index (0..3) of uRank.</summary>
        public int ImgIndex { get { throw new NotImplementedException(); } }
    }

    /// <summary>One audited change: the setting, its old and new value and the reason.</summary>
    public class AuditItem
    {
        public string item = "";
        public string oldv = "";
        public string newv = "";
        public string reason = "";

        public bool Valid { get { throw new NotImplementedException(); } }
    }

    /// <summary>A user as stored in a sample file: name, rank and owner.</summary>
    public class UserLabel
    {
        public string name = "";
        public int rank;
        public string owName = "";
        public int owRank;

        public override string ToString()
        {
            throw new NotImplementedException();
        }
    }

    /// <summary>A user label with the time of an act (a signature).</summary>
    public class UserLabelTime : UserLabel
    {
        public DateTime time;
    }
}
