/*
 * Keeps a list of saved display ranges, one per data file, in an arc file under the Config folder.
 * Each line holds a binary timestamp, a file path and four comma-separated floats, joined by '|'.
 * Read sends each line through DisLgItem.Parse and keeps only valid entries. Write outputs each
 * item's ToString, so the parse and format code must stay in step.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Common;
using Common.Display;
using System.IO;
using System.Globalization;

namespace Quavivan
{
    class DisLgARC : ArcRW
    {
        /// <summary>
        /// This list is static and Read appends to it without clearing it, so reading the file
        /// twice duplicates every entry.
        /// </summary>
        public static List<DisLgItem> dlItems = new List<DisLgItem>();
        public override string arc_file
        {
            get
            {
                return Application.StartupPath + "\\Config\\显示逻辑.arc";
            }
        }
        public override void Write(StreamWriter sw)
        {
            base.Write(sw);
            for (int i = 0; i < dlItems.Count; i++) sw.WriteLine(dlItems[i]);
        }
        public override void Read(string line)
        {
            base.Read(line);
            DisLgItem item = DisLgItem.Parse(line);
            if (item == null) return;
            dlItems.Add(item);
        }
    }
    class DisLgItem
    {
        public DateTime time;
        public string file;
        public DisLg disLg;
        public static DisLgItem Parse(string str)
        {
            string[] s = str.Split('|');
            // Any line without exactly three fields is rejected, including one whose path contains
            // '|'.
            if (s.Length != 3) return null;
            try
            {
                DateTime time = DateTime.FromBinary(Int64.Parse(s[0].Trim()));
                // Entries older than 30 days, or whose file no longer exists, are dropped here, so
                // the next Write removes them from the file.
                if (DateTime.Now.Subtract(time).TotalDays > 30) return null;
                string file = s[1].Trim();
                if (!File.Exists(file)) return null;
                string[] ranges = s[2].Split(',');
                if (ranges.Length != 4) return null;
                DisLg disLg = new DisLg(false);
                // The floats are read and written in the invariant culture, so a comma decimal
                // separator never splits the ranges into more than four parts.
                disLg.xFrom = float.Parse(ranges[0].Trim(), CultureInfo.InvariantCulture);
                disLg.xTo = float.Parse(ranges[1].Trim(), CultureInfo.InvariantCulture);
                disLg.yFrom = float.Parse(ranges[2].Trim(), CultureInfo.InvariantCulture);
                disLg.yTo = float.Parse(ranges[3].Trim(), CultureInfo.InvariantCulture);
                DisLgItem item = new DisLgItem();
                item.time = time;
                item.file = file;
                item.disLg = disLg;
                return item;
            }
            catch { return null; }
        }
        public override string ToString()
        {
            // ToBinary keeps the DateTime kind, so FromBinary in Parse gets back the same time.
            string s = time.ToBinary().ToString();
            s += "|" + file;
            s += string.Format(CultureInfo.InvariantCulture, "|{0},{1},{2},{3}", disLg.xFrom, disLg.xTo, disLg.yFrom, disLg.yTo);
            return s;
        }
    }
}
