using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Common;
using Common.ICtrls;
using Common.UserMgr;
using U2000on;
using Xunit;
using static OfflineTests;

/// <summary>
/// U2000on's jobs through its own forms: the main window as Program.Main builds it (the plug-ins of
/// bin/Config loaded), its toolbar, the instrument window against stubs/serialdev on /dev/ttyS91.
/// Each test starts as a new process would, with the settings files it writes under
/// Application.StartupPath (the runner's) set aside: the administrator with an empty key, no bindings.
/// </summary>
[Collection("Gbl")]
public class OnlineTests : IDisposable
{
    static readonly string Root = Path.GetFullPath(Path.Combine(Path.GetDirectoryName(new Uri(typeof(OnlineTests).Assembly.CodeBase).LocalPath), "..", ".."));
    static readonly string Config = Path.Combine(Application.StartupPath, "Config");
    static readonly string Data = Path.Combine(Path.GetTempPath(), "online" + Guid.NewGuid().ToString("N"));
    const string Port = "/dev/ttyS91";
    readonly List<User> users = new List<User>(Gbl.users);
    readonly List<Common.MethodUC.ComProtocol> products = new List<Common.MethodUC.ComProtocol>(Gbl.ComProtocols);
    readonly PluginTests.Pump pump = new PluginTests.Pump();
    readonly List<MainFm> started = new List<MainFm>();
    Process stub;

