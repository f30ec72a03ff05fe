using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using Common.ICtrls;
using Xunit;

/// <summary>
/// The instrument plug-ins as the programs load and drive them, against the stand-ins of
/// stubs/serialdev and stubs/netcard. Plug-in callbacks arrive through the synchronization
/// context, which each test pumps on its own thread as a program's UI thread would.
/// </summary>
public class PluginTests
{
    // CodeBase, as the runner shadow-copies the test assembly elsewhere.
    static readonly string Root = Path.GetFullPath(Path.Combine(Path.GetDirectoryName(new Uri(typeof(PluginTests).Assembly.CodeBase).LocalPath), "..", ".."));
    static readonly string Config = Path.Combine(Root, "bin", "Config");

    [DllImport("__Internal")]
    static extern void mono_dllmap_insert(IntPtr assembly, string dll, string func, string tdll, string tfunc);

    static PluginTests()
    {
        // What stubs/serialdev/mono-config does for a program: Mono 6.8's SerialPort.Open sets
        // DTR/RTS, which a pseudo-terminal lacks (ENOTTY); set_signal is pointed at libc's abs,
        // which returns the descriptor, and the later entry keeps the rest of MonoPosixHelper.
        mono_dllmap_insert(IntPtr.Zero, "MonoPosixHelper", "set_signal", "libc.so.6", "abs");
        mono_dllmap_insert(IntPtr.Zero, "MonoPosixHelper", null, "libMonoPosixHelper.so", null);
    }

    /// <summary>
    /// The test thread's synchronization context while it lives: runs what was posted to it when
    /// pumped, on that thread.
    /// </summary>
    internal class Pump : SynchronizationContext, IDisposable
    {
        readonly SynchronizationContext before = Current;
        public Pump() { SetSynchronizationContext(this); }
        public void Dispose() { SetSynchronizationContext(before); }
        readonly Queue<KeyValuePair<SendOrPostCallback, object>> posted = new Queue<KeyValuePair<SendOrPostCallback, object>>();
        public override void Post(SendOrPostCallback d, object state) { lock (posted) posted.Enqueue(new KeyValuePair<SendOrPostCallback, object>(d, state)); }
        public override SynchronizationContext CreateCopy() { return this; }

        public bool Until(Func<bool> done, int ms = 8000)
        {
            DateTime end = DateTime.Now.AddMilliseconds(ms);
            while (!done())
            {
                if (DateTime.Now > end) return false;
                Application.DoEvents();
                while (true)
                {
                    KeyValuePair<SendOrPostCallback, object> work;
                    lock (posted) { if (posted.Count == 0) break; work = posted.Dequeue(); }
                    work.Key(work.Value);
                }
                Thread.Sleep(2);
            }
            return true;
        }

        public void For(int ms) { DateTime end = DateTime.Now.AddMilliseconds(ms); Until(() => DateTime.Now > end, ms + 1000); }
    }

    /// <summary>
    /// A UI thread's context: what is posted runs in the message loop of the thread that made it.
    /// Mono's WindowsFormsSynchronizationContext, which making a control installs, posts to the
    /// first thread that made one.
    /// </summary>
    class Looped : SynchronizationContext
    {
        readonly Control marshal = new Control();
        public Looped() { marshal.CreateControl(); }
        public override void Post(SendOrPostCallback d, object state) { marshal.BeginInvoke(d, state); }
        public override SynchronizationContext CreateCopy() { return this; }
    }

    /// <summary>Loads a plug-in DLL as the programs do and returns the product it adds.</summary>
    static IProduct Load(string dll)
    {
        int n = Common.Gbl.ComProtocols.Count;
        Common.Gbl.LoadCtrlGroups(Path.Combine(Config, dll));
        IProduct product = Common.Gbl.ComProtocols[n].iComProtocol;
        product.OnWriteLog += (item, content, data) => { };
        foreach (ICtrl c in product.OnCtrls)
            if (c.Method != null) { c.Method.New(); c.DisplayMethodRefresh(true); }
        return product;
    }

    static T Ctrl<T>(IProduct product, int index = 0) where T : ICtrl { return product.OnCtrls.OfType<T>().ElementAt(index); }

    static T Find<T>(Control parent, string name) where T : Control { return (T)parent.Controls.Find(name, true)[0]; }

