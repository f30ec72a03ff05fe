/*
 * Drives the network acquisition card over TCP. Connect opens the link and starts two background
 * workers. One polls the socket, queues each received chunk and sends one queued command at a
 * time. The other splits the chunks into frames, checks them and reports each Package to the UI
 * thread, where readings go to the two channels and replies update the operate panel. Commands
 * from Send wait in the packages list until the receive worker writes them, and static fields
 * share the frequency, the identify text and loop counters with the other controls.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Common;
using Common.ICtrls;
using System.Threading;
using System.Net.Sockets;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data;

namespace SzNetCard
{
    class ComProtocol : IProduct
    {
        /// <summary>
        /// Persistent settings: the card's IP address and both zero offsets, loaded in Main_Load
        /// and saved in Main_FormClosing.
        /// </summary>
        public static SzNetCardArc arc = new SzNetCardArc();

        /// <summary>
        /// Current sampling frequency as last reported by the card; Package.Parse overwrites it
        /// from read and write replies.
        /// </summary>
        public static int Frequence = 40;//0~100
        /// <summary>
        /// Frequency from the last frequency write command, applied to Frequence when the card
        /// confirms the write.
        /// </summary>
        public static int freqSend;
        public static string Identify = "";
        /// <summary>
        /// ticks0 and ticks1 count loop passes of the receive and parse workers; ticksa counts
        /// handled measurement frames and feeds the stall check.
        /// </summary>
        public static int ticks0 = 0;
        public static int ticks1 = 0;
        public static int ticksa = 0;

        Sampler sampler1;
        Sampler sampler2;
        Channel channel1;
        Channel channel2;
        
        Operate operate;
        ConnFm dlgConn;
        TcpClient tcpClient;
        System.Net.Sockets.NetworkStream nsClient;
        System.Windows.Forms.Timer tmrReConnect;
        /// <summary>
        /// lstTickSA and sameTicks hold the stall check's previous ticksa value and the number of
        /// seconds it has stayed unchanged.
        /// </summary>
        int lstTickSA = 0;
        int sameTicks = 0;
        BackgroundWorker bgwReceiveSend;
        BackgroundWorker bgwPickPackage;
        /// <summary>
        /// Raw chunks passed from the receive worker to the parse worker; every access is locked.
        /// </summary>
        Queue<byte[]> buffers = new Queue<byte[]>();
        DateTime lastReceived = DateTime.Now;
        /// <summary>
        /// Outgoing command queue, filled by Send and drained one frame at a time by send1, always
        /// under a lock.
        /// </summary>
        List<Package> packages = new List<Package>();
        
        public virtual string Company { get { return "示范仪器厂"; } }
        public virtual string Name { get { return "网口采集卡"; } }
        public virtual string Descript { get { return "版本1.0.0.1"; } }
        
        #region --构造函数--
        public ComProtocol()
        {
            OnCtrls=new List<ICtrl>();
            OnCtrls.Add(new Descript("仪器描述1"));
            OnCtrls.Add(new Descript("仪器描述2"));
            OnCtrls.Add(operate = new Operate(this));
            OnCtrls.Add(sampler1 = new Sampler("进样阀1"));
            OnCtrls.Add(sampler2 = new Sampler("进样阀2"));
            // The channels get numbers 0 and 1, which tie each one to its reading and zero offset
            // in measurement frames.
            OnCtrls.Add(channel1 = new Channel(this, "通道1", 0));
            OnCtrls.Add(channel2 = new Channel(this, "通道2", 1));
            OnCtrls.Add(new Manage("管理1"));
            OnCtrls.Add(new Manage("管理2"));
        }

        public void Main_Load()
        {
            // Load reads the saved IP and zero offsets before connecting, so the link goes to the
            // stored address with a 500 ms connect timeout.
            arc.Load();
            Connect(arc.IP.Trim(), 500);
        }

        public void Main_FormClosing()
        {
            // Disconnect comes first so the workers stop; Save then writes the IP and the current
            // zero offsets.
            Disconnect();
            arc.Save();
        }
        #endregion

        #region --连接断开--
        /// <summary>
        /// 0 when there is no link, 1 while the receive loop runs without error, 2 after it caught
        /// an exception; only the receive worker's completion resets it to 0.
        /// </summary>
        public int ConnState { get; protected set; }
        public string ConnInfo { get; protected set; }

        /// <summary>
        /// The connection dialog is created on first use and reused afterwards.
        /// </summary>
        public Form ConnFm { get { 
            if (dlgConn == null) dlgConn = new ConnFm(this);
            return dlgConn; } }

        /// <summary>
        /// 连接
        /// </summary>
        /// <param name="ipstr">网口IP地址</param>
        /// <param name="milliseconds">超时尝试时间</param>
        /// <returns></returns>
        public int Connect(string ipstr, int milliseconds)
        {
            try
            {
                // An open link is cancelled first, and both queues are cleared so no stale chunks
                // or commands reach the new link.
                if (ConnState != 0) Disconnect();

                lock (packages) 
                    packages.Clear();
                lock (buffers) 
                    buffers.Clear();

                // RunWorkerCompleted is raised through the UI context, so called on the UI thread
                // the wait lets its messages through, or it would never end.
                while (ConnState != 0)
                {
                    Application.DoEvents();
                    System.Threading.Thread.Sleep(1);
                }

                // Port 2000 is fixed. On a timeout or refusal the connector throws, and the catch
                // below returns the current state with the message in ConnInfo, leaving the stall
                // timer off.
                tcpClient = TcpClientConnector.Connect(ipstr, 2000, milliseconds);
                nsClient = tcpClient == null ? null : tcpClient.GetStream();
                if (nsClient != null)
                {
                    ConnState = 1;
                    OnWriteLog.Invoke("InsConfig", "TCP/IP已连接", null);
                    
                    // This worker's completion handler closes the socket and resets ConnState to
                    // 0, which is what ends the wait above on the next reconnect.
                    bgwReceiveSend = new BackgroundWorker();
                    bgwReceiveSend.WorkerSupportsCancellation = true;
                    bgwReceiveSend.DoWork += new DoWorkEventHandler(bgwReceiveSend_DoWork);
                    bgwReceiveSend.RunWorkerCompleted += new RunWorkerCompletedEventHandler(bgwReceiveSend_RunWorkerCompleted);
                    bgwReceiveSend.RunWorkerAsync();
                    
                    bgwPickPackage = new BackgroundWorker();
                    bgwPickPackage.WorkerSupportsCancellation = true;
                    bgwPickPackage.WorkerReportsProgress = true;
                    bgwPickPackage.DoWork += new DoWorkEventHandler(bgwPickPackage_DoWork);
                    bgwPickPackage.ProgressChanged += new ProgressChangedEventHandler(bgwPickPackage_ProgressChanged);
                    bgwPickPackage.RunWorkerAsync();

                    // Two initial commands to device address 0x11 with a response requested: an
                    // identify challenge, whose data the Function setter fills in, and a frequency
                    // read carrying one data byte.
                    Send(0x11, true, FuncStyle.Identify, ParamStyle.Frequence, new byte[0]);
                    Send(0x11, true, FuncStyle.SerialRead, ParamStyle.Frequence, new byte[] { 0x01 });

                }
                // The stall timer is created once and survives reconnects; Disconnect
                // disables it and each Connect enables it again.
                if (tmrReConnect == null)
                {
                    tmrReConnect = new System.Windows.Forms.Timer();
                    tmrReConnect.Interval = 1000;
                    tmrReConnect.Tick += new EventHandler(tmrReConnect_Tick);
                }
                tmrReConnect.Enabled = true;
                // Resetting the counts makes the stall check start fresh for the new link: no check
                // before its first reading.
                ticksa = lstTickSA = 0;
                return ConnState;
            }
            catch (Exception ex)
            {
                ConnInfo = ex.Message;
                return ConnState;
            }
        }
                
        /// <summary>
        /// 断开
        /// </summary>
        public void Disconnect()
        {

            // Stopping is asynchronous: cancellation only flags the workers, and the receive
            // worker's completion later closes the socket and sets ConnState to 0.
            if (tmrReConnect != null) tmrReConnect.Enabled = false;

            lock (buffers)
                buffers.Clear();

            if (bgwReceiveSend != null && bgwReceiveSend.IsBusy)
                bgwReceiveSend.CancelAsync();

            if (bgwPickPackage != null && bgwPickPackage.IsBusy)
                bgwPickPackage.CancelAsync();
        }

        /// <summary>
        /// Once per second. If the ModeA count stays unchanged for 5 ticks a message is shown once;
        /// sameTicks keeps counting past 5, so it is not repeated until data moves again.
        /// </summary>
        private void tmrReConnect_Tick(object sender, EventArgs e)
        {
            // No check is made until the first measurement frame of this link has arrived.
            if (ticksa == 0) return;

            if (ticksa == lstTickSA)
            {
                sameTicks++;
                if (sameTicks == 5)
                {
                    // The message appears only on the fifth unchanged second; nothing else is done
                    // to the link here.
                    MessageBox.Show("尝试重新连接!");
                }
            }
            else
            {
                lstTickSA = ticksa;
                sameTicks = 0;
            }
        }
        #endregion

        #region --接收线程: SZ => buffer--
        /// <summary>
        /// Polls the socket every 1 ms. Every read chunk is queued whole; frames can span or share
        /// chunks, and the parser completes a frame cut at a chunk's end with the next chunk.
        /// </summary>
        private void bgwReceiveSend_DoWork(object sender, DoWorkEventArgs e)
        {
            BackgroundWorker bgw = sender as BackgroundWorker;
            
            while (!bgw.CancellationPending)
            {
                try
                {
                    ticks0++;
                    // Available gives the count of bytes already buffered, so the read below takes
                    // all of them in one call.
                    if (nsClient.CanRead && nsClient.DataAvailable && tcpClient.Available != 0)
                    {
                        byte[] bytes = new byte[tcpClient.Available];
                        nsClient.Read(bytes, 0, bytes.Length);

                        lock (buffers)
                            buffers.Enqueue(bytes);
                        lastReceived = DateTime.Now;
                        // A chunk ending in the end byte 0x16 is taken as a finished reply, so the
                        // next queued command goes out now; commands are thus paced by replies.
                        if (bytes[bytes.Length - 1] == 0x16) send1();
                    }
                    TimeSpan idle = DateTime.Now.Subtract(lastReceived);
                    // With no input for over a second, one queued command is sent anyway and the
                    // idle timer restarts, so the queue keeps moving while the card is silent.
                    if (idle.TotalMilliseconds > 1000) 
                    { 
                        send1();
                        lastReceived = DateTime.Now;
                    }
                    // Each clean pass restores state 1, so a failed pass shows 2 only until the
                    // next pass succeeds.
                    ConnState = 1;
                    ConnInfo = "";
                }
                catch (Exception ex)
                {
                    ConnState = 2;
                    ConnInfo = ex.Message;
                }
                finally
                {
                    System.Threading.Thread.Sleep(1);
                }
            }
        }

        /// <summary>
        /// Runs after the receive loop ends. The stream is closed before the client and errors are
        /// ignored; ConnState goes to 0 last, so Connect's wait ends only once both are closed.
        /// </summary>
        private void bgwReceiveSend_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            try
            {
                if (nsClient != null)
                {
                    nsClient.Close();
                    nsClient = null;
                }
            }
            catch { }
            try
            {
                if (tcpClient != null)
                {
                    tcpClient.Close();
                    tcpClient = null;
                }
            }
            catch { }
            ConnInfo = "";
            ConnState = 0;
        }

        /// <summary>
        /// Sends at most one queued command. Nothing is written while incoming data is still
        /// waiting, and a frame that fails to convert or write is dropped from the queue.
        /// </summary>
        private void send1()
        {
            if (nsClient.DataAvailable) return;
            if (!nsClient.CanWrite) return;

            Package package = null;
            lock (packages)
                if (packages.Count != 0)
                {
                    package = packages[0];
                    packages.RemoveAt(0);
                }
            if (package != null)
            {
                try
                {
                    byte[] bytes = package.ToBytes;
                    nsClient.Write(bytes, 0, bytes.Length);
                }
                catch (Exception)
                {
                }
            }
        }

        #endregion

        #region --采样线程: buffer => pick and parae--
        /// <summary>
        /// Each dequeued chunk is prefixed with any frame start kept from the previous chunk and
        /// then scanned for 0x68 start bytes. Every complete frame, good or bad, becomes one
        /// Package reported with progress value 1, so the UI thread handles it in ProgressChanged.
        /// </summary>
        private void bgwPickPackage_DoWork(object sender, DoWorkEventArgs e)
        {
            BackgroundWorker bgw = sender as BackgroundWorker;
            // The start of a frame cut at the end of a chunk, put before the next chunk.
            List<byte> cut = new List<byte>();

            while (!bgw.CancellationPending)
            {
                ticks1++;

                byte[] bytes = null;
                lock (buffers)
                {
                    if (buffers.Count != 0)
                        bytes = buffers.Dequeue(); 
                }

                if (bytes != null)
                {
                    cut.AddRange(bytes);
                    bytes = cut.ToArray();
                    cut.Clear();
                    for (int ii = 0; ii < bytes.Length; )
                    {
                        int i = ii++;
                        // Bytes before a start byte, or between frames, are skipped one at a time.
                        if (bytes[i] != 0x68) continue;

                        // Skips the address, function and parameter bytes to reach the length
                        // byte; if that byte is not in this chunk, the frame from its start byte
                        // is kept for the next chunk.
                        ii += 3;
                        if (ii >= bytes.Length) { cut.AddRange(bytes.Skip(i)); break; }

                        int dataLen = bytes[ii++];
                        // Length byte N means N+1 data bytes, followed by 2 checksum bytes; e.g.
                        // N=6 gives 7 data bytes. A frame cut at the chunk end is kept for the
                        // next chunk.
                        ii += dataLen + 3;
                        if (ii >= bytes.Length) { cut.AddRange(bytes.Skip(i)); break; }

                        // Frame layout from start index i: 0x68, address, function, parameter,
                        // length N, N+1 data bytes, checksum high and low, then 0x16, so N+9 bytes
                        // in all; ii now points past the end byte.
                        bool endOK = bytes[ii++] == 0x16;

                        Package p = new Package();

                        if (endOK)
                        {
                            // Checksum is the 16-bit sum of every byte from 0x68 through the last
                            // data byte, stored high byte first, the same as in Package.ToBytes.
                            // BitConverter is little-endian here, so sumBytes[1] is the high byte.
                            UInt16 verify = 0;
                            // j runs from the start byte up to ii-3, the first checksum byte; for
                            // N=6 that covers the 12 bytes from i to i+11.
                            for (int j = i; j < ii - 3; j++)
                                verify += bytes[j];
                            // A UInt16 sum already wraps at 65536, so this only turns 65535 into
                            // 0.
                            verify %= 65535;
                            byte[] sumBytes = BitConverter.GetBytes(verify);
                            if (sumBytes[1] != bytes[ii - 3] || sumBytes[0] != bytes[ii - 2])
                            {
                                p.error = "校验失败";
                                string abytes = "";
                                for (int j = i; j < ii; j++)
                                    abytes += String.Format("{0:X2}",bytes[j]) + ", ";
                                p.AllBytes = abytes;
                            }
                            // Parse runs only on a frame whose checksum matched.
                            if (string.IsNullOrEmpty(p.error)) p.Parse(bytes, i);
                            // Replies from the card are expected to have the no-response bit set;
                            // a frame asking for a response is flagged, unless its checksum
                            // already failed.
                            if (string.IsNullOrEmpty(p.error) && p.NeedResp) p.error = "需要应答?";
                            // An error reply carries one code byte. Codes 0 to 6 get a text; any
                            // other code or data length falls back to the unknown-error text.
                            if (string.IsNullOrEmpty(p.error) && p.Function == FuncStyle.Error)
                            {
                                if (p.Data.Count == 1)
                                {
                                    switch (p.Data[0])
                                    {
                                        case 0:
                                            p.error = "保留";
                                            break;
                                        case 1:
                                            p.error = "功能码不存在";
                                            break;
                                        case 2:
                                            p.error = "参数不存在";
                                            break;
                                        case 3:
                                            p.error = "命令不支持";
                                            break;
                                        case 4:
                                            p.error = "参数超出范围";
                                            break;
                                        case 5:
                                            p.error = "校验错误";
                                            break;
                                        case 6:
                                            p.error = "密码失败";
                                            break;
                                    }
                                }
                                if (string.IsNullOrEmpty(p.error)) p.error = "[未知错误类型]";
                            }
                        }
                        else
                        {
                            // For a frame without the end byte, the scan resumes at the next 0x68
                            // after the header. If none follows, it resumes right after where the
                            // end byte was expected, and the skipped bytes are logged as hex.
                            p.error = "<?>";
                            for (int j = i + 5; j < bytes.Length; j++)
                            {
                                if (bytes[j] == 0x68)
                                {
                                    ii = j;
                                    break;
                                }
                            }
                            string abytes = "";
                            for (int j = i; j < ii; j++)
                                abytes += String.Format("{0:X2}", bytes[j]) + ", ";
                            p.AllBytes = abytes;
                        }


                        // ReportProgress hands the Package to the UI thread; the loop does not
                        // wait for it to be handled.
                        bgw.ReportProgress(1, p);
                    }
                }

                System.Threading.Thread.Sleep(1);
            }
        }

        /// <summary>
        /// Runs on the UI thread for each reported Package, so it may update controls and raise
        /// channel events directly.
        /// </summary>
        private void bgwPickPackage_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            switch (e.ProgressPercentage)
            { 
                case 0:
                    //通讯失败
                    break;
                case 1:
                    Package p = e.UserState as Package;

                    // A frame with any error is only logged and listed; it yields no reading.
                    if (p.error != null)
                    {
                        OnWriteLog.Invoke("采集卡", p.error, null);
                        operate.AppendLV(p.Function, p.error, p.AllBytes);
                    }
                    else if (p.Function == FuncStyle.ModeA && p.Data.Count == 7)
                    {
                        // Readings are listed only when a key flag is set; for example, key0 alone
                        // lists the first value with three decimals.
                        if (p.key0 || p.key1)
                        {
                            string dataHex = "";
                            for (int i = 0; i < p.Data.Count; i++) 
                                dataHex += String.Format("0x{0:X2}", p.Data[i]) + ", ";

                            string readings = "";
                            if (p.key0) readings += ("1: " + p.value0.ToString("0.000"));
                            if (p.key1) readings += (" 2: " + p.value1.ToString("0.000"));
                            operate.AppendLV(p.Function, readings, dataHex);
                        }
                        // A pending zero request takes this frame's raw value as the offset; for
                        // example, raw 1.250 at the request makes a later raw 1.300 submit as
                        // 0.050.
                        if (Package.zeroRequested0) { Package.zero0 = p.value0; Package.zeroRequested0 = false; }
                        if (Package.zeroRequested1) { Package.zero1 = p.value1; Package.zeroRequested1 = false; }


                        // The stall timer watches this count of handled measurement frames.
                        ticksa ++;
                        // Each channel receives its offset-corrected value and its key flag, and
                        // the flag decides whether that channel's manager gets a key press.
                        channel1.Submit(p.key0, p.value0 - Package.zero0);
                        channel2.Submit(p.key1, p.value1 - Package.zero1);
                    }
                    else
                    {
                        // Other frames, including measurement frames without exactly 7 data bytes,
                        // update the identify or frequency displays and are listed with their text
                        // and their data as hex.
                        if (p.Function == FuncStyle.Identify)
                        {
                            // express holds the pass or fail text set by Parse.
                            Identify = p.express; 
                            operate.ShowIdentify();
                        }
                        if (p.Parameter==ParamStyle.Frequence && 
                            (p.Function == FuncStyle.SerialRead || p.Function == FuncStyle.SerialWrite))
                        {
                            operate.ShowFreq();
                            channel1.ShowFreq();
                            channel2.ShowFreq();
                        }

                        string dataHex = "";
                        for (int i = 0; i < p.Data.Count; i++)
                            dataHex += String.Format("0x{0:X2}", p.Data[i]) + ", ";

                        operate.AppendLV(p.Function, p.express, dataHex);
                    }
                    break;
            }
        }
        #endregion
        
        #region --指令发送--
        
        /// <summary>
        /// 面板操作指令下达
        /// </summary>
        /// <param name="mac">设备号</param>
        /// <param name="response">应答</param>
        /// <param name="function">功能,如扫描</param>
        /// <param name="parameter">参数,如曝光时间</param>
        /// <param name="datas">数据,参数值</param>
        public void Send(byte mac, bool response, FuncStyle function, ParamStyle parameter, params byte[] datas)
        {
            // Without an open client the command is dropped silently.
            if (tcpClient == null) return;

            Package p = new Package();

            //设备号
            p.DestMAC = mac;
            
            //功能码
            p.NeedResp = response;
            // Function must be set before the data are added: for Identify the setter replaces
            // Data with a random challenge, so callers pass no data for it.
            p.Function = function;

            //参数码
            p.Parameter = parameter;

            //数据
            p.Data.AddRange(datas);

            // Every frame needs at least one data byte, since the length byte stores the count
            // minus one.
            if (p.Data.Count == 0) throw new Exception("命令数据域不能空");
            if (function == FuncStyle.SerialWrite && parameter == ParamStyle.Frequence)
            {
                // The requested value is kept so that the write reply can update Frequence; only
                // 10, 20, 40, 50, 80 and 100 are accepted.
                freqSend = datas[0];
                if (freqSend != 10 && freqSend !=20 && freqSend !=40 && freqSend !=50 && freqSend !=80 && freqSend != 100)
                    throw new Exception("不支持的频率设定");
            }
            // The command is only queued here; the receive worker writes it the next time send1
            // runs.
            lock (packages)
                packages.Add(p);
        }
        public List<ICtrl> OnCtrls { get; protected set; }
        public List<ICtrl> OffCtrls { get; protected set; }
        #endregion
        #region --事件--
        
        public event WriteLogHandler OnWriteLog;
        #endregion
    }
   
}