    static OnlineTests()
    {
        // The serial stand-in's Mono mapping, as PluginTests sets it.
        System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(PluginTests).TypeHandle);
    }

    /// <summary>The program's settings files that the tests write, each set aside while they run.</summary>
    static readonly string[] Settings = { "仪器配置.txt", "Users.dat", "Backup.arc", "Solvaro.arc", "BranoLin.arc", "仪器1.ui", "仪器2.ui" };

    public OnlineTests()
    {
        Directory.CreateDirectory(Config);
        foreach (string f in Settings)
            if (File.Exists(Path.Combine(Config, f))) File.Move(Path.Combine(Config, f), Path.Combine(Config, f + ".online"));
        Directory.CreateDirectory(Data);
        Gbl.LoadUsers();
        typeof(MainFm).Assembly.GetType("U2000on.Program").GetField("fmSplash").SetValue(null, new SplashFm(Imgs.Public.SplashOn));
        Fresh();
    }

    /// <summary>As in a new process: no plug-in or binding yet.</summary>
    static void Fresh()
    {
        MainFm.Ctrls.Clear();
        MainFm.CCIs.Clear();
        Gbl.ComProtocols.Clear();
    }

    public void Dispose()
    {
        // Closed and disposed here, with what they hold, as Mono's finalizers fail on tool strip hosts.
        foreach (MainFm fm in started)
        {
            if (!fm.IsDisposed) Close(fm);
            // The windows' progress bars, moved to the main strip and off it again, belong to no strip.
            foreach (string f in new[] { "fmInstru0", "fmInstru1" }) Get<ToolStripItem>(Get<Form>(fm, f), "ssProgress").Dispose();
            foreach (string f in new[] { "fmInstru0", "fmInstru1", "fmLog", "fmUsers", "dlgInsConfig", "dlgAbout" })
                Get<Form>(fm, f)?.Dispose();
            fm.Dispose();
        }
        if (stub != null) PluginTests.Stop(stub);
        foreach (string f in Settings)
        {
            File.Delete(Path.Combine(Config, f));
            if (File.Exists(Path.Combine(Config, f + ".online"))) File.Move(Path.Combine(Config, f + ".online"), Path.Combine(Config, f));
        }
        Directory.Delete(Data, true);
        Gbl.users.Clear();
        Gbl.users.AddRange(users);
        Gbl.ComProtocols.Clear();
        Gbl.ComProtocols.AddRange(products);
        pump.Dispose();
    }

    /// <summary>What Program.Main does after its splash: the plug-ins of bin/Config, then the main window, shown.</summary>
    MainFm Start()
    {
        Fresh();
        foreach (string dll in Directory.GetFiles(Path.Combine(Root, "bin", "Config"), "*.DLL")) Gbl.LoadCtrlGroups(dll);
        MainFm fm = new MainFm();
        U2000.gbl.main = fm;
        started.Add(fm);
        fm.Show();
        pump.For(200);
        return fm;
    }

    static void Close(MainFm fm)
    {
        foreach (Form child in fm.MdiChildren) if (child.Visible) { child.Activate(); child.Close(); }
        fm.Close();
    }

    /// <summary>The stand-in on /dev/ttyS91, its chromatogram starting now.</summary>
    void StartStub() { stub = PluginTests.StartStub("serialdev/serialdev.py", "solvaro --link " + Port + " --key-every 0"); }

    /// <summary>A field of o, or of the class it derives from.</summary>
    static void Click(object o, string button)
    {
        object b = Get<object>(o, button);
        if (b is ToolStripItem) ((ToolStripItem)b).PerformClick(); else ((Button)b).PerformClick();
    }

    /// <summary>Clicks an item of the log's toolbar, whose handler is the strip's (Mono's PerformClick does not raise it).</summary>
    static void ItemClick(LogFm log, string item)
    {
        typeof(LogFm).GetMethod("tsMain_ItemClicked", BindingFlags.NonPublic | BindingFlags.Instance)
            .Invoke(log, new object[] { null, new ToolStripItemClickedEventArgs(Get<ToolStripItem>(log, item)) });
    }

    /// <summary>Clicks a button of o and runs the steps in the dialogs it opens.</summary>
    static void Modal(object o, string button, params Action[] steps) { BaseTests.Drive(() => { Click(o, button); return 0; }, steps); }

    static Action Login(string name, string key)
    {
        return () =>
        {
            BaseTests.Find<ComboBox>(Gbl.dlgLogin, "cbName").Text = name;
            BaseTests.Find<TextBox>(Gbl.dlgLogin, "tbKey").Text = key;
            BaseTests.Find<Button>(Gbl.dlgLogin, "btnOK").PerformClick();
        };
    }

    /// <summary>Types the file into the open file dialog held in the field of o, and accepts.</summary>
    static Action FileDialog(object o, string field, string file)
    {
        return () =>
        {
            FileDialog dlg = Get<FileDialog>(o, field);
            Get<ComboBox>(dlg, "fileNameComboBox").Text = file;
            Get<Button>(dlg, "openSaveButton").PerformClick();
        };
    }

    /// <summary>Closes the message box shown, giving its text.</summary>
    static Action Answer(List<string> texts)
    {
        return () =>
        {
            Form box = Application.OpenForms.Cast<Form>().Last(f => f.GetType().Name.Contains("MessageBox"));
            texts.Add(box.Text + ": " + Get<string>(box, "msgbox_text"));
            box.Close();
        };
    }

    /// <summary>Binds the Solvaro controls to instrument 1 in the configuration dialog, connecting its port there.</summary>
    Action[] BindSolvaro(MainFm fm)
    {
        return new Action[]
        {
            Login("admin", ""),
            () =>
            {
                InsConfigFm dlg = Get<InsConfigFm>(fm, "dlgInsConfig");
                ListView lv = Get<ListView>(dlg, "lvCtrls");
                foreach (ListViewItem item in lv.Items) item.Selected = item.Text.StartsWith("solvaro.dll:");
                Click(dlg, "btnInstru1");
                ComboBox cb = Get<ComboBox>(dlg, "cbProducts");
                cb.SelectedItem = "Solvaro.DLL: 501";
                // Posted, so that the next step runs in the dialog it opens.
                dlg.BeginInvoke((Action)(() => Click(dlg, "btnConn")));
            },
            () =>
            {
                Form conn = Gbl.ComProtocols.First(cp => cp.file == "Solvaro.DLL").iComProtocol.ConnFm;
                BaseTests.Find<ComboBox>(conn, "cbComPort").SelectedItem = Port;
                BaseTests.Find<Button>(conn, "btnConn").PerformClick();
                conn.Close();
            },
            () => Click(Get<InsConfigFm>(fm, "dlgInsConfig"), "btnOK"),
        };
    }

    [Fact]
    public void Main_StartsToTheMainWindow()
    {
        // Program.Main itself, closing its main window once it shows.
        MethodInfo main = typeof(MainFm).Assembly.EntryPoint;
        string title = null;
        bool splashGone = false;
        using (Timer timer = new Timer { Interval = 300 })
        {
            timer.Tick += (s, e) =>
            {
                MainFm fm = Application.OpenForms.OfType<MainFm>().FirstOrDefault();
                if (fm == null || !fm.Visible) return;
                timer.Stop();
                title = fm.Text;
                splashGone = !Application.OpenForms.OfType<SplashFm>().Any();
                fm.Close();
            };
            timer.Start();
            main.Invoke(null, new object[] { new string[0] });
        }
        Assert.Equal(U2000.gbl.SoftName + " " + U2000.gbl.TitleOn, title);
        Assert.True(splashGone);
        Assert.True(File.Exists(Path.Combine(Config, "仪器配置.txt")));
    }

    [Fact]
    public void InsConfig_BindsSolvaroToInstrument1_HeldAfterRestart_PortReconnects()
    {
        StartStub();
        MainFm fm = Start();
        Modal(fm, "btnInsConfig", BindSolvaro(fm));
        IProduct solvaro = Gbl.ComProtocols.First(cp => cp.file == "Solvaro.DLL").iComProtocol;
        Assert.Equal(1, solvaro.ConnState);
        Close(fm);
        Assert.Equal(0, solvaro.ConnState);
        Assert.Equal(new[] { "solvaro.dll:501.进样信息|1", "solvaro.dll:501.通道|1", "solvaro.dll:501.管理|1" },
            File.ReadAllLines(Path.Combine(Config, "仪器配置.txt")));

        // The restart: the binding holds, and Solvaro opens the port it was connected to.
        fm = Start();
        Assert.Equal(3, MainFm.CCIs.Count(ci => ci.instru == 0 && ci.name.StartsWith("solvaro.dll:")));
        solvaro = Gbl.ComProtocols.First(cp => cp.file == "Solvaro.DLL").iComProtocol;
        Assert.Equal(1, solvaro.ConnState);
        // Unbound products are left alone at the close: their settings files are not written.
        Close(fm);
        Assert.False(File.Exists(Path.Combine(Config, "BranoLin.arc")));
    }

    static readonly string[] Solvaro1 = { "solvaro.dll:501.进样信息|1", "solvaro.dll:501.通道|1", "solvaro.dll:501.管理|1" };

    /// <summary>
    /// The stand-in, the main window started with Solvaro bound to instrument 1 on its port (as the
    /// configuration leaves it), and instrument 1 opened by the administrator.
    /// </summary>
    InstruFm Instru1()
    {
        StartStub();
        File.WriteAllLines(Path.Combine(Config, "仪器配置.txt"), Solvaro1);
        File.WriteAllText(Path.Combine(Config, "Solvaro.arc"), "COM: " + Port + "\n");
        MainFm fm = Start();
        Modal(fm, "btnInstru0", Login("admin", ""));
        return Get<InstruFm>(fm, "fmInstru0");
    }

    /// <summary>The plug-in control's panel on the window's instrument configuration page.</summary>
    static Control Panel(InstruFm instru, string ctrl)
    {
        return instru.insConfig.tcInsConfig.TabPages.Cast<TabPage>().First(p => p.Text == ctrl).Controls[0];
    }

    /// <summary>Shows the page of the instrument window (and the method page within it).</summary>
    static void Page(InstruFm instru, string page, string method = null)
    {
        Get<TabControl>(instru, "tcMain").SelectedTab = Get<TabPage>(instru, page);
        if (method != null) Get<TabControl>(instru, "tcMethod").SelectedTab = Get<TabPage>(instru, method);
    }

    /// <summary>Shows the plug-in control's panel on the method's instrument configuration page.</summary>
    static Control Shown(InstruFm instru, string ctrl)
    {
        Page(instru, "tpMethod", "tpInsConfig");
        Control panel = Panel(instru, ctrl);
        instru.insConfig.tcInsConfig.SelectedTab = (TabPage)panel.Parent;
        return panel;
    }

    /// <summary>Edits a text box of a plug-in panel as a user does, and adopts it.</summary>
    static void Adopt(InstruFm instru, string ctrl, string box, string text)
    {
        Control panel = Shown(instru, ctrl);
        TextBox tb = (TextBox)panel.Controls.Find(box, true)[0];
        tb.Text = text;
        PluginTests.KeyUp(tb);
        ((Button)panel.Controls.Find("btnAdopt", true)[0]).PerformClick();
    }

    static byte[] Bytes(Common.Data.Method method)
    {
        MemoryStream ms = new MemoryStream();
        method.MtdWrite(new BinaryWriter(ms));
        return ms.ToArray();
    }

    [Fact]
    public void Instrument1_Login_ShowsThePluginPanels()
    {
        InstruFm instru = Instru1();
        Assert.True(instru.Visible);
        Assert.Equal(new[] { "进样信息", "通道", "管理" }, instru.insConfig.tcInsConfig.TabPages.Cast<TabPage>().Select(p => p.Text));
        Assert.Equal("10", ((TextBox)Panel(instru, "进样信息").Controls.Find("tbVolumn", true)[0]).Text);
        Assert.Equal(3, instru.Ctrls.Count);
        Assert.Single(instru.icChannels);
        // A first session starts from the default experiment information.
        Assert.Equal(new ExpInfo().SavePath, Get<TextBox>(instru.expInfo, "tbSavePath").Text);
        Assert.Equal("", Get<TextBox>(instru.expInfo, "tbSummary").Text);
    }

    [Fact]
    public void Method_SavedAsMtd_OpensWithEveryPart()
    {
        InstruFm instru = Instru1();
        string file = Path.Combine(Data, "m.MTD");
        Adopt(instru, "进样信息", "tbVolumn", "25");
        instru.CurMethod.ItgResult.D.MinHeight = 7;
        byte[] saved = Bytes(instru.CurMethod);
        Modal(instru, "btnMethodSaveas", FileDialog(instru, "sfdMTD", file));
        Assert.Equal(file, instru.MethodFile);

        Click(instru, "btnMethodNew");
        Assert.NotEqual(saved, Bytes(instru.CurMethod));
        Modal(instru, "btnMethodOpen", FileDialog(instru, "ofdMTD", file));
        Assert.Equal(saved, Bytes(instru.CurMethod));
        Assert.Equal("25", ((TextBox)Panel(instru, "进样信息").Controls.Find("tbVolumn", true)[0]).Text);
    }

    [Fact]
    public void ExpInfo_SavedAsEi_OpensWithItsFields()
    {
        InstruFm instru = Instru1();
        string file = Path.Combine(Data, "e.EI");
        Page(instru, "tpExpInfo");
        var fields = new Dictionary<string, string> { { "tbProject", "课题1" }, { "tbDepartment", "分析室2" }, { "tbSummary", "备注3" }, { "tbSavePath", Data + "\\%Y" } };
        foreach (var f in fields) Get<TextBox>(instru.expInfo, f.Key).Text = f.Value;
        Get<CheckBox>(instru.expInfo, "cbExportTxt").Checked = true;
        Modal(instru, "btnExpInfoSaveas", FileDialog(instru.expInfo, "sfdEI", file));

        Click(instru, "btnExpInfoNew");
        Assert.Equal("", Get<TextBox>(instru.expInfo, "tbProject").Text);
        Modal(instru, "btnExpInfoOpen", FileDialog(instru.expInfo, "ofdEI", file));
        Assert.Equal(file, instru.expInfo.ExpInfoFile);
        foreach (var f in fields) Assert.Equal(f.Value, Get<TextBox>(instru.expInfo, f.Key).Text);
        Assert.True(Get<CheckBox>(instru.expInfo, "cbExportTxt").Checked);
    }

    [Fact]
    public void Start_RefusesASavePathWithAnInvalidCharacter()
    {
        InstruFm instru = Instru1();
        Get<TextBox>(instru.expInfo, "tbSavePath").Text = Data + "\\a|b";
        List<string> shown = new List<string>();
        Modal(instru.sampleData, "btnStart", Answer(shown));
        Assert.Contains(Txts.OnMain.InvalidPath, Assert.Single(shown));
        Assert.Equal(InstruState.Wait, instru.CurState);
    }

    /// <summary>The audit entries written since from.</summary>
    static List<LogItem> Audit(DateTime from)
    {
        string day = Path.Combine(Application.StartupPath, "Audit", DateTime.Now.ToString("yyyy-MM"), DateTime.Now.ToString("dd"));
        return Directory.GetFiles(day).Select(LogItem.Read).Where(li => li != null && li.time >= from).ToList();
    }

    [Fact]
    public void BaselineView_ShowsTheLiveSignalAndNoiseDrift()
    {
        InstruFm instru = Instru1();
        // A trigger within SecuritySeconds of the window's last change is refused.
        pump.For(instru.insConfig.SecuritySeconds * 1000);
        Click(instru.sampleData, "btnViewBase");
        Assert.Equal(InstruState.Process1, instru.CurState);
        Common.Data.U20 u20 = Assert.Single(instru.sampleData.Samples);
        Assert.Same(u20, instru.sampleData.u20play.RetU20(0));

        // Noise and drift are measured every eleventh tick of the window's 1 s timer.
        Label noiseDrift = instru.sampleData.u20play.lbNoiseDrift;
        Assert.True(pump.Until(() => noiseDrift.Text != "", 15000));
        Assert.StartsWith(U2000.txts.U2000.Noise, noiseDrift.Text);
        Assert.True(noiseDrift.Visible);
        Assert.InRange(u20.ordinate_values.Count, 300, 700);
        Assert.EndsWith("mAU", Get<ToolStripStatusLabel>(instru, "ssSignal").Text);

        Click(instru.sampleData, "btnViewBase");
        Assert.Equal(InstruState.Wait, instru.CurState);
        Assert.Equal(0, u20.state);
    }

    [Fact]
    public void Run_EndsAtTheEndTimeByItself_KeyUnderEachStyle_StopAbort_EachLoggedAsAborted()
    {
        InstruFm instru = Instru1();
        DateTime from = DateTime.Now;
        Adopt(instru, "进样信息", "tbEndTime", "0.6");
        Page(instru, "tpSampleData");
        pump.For(instru.insConfig.SecuritySeconds * 1000);
        Click(instru.sampleData, "btnStart");
        Assert.Equal(InstruState.Process0, instru.CurState);
        Common.Data.U20 u20 = Assert.Single(instru.sampleData.Samples);
        Assert.EndsWith("Sample-0000", u20.name);

        // The curve grows, and the stand-in's first peak (20 s after it started) is integrated on the
        // way, by the processing of every eleventh tick.
        int n = 0;
        Assert.True(pump.Until(() => u20.ordinate_values.Count > (n = Math.Max(n, 200)), 10000));
        Assert.True(pump.Until(() => u20.analyse.mpeaks.Count != 0, 30000));
        Assert.True(pump.Until(() => instru.CurState == InstruState.Wait, 10000));
        Assert.InRange(u20.analyse.Minutes, 0.6, 0.65);

        // The stand-in's key under the default style, start-stop, starts a run and stops it.
        Action key = () => { pump.For(instru.insConfig.SecuritySeconds * 1000); PluginTests.Tell(stub, "key"); };
        key();
        Assert.True(pump.Until(() => instru.CurState == InstruState.Process0));
        key();
        Assert.True(pump.Until(() => instru.CurState == InstruState.Wait));
        // Under start-start, a key in a run stops it and starts the next one 2.4 s later.
        ((RadioButton)Shown(instru, "管理").Controls.Find("rbsmStartStart", true)[0]).PerformClick();
        Page(instru, "tpSampleData");
        key();
        Assert.True(pump.Until(() => instru.CurState == InstruState.Process0));
        u20 = instru.sampleData.Samples[0];
        key();
        Assert.True(pump.Until(() => instru.CurState == InstruState.Wait));
        Assert.True(pump.Until(() => instru.CurState == InstruState.Process0 && instru.sampleData.Samples[0] != u20, 5000));

        pump.For(instru.insConfig.SecuritySeconds * 1000);
        Click(instru.sampleData, "btnStop");
        Assert.Equal(InstruState.Wait, instru.CurState);

        pump.For(instru.insConfig.SecuritySeconds * 1000);
        Click(instru.sampleData, "btnStart");
        pump.For(instru.insConfig.SecuritySeconds * 1000);
        Click(instru.sampleData, "btnAbort");
        Assert.Equal(InstruState.Wait, instru.CurState);

        // Without the token every end is an abort: logged so, and nothing saved.
        Assert.Equal(5, Audit(from).Count(li => li.operate == Txts.OnMain.AbortSample && li.style == LogItemStyle.Sample));
        Assert.Equal("", u20.fullname ?? "");
    }

    [Fact]
    public void Run_DeductsTheExperimentsBackgroundFromTheFirstPoint()
    {
        InstruFm instru = Instru1();
        // A flat 10 mAU background chromatogram, chosen on the experiment information page.
        Common.Data.U20 bk = new Common.Data.U20 { path = Data + "/", name = "bk" };
        bk.ordinate_values.AddRange(Enumerable.Repeat(10f, 2000));
        Assert.True(bk.Save());
        Page(instru, "tpExpInfo");
        Get<CheckBox>(instru.expInfo, "cbDeductBase").Checked = true;
        Get<TextBox>(instru.expInfo, "tbBaseFile").Text = Data + "/bk.NCH";
        Page(instru, "tpSampleData");
        pump.For(instru.insConfig.SecuritySeconds * 1000);
        Click(instru.sampleData, "btnStart");
        Common.Data.U20 u20 = Assert.Single(instru.sampleData.Samples);
        bool grew = pump.Until(() => u20.analyse.smooth.Count > 20, 10000);
        float deducted = grew ? u20.ordinate_values[0] - u20.analyse.smooth[0] : float.NaN;
        pump.For(instru.insConfig.SecuritySeconds * 1000);
        Click(instru.sampleData, "btnStop");
        Assert.Equal(10f, deducted, 3);
    }

    [Fact]
    public void Log_ListsTheEntriesOfTheDay_ByType()
    {
        string mark = Guid.NewGuid().ToString();
        Gbl.WriteLogFile(Txts.Common.File, mark, "a.MTD");
        Gbl.WriteLog(LogItemStyle.BinaryData, Txts.OnMain.AbortSample, mark, null, null);
        MainFm fm = Start();
        Modal(fm, "btnLog", Login("admin", ""));
        LogFm log = Get<LogFm>(fm, "fmLog");
        ItemClick(log, "btnQuery");
        Click(log, "btnOK");
        DataGridView gv = Get<DataGridView>(log, "gvLog");
        Func<string[]> marked = () => gv.Rows.Cast<DataGridViewRow>().Where(r => (string)r.Cells["clmNote1"].Value == mark)
            .Select(r => (string)r.Cells["clmOperate"].Value).ToArray();
        Assert.True(pump.Until(() => marked().Length == 2));
        ItemClick(log, "btnSample");
        Assert.Equal(new[] { Txts.Common.File }, marked());
        log.Close();
    }

    [Fact]
    public void UserManager_AddsAUserOfEachRank_RefusesADuplicate_TheNewUserLogsIn()
    {
        MainFm fm = Start();
        List<string> shown = new List<string>();
        Func<string, string, string, string, Action> create = (name, rank, level, key) => () =>
        {
            UsersFm users = Get<UsersFm>(fm, "fmUsers");
            BaseTests.Find<TextBox>(users, "tbName").Text = name;
            BaseTests.Find<ComboBox>(users, "cbRank").SelectedItem = rank;
            BaseTests.Find<TextBox>(users, "tbLevel").Text = level;
            BaseTests.Find<TextBox>(users, "tbKey").Text = key;
            Button btnUser = BaseTests.Find<Button>(users, "btnUser");
            users.BeginInvoke((Action)(() => btnUser.PerformClick()));
        };
        Modal(fm, "btnUsrManager", Login("admin", ""),
            create("助理1", Txts.OnMain.rkAssist, "", "k2"),
            create("u1", Txts.OnMain.rkUser, "1", "k1"),
            create("u1", Txts.OnMain.rkUser, "2", "k3"), Answer(shown),
            () => BaseTests.Find<Button>(Get<UsersFm>(fm, "fmUsers"), "btnOK").PerformClick());
        Assert.Equal(new[] { Txts.OnMain.UsrName + Txts.OnMain.Exists }, shown.Select(t => t.Substring(t.IndexOf(": ") + 2)));
        Assert.Equal(new[] { "admin", "助理1", "u1" }, Gbl.users.Select(u => u.name));
        Assert.Equal(new[] { -1, -2, 1 }, Gbl.users.Select(u => u.rank));

        Modal(fm, "btnInstru0", Login("u1", "k1"));
        Assert.True(Get<InstruFm>(fm, "fmInstru0").Visible);
        Assert.Equal("u1", Get<InstruFm>(fm, "fmInstru0").login.name);
    }

    [Fact]
    public void UserManager_TakesASignatureThatAnotherProgramHoldsOpenForReading()
    {
        string file = Path.Combine(Data, "sign.png");
        using (System.Drawing.Bitmap bmp = new System.Drawing.Bitmap(4, 4)) bmp.Save(file, System.Drawing.Imaging.ImageFormat.Png);
        MainFm fm = Start();
        Func<UsersFm> users = () => Get<UsersFm>(fm, "fmUsers");
        Exception error = null;
        byte[] sign = null;
        // An image viewer has the picture open.
        using (new FileStream(file, FileMode.Open, FileAccess.Read, FileShare.Read))
            Modal(fm, "btnUsrManager", Login("admin", ""),
                () => users().BeginInvoke((Action)(() =>
                {
                    try
                    {
                        typeof(UsersFm).GetMethod("pbSign_MouseClick", BindingFlags.NonPublic | BindingFlags.Instance)
                            .Invoke(users(), new object[] { null, new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0) });
                    }
                    catch (TargetInvocationException ex) { error = ex.InnerException; }
                })),
                () => { if (error == null) FileDialog(users(), "ofdSign", file)(); },
                () => { sign = BaseTests.Find<PictureBox>(users(), "pbSign").Tag as byte[]; BaseTests.Find<Button>(users(), "btnCancel").PerformClick(); });
        Assert.Null(error);
        Assert.Equal(File.ReadAllBytes(file), sign);
    }

    [Fact]
    public void Windows_TileHorizontallyAndVertically()
    {
        MainFm fm = Start();
        Modal(fm, "btnInstru0", Login("admin", ""));
        Modal(fm, "btnInstru1", Login("admin", ""));
        InstruFm a = Get<InstruFm>(fm, "fmInstru0"), b = Get<InstruFm>(fm, "fmInstru1");
        Click(fm, "btnWinHorz");
        Assert.Equal(a.Width, b.Width);
        Assert.NotEqual(a.Top, b.Top);
        Click(fm, "btnWinVert");
        Assert.Equal(a.Height, b.Height);
        Assert.NotEqual(a.Left, b.Left);
        // The active window's status, its own strip being hidden, shows on the main strip.
        ToolStripItemCollection items = Get<StatusStrip>(fm, "ssMain").Items;
        Assert.Contains(new[] { a, b }, f => items.Contains(Get<ToolStripItem>(f, "ssInfo")));
    }

    [Fact]
    public void About_Shows()
    {
        MainFm fm = Start();
        string title = null;
        BaseTests.Drive(() => { Get<ToolStripMenuItem>(fm, "miHlpAbout").PerformClick(); return 0; }, () =>
        {
            AboutFm about = Get<AboutFm>(fm, "dlgAbout");
            title = about.Text;
            about.Close();
        });
        Assert.Equal(Txts.About.AboutNewOn, title);
    }

    [Fact]
    public void InjectTime_TestShowsTheDateOfTheAddress_OkKeepsTheChoice()
    {
        ProcessStartInfo psi = new ProcessStartInfo("python3", "\"" + Path.Combine(Root, "stubs", "backupserver", "backupserver.py") + "\" --port 0 --root \"" + Data + "\"");
        psi.UseShellExecute = false;
        psi.RedirectStandardOutput = true;
        Process server = Process.Start(psi);
        try
        {
            // "listening on 127.0.0.1:PORT"
            string target = server.StandardOutput.ReadLine().Split(' ').Last(), shown = null;
            MainFm fm = Start();
            Modal(fm, "btnInjectTime", () =>
            {
                InjectTimeFm dlg = Get<InjectTimeFm>(fm, "dlgInjectTime");
                Get<TextBox>(dlg, "tbTarget").Text = target;
                Get<RadioButton>(dlg, "rb6").Checked = true;
                Click(dlg, "btnTest");
                Label lbTest = Get<Label>(dlg, "lbTest");
                pump.Until(() => lbTest.Text.Contains("("));
                shown = lbTest.Text;
                Click(dlg, "btnOK");
            });
            Assert.EndsWith(" (" + target + ")", shown);
            Assert.InRange(DateTime.Parse(shown.Substring(0, shown.Length - target.Length - 3)), DateTime.Now.AddMinutes(-1), DateTime.Now);
            Assert.Equal(6, InstruFm.InjTimeStyle);
        }
        finally
        {
            InstruFm.InjTimeStyle = 0;
            server.Kill();
            server.WaitForExit();
        }
    }
}
