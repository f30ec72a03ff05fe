using System;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;

namespace Common
{
    /// <summary>The kind of an audit-log entry.</summary>
    public enum LogItemStyle { Sample, RptPrint, InsConfig, File, BinaryData }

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
            get { throw new NotImplementedException(); }
        }

        /// <summary>Reads one entry file; throws on a bad file.</summary>
        public static LogItem Read(string file)
        {
            throw new NotImplementedException();
        }
    }

    /// <summary>A print job as stored in the audit log, printed again from there.</summary>
    public class asRptPrintTag
    {
        public void Read(BinaryReader br)
        {
            throw new NotImplementedException();
        }

        public void Print(PrinterSettings settings)
        {
            throw new NotImplementedException();
        }
    }
}
