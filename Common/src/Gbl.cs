using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Common.Data;
using Common.UserMgr;

namespace Common
{
    /// <summary>
    /// Program-wide services of both programs. Inside this class the name Common means the field
    /// below, so other Common types are reached through the using lines.
    /// </summary>
    public static partial class Gbl
    {
        /// <summary>Super-user (developer) mode, set from the command line.</summary>
        public static bool SUPER;
        /// <summary>The civil edition: backup, injection time and the audit parts are hidden.</summary>
        public static bool Common;

        /// <summary>All accounts; an owner comes before the accounts it owns.</summary>
        public static List<User> users = new List<User>();
        /// <summary>The guest account.</summary>
        public static User guest;
        public static LoginFm dlgLogin = new LoginFm();

        public static void LoadUsers()
        {
            throw new NotImplementedException();
        }

        public static void SaveUsers()
        {
            throw new NotImplementedException();
        }

        /// <summary>Writes an audit-log entry with its binary payload.</summary>
        public static void WriteLog(LogItemStyle style, string operate, string note1, string note2, byte[] tag)
        {
            throw new NotImplementedException();
        }

        /// <summary>Writes an instrument-configuration entry (the plug-ins' WriteLogHandler).</summary>
        public static void WriteLogInsConfig(string item, string content, byte[] data)
        {
            throw new NotImplementedException();
        }

        /// <summary>Writes a file entry.</summary>
        public static void WriteLogFile(string operate, string note1, string note2)
        {
            throw new NotImplementedException();
        }

        /// <summary>Gives each grid the common style and keeps its default column items (List&lt;gvColumnItem&gt;) in its Tag.</summary>
        public static void InitGv(params DataGridView[] gvs)
        {
            throw new NotImplementedException();
        }

        public static void gvSetRowNos(DataGridView gv)
        {
            throw new NotImplementedException();
        }

        public static List<gvColumnItem> gvRetCurrentCI(DataGridView gv)
        {
            throw new NotImplementedException();
        }

        public static void gvApplyCI(DataGridView gv, List<gvColumnItem> cis)
        {
            throw new NotImplementedException();
        }

        public static StringAlignment conv(DataGridViewContentAlignment align)
        {
            throw new NotImplementedException();
        }

        /// <summary>The characters of path that a path may not hold; null when it is valid.</summary>
        public static string InvalidPathChars(string path)
        {
            throw new NotImplementedException();
        }

        /// <summary>Expands %Y %M %D %h %m %s (now) and %C (counter) in fmt.</summary>
        public static string ParseFmt(string fmt, int counter)
        {
            throw new NotImplementedException();
        }

        /// <summary>Sees every message of the main window.</summary>
        public static void WndProc(Message m)
        {
            throw new NotImplementedException();
        }

        /// <summary>The result peaks of a chromatogram as a table for IResult.ShowResultPeaks.</summary>
        public static DataTable Make(U20 u20)
        {
            throw new NotImplementedException();
        }
    }
}
