/*
 * Drives a serial acquisition device and turns its byte stream into channel readings. Connect
 * opens the port at 9600 baud and starts a background worker. Bytes gathered by the port's
 * DataReceived event or by the worker go into a shared buffer, which the worker scans for 4-byte
 * frames led by a value or key header. Each frame is reported through ProgressChanged, offset by
 * the stored zero and passed to Channel.Submit. The port name and zero live in the static
 * SolvaroArc settings, loaded in Main_Load and saved in Main_FormClosing.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;
using System.IO.Ports;
using System.ComponentModel;
using Common;
using Common.ICtrls;

namespace Solvaro
{
    class Product : IProduct
    {
        /// <summary>
        /// Static, so ConnFm and SolvaroArc reach the same settings object without a Product
        /// reference.
        /// </summary>
        public static SolvaroArc arc = new SolvaroArc();

        Channel channel;
        public virtual string Company { get { return "Example Instruments Co., Ltd."; } }
        public virtual string Name { get { return "501"; } }
        public virtual string Descript { get { return "版本1.0.0.2"; } }

        /// <summary>
        /// Holds raw bytes not yet decoded, and serves as the lock shared by the port event, the
        /// parse worker and Disconnect.
        /// </summary>
        List<byte> buffer = new List<byte>();
        /// <summary>
        /// These mark the first byte of a frame: valueHeader for a plain reading, keyHeader for a
        /// reading that also presses the key.
        /// </summary>
        byte valueHeader = 192;
        byte keyHeader = 224;

        /// <summary>
        /// zero0 is saved with the settings; zeroRequested0 makes the next frame the new zero.
        /// </summary>
        public static float zero0 = 0;
        public static bool zeroRequested0 = false;

        public Product()
        {
            OnCtrls = new List<ICtrl>();
            OnCtrls.Add(new Sampler("进样信息"));
            OnCtrls.Add(channel = new Channel(this, "通道", 0));
            OnCtrls.Add(new Manage("管理"));
        }

        public void Main_Load()
        {
            arc.Load();

            // An empty or unknown saved port makes Connect fail. The app still loads, with
            // ConnState 0 and the reason in ConnInfo.
            Connect(arc.COM.Trim());
        }

        public void Main_FormClosing()
        {
            Disconnect();

            arc.Save();
        }

        public int ConnState { get; protected set; }

        public string ConnInfo { get; protected set; }

        ConnFm dlgConn;
        public Form ConnFm
        {
            get
            {
                if (dlgConn == null) dlgConn = new ConnFm(this);
                return dlgConn;
            }
        }

        SerialPort comm;
        BackgroundWorker bgwParse;
        public int Connect(string com)//线程安全
        {
            try
            {
                if (ConnState != 0) Disconnect();

                lock (buffer) { buffer.Clear(); }
                while (ConnState != 0) System.Threading.Thread.Sleep(1);//确保清底层操作完成了

                comm = new SerialPort();
                comm.DataReceived += new SerialDataReceivedEventHandler(comm_DataReceived);

                comm.PortName = com;
                comm.BaudRate = 9600;

                comm.Open();

                OnWriteLog("硬件配置", com + "已开启", null);

                bgwParse = new BackgroundWorker();
                bgwParse.WorkerSupportsCancellation = true;
                bgwParse.WorkerReportsProgress = true;
                bgwParse.DoWork += new DoWorkEventHandler(bgwParse_DoWork);
                bgwParse.ProgressChanged += new ProgressChangedEventHandler(bgwParse_ProgressChanged);
                bgwParse.RunWorkerAsync();

                return ConnState = comm.IsOpen ? 1 : 0;
            }
            catch (Exception e)
            {
                ConnInfo = e.Message;
                // An exception from Open skips the worker start. ConnState is returned unchanged,
                // and ConnInfo carries the message.
                return ConnState;
            }
        }

        public void Disconnect()//线程安全
        {
            ConnInfo = "";
            ConnState = 0;

            lock (buffer) { buffer.Clear(); }

            // CancelAsync only sets the flag; the worker leaves its loop at the next check.
            if (bgwParse != null && bgwParse.IsBusy) bgwParse.CancelAsync();

            if (comm != null && comm.IsOpen) comm.Close();
        }

        private void comm_DataReceived(object sender, SerialDataReceivedEventArgs e)
        {
            try
            {
                // The read is under the lock too, as the parse worker also calls this.
                lock (buffer)
                {
                    int count = comm.BytesToRead;
                    byte[] buf = new byte[count];
                    comm.Read(buf, 0, count);
                    buffer.AddRange(buf);
                }
            }
            catch (Exception ex)
            {
                // A failed read marks the connection as state 2. ConnFm keeps the port list
                // enabled in that state, yet its button still runs Disconnect.
                ConnState = 2;
                ConnInfo = ex.Message;
            }
        }

        void bgwParse_DoWork(object sender, DoWorkEventArgs e)
        {
            // The worker's own flag: after a reconnect the field holds the next worker.
            BackgroundWorker worker = sender as BackgroundWorker;
            while (!worker.CancellationPending)
            {
                try
                {
                    // Mono never raises DataReceived, so the worker also takes what the port holds.
                    if (comm.IsOpen && comm.BytesToRead > 0) comm_DataReceived(comm, null);

                    // Scanning and decoding hold the lock, as the port's reads and Disconnect
                    // change the buffer.
                    lock (buffer)
                    {
                        // Leading bytes are dropped until a header (value or key) is in front;
                        // scanning waits for 4 bytes.
                        while (buffer.Count >= 4)
                        {
                            if (buffer[0] == valueHeader
                                || buffer[0] == keyHeader) break;

                            buffer.RemoveAt(0);
                        }

                        // A frame is a header byte followed by three data bytes, which ToInt
                        // decodes and the code scales by 0.00284.
                        if (buffer.Count >= 4)
                        {
                            Package p = new Package();
                            p.key0 = buffer[0] == keyHeader;
                            p.value0 = ToInt(buffer, 1) * 0.00284f;
                            buffer.RemoveRange(0, 4);
                            // ReportProgress hands the Package to bgwParse_ProgressChanged, which
                            // does the zeroing and submitting without taking the buffer lock.
                            worker.ReportProgress(1, p);
                        }
                    }

                    // The 1 ms sleep keeps the loop from spinning when no full frame is waiting.
                    System.Threading.Thread.Sleep(1);
                }
                catch { }
            }
        }

        /// <summary>
        /// Builds a signed value from three bytes. The low 6 bits of the first byte, sign-extended
        /// from its bit 5, land at bits 14 to 19; the second byte is shifted left by 7, and the
        /// third is ORed in as is. For example, 0x01,0x00,0x05 gives 16384|0|5 = 16389, about 46.5
        /// after scaling, while a first byte of 0x20 gives -524288.
        /// </summary>
        int ToInt(List<byte> src, int offset)
        {
            return (src[offset] << 26 >> 12) | (src[offset + 1] << 7) | (src[offset + 2]);
        }

        void bgwParse_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            switch (e.ProgressPercentage)
            {
                case 0:
                    break;

                case 1:
                    Package p = e.UserState as Package;
                    // A pending zero request takes this frame's value as zero0, so this frame is
                    // submitted as 0. For example, with the zero set at 5.2, a later 5.5 is
                    // submitted as 0.3.
                    if (zeroRequested0)
                    {
                        zero0 = p.value0;
                        zeroRequested0 = false;
                    }

                    channel.Submit(p.key0, p.value0 - zero0);
                    break;
            }
        }

        public event WriteLogHandler OnWriteLog;

        public List<ICtrl> OnCtrls { get; protected set; }

        public List<ICtrl> OffCtrls { get; protected set; }
    }

    public class Package
    {
        public bool key0;
        public float value0;
    }

    public class SolvaroArc : ArcRW
    {
        public string COM = "";

        public override string arc_file { get { return Application.StartupPath + "\\Config\\Solvaro.arc"; } }

        public override void Write(StreamWriter sw)
        {
            base.Write(sw);
            sw.WriteLine("COM: " + COM);
            sw.WriteLine("ZeroValue: " + Product.zero0);
        }

        public override void Read(string line)
        {
            base.Read(line);

            // The local COM prefix hides the field, hence this.COM; a line "COM: COM3" yields
            // COM3.
            string COM = "COM:";
            if (line.StartsWith(COM)) this.COM = line.Substring(COM.Length).Trim();
            else
            {
                string zero = "ZeroValue:";
                if (line.StartsWith(zero))
                {
                    float zero0;
                    // An unparsable zero line leaves Product.zero0 unchanged.
                    if (float.TryParse(line.Substring(zero.Length).Trim(), out zero0))
                        Product.zero0 = zero0;
                }
            }
        }
    }
}
