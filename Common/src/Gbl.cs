using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Windows.Forms;
using Common.Data;
using Common.MethodUC;
using Common.UserMgr;
using U2000;
using U2000.analysis;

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
        /// <summary>The guest account (rank 0), to whom a file can be handed; nobody logs in as it.</summary>
        public static User guest = new User { name = "guest" };
        public static LoginFm dlgLogin = new LoginFm();

        /// <summary>The user store: Int32 version, Int32 count, then each user (User.Write).</summary>
        static string UsersFile { get { return Application.StartupPath + "\\Config\\Users.dat"; } }

        /// <summary>
        /// Reads the user store. Without one (a fresh installation), or when it holds nobody, the
        /// list starts with the administrator "admin" and an empty key, to be set in the user manager.
        /// </summary>
        public static void LoadUsers()
        {
            users.Clear();
            if (File.Exists(UsersFile)) gbl.Load(ReadUsers, UsersFile, Path.GetFileName(UsersFile));
            if (users.Count == 0)
            {
                User admin = new User();
                admin.name = "admin";
                admin.rank = -1;
                admin.key = User.MakeKey(admin.name, "");
                users.Add(admin);
            }
            LinkOwners();
        }

        static void ReadUsers(BinaryReader br)
        {
            int ver = br.ReadInt32();
            List<User> us = new List<User>();
            for (int n = br.ReadInt32(); us.Count < n; )
            {
                User user = new User();
                user.Read(br);
                us.Add(user);
            }
            users.AddRange(us);
        }

        /// <summary>Points each Owner at the user its idxOwner names in the list.</summary>
        static void LinkOwners()
        {
            foreach (User user in users)
                user.Owner = user.idxOwner >= 0 && user.idxOwner < users.Count ? users[user.idxOwner] : null;
        }

        public static void SaveUsers()
        {
            LinkOwners();
            Directory.CreateDirectory(Application.StartupPath + "\\Config\\");
            gbl.Save(delegate (BinaryWriter bw)
            {
                bw.Write(0);
                bw.Write(users.Count);
                foreach (User user in users) user.Write(bw);
            }, UsersFile);
        }

        /// <summary>
        /// Writes an audit-log entry with its binary payload, one file under Audit\yyyy-MM\dd\, by
        /// the user who logged in last ("*" before anyone did).
        /// </summary>
        public static void WriteLog(LogItemStyle style, string operate, string note1, string note2, byte[] tag)
        {
            LogItem li = new LogItem();
            li.style = style;
            li.time = DateTime.Now;
            li.user = dlgLogin.LoginUser != null ? dlgLogin.LoginUser.name : "*";
            li.operate = operate ?? "";
            li.note1 = note1 ?? "";
            li.note2 = note2 ?? "";
            li.tag = tag ?? new byte[0];

            string dir = Application.StartupPath + "\\Audit\\" + li.time.ToString("yyyy-MM", CultureInfo.InvariantCulture)
                + "\\" + li.time.ToString("dd", CultureInfo.InvariantCulture) + "\\";
            Directory.CreateDirectory(dir);
            string file = dir + li.time.Ticks;
            for (int i = 1; File.Exists(file + ".log"); i++) file = dir + li.time.Ticks + "_" + i;
            gbl.Save(li.Write, file + ".log");
        }

        /// <summary>Writes an instrument-configuration entry (the plug-ins' WriteLogHandler).</summary>
        public static void WriteLogInsConfig(string item, string content, byte[] data)
        {
            WriteLog(LogItemStyle.InsConfig, item, content, null, data);
        }

        /// <summary>Writes a file entry.</summary>
        public static void WriteLogFile(string operate, string note1, string note2)
        {
            WriteLog(LogItemStyle.File, operate, note1, note2, null);
        }

        /// <summary>Keeps each grid's default column items (List&lt;gvColumnItem&gt;) in its Tag.</summary>
        public static void InitGv(params DataGridView[] gvs)
        {
            foreach (DataGridView gv in gvs) gv.Tag = gvRetCurrentCI(gv);
        }

        /// <summary>Numbers the rows in their headers, from 1.</summary>
        public static void gvSetRowNos(DataGridView gv)
        {
            for (int i = 0; i < gv.RowCount; i++) gv.Rows[i].HeaderCell.Value = (i + 1).ToString();
        }

        /// <summary>The grid's columns as they are shown now, in display order.</summary>
        public static List<gvColumnItem> gvRetCurrentCI(DataGridView gv)
        {
            List<DataGridViewColumn> clms = new List<DataGridViewColumn>();
            foreach (DataGridViewColumn clm in gv.Columns) clms.Add(clm);
            clms.Sort((a, b) => a.DisplayIndex.CompareTo(b.DisplayIndex));

            List<gvColumnItem> cis = new List<gvColumnItem>();
            foreach (DataGridViewColumn clm in clms)
            {
                gvColumnItem ci = new gvColumnItem();
                ci.clm_name = clm.Name;
                ci.header = clm.HeaderText;
                ci.align = conv(clm.DefaultCellStyle.Alignment);
                ci.visible = clm.Visible;
                ci.width = clm.Width;
                ci.format = clm.DefaultCellStyle.Format ?? "";
                ci.clm = clm;
                cis.Add(ci);
            }
            return cis;
        }

        /// <summary>
        /// Gives the grid's columns the order, visibility, width and format of the items; headers stay
        /// as the program set them, columns not listed keep their place after the listed ones.
        /// </summary>
        public static void gvApplyCI(DataGridView gv, List<gvColumnItem> cis)
        {
            int index = 0;
            foreach (gvColumnItem ci in cis)
            {
                if (!gv.Columns.Contains(ci.clm_name)) continue;
                DataGridViewColumn clm = gv.Columns[ci.clm_name];
                clm.DisplayIndex = index;
                // Mono renumbers by (display index, column index), so a column of lower index that holds
                // the place keeps it; Mono takes an index past the end, which sends that one behind all.
                if (clm.DisplayIndex != index)
                    foreach (DataGridViewColumn other in gv.Columns)
                        if (other != clm && other.DisplayIndex == index) { other.DisplayIndex = gv.Columns.Count; break; }
                index++;
                clm.Visible = ci.visible;
                if (ci.width > 0) clm.Width = ci.width;
                clm.DefaultCellStyle.Format = ci.format;
            }
        }

        /// <summary>The horizontal part of a cell alignment.</summary>
        public static StringAlignment conv(DataGridViewContentAlignment align)
        {
            switch (align)
            {
                case DataGridViewContentAlignment.TopCenter:
                case DataGridViewContentAlignment.MiddleCenter:
                case DataGridViewContentAlignment.BottomCenter:
                    return StringAlignment.Center;
                case DataGridViewContentAlignment.TopRight:
                case DataGridViewContentAlignment.MiddleRight:
                case DataGridViewContentAlignment.BottomRight:
                    return StringAlignment.Far;
                default:
                    return StringAlignment.Near;
            }
        }

        /// <summary>The characters of path that a path may not hold (as on Windows); null when it is valid.</summary>
        public static string InvalidPathChars(string path)
        {
            string invalid = "";
            foreach (char c in path)
                if ((c < 32 || "\"<>|*?".IndexOf(c) >= 0) && invalid.IndexOf(c) < 0) invalid += c;
            return invalid.Length > 0 ? invalid : null;
        }

        /// <summary>Expands %Y %M %D %h %m %s (now) and %C (counter, four digits) in fmt.</summary>
        public static string ParseFmt(string fmt, int counter)
        {
            DateTime now = DateTime.Now;
            return fmt.Replace("%Y", now.Year.ToString()).Replace("%M", now.Month.ToString("00"))
                .Replace("%D", now.Day.ToString("00")).Replace("%h", now.Hour.ToString("00"))
                .Replace("%m", now.Minute.ToString("00")).Replace("%s", now.Second.ToString("00"))
                .Replace("%C", counter.ToString("0000"));
        }

        /// <summary>Makes fm a fixed dialog of that client size in the middle of the screen; cancel closes it.</summary>
        internal static void InitDialog(Form fm, int width, int height, Button ok, Button cancel)
        {
            fm.FormBorderStyle = FormBorderStyle.FixedDialog;
            fm.MaximizeBox = fm.MinimizeBox = fm.ShowInTaskbar = false;
            fm.StartPosition = FormStartPosition.CenterScreen;
            fm.ClientSize = new Size(width, height);
            fm.AcceptButton = ok;
            fm.CancelButton = cancel;
            if (cancel != ok) cancel.DialogResult = DialogResult.Cancel;
        }

        /// <summary>Sees every message of the main window; no job of the programs needs one.</summary>
        public static void WndProc(Message m)
        {
        }

        /// <summary>
        /// The result peaks of a chromatogram as a table for IResult.ShowResultPeaks: one column per
        /// visible result column of its method (name clm_name, caption the header), one row per peak.
        /// </summary>
        public static DataTable Make(U20 u20)
        {
            DataTable dt = new DataTable();
            List<gvColumnItem> cis = new List<gvColumnItem>();
            List<string> customs = new List<string>();
            foreach (gvColumnItem ci in u20.method.ItgResult.Result)
            {
                if (!ci.visible) continue;
                // A custom column's header is that of its calculation: "clmCustom2" takes the second.
                string custom = ci.clm_name.StartsWith("clmCustom") ?
                    u20.method.Calculate.D.CusCalcus[int.Parse(ci.clm_name.Substring(ci.clm_name.Length - 1)) - 1].header : null;
                dt.Columns.Add(ci.clm_name, typeof(object)).Caption = custom ?? ci.header;
                cis.Add(ci);
                customs.Add(custom);
            }
            foreach (peak pk in u20.RltPeaks)
            {
                DataRow row = dt.NewRow();
                for (int i = 0; i < cis.Count; i++)
                    row[i] = ItgResultUC.pk_result(pk, false, cis[i].clm_name, customs[i]) ?? DBNull.Value;
                dt.Rows.Add(row);
            }
            return dt;
        }
    }
}
