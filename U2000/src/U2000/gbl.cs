using System;
using System.IO;
using System.Text;
using System.Windows.Forms;
using App.TokenInterop;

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
        public static string TitleOn = "在线色谱工作站";
        public static string TitleOff = "离线色谱工作站";
        public static string CurTitle = "";
        public static Form main;

        /// <summary>A token is found.</summary>
        public static bool HasDog { get { return FindToken(new byte[1024]); } }
        static bool? general;
        /// <summary>The token's program 03 answers ok; asked once a run of the program.</summary>
        public static bool General
        {
            get
            {
                if (general == null)
                {
                    Input03Packet input = new Input03Packet { time = DateTime.Now.ToOADate(), version = TokenVersion };
                    byte[] answer = Execute("03", input.Bytes, 13);
                    Out03 out03 = new Out03();
                    if (answer != null) out03.Parse(answer);
                    general = out03.ok;
                }
                return general.Value;
            }
        }
        /// <summary>Hands the rate (points per minute) to the token's program 02; true when it answers ok.</summary>
        public static bool ETWriteFreq60(float freq60)
        {
            Input02Packet input = new Input02Packet { time = DateTime.Now.ToOADate(), version = TokenVersion, freq = freq60 / 60 };
            byte[] answer = Execute("02", input.Bytes, 17);
            Out02 out02 = new Out02();
            if (answer != null) out02.Parse(answer);
            return out02.ok;
        }

        const float TokenVersion = 1;
        static bool FindToken(byte[] ctx)
        {
            uint count = 0;
            return TokenApi.ETEnum(ctx, ref count) == TokenApi.S_SUCCESS && count > 0;
        }
        /// <summary>Opens the first token and runs one of its programs; the answer, or null when there is no
        /// token or fewer than size bytes come back.</summary>
        static byte[] Execute(string program, byte[] input, int size)
        {
            byte[] ctx = new byte[1024];
            if (!FindToken(ctx) || TokenApi.ETOpen(ctx) != TokenApi.S_SUCCESS) return null;
            try
            {
                byte[] output = new byte[64];
                uint returned = 0;
                if (TokenApi.ETExecute(ctx, program, input, input.Length, output, output.Length, ref returned) != TokenApi.S_SUCCESS || returned < size) return null;
                Array.Resize(ref output, (int)returned);
                return output;
            }
            finally { TokenApi.ETClose(ctx); }
        }

        public static void MsgE(string caption, string text) { MessageBox.Show(text, caption, MessageBoxButtons.OK, MessageBoxIcon.Error); }
        public static void MsgEx(string caption, string text) { MessageBox.Show(text, caption, MessageBoxButtons.OK, MessageBoxIcon.Exclamation); }
        public static void MsgI(string caption, string text) { MessageBox.Show(text, caption, MessageBoxButtons.OK, MessageBoxIcon.Information); }

        /// <summary>Opens the file and hands a reader to the delegate; without a title a failure is not shown (a remembered file that is gone).</summary>
        public static bool Load(ReadB reader, string file) { return Load(reader, file, null); }
        /// <summary>Opens the file and hands a reader to the delegate; a failure is shown under title.</summary>
        public static bool Load(ReadB reader, string file, string title)
        {
            try
            {
                using (BinaryReader br = new BinaryReader(File.OpenRead(file), Encoding.UTF8)) reader(br);
                return true;
            }
            catch (Exception ex) { if (title != null) MsgE(title, ex.Message); return false; }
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
            public static string NoImplValue = "未实现的数据类型";
            public static string ParseFail = "解析失败：";
            public static string NoLock = "未检测到加密锁";
            public static string Noise = "噪声";
            public static string Drift = "漂移";
        }
    }
}
