using System;
using System.IO;
using System.Text;
using System.Windows.Forms;

namespace U2000
{
    public delegate void ReadB(BinaryReader br);
    public delegate void WriteB(BinaryWriter bw);

    /// <summary>
    /// Program-wide helpers: message boxes, binary file load/save, small array helpers and the
    /// token gates.
    /// </summary>
    public static class gbl
    {
        public static string SoftName = "N2000+";
        public static string Company = "";
        public static string TitleOn = "";
        public static string TitleOff = "";
        public static string CurTitle = "";
        public static Form main;

        public static bool HasDog { get { throw new NotImplementedException(); } }
        public static bool General { get { throw new NotImplementedException(); } }
        public static bool ETWriteFreq60(float freq60) { throw new NotImplementedException(); }

        public static void MsgE(string caption, string text) { MessageBox.Show(text, caption, MessageBoxButtons.OK, MessageBoxIcon.Error); }
        public static void MsgEx(string caption, string text) { MessageBox.Show(text, caption, MessageBoxButtons.OK, MessageBoxIcon.Exclamation); }
        public static void MsgI(string caption, string text) { MessageBox.Show(text, caption, MessageBoxButtons.OK, MessageBoxIcon.Information); }

        public static bool Load(ReadB reader, string file) { return Load(reader, file, Path.GetFileName(file)); }
        /// <summary>Opens the file and hands a reader to the delegate; a failure is shown under title.</summary>
        public static bool Load(ReadB reader, string file, string title)
        {
            try
            {
                using (BinaryReader br = new BinaryReader(File.OpenRead(file), Encoding.UTF8)) reader(br);
                return true;
            }
            catch (Exception ex) { MsgE(title, ex.Message); return false; }
        }
        /// <summary>Creates the file and hands a writer to the delegate.</summary>
        public static bool Save(WriteB writer, string file)
        {
            try
            {
                using (BinaryWriter bw = new BinaryWriter(File.Create(file), Encoding.UTF8)) writer(bw);
                return true;
            }
            catch (Exception ex) { MsgE(Path.GetFileName(file), ex.Message); return false; }
        }

        public static void Append<T>(ref T[] arr, T item)
        {
            Array.Resize(ref arr, arr == null ? 1 : arr.Length + 1);
            arr[arr.Length - 1] = item;
        }
        /// <summary>One char per byte; NULs are kept.</summary>
        public static string Str(byte[] b) { return Encoding.GetEncoding(28591).GetString(b); }
        public static byte[] Bytes(string s) { return Encoding.GetEncoding(28591).GetBytes(s); }
        public static float Max(params float[] vs) { float m = vs[0]; foreach (float v in vs) if (v > m) m = v; return m; }
        public static float Min(params float[] vs) { float m = vs[0]; foreach (float v in vs) if (v < m) m = v; return m; }
    }

    public static class txts
    {
        public static class U2000
        {
            public static string NoImplValue = "";
            public static string ParseFail = "";
            public static string NoLock = "";
            public static string Noise = "";
            public static string Drift = "";
        }
    }
}