    internal static Process StartStub(string script, string args)
    {
        ProcessStartInfo psi = new ProcessStartInfo("python3", "\"" + Path.Combine(Root, "stubs", script) + "\" " + args);
        psi.UseShellExecute = false;
        psi.RedirectStandardInput = true;
        psi.RedirectStandardOutput = true;
        Process p = Process.Start(psi);
        // The stand-in's first line says it is ready.
        Assert.NotNull(p.StandardOutput.ReadLine());
        return p;
    }

    internal static void Tell(Process stub, string command) { stub.StandardInput.WriteLine(command); stub.StandardInput.Flush(); }

    internal static void Stop(Process stub)
    {
        Tell(stub, "quit");
        if (!stub.WaitForExit(3000)) stub.Kill();
    }

    static byte[] Write(IMethod m)
    {
        MemoryStream ms = new MemoryStream();
        m.Write(new BinaryWriter(ms));
        return ms.ToArray();
    }

    static void Read(IMethod m, byte[] bytes) { m.Read(new BinaryReader(new MemoryStream(bytes))); }

    internal static void KeyUp(Control c)
    {
        typeof(Control).GetMethod("OnKeyUp", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(c, new object[] { new KeyEventArgs(Keys.A) });
    }

    [Fact]
    public void LoadCtrlGroups_YieldsEachProductWithItsControls()
    {
        // The programs load every *.DLL in Config: the three plug-ins, and no copy of the host's own.
        Assert.Equal(new[] { "BranoLin.DLL", "Solvaro.DLL", "SzNetCard.DLL" },
            Directory.GetFiles(Config, "*.DLL").Select(Path.GetFileName).OrderBy(f => f));

        var expected = new Dictionary<string, string>
        {
            { "Solvaro.DLL", "501: 进样信息 通道 管理" },
            { "BranoLin.DLL", "串口采集卡: 仪器描述1 仪器描述2 进样信息1 进样信息2 通道1 通道2 管理1 管理2" },
            { "SzNetCard.DLL", "网口采集卡: 仪器描述1 仪器描述2 设置 进样阀1 进样阀2 通道1 通道2 管理1 管理2" },
        };
        foreach (var e in expected)
        {
            int n = Common.Gbl.ComProtocols.Count;
            Common.Gbl.LoadCtrlGroups(Path.Combine(Config, e.Key));
            Common.MethodUC.ComProtocol cp = Common.Gbl.ComProtocols[n];
            Assert.Equal(e.Key, cp.file);
            Assert.Equal(e.Value, cp.iComProtocol.Name + ": " + string.Join(" ", Common.Gbl.AllCtrls(cp.iComProtocol).Select(c => c.Name)));
            Assert.Null(cp.iComProtocol.OffCtrls);
        }
    }

    /// <summary>
    /// The connection dialog lists the stand-in's port and opens it; its frames become values of
    /// each channel through OnGetData, SetZero makes the next value of that channel 0, and a
    /// Connect on the open port opens it anew.
    /// </summary>
    [Theory]
    [InlineData("Solvaro.DLL", "solvaro")]
    [InlineData("BranoLin.DLL", "branolin")]
    public void SerialPlugin_OpensStandInPort_FramesBecomeValues_SetZero(string dll, string kind)
    {
        Process stub = StartStub("serialdev/serialdev.py", kind + " --link /dev/ttyS90 --key-every 0");
        IProduct product = Load(dll);
        using (Pump pump = new Pump())
        try
        {
            List<IChannel> channels = product.OnCtrls.OfType<IChannel>().ToList();
            var values = channels.ToDictionary(c => c, c => new List<float>());
            foreach (IChannel c in channels) c.OnGetData += (ch, v) => values[ch].AddRange(v);

            Form fm = OpenPort(product);
            Button btnConn = Find<Button>(fm, "btnConn");
            Assert.Equal("关闭", btnConn.Text);
            Assert.False(Find<ComboBox>(fm, "cbComPort").Enabled);

            Assert.True(pump.Until(() => values.Values.All(v => v.Count >= 20)));
            // The stand-in's baseline starts at -0.5 and rises 0.02 a second: a negative reading.
            foreach (var v in values.Values) Assert.All(v, x => Assert.InRange(x, -0.6f, 0.0f));

            IChannel last = channels.Last();
            int n = values[last].Count, first = values[channels[0]].Count;
            last.SetZero();
            Assert.True(pump.Until(() => values[last].Count > n + 5));
            Assert.Equal(0f, values[last][n]);
            Assert.InRange(values[last][n + 5], -0.1f, 0.1f);
            if (channels.Count > 1) Assert.NotEqual(0f, values[channels[0]][first]);

            // The earlier parse worker ends, and frames go on.
            FieldInfo worker = product.GetType().GetFields(BindingFlags.NonPublic | BindingFlags.Instance).First(f => f.FieldType == typeof(BackgroundWorker));
            BackgroundWorker before = (BackgroundWorker)worker.GetValue(product);
            n = values[last].Count;
            Assert.Equal(1, product.GetType().GetMethod("Connect").Invoke(product, new object[] { "/dev/ttyS90" }));
            Assert.True(pump.Until(() => !before.IsBusy && values[last].Count > n + 10));

            btnConn.PerformClick();
            Assert.Equal("打开", btnConn.Text);
            Assert.Equal(0, product.ConnState);
            fm.Close();
        }
        finally
        {
            Disconnect(product);
            Stop(stub);
            ResetZeros();
        }
    }

    /// <summary>Opens the stand-in's port from the product's connection dialog, which lists it.</summary>
    static Form OpenPort(IProduct product)
    {
        Form fm = product.ConnFm;
        fm.Show();
        ComboBox cbComPort = Find<ComboBox>(fm, "cbComPort");
        Assert.Contains("/dev/ttyS90", cbComPort.Items.Cast<string>());
        cbComPort.SelectedItem = "/dev/ttyS90";
        Find<Button>(fm, "btnConn").PerformClick();
        Assert.Equal(1, product.ConnState);
        return fm;
    }

    static void Disconnect(IProduct product) { product.GetType().GetMethod("Disconnect").Invoke(product, null); }

    static void ResetZeros()
    {
        foreach (Type t in Common.Gbl.ComProtocols.Select(cp => cp.iComProtocol.GetType().Assembly).Distinct().SelectMany(a => a.GetTypes()))
            foreach (string f in new[] { "zero0", "zero1" })
            {
                FieldInfo fi = t.GetField(f, BindingFlags.Public | BindingFlags.Static);
                if (fi != null) fi.SetValue(null, 0f);
            }
    }

    /// <summary>
    /// A key frame reaches Manage.PressKey, which raises the trigger its style and the state ask
    /// for: start only from idle or baseline view, start-start stops a run and starts the next
    /// 2.4 s later, start-stop stops a run; a wave scan ignores the key. With a sampler in the
    /// window, a start is an injection.
    /// </summary>
    [Theory]
    [InlineData("Solvaro.DLL", "solvaro")]
    [InlineData("BranoLin.DLL", "branolin")]
    public void SerialPlugin_KeyFrame_RaisesTriggerOfEachStyle(string dll, string kind)
    {
        Process stub = StartStub("serialdev/serialdev.py", kind + " --link /dev/ttyS90 --key-every 0");
        IProduct product = Load(dll);
        using (Pump pump = new Pump())
        try
        {
            IChannel channel = Ctrl<IChannel>(product);
            IManage manage = Ctrl<IManage>(product);
            ISampler sampler = Ctrl<ISampler>(product);
            var window = new List<ICtrl> { channel, manage };
            var raised = new List<string>();
            channel.OnGetData += (c, v) => { };
            channel.OnRetInstruCtrls += () => window;
            manage.OnRetInstruCtrls += () => window;
            manage.OnCheckInstruReady += () => true;
            manage.Sample += style => { raised.Add(style.ToString()); return true; };
            sampler.OnCheckInstruReady += () => true;
            sampler.OnInjectFinish += info => { raised.Add("Inject " + info.Volumn); return true; };

            Form fm = OpenPort(product);

            var cases = new[]
            {
                new { Style = 0, State = InstruState.Wait, Then = "Begin" },
                new { Style = 0, State = InstruState.Process0, Then = "" },
                new { Style = 1, State = InstruState.Process0, Then = "End Begin" },
                new { Style = 1, State = InstruState.WaveScan, Then = "" },
                new { Style = 2, State = InstruState.Process1, Then = "Begin" },
                new { Style = 2, State = InstruState.Process0, Then = "End" },
            };
            foreach (var c in cases)
            {
                Read(manage.Method, BitConverter.GetBytes(c.Style));
                manage.NotifyInstruChanged(InstruState.Wait, c.State);
                raised.Clear();
                Tell(stub, "key");
                int count = c.Then == "" ? 0 : c.Then.Split(' ').Length;
                pump.Until(() => raised.Count >= count, 4000);
                pump.For(count == 0 ? 800 : 300);
                Assert.Equal(c.Then, string.Join(" ", raised));
            }

            window.Add(sampler);
            Read(manage.Method, BitConverter.GetBytes(0));
            manage.NotifyInstruChanged(InstruState.Process0, InstruState.Wait);
            raised.Clear();
            Tell(stub, "key");
            Assert.True(pump.Until(() => raised.Count == 1));
            Assert.Equal("Inject 10", raised[0]);
            fm.Close();
        }
        finally
        {
            Disconnect(product);
            Stop(stub);
        }
    }

    /// <summary>
    /// The .arc settings of each plug-in are saved and read back. arc_file lies under the runner's
    /// own folder (Application.StartupPath): a file found there is kept aside and put back.
    /// </summary>
    [Fact]
    public void ArcSettings_RoundTrip()
    {
        var plugins = new[]
        {
            new { Dll = "Solvaro.DLL", Arc = "Product", Key = "COM", Value = "/dev/ttyS90", Zeros = "Product.zero0" },
            new { Dll = "BranoLin.DLL", Arc = "Product", Key = "COM", Value = "/dev/ttyS91", Zeros = "Package.zero0 Package.zero1" },
            new { Dll = "SzNetCard.DLL", Arc = "ComProtocol", Key = "IP", Value = "127.0.0.1", Zeros = "Package.zero0 Package.zero1" },
        };
        string dir = Path.Combine(Application.StartupPath, "Config");
        bool hadDir = Directory.Exists(dir);
        foreach (var p in plugins)
        {
            Assembly asm = Load(p.Dll).GetType().Assembly;
            Common.ArcRW arc = (Common.ArcRW)asm.GetTypes().First(t => t.Name == p.Arc).GetField("arc").GetValue(null);
            FieldInfo key = arc.GetType().GetField(p.Key);
            FieldInfo[] zeros = p.Zeros.Split(' ').Select(z => asm.GetTypes().First(t => t.Name == z.Split('.')[0]).GetField(z.Split('.')[1])).ToArray();
            string file = arc.arc_file.Replace('\\', Path.DirectorySeparatorChar);
            Assert.Equal(Path.Combine(dir, p.Dll.Replace(".DLL", ".arc")), file);
            string kept = File.Exists(file) ? File.ReadAllText(file) : null;
            try
            {
                key.SetValue(arc, p.Value);
                for (int i = 0; i < zeros.Length; i++) zeros[i].SetValue(null, 0.25f + i);
                Assert.True(arc.Save());
                key.SetValue(arc, "");
                foreach (FieldInfo z in zeros) z.SetValue(null, 0f);
                Assert.True(arc.Load());
                Assert.Equal(p.Value, key.GetValue(arc));
                Assert.Equal(zeros.Select((z, i) => 0.25f + i), zeros.Select(z => (float)z.GetValue(null)));

                // A zero that does not parse keeps the one held.
                File.AppendAllText(file, "ZeroValue" + (zeros.Length == 1 ? "" : "1") + ": x\n");
                Assert.True(arc.Load());
                Assert.Equal(0.25f + zeros.Length - 1, (float)zeros.Last().GetValue(null));
            }
            finally
            {
                if (kept != null) File.WriteAllText(file, kept); else File.Delete(file);
                foreach (FieldInfo z in zeros) z.SetValue(null, 0f);
            }
        }
        if (!hadDir) Directory.Delete(dir);
    }

    /// <summary>
    /// Against the card's stand-in on 127.0.0.1: connect from the dialog, pass Identify, read and
    /// write the frequency, stream mode A to both channels at the set rate, a key of channel 2
    /// starts a run, bad frames are listed with their reason in the Operate panel, and frames
    /// cut across socket reads still give values.
    /// </summary>
    [Fact]
    public void NetCard_ConnectIdentifyFrequencyModeA_BadFramesListed()
    {
        Process stub = StartStub("netcard/netcard.py", "--key-every 0");
        IProduct product = Load("SzNetCard.DLL");
        using (Pump pump = new Pump())
        try
        {
            List<IChannel> channels = product.OnCtrls.OfType<IChannel>().ToList();
            var values = channels.ToDictionary(c => c, c => new List<float>());
            foreach (IChannel c in channels) c.OnGetData += (ch, v) => values[ch].AddRange(v);
            ICtrl operate = product.OnCtrls.First(c => c.Name == "设置");
            Control panel = operate.Display;
            IManage manage = Ctrl<IManage>(product);
            var window = new List<ICtrl>(channels) { manage };
            var raised = new List<TriggerStyle>();
            foreach (IChannel c in channels) c.OnRetInstruCtrls += () => window;
            manage.OnRetInstruCtrls += () => window;
            manage.OnCheckInstruReady += () => true;
            manage.Sample += style => { raised.Add(style); return true; };

            Form fm = product.ConnFm;
            fm.Show();
            Find<TextBox>(fm, "tbIP").Text = "127.0.0.1";
            Button btnConn = Find<Button>(fm, "btnConn");
            btnConn.PerformClick();
            Assert.Equal(1, product.ConnState);
            Assert.Equal("断开", btnConn.Text);

            // On connect: Identify, then a frequency read (the card starts at 20 Hz).
            Label lbIdentifyV = Find<Label>(panel, "lbIdentifyV"), lbFreqV = Find<Label>(panel, "lbFreqV");
            Assert.True(pump.Until(() => lbIdentifyV.Text == "(通过)" && lbFreqV.Text == "20"), lbIdentifyV.Text + " " + lbFreqV.Text);

            Find<ComboBox>(panel, "cbFreqs").SelectedItem = (byte)40;
            Find<Button>(panel, "btnFreqWrite").PerformClick();
            Assert.True(pump.Until(() => lbFreqV.Text == "40"));
            Assert.Equal(40f, channels[0].Frequence);

            // Logging into an instrument window asks for mode A; its answer is listed, not a value.
            operate.Instru_Login();
            ListView lv = Find<ListView>(panel, "lvReceive");
            Func<string, bool> listed = text => lv.Items.Cast<ListViewItem>().Any(i => i.SubItems[1].Text == text);
            Assert.True(pump.Until(() => listed("切换到模式A") && values.Values.All(v => v.Count > 0)));
            int n = values[channels[1]].Count;
            pump.For(1000);
            Assert.InRange(values[channels[1]].Count - n, 30, 50);
            foreach (var v in values.Values) Assert.All(v, x => Assert.InRange(x, -0.6f, 0.5f));

            Tell(stub, "key 2");
            Assert.True(pump.Until(() => raised.Count == 1));
            Assert.Equal(TriggerStyle.Begin, raised[0]);

            Tell(stub, "badsum");
            Tell(stub, "badend");
            Assert.True(pump.Until(() => listed("校验失败") && listed("<?>")));
            Assert.False(listed("需要应答?"));

            // Each frame sent in two pieces is put together again (before the 5-s stall message).
            Tell(stub, "split");
            pump.For(200);
            n = values[channels[1]].Count;
            Assert.True(pump.Until(() => values[channels[1]].Count > n + 10, 3000));

            btnConn.PerformClick();
            Assert.True(pump.Until(() => product.ConnState == 0));
            fm.Close();
        }
        finally
        {
            Disconnect(product);
            pump.Until(() => product.ConnState == 0, 2000);
            Stop(stub);
        }
    }

    /// <summary>
    /// Connect on a live link, called on a UI thread as from the programs: the old link closes
    /// and the new one comes up and answers. The thread is its own, so that a wait that never
    /// ends fails the test.
    /// </summary>
    [Fact]
    public void NetCard_ConnectOnLiveLink_Reconnects()
    {
        Process stub = StartStub("netcard/netcard.py", "--key-every 0");
        string result = null;
        Thread ui = new Thread(() =>
        {
            try
            {
                IProduct product = Load("SzNetCard.DLL");
                SynchronizationContext.SetSynchronizationContext(new Looped());
                MethodInfo connect = product.GetType().GetMethod("Connect");
                FieldInfo identify = product.GetType().GetField("Identify");
                Func<Func<bool>, bool> until = done =>
                {
                    for (DateTime end = DateTime.Now.AddSeconds(3); !done(); Thread.Sleep(2))
                        if (DateTime.Now > end) return false; else Application.DoEvents();
                    return true;
                };
                connect.Invoke(product, new object[] { "127.0.0.1", 500 });
                identify.SetValue(null, "");
                result = connect.Invoke(product, new object[] { "127.0.0.1", 500 }) + " "
                    + until(() => (string)identify.GetValue(null) == "(通过)") + " " + product.ConnState;
                Disconnect(product);
                until(() => product.ConnState == 0);
            }
            catch (Exception e) { result = e.ToString(); }
        });
        ui.IsBackground = true;
        ui.SetApartmentState(ApartmentState.STA);
        ui.Start();
        try
        {
            Assert.True(ui.Join(10000));
            Assert.Equal("1 True 1", result);
        }
        finally { Stop(stub); }
    }

    /// <summary>
    /// Each panel shows its method data, enables Adopt on an edit, adopts it, and the data is
    /// written and read back in the same layout; panels lock while a run or a wave scan goes.
    /// </summary>
    [Fact]
    public void Panels_ShowAdoptWriteRead_AndLockWhileBusy()
    {
        foreach (string dll in new[] { "Solvaro.DLL", "BranoLin.DLL", "SzNetCard.DLL" })
        {
            IProduct product = Load(dll);
            foreach (ICtrl c in product.OnCtrls)
            {
                Control ui = c.Display;
                Button adopt = ui.Controls.Find("btnAdopt", true).FirstOrDefault() as Button;
                if (c is ISampler)
                {
                    TextBox tb = Find<TextBox>(ui, "tbVolumn");
                    Assert.Equal("10", tb.Text);
                    tb.Text = "25";
                    KeyUp(tb);
                    Assert.True(adopt.Enabled);
                    adopt.PerformClick();
                    Assert.False(adopt.Enabled);
                    Assert.Equal(25, ((IInjectInfo)c.Method).Volumn);
                    // A run's end counts the sample.
                    c.NotifyInstruChanged(InstruState.Process0, InstruState.Wait);
                    Assert.Equal(1, ((IInjectInfo)c.Method).Counter);
                    Content content = new Content();
                    c.View(content);
                    Assert.Equal("进样体积[uL]: 25", string.Join(" ", content.Lines[0]));
                }
                else if (c is IChannel)
                {
                    TextBox tb = Find<TextBox>(ui, "tbDetectorUnit");
                    Assert.Equal("mAU", tb.Text);
                    tb.Text = "mV";
                    KeyUp(tb);
                    Assert.True(adopt.Enabled);
                    adopt.PerformClick();
                    Assert.Equal("mV", ((IChannel)c).DetectorUnit);
                }
                else if (c is IManage)
                {
                    Assert.True(Find<RadioButton>(ui, "rbsmStartStop").Checked);
                    Find<RadioButton>(ui, "rbsmOnlyStart").PerformClick();
                    Assert.Equal(BitConverter.GetBytes(0), Write(c.Method));
                }
                else if (c.Method != null)
                {
                    ComboBox type = Find<ComboBox>(ui, "cbInsStyle");
                    type.SelectedIndex = 0;
                    Find<ComboBox>(ui, "cbGcDetector").Text = "FID";
                    Find<TextBox>(ui, "tbNote").Text = "柱: HP-5";
                    Assert.True(adopt.Enabled);
                    adopt.PerformClick();
                    Assert.False(adopt.Enabled);
                    Content content = new Content();
                    c.View(content);
                    Assert.Equal("仪器类型: 气相色谱|进样器: |检测器: FID|柱温: |备注: 柱: HP-5",
                        string.Join("|", content.Lines.Select(l => string.Join(" ", l))));
                }
                if (c.Method == null) continue;

                // Written, reset, read back: the panel shows the adopted data again, in the same layout.
                byte[] bytes = Write(c.Method);
                c.Method.New();
                Read(c.Method, bytes);
                c.DisplayMethodRefresh(true);
                c.DisplayMethodRefresh(false);
                Assert.Equal(bytes, Write(c.Method));
            }

            foreach (ICtrl c in product.OnCtrls.Where(c => !(c is IManage)))
            {
                c.NotifyInstruChanged(InstruState.Wait, InstruState.Process0);
                Assert.False(c.Display.Enabled, c.Name);
                c.NotifyInstruChanged(InstruState.Process0, InstruState.WaveScan);
                Assert.False(c.Display.Enabled, c.Name);
                c.NotifyInstruChanged(InstruState.WaveScan, InstruState.Process1);
                Assert.True(c.Display.Enabled, c.Name);
            }
        }
    }
}
