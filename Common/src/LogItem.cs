using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.IO;
using System.Text;

namespace Common
{
    /// <summary>
    /// The kind of an audit-log entry. BinaryData, a sample run logged with its file's bytes, is the
    /// Sample entry that the log viewer lists and saves back as a .NCH file.
    /// </summary>
    public enum LogItemStyle { Sample, RptPrint, InsConfig, File, BinaryData = Sample }

    /// <summary>One audit-log entry; tag holds its binary payload (a sample file, a stored print job).</summary>
    public class LogItem
    {
        public LogItemStyle style;
        public DateTime time;
        public string user = "";
        public string operate = "";
        public string note1 = "";
        public string note2 = "";
        public object tag;

        /// <summary>The image shown for the entry's kind.</summary>
        public Image LogStyle
        {
            get
            {
                switch (style)
                {
                    case LogItemStyle.Sample: return Imgs.Log.Sample;
                    case LogItemStyle.RptPrint: return Imgs.Log.Report0;
                    case LogItemStyle.InsConfig: return Imgs.Log.Hard;
                    default: return Imgs.Log.File;
                }
            }
        }

        /// <summary>The entry file: Int32 version, Int32 style, Int64 time, user, operate, note1, note2, Int32 length and the payload.</summary>
        public void Write(BinaryWriter bw)
        {
            byte[] bytes = tag as byte[] ?? new byte[0];
            bw.Write(0);
            bw.Write((int)style);
            bw.Write(time.ToBinary());
            bw.Write(user);
            bw.Write(operate);
            bw.Write(note1);
            bw.Write(note2);
            bw.Write(bytes.Length);
            bw.Write(bytes);
        }

        /// <summary>Reads one entry file; throws on a bad file.</summary>
        public static LogItem Read(string file)
        {
            using (BinaryReader br = new BinaryReader(File.OpenRead(file), Encoding.UTF8))
            {
                LogItem li = new LogItem();
                if (br.ReadInt32() != 0) throw new InvalidDataException(file);
                li.style = (LogItemStyle)br.ReadInt32();
                li.time = DateTime.FromBinary(br.ReadInt64());
                li.user = br.ReadString();
                li.operate = br.ReadString();
                li.note1 = br.ReadString();
                li.note2 = br.ReadString();
                int n = br.ReadInt32();
                li.tag = br.ReadBytes(n);
                if ((li.tag as byte[]).Length != n) throw new EndOfStreamException(file);
                return li;
            }
        }
    }

    /// <summary>
    /// A print job as stored in the audit log (the payload of a RptPrint entry), printed again from
    /// there: Int32 version, Int32 page count, then each page as Int32 length and PNG bytes.
    /// </summary>
    public class asRptPrintTag
    {
        /// <summary>The pages as printed, each an image of the whole page.</summary>
        public List<Image> pages = new List<Image>();

        public void Write(BinaryWriter bw)
        {
            bw.Write(0);
            bw.Write(pages.Count);
            foreach (Image page in pages)
            {
                MemoryStream ms = new MemoryStream();
                page.Save(ms, ImageFormat.Png);
                bw.Write((int)ms.Length);
                bw.Write(ms.ToArray());
            }
        }

        public void Read(BinaryReader br)
        {
            br.ReadInt32();
            pages.Clear();
            for (int n = br.ReadInt32(); pages.Count < n; )
                pages.Add(Image.FromStream(new MemoryStream(br.ReadBytes(br.ReadInt32()))));
        }

        /// <summary>Prints each stored page over the whole page of the given printer.</summary>
        public void Print(PrinterSettings settings)
        {
            int i = 0;
            PrintDocument pd = new PrintDocument();
            pd.PrinterSettings = settings;
            pd.PrintPage += delegate (object sender, PrintPageEventArgs e)
            {
                e.Graphics.DrawImage(pages[i++], e.PageBounds);
                e.HasMorePages = i < pages.Count;
            };
            if (pages.Count > 0) pd.Print();
        }
    }
}
