/*
 * These tests drive the offline program's MainFm the way a user would. Run shows the window
 * modally and a WinForms Timer ticks every 100 ms inside whatever modal loop is open. Each step is
 * a Func<MainFm, bool> that is tried on every tick until it returns true, and then the next step
 * follows. Builders such as Click, Dialog, Message, Tab, Idle and Adopt produce these steps, and
 * Steps flattens them into one list. Files, Held and Chrom write the input files to a temporary
 * folder for each test. The constructor sets aside the config files the program writes and clears
 * a static list, and Dispose puts everything back. Message boxes the steps close are recorded in
 * messages.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Text;
using System.Windows.Forms;
using Common;
using Common.Data;
using Common.UserMgr;
using Quavivan;
using Xunit;

/// <summary>
/// Quavivan's jobs as a user does them in its main window: the buttons and menus of MainFm are
/// clicked, its dialogs (Mono's file dialog included) are filled, and what the window then shows
/// is checked. The window is shown modally; each step runs on a timer tick inside whatever modal
/// loop is open, and runs again until it returns true.
/// </summary>
[Collection("Gbl")]
public class OfflineTests : IDisposable
{
    static readonly User Admin = new User { name = "admin", rank = -1 };
    /// <summary>
    /// The path is built with a backslash separator, joined directly to the file names.
    /// </summary>
    static readonly string Config = Application.StartupPath + "\\Config\\";
    /// <summary>
    /// The program writes these files while running. Setting them aside makes each test start
    /// without them and leaves the originals as they were.
    /// </summary>
    static readonly string[] Kept = { Config + "离线.ui", Config + "显示逻辑.arc", Config + "IQ.chk" };
    /// <summary>
    /// The trailing "/" lets file names be appended directly, as in Dir + "s1.NCH".
    /// </summary>
    readonly string Dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "Offline" + Guid.NewGuid().ToString("N"))).FullName + "/";
    readonly List<string> messages = new List<string>();

    public OfflineTests()
    {
        // Existing files are renamed to ".aside". The static dlItems list is then cleared by
        // reflection, so display state from an earlier test in the same process does not carry
        // over.
        foreach (string f in Kept) if (File.Exists(f)) File.Move(f, f + ".aside");
        ((System.Collections.IList)typeof(MainFm).Assembly.GetType("Quavivan.DisLgARC").GetField("dlItems").GetValue(null)).Clear();
    }

    public void Dispose()
    {
        Directory.Delete(Dir, true);
        foreach (string f in Kept)
        {
            // The file the test created is deleted first, because File.Move throws when the
            // destination exists.
            if (File.Exists(f)) File.Delete(f);
            if (File.Exists(f + ".aside")) File.Move(f + ".aside", f);
        }
    }

    /// <summary>
    /// Private members of base classes are not returned by GetField on a derived type, so each base
    /// type is searched in turn, fields before properties. A name that is not found throws
    /// MissingMemberException, so a renamed control fails the test at once.
    /// </summary>
    internal static T Get<T>(object o, string name)
    {
        for (Type t = o.GetType(); t != null; t = t.BaseType)
        {
            FieldInfo fi = t.GetField(name, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
            if (fi != null) return (T)fi.GetValue(o);
            PropertyInfo pi = t.GetProperty(name, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
            if (pi != null) return (T)pi.GetValue(o);
        }
        throw new MissingMemberException(name);
    }

    /// <summary>
    /// The result is a snapshot list of visible forms only, so callers may close forms while
    /// looping over it.
    /// </summary>
    static IEnumerable<Form> Shown() { return Application.OpenForms.Cast<Form>().Where(f => f.Visible).ToList(); }
    /// <summary>
    /// Controls are walked depth-first, each parent before its children.
    /// </summary>
    static IEnumerable<Control> All(Control c) { foreach (Control x in c.Controls) { yield return x; foreach (Control y in All(x)) yield return y; } }

    /// <summary>Clicks the window's button or menu item after the tick, since it may open a modal dialog.</summary>
    static Func<MainFm, bool> Click(string name)
    {
        return fm =>
        {
            object o = Get<object>(fm, name);
            // The click is posted with BeginInvoke. A click that opens a modal dialog inside the
            // tick would block the handler, so the timer would never restart and no further step
            // would run. Any object that is not a ToolStripItem is cast to Button.
            fm.BeginInvoke((Action)(() => { if (o is ToolStripItem) ((ToolStripItem)o).PerformClick(); else ((Button)o).PerformClick(); }));
            return true;
        };
    }

    /// <summary>
    /// The step returns true at once, so the action runs exactly once.
    /// </summary>
    static Func<MainFm, bool> Do(Action<MainFm> a) { return fm => { a(fm); return true; }; }
    static Func<MainFm, bool> Tab(string tabs, string page) { return Do(fm => Get<TabControl>(fm, tabs).SelectedTab = Get<TabPage>(fm, page)); }
    /// <summary>
    /// The step is true once the window's bgwSS worker is no longer busy.
    /// </summary>
    static Func<MainFm, bool> Idle() { return fm => !Get<System.ComponentModel.BackgroundWorker>(fm, "bgwSS").IsBusy; }

    /// <summary>Fills Mono's open/save dialog with names (quoted when several) and presses its button.</summary>
    static Func<MainFm, bool> Dialog(string names, string button)
    {
        return fm =>
        {
            // The dialog is found by its type name. The step returns false until the dialog is
            // shown.
            Form f = Shown().FirstOrDefault(x => x.GetType().Name == "DialogForm");
            if (f == null) return false;
            // The name box is taken as the first combo box of exactly the ComboBox type whose text
            // does not start with "(".
            All(f).OfType<ComboBox>().First(c => c.GetType() == typeof(ComboBox) && !c.Text.StartsWith("(")).Text = names;
            Button b = All(f).OfType<Button>().First(c => c.Text == button);
            // The button is pressed after the tick, for the same reason as in Click.
            f.BeginInvoke((Action)(() => b.PerformClick()));
            return true;
        };
    }

    /// <summary>Waits for a message box, keeps its text and closes it.</summary>
    Func<MainFm, bool> Message()
    {
        return fm =>
        {
            Form f = Shown().FirstOrDefault(x => x.GetType().Name == "MessageBoxForm");
            if (f == null) return false;
            // The text is read from the box's msgbox_text member before the box is closed.
            messages.Add(Get<string>(f, "msgbox_text"));
            f.Close();
            return true;
        };
    }

    /// <summary>Shows the main window as Program.Main does after the login, runs the steps in it and closes it.</summary>
    static MainFm Run(User login, params Func<MainFm, bool>[] steps)
    {
        // Program.fmSplash is set to a splash form, as Program.Main does before it builds MainFm.
        typeof(MainFm).Assembly.GetType("Quavivan.Program").GetField("fmSplash").SetValue(null, new SplashFm(Imgs.Public.SplashOff));
        MainFm fm = new MainFm();
        // The window and its compounds page both get the login.
        fm.login = fm.chmCompounds.login = login;
        int i = 0;
        Exception error = null;
        // One 60-second deadline covers all the steps together.
        DateTime end = DateTime.Now.AddSeconds(60);
        using (Timer t = new Timer { Interval = 100 })
        {
            t.Tick += (s, e) =>
            {
                // The timer stays stopped while a step runs, so a step that pumps messages cannot
                // cause a second tick to run re-entrantly. It restarts only while steps remain.
                t.Stop();
                // The timeout message names the step index and the forms shown at that moment.
                try { if (DateTime.Now > end) throw new TimeoutException("step " + i + ": " + string.Join(", ", Shown().Select(f => f.GetType().Name + " " + f.Text))); if (i < steps.Length && steps[i](fm)) i++; }
                catch (Exception ex) { error = error ?? ex; i = steps.Length; foreach (Form f in Shown()) if (f != fm) f.Close(); }
                if (i < steps.Length) t.Start();
                else fm.BeginInvoke((Action)fm.Close);
            };
            t.Start();
            // ShowDialog blocks and runs the message loop in which the ticks fire.
            fm.ShowDialog();
        }
        // ExceptionDispatchInfo rethrows the error with its original stack trace.
        if (error != null) ExceptionDispatchInfo.Capture(error).Throw();
        return fm;
    }

    static object VP(MainFm fm) { return Get<object>(fm, "viewPrint"); }
    static DisU20UC Display(MainFm fm) { return Get<DisU20UC>(fm, "display"); }
    static U20 Cur(MainFm fm) { return Get<U20>(fm, "CurU20"); }

    /// <summary>10 min at 20 Hz: peaks of 10, 25 and 15 (times scale) at 2, 4 and 6 min over a rising baseline.</summary>
    static U20 Chrom(string dir, string name, double scale)
    {
        U20 u = new U20 { path = dir, name = name };
        Random rnd = new Random(3);
        for (int i = 0; i < 12000; i++)
        {
            double t = i / 1200.0, v = 1 + 0.2 * t + 0.01 * (rnd.NextDouble() - 0.5);
            foreach (double[] p in new[] { new[] { 2, 10, 3.0 }, new[] { 4, 25, 4.0 }, new[] { 6, 15, 3.0 } })
                v += scale * p[1] * Math.Exp(-Math.Pow((t - p[0]) * 60 / p[2], 2) / 2);
            u.ordinate_values.Add((float)v);
        }
        return u;
    }

    /// <summary>s1.NCH, held by the administrator, with one archive.</summary>
    U20 Held()
    {
        U20 u = Chrom(Dir, "s1", 1);
        // The administrator is both the login and the holder, so the saved file is held by an
        // administrator.
        u.login = u.Current = Admin;
        Archive a = new Archive { text = Admin.Text, uRank = Admin.rank };
        a.method.From(u.method);
        u.archives.Add(a);
        // The single archive becomes the current one before saving.
        u.idxCurArch = 0;
        Assert.True(u.Save());
        return u;
    }

    /// <summary>
    /// s1.NCH (held by the administrator, with one archive), s2.CDF, s3.DAT, s4.TXT of the same
    /// run at other sizes, and bad.NCH that does not parse; the names for the open dialog.
    /// </summary>
    string Files()
    {
        Held();
        U20 c = Chrom(Dir, "s2", 1.1);
        // The run is analysed before ExportCDF writes it.
        c.Analysis(true, true);
        c.ExportCDF();
        using (BinaryWriter w = new BinaryWriter(File.Create(Dir + "s3.DAT")))
            foreach (float v in Chrom(Dir, "s3", 0.9).ordinate_values) { w.Write(Convert.ToInt32(v * 1000)); w.Write(0); }
        StringBuilder sb = new StringBuilder("Time[min]\tSignal[mV]\r\n");
        List<float> vs = Chrom(Dir, "s4", 1.2).ordinate_values;
        for (int i = 0; i < vs.Count; i++)
            sb.Append((i / 1200.0).ToString("0.0000", CultureInfo.InvariantCulture) + "\t" + vs[i].ToString("0.000", CultureInfo.InvariantCulture) + "\r\n");
        File.WriteAllText(Dir + "s4.TXT", sb.ToString());
        File.WriteAllBytes(Dir + "bad.NCH", new byte[] { 7, 0, 0, 0, 1, 2 });
        // Every full path is quoted and joined with spaces, the form the open dialog takes for
        // several files.
        return string.Join(" ", new[] { "s1.NCH", "s2.CDF", "s3.DAT", "s4.TXT", "bad.NCH" }.Select(n => "\"" + Dir + n + "\""));
    }

    /// <summary>Opens the files through the toolbar's Open and waits until count of them are shown.</summary>
    Func<MainFm, bool>[] Open(string names, int count)
    {
        Func<MainFm, bool> opened = fm => Display(fm).ListCount == count && Idle()(fm);
        // bad.NCH makes the program show a message box, which must be closed before the list
        // settles, so a Message step is inserted for it.
        return names.Contains("bad.NCH") ? new[] { Click("btnChmOpen"), Dialog(names, "Open"), Message(), opened } : new[] { Click("btnChmOpen"), Dialog(names, "Open"), opened };
    }

    /// <summary>
    /// S only gives a lambda the step type, so it can be passed among Steps' object arguments.
    /// </summary>
    static Func<MainFm, bool> S(Func<MainFm, bool> f) { return f; }

    static Func<MainFm, bool>[] Steps(params object[] steps)
    {
        // An argument that is a step array is spread out; any other argument is cast to a single
        // step.
        return steps.SelectMany(s => s as Func<MainFm, bool>[] ?? new[] { (Func<MainFm, bool>)s }).ToArray();
    }

    [Fact]
    public void Start_LogsInThenShowsTheMainWindowWithThePlugIns()
    {
        // The plug-ins go into Config beside the running program, as an installation has them.
        string bin = Path.Combine(Path.GetDirectoryName(new Uri(typeof(OfflineTests).Assembly.CodeBase).LocalPath), "..", "..", "bin", "Config");
        // The target paths are in the program's Config folder, with the same file names as the
        // built plug-ins.
        string[] dlls = Directory.GetFiles(bin, "*.DLL").Select(f => Config + Path.GetFileName(f)).ToArray();
        // The copies overwrite any file of the same name already there.
        foreach (string f in dlls) File.Copy(Path.Combine(bin, Path.GetFileName(f)), f, true);
        MainFm main = null;
        using (Timer t = new Timer { Interval = 100 })
        {
            t.Tick += (s, e) =>
            {
                Form login = Shown().FirstOrDefault(f => f is LoginFm);
                if (login != null)
                {
                    // The login form is filled and confirmed on whatever tick finds it shown.
                    login.Controls.Find("cbName", true)[0].Text = "admin";
                    ((Button)login.Controls.Find("btnOK", true)[0]).PerformClick();
                }
                main = main ?? Shown().OfType<MainFm>().FirstOrDefault();
                // Closing the main window ends Program.Main, so the Invoke below returns.
                if (main != null) { t.Stop(); main.Close(); }
            };
            t.Start();
            // Main is private and static, so it is called by reflection with empty arguments. It
            // blocks until the window closes.
            typeof(MainFm).Assembly.GetType("Quavivan.Program").GetMethod("Main", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { new string[0] });
        }
        // The copies are deleted, so the Config folder is left as it was.
        foreach (string f in dlls) File.Delete(f);
        // Only the DLLs loaded from the program's own folder count, once per name, in the order
        // they were recorded.
        List<string> loaded = Gbl.Dlls.Where(f => f.StartsWith(Application.StartupPath)).Select(Path.GetFileName).Distinct().ToList();
        // Entries for the deleted copies are removed, so later tests do not see them.
        Gbl.Dlls.RemoveAll(f => !File.Exists(f));
        Assert.Equal("admin", main.login.name);
        Assert.Equal(dlls.Select(Path.GetFileName), loaded);
        Assert.Same(main, U2000.gbl.main);
    }

    [Fact]
    public void Open_ShowsEachFormatProcessed_ReportsTheBadFile()
    {
        string names = Files();
        U20[] u20s = null;
        Run(Admin, Steps(Click("miChmDATPara"), S(fm =>
            {
                // The DAT parameter dialog has a single text box, which is set to 20 Hz.
                Form f = Shown().FirstOrDefault(x => x.GetType().Name == "DATParaFm");
                if (f == null) return false;
                All(f).OfType<TextBox>().Single().Text = "20";
                All(f).OfType<Button>().First(b => b.Text == Txts.Common.Ok).PerformClick();
                return true;
            }),
            Click("btnChmOpen"), Dialog(names, "Open"), Message(), S(fm => Display(fm).ListCount == 4 && Idle()(fm)),
            Tab("tcMain", "tpChromatographs"), Do(fm => u20s = Display(fm).AllU20s)));
        Assert.Equal(20f, U20.N2000DatFreq);
        Assert.Equal(new[] { "s1", "s2", "s3", "s4" }, u20s.Select(u => u.name));
        // When the count is wrong, the failure shows the recorded texts.
        Assert.Equal("bad.NCH", messages.Count == 1 ? "bad.NCH" : string.Join("|", messages));
        foreach (U20 u in u20s)
            Assert.Equal(new[] { 2f, 4f, 6f }, u.RltPeaks.Select(p => (float)Math.Round(p.PeakPoint.X, 2)));
        // s2 was built at scale 1.1 against s1's 1, so the ratio of the middle peaks' areas must
        // be about 1.1.
        Assert.InRange(u20s[1].RltPeaks[1].area / u20s[0].RltPeaks[1].area, 1.09, 1.11);
    }

    static string Quote(params string[] files) { return string.Join(" ", files.Select(f => "\"" + f + "\"")); }
    static string[] Peaks(U20 u) { return u.RltPeaks.Select(p => p.name + "@" + Math.Round(p.PeakPoint.X, 2)).ToArray(); }

    /// <summary>Edits the page and presses its Adopt after the tick (a refusal shows a message).</summary>
    static Func<MainFm, bool> Adopt(string uc, Action<Common.MethodUC.mPartUC> edit)
    {
        return Do(fm =>
        {
            Common.MethodUC.mPartUC part = Get<Common.MethodUC.mPartUC>(fm, uc);
            edit(part);
            // RefreshAdopt runs before Adopt is pressed. The press is posted with BeginInvoke,
            // because a refusal opens a modal message box.
            part.RefreshAdopt();
            fm.BeginInvoke((Action)part.btnAdopt.PerformClick);
        });
    }

    static Func<MainFm, bool> MinArea(string area)
    {
        // The value cell of the third row in gvItgGlobal receives the minimum area.
        return Adopt("chmItgResult", p => ((Common.MethodUC.ItgResultUC)p).gvItgGlobal.Rows[2].Cells[1].Value = area);
    }

    [Fact]
    public void MethodEdits_ReprocessTheCurrentChromatogram()
    {
        Files();
        List<string[]> seen = new List<string[]>();
        Func<MainFm, bool> keep = Do(fm => seen.Add(Peaks(Cur(fm))));
        // The first entry of the comma-separated curve fit list is used.
        string linear = Txts.Editors.CurveFits.Split(',')[0];
        // A minimum area of 100000 drops the 2-minute peak, so only "@4" and "@6" remain.
        Run(Admin, Steps(Open(Quote(Dir + "s1.NCH"), 1), Tab("tcCurChrom", "tpChmItgRlt"), MinArea("100000"), Idle(), keep,
            Tab("tcCurChrom", "tpChmCompounds"), Adopt("chmCompounds", p =>
            {
                Common.MethodUC.CompoundsUC uc = (Common.MethodUC.CompoundsUC)p;
                // The compound row names B at 4 min with a window of 0.1, using the first curve
                // fit.
                uc.gvCmpds.Rows.Add("B", "4", "0.1", "", "0", linear, false, "", null);
                uc.gvCmpds.CurrentCell = uc.gvCmpds.Rows[0].Cells[0];
                // Two calibration levels give the curve the points it needs to compute amounts.
                uc.gvCalibLevels.Rows.Add("1", true, "ng", "100000", "1", null, null, null);
                uc.gvCalibLevels.Rows.Add("2", true, "ng", "300000", "3", null, null, null);
            }), Idle(), keep, Do(fm => seen.Add(new[] { Cur(fm).AmountUnit, float.IsNaN(Cur(fm).RltPeaks[0].amount) ? "NaN" : "amount" })),
            Tab("tcCurChrom", "tpChmCalculate"), Adopt("chmCalculate", p => Get<DataGridView>(p, "gvCalcu").Rows[13].Cells[1].Value = Txts.Editors.ResultStyles.Split(',')[2]),
            Idle(), keep));
        Assert.Equal(new[] { "@4", "@6" }, seen[0]);
        Assert.Equal(new[] { "B@4", "@6" }, seen[1]);
        Assert.Equal(new[] { "ng", "amount" }, seen[2]);
        Assert.Equal(new[] { "B@4" }, seen[3]);
    }

    [Fact]
    public void Mtd_ExportedThenImportedGivesTheSameResults_ApplyAllGivesItToEveryFile()
    {
        Files();
        Method[] methods = null;
        string[][] peaks = null;
        // The steps are: raise the minimum area on s1, export the method, select s2 and import it
        // there, then select s1 again and apply its method to all files.
        Run(Admin, Steps(Open(Quote(Dir + "s1.NCH", Dir + "s2.CDF", Dir + "s3.DAT"), 3), Tab("tcMain", "tpCurChrom"), Tab("tcCurChrom", "tpChmItgRlt"), MinArea("100000"), Idle(),
            Click("btnMtdExport"), Dialog(Dir + "m.MTD", "Save"), S(fm => File.Exists(Dir + "m.MTD")),
            Do(fm => ((Common.Display.ListDis)Display(fm).picbox.dis).Select(1)), Click("btnMtdImport"), Dialog(Dir + "m.MTD", "Open"),
            S(fm => Peaks(Cur(fm)).Length == 2 && Idle()(fm)),
            Do(fm => ((Common.Display.ListDis)Display(fm).picbox.dis).Select(0)), Click("btnMtdApplyAll"), S(fm => Peaks(Display(fm).RetU20(2)).Length == 2 && Idle()(fm)),
            Do(fm => { methods = Display(fm).AllU20s.Select(u => u.method).ToArray(); peaks = Display(fm).AllU20s.Select(Peaks).ToArray(); })));
        Assert.True(methods[1].Identical(methods[0]));
        Assert.True(methods[2].Identical(methods[0]));
        // Every file ends up with an identical but separate method object.
        Assert.NotSame(methods[0], methods[2]);
        foreach (string[] p in peaks) Assert.Equal(new[] { "@4", "@6" }, p);
    }

    [Fact]
    public void EditsAndSave_AreRefusedWithoutWriteRight()
    {
        Files();
        string[] peaks = null;
        // u1 (rank 1) may not edit s1, which Admin holds. Adopt and Save each show the refusal
        // message and leave the results unchanged.
        Run(new User { name = "u1", rank = 1, Owner = Admin }, Steps(Open(Quote(Dir + "s1.NCH"), 1), Tab("tcCurChrom", "tpChmItgRlt"),
            MinArea("100000"), Message(), Click("btnChmSave"), Message(), Do(fm => peaks = Peaks(Cur(fm)))));
        Assert.Equal(new[] { Txts.OffMain.NoWriteRight, Txts.OffMain.NoWriteRight }, messages);
        Assert.Equal(3, peaks.Length);
    }

    [Fact]
    public void CombinedResults_ListAllPeaks_SummaryAndEvaluateStayEmpty_SaveIsRefusedWithNoLock()
    {
        string names = Files();
        DataGridView comb = null;
        int summaryRows = -1, sstRows = -1;
        string info = null;
        float[] areas = null;
        Run(Admin, Steps(Open(names, 4), Tab("tcMain", "tpCombRlt"), Do(fm => comb = Get<DataGridView>(Get<object>(fm, "combRlt"), "gv")),
            Do(fm => areas = Display(fm).AllU20s.SelectMany(u => u.RltPeaks).Select(p => p.area).ToArray()),
            Tab("tcMain", "tpSummary"), Do(fm => summaryRows = Get<DataGridView>(Get<object>(fm, "summary"), "gv").RowCount),
            Tab("tcMain", "tpEvaluate"), Do(fm => sstRows = Get<DataGridView>(Get<object>(fm, "evaluate"), "gvCmpds").RowCount),
            Click("btnChmSave"), Do(fm => info = Get<ToolStripItem>(fm, "ssInfo").Text)));
        // Four files with three peaks each give 12 rows; the thirteenth row carries the area
        // total.
        Assert.Equal(13, comb.RowCount);
        // The total must equal the sum of all peak areas, within ±1.
        Assert.InRange(float.Parse((string)comb.Rows[12].Cells["clmArea"].FormattedValue), areas.Sum() - 1, areas.Sum() + 1);
        Assert.Equal(3, summaryRows);
        Assert.Equal(0, sstRows);
        Assert.Equal(U2000.txts.U2000.NoLock, info);
    }

    [Fact]
    public void Spectra_OpenAndOverlay()
    {
        foreach (int c in new[] { 300, 250 })
        {
            W20 w = new W20 { path = Dir, name = "w" + c };
            // The value is 2 at nm = c and approaches 20 away from it. For example, with c = 300
            // at 280 nm, exp(-1) ≈ 0.368 gives 20·10^-0.368 ≈ 8.6.
            for (int nm = 200; nm <= 400; nm++) w.AddValue(nm, 20 * (float)Math.Pow(10, -Math.Exp(-Math.Pow((nm - c) / 20.0, 2))));
            Assert.True(w.Save());
        }
        W20[] w20s = null;
        Run(Admin, Steps(Tab("tcMain", "tpSpectrum"), Click("btnOpenSpec"), Dialog(Quote(Dir + "w300.w20", Dir + "w250.w20"), "Open"),
            S(fm => (w20s = Get<DisW20UC>(fm, "waveScan").AllW20s).Length == 2)));
        // The wavelength where absorbs is largest must be each file's own c, in the order opened.
        Assert.Equal(new[] { 300f, 250f }, w20s.Select(w => w.waves[w.absorbs.IndexOf(w.absorbs.Max())]));
        // The two overlaid spectra get different colours.
        Assert.NotEqual(w20s[0].MultiColor, w20s[1].MultiColor);
    }

    [Fact]
    public void GraphOptions_ColourTheChromatogramsAndSpectra()
    {
        Files();
        Color[] colors = null;
        Run(Admin, Steps(Open(Quote(Dir + "s1.NCH", Dir + "s2.CDF"), 2), Tab("tcMain", "tpGraphOpt"), Do(fm =>
            {
                Quavivan.GraphOptUC uc = Get<Quavivan.GraphOptUC>(fm, "graphOpt");
                DataGridView gv = Get<DataGridView>(uc, "gvColors");
                // The first two colour cells are changed and then adopted, and each file takes the
                // colour in its order.
                gv.Rows[0].Cells[0].Style.BackColor = Color.Orange;
                gv.Rows[1].Cells[0].Style.BackColor = Color.Teal;
                uc.RefreshAdopt();
                uc.btnAdopt.PerformClick();
                colors = Display(fm).AllU20s.Select(u => u.MultiColor).ToArray();
            })));
        Assert.Equal(new[] { Color.Orange.ToArgb(), Color.Teal.ToArgb() }, colors.Select(c => c.ToArgb()));
    }

    [Fact]
    public void Open_TheExperimentInformationPageShowsTheFile()
    {
        Files();
        Image shown = null, built = null;
        Run(Admin, Steps(Open(Quote(Dir + "s1.NCH"), 1), Tab("tcMain", "tpCurChrom"), Tab("tcCurChrom", "tpChmExpInfo"),
            Do(fm => { shown = Get<PictureBox>(fm, "chmExpInfo").Image; built = Cur(fm).EiImage; })));
        Assert.NotNull(built);
        // The page shows the very image the run built, not a copy of it.
        Assert.Same(built, shown);
    }

    [Fact]
    public void Open_TheInstrumentPageShowsTheSolvaroSettingsTheFileCarries_AnUnloadedPlugInsBlockIsKept()
    {
        // Solvaro from bin/Config, as Program.Main loads Config\*.DLL (unless a test loaded it already).
        var products = new List<Common.MethodUC.ComProtocol>(Gbl.ComProtocols);
        var dlls = new List<string>(Gbl.Dlls);
        // The DLL is loaded only when no earlier test has loaded it.
        if (!products.Exists(c => c.file == "Solvaro.DLL"))
            Gbl.LoadCtrlGroups(Path.Combine(Path.GetDirectoryName(new Uri(typeof(OfflineTests).Assembly.CodeBase).LocalPath), "..", "..", "bin", "Config", "Solvaro.DLL"));
        Common.MethodUC.ComProtocol cp = Gbl.ComProtocols.First(c => c.file == "Solvaro.DLL");
        Common.ICtrls.IMethod m = cp.iComProtocol.OnCtrls[0].Method;
        // New is called, Volumn is set to 25, the block is written, and New is called again. The
        // shown 25 can then only come from the file.
        m.New();
        m.GetType().GetProperty("Volumn").SetValue(m, 25);
        MemoryStream block = new MemoryStream();
        m.Write(new BinaryWriter(block));
        m.New();
        // The blocks as U2000on writes a sample of Solvaro bound to an instrument, and one of a plug-in not here.
        U20 u = Chrom(Dir, "s1", 1);
        // names and blocks are parallel lists. The second entry names a plug-in that is not
        // loaded, and its three bytes must be kept as they are.
        u.method.InsConfig.names.AddRange(new[] { "solvaro.dll:501.进样信息", "other.dll:9.x" });
        u.method.InsConfig.blocks.AddRange(new[] { block.ToArray(), new byte[] { 1, 2, 3 } });
        Assert.True(u.Save());
        Image shown = null;
        U20 cur = null;
        try
        {
            Run(Admin, Steps(Open(Quote(Dir + "s1.NCH"), 1), Tab("tcMain", "tpCurChrom"), Tab("tcCurChrom", "tpChmInsConfig"),
                Do(fm => { shown = Get<PictureBox>(fm, "chmInsConfig").Image; cur = Cur(fm); })));
        }
        finally
        {
            Gbl.ComProtocols.Clear(); Gbl.ComProtocols.AddRange(products);
            Gbl.Dlls.Clear(); Gbl.Dlls.AddRange(dlls);
        }
        Assert.Same(cur.IcImage, shown);
        // A single table is built from the block: a heading line and a line carrying 25.
        Assert.Equal(new[] { "进样信息|", "进样体积[uL]:|25" }, Assert.Single(cur.IcTables).Lines.Select(l => l[0] + "|" + l[1]));
        Assert.Equal(new byte[] { 1, 2, 3 }, cur.method.InsConfig.blocks[1]);
    }

    [Fact]
    public void ItgResultPage_ShowsTheCurrentChromatogram()
    {
        Files();
        bool chrom = false, scan = true;
        U20 shown = null, cur = null;
        Run(Admin, Steps(Open(Quote(Dir + "s1.NCH"), 1), Tab("tcMain", "tpCurChrom"), Tab("tcCurChrom", "tpChmItgRlt"), Do(fm =>
            {
                Common.MethodUC.ItgResultUC uc = Get<Common.MethodUC.ItgResultUC>(fm, "chmItgResult");
                // The chromatogram view must be visible and the spectrum view hidden.
                chrom = uc.u20play.Visible;
                scan = uc.w20play.Visible;
                shown = uc.u20play.CurU20;
                cur = Cur(fm);
            })));
        Assert.True(chrom);
        Assert.False(scan);
        Assert.Same(cur, shown);
    }

    [Fact]
    public void ChromatogramGraphOptions_ColourItsIntegrationDisplayAndItsReport_TheOverlayKeepsItsColour()
    {
        Files();
        Color itg = Color.Empty, overlay = Color.Empty;
        Bitmap page = null;
        Run(Admin, Steps(Open(Quote(Dir + "s1.NCH"), 1), Tab("tcMain", "tpCurChrom"), Tab("tcCurChrom", "tpChmGraphOpt"),
            Adopt("chmGraphOpt", p => Get<Panel>(p, "pnlForeColor").BackColor = Color.Orange), Tab("tcCurChrom", "tpChmItgRlt"), Do(fm =>
            {
                itg = ((Common.Display.ListDis)Get<Common.MethodUC.ItgResultUC>(fm, "chmItgResult").u20play.picbox.dis).ItemColor(0);
                overlay = ((Common.Display.ListDis)Display(fm).picbox.dis).ItemColor(0);
            }), Tab("tcMain", "tpViewPrint"), Do(fm => { Get<RadioButton>(VP(fm), "rbChromCur").PerformClick(); ((ViewPrintUC)VP(fm)).ShowReport(null); }),
            Click("btnRptPreview"), S(fm => Idle()(fm) && Get<Label>(VP(fm), "lbPage").Text != "0/0"), Do(fm => page = Get<List<Bitmap>>(VP(fm), "imgs")[0])));
        Assert.Equal(Color.Orange.ToArgb(), itg.ToArgb());
        Assert.Equal(Color.Blue.ToArgb(), overlay.ToArgb());
        // Every pixel of the first preview page is searched for orange.
        Assert.Contains(Enumerable.Range(0, page.Width * page.Height), i => page.GetPixel(i % page.Width, i / page.Width).ToArgb() == Color.Orange.ToArgb());
    }

    [Fact]
    public void TxtFormatDialog_OkClosesIt()
    {
        Form dlg = null;
        Run(Admin, Click("miChmTXT"), S(fm =>
        {
            dlg = Shown().FirstOrDefault(x => x.GetType().Name == "TxtFm");
            if (dlg == null) return false;
            All(dlg).OfType<Button>().First(b => b.Text == Txts.Common.Ok).PerformClick();
            return true;
        }), S(fm => !dlg.Visible));
        // The OK button must close the dialog with DialogResult.OK.
        Assert.Equal(DialogResult.OK, dlg.DialogResult);
    }

    [Fact]
    public void Environment_SavedAsWiComesBackOnOpenAndAtTheNextLogin()
    {
        bool[] overlap = new bool[3];
        Func<MainFm, bool> keep(int i) { return Do(fm => overlap[i] = Get<ToolStripMenuItem>(fm, "miChmOverlap").Checked); }
        // Overlap is switched on and the environment is saved. "New" then resets it, and opening
        // e.WI brings it back.
        Run(Admin, Steps(Click("btnChmOverlap"), Click("btnEnvSave"), Dialog(Dir + "e.WI", "Save"), S(fm => File.Exists(Dir + "e.WI")),
            Click("miEnvNew"), keep(0), Click("btnEnvOpen"), Dialog(Dir + "e.WI", "Open"), S(fm => Get<ToolStripItem>(fm, "lbEnvFile").Text.EndsWith("e.WI")), keep(1)));
        // A second Run stands for the next login, and it must still show overlap on.
        Run(Admin, keep(2));
        Assert.Equal(new[] { false, true, true }, overlap);
        // None of these steps may show a message box.
        Assert.Empty(messages);
    }

    [Fact]
    public void Zoom_ComesBackForAFileReopenedLater()
    {
        Files();
        float[] zoom = null, again = null;
        Func<U20, float[]> range = u => u.TempToSave == null ? null : new[] { u.TempToSave.xFrom, u.TempToSave.xTo, u.TempToSave.yFrom, u.TempToSave.yTo };
        Run(Admin, Steps(Open(Quote(Dir + "s1.NCH"), 1), Tab("tcMain", "tpChromatographs"), Do(fm =>
            {
                Common.Display.FrameDis dis = (Common.Display.FrameDis)Display(fm).picbox.dis;
                // The display is painted once on an 800x500 bitmap. ToPixel then maps data points
                // onto that frame.
                using (Graphics g = Graphics.FromImage(new Bitmap(800, 500))) dis.Paint(g, new Rectangle(0, 0, 800, 500));
                // The drag goes from 1.5 min at signal 20 to 4.5 min at signal 0.5.
                PointF from = dis.ToPixel(1.5f, 20), to = dis.ToPixel(4.5f, 0.5f);
                dis.MouseDown(new MouseEventArgs(MouseButtons.Left, 1, (int)from.X, (int)from.Y, 0));
                dis.MouseMove(new MouseEventArgs(MouseButtons.None, 0, (int)to.X, (int)to.Y, 0));
                dis.MouseUp(new MouseEventArgs(MouseButtons.Left, 1, (int)to.X, (int)to.Y, 0));
                zoom = range(Cur(fm));
            })));
        // The zoom is kept in this config file. Clearing dlItems before the second Run forces it
        // to be read back from there.
        Assert.True(File.Exists(Config + "显示逻辑.arc"));
        ((System.Collections.IList)typeof(MainFm).Assembly.GetType("Quavivan.DisLgARC").GetField("dlItems").GetValue(null)).Clear();
        Run(Admin, Steps(Open(Quote(Dir + "s1.NCH"), 1), Do(fm => again = range(Cur(fm)))));
        // The left edge of the zoom is about 1.5 min, and the reopened file must give the same
        // four values to four decimals.
        Assert.InRange(zoom[0], 1.4, 1.6);
        for (int i = 0; i < 4; i++) Assert.Equal(zoom[i], again[i], 4);
    }

    [Fact]
    public void ArchiveTreeSignaturesAndUserChange_Show()
    {
        Files();
        // The user list is loaded, so the change-user dialog has nodes to show.
        Gbl.LoadUsers();
        int nodes = 0, signs = 0, changes = 0;
        string holder = null;
        Run(Admin, Steps(Open(Quote(Dir + "s1.NCH"), 1), Tab("tcCurChrom", "tpChmArchSignUser"), Do(fm =>
            {
                ArchSignUserUC uc = Get<ArchSignUserUC>(fm, "chmArchSignUser");
                nodes = Get<TreeView>(uc, "tvArchive").Nodes.Count;
                Get<Button>(uc, "btnSign").PerformClick();
                signs = Get<ListView>(uc, "lvSignRecs").Items.Count;
                Button modify = Get<Button>(uc, "btnModify");
                // Modify opens a modal dialog, so it is pressed after the tick.
                fm.BeginInvoke((Action)(() => modify.PerformClick()));
            }), S(fm =>
            {
                Form f = Shown().FirstOrDefault(x => x.GetType().Name == "ChangeUserFm");
                if (f == null) return false;
                TreeView tv = Get<TreeView>(f, "tv");
                // Selecting the last node makes the guest the new holder, as the final assertion
                // checks.
                tv.SelectedNode = tv.Nodes.Cast<TreeNode>().Last();
                Get<Button>(f, "btnOK").PerformClick();
                return true;
            }), S(fm => Shown().All(x => x.GetType().Name != "ChangeUserFm")), Do(fm =>
            {
                changes = Get<ListView>(Get<ArchSignUserUC>(fm, "chmArchSignUser"), "lvChgUserRecs").Items.Count;
                holder = Cur(fm).Current.name;
            })));
        Assert.Equal(1, nodes);
        Assert.Equal(1, signs);
        Assert.Equal(1, changes);
        Assert.Equal(Gbl.guest.name, holder);
    }

    /// <summary>Calls show, which opens a modal dialog, and runs the steps on a timer tick inside it, each until it returns true.</summary>
    static void Modal(Action show, params Func<bool>[] steps)
    {
        int i = 0;
        // All the steps get a 20-second deadline together. When it runs out, every shown form is
        // closed, show returns, and the step index is thrown.
        DateTime end = DateTime.Now.AddSeconds(20);
        using (Timer t = new Timer { Interval = 100 })
        {
            t.Tick += (s, e) =>
            {
                if (DateTime.Now > end) foreach (Form f in Shown()) f.Close();
                else if (i < steps.Length && steps[i]()) i++;
            };
            t.Start();
            show();
        }
        if (i < steps.Length) throw new TimeoutException("step " + i);
    }

    static Func<bool> On<T>(Func<T, bool> step) where T : Form
    {
        // The step is false until a visible form of type T exists.
        return () => { T f = Shown().OfType<T>().FirstOrDefault(); return f != null && step(f); };
    }

    [Fact]
    public void ArchivePanel_ADownwardWheelTurnScrollsDown_AnUpwardOneOnlyUp()
    {
        using (Form f = new Form { ClientSize = new Size(800, 400) })
        {
            ArchSignUserUC uc = new ArchSignUserUC { Dock = DockStyle.Fill };
            f.Controls.Add(uc);
            // A 3000-pixel-high image makes the panel scroll vertically.
            Get<PictureBox>(uc, "pbAudits").Image = new Bitmap(300, 3000);
            f.Show();
            Application.DoEvents();
            Panel p = Get<Panel>(uc, "pnlAudits");
            // OnMouseWheel is protected, so it is called by reflection.
            MethodInfo wheel = typeof(Control).GetMethod("OnMouseWheel", BindingFlags.NonPublic | BindingFlags.Instance);
            int[] moved = new int[2];
            for (int k = 0; k < 2; k++)
            {
                // The scroll position is reset to 1000 before each turn. A delta of -120 turns
                // down and +120 turns up.
                p.VerticalScroll.Value = 1000;
                wheel.Invoke(p, new object[] { new MouseEventArgs(MouseButtons.None, 0, 10, 10, k == 0 ? -120 : 120) });
                moved[k] = p.VerticalScroll.Value - 1000;
            }
            int step = p.VerticalScroll.LargeChange;
            // A downward turn moves LargeChange plus 10, an upward turn exactly LargeChange.
            Assert.Equal(new[] { step + 10, -step }, moved);
        }
    }

    /// <summary>The holder of a file held by holder, after admin opened ChangeUserFm for it and step ran in it.</summary>
    User ChangeUser(User holder, Func<ChangeUserFm, bool> step)
    {
        U20 u = Chrom(Dir, "s1", 1);
        u.login = Admin;
        u.Current = holder;
        // The admin opens ChangeUserFm for the run, and step runs inside its modal loop.
        Modal(() => new ChangeUserFm().ShowDialog(u, Admin), On(step));
        return u.Current;
    }

    [Fact]
    public void ChangeUser_OpensForAHolderWithoutANode()
    {
        // A rank-3 holder has no node of its own in the tree, yet the dialog must open, and
        // choosing the last node gives the guest.
        User holder = ChangeUser(new User { name = "x", rank = 3 }, f =>
        {
            TreeView tv = Get<TreeView>(f, "tv");
            tv.SelectedNode = tv.Nodes.Cast<TreeNode>().Last();
            Get<Button>(f, "btnOK").PerformClick();
            return true;
        });
        Assert.Same(Gbl.guest, holder);
    }

    [Fact]
    public void ChangeUser_AUserUnderSameNamedAssistantsOfTwoAdministratorsIsListedOnce()
    {
        User admin = new User { name = "admin", rank = -1 }, boss = new User { name = "boss", rank = -1 };
        User s1 = new User { name = "s", rank = -2, Owner = admin };
        Gbl.users.Clear();
        // Each of the two administrators has an assistant named "s", and u sits under the first of
        // them.
        Gbl.users.AddRange(new[] { admin, boss, s1, new User { name = "s", rank = -2, Owner = boss }, new User { name = "u", rank = 1, Owner = s1 } });
        List<TreeNode> nodes = new List<TreeNode>();
        Func<TreeNodeCollection, IEnumerable<TreeNode>> all = null;
        all = ns => ns.Cast<TreeNode>().SelectMany(n => new[] { n }.Concat(all(n.Nodes)));
        try
        {
            ChangeUser(Admin, f =>
            {
                nodes.AddRange(all(Get<TreeView>(f, "tv").Nodes));
                Get<Button>(f, "btnCancel").PerformClick();
                return true;
            });
        }
        finally { Gbl.LoadUsers(); }
        // u must appear only once, and every node must carry a Tag.
        Assert.Single(nodes, n => n.Text == "1: u");
        Assert.All(nodes, n => Assert.NotNull(n.Tag));
    }

    /// <summary>s1.NCH saved with one archive, then given a compound; the result of saving it through ChmSaveFm while the steps run.</summary>
    bool ChmSave(string path, out U20 u, params Func<bool>[] steps)
    {
        U20 c = u = Held();
        // The added compound makes the method differ from the saved archive, so the save dialog
        // has a change to audit.
        c.method.Compounds.D.List.Add(new U2000.calibrate.Compound(c.method.Compounds.D) { name = "B" });
        c.path = path;
        bool saved = false;
        // ShowDialog's return value tells whether the save succeeded.
        Modal(() => saved = new ChmSaveFm().ShowDialog(Admin, c), steps);
        return saved;
    }

    [Fact]
    public void ChmSave_ShowsTheChangesForTheirReasonsAndNote()
    {
        U20 u;
        Assert.True(ChmSave(Dir, out u, On<ChmSaveFm>(f =>
        {
            // The reason goes into column 3 of the first audit row.
            Get<DataGridView>(f, "gvAudit").Rows[0].Cells[3].Value = "why";
            Get<TextBox>(f, "tbNote").Text = "note";
            Get<Button>(f, "btnOK").PerformClick();
            return true;
        })));
        // A successful save adds a second archive carrying the reason and the note.
        Assert.Equal(2, u.archives.Count);
        Assert.Equal("why", u.archives[1].ais[0].reason);
        Assert.Equal("note", u.archives[1].note);
    }

    [Fact]
    public void ChmSave_AFailedWriteIsNoSuccess()
    {
        U20 u;
        // OK is posted with BeginInvoke, because the failed write opens a message box.
        Func<bool> ok = On<ChmSaveFm>(f => { f.BeginInvoke((Action)Get<Button>(f, "btnOK").PerformClick); return true; });
        Func<MainFm, bool> message = Message();
        // Dir ends with "/", so the path ".../missing" names a folder that does not exist and the
        // write fails. Message ignores its argument, so null is passed.
        Assert.False(ChmSave(Dir + "missing", out u, ok, () => message(null)));
        Assert.Single(messages);
        // The second archive is still in the list after the failed write.
        Assert.Equal(2, u.archives.Count);
    }

    [Fact]
    public void InstallationQualification_CreatesIQchkThenAChangedFileFails()
    {
        // The test file sits in the program folder, and its content changes between the two runs.
        string file = Application.StartupPath + "/iq-test.txt";
        File.WriteAllText(file, "a");
        List<string> results = new List<string>();
        Func<MainFm, bool> result = S(fm =>
        {
            Form f = Shown().FirstOrDefault(x => x is InstallQualifyFm);
            // The step waits until the check's worker has finished and its result panel is shown,
            // then records the last summary row's value.
            if (f == null || Get<System.ComponentModel.BackgroundWorker>(f, "bgw").IsBusy || !Get<Panel>(f, "pnlShow").Visible) return false;
            results.Add((string)Get<DataGridView>(f, "gvSummary").Rows.Cast<DataGridViewRow>().Last().Cells[1].Value);
            f.Close();
            return true;
        });
        // Gbl.SUPER is set only for the two runs and reset in the finally block.
        Gbl.SUPER = true;
        try
        {
            Run(Admin, Click("miHlpIQ"), S(fm =>
            {
                Form f = Shown().FirstOrDefault(x => x is InstallQualifyFm);
                if (f == null) return false;
                Get<Button>(f, "btnCreateIQ").PerformClick();
                return true;
            }), result);
            // The first run created IQ.chk with the content "a", so after the change the second
            // run must report a failure.
            File.WriteAllText(file, "b");
            Run(Admin, Click("miHlpIQ"), result);
        }
        finally { Gbl.SUPER = false; File.Delete(file); }
        Assert.Equal(new[] { Txts.Help.Success, Txts.Help.Failed }, results);
    }

    [Fact]
    public void Reports_PreviewEachStyle()
    {
        string names = Files();
        W20 w = new W20 { path = Dir, name = "w" };
        // A flat spectrum is enough for the spectrum reports.
        for (int nm = 200; nm <= 400; nm++) w.AddValue(nm, 20);
        w.Save();
        Dictionary<string, int> pages = new Dictionary<string, int>();
        List<Func<MainFm, bool>> steps = new List<Func<MainFm, bool>>(Open(names, 4)) { Tab("tcMain", "tpSpectrum"), Click("btnOpenSpec"),
            Dialog(Dir + "w.w20", "Open"), S(fm => Get<DisW20UC>(fm, "waveScan").AllW20s.Length == 1), Tab("tcMain", "tpViewPrint") };
        foreach (string rb in new[] { "rbChromCur", "rbChromAll", "rbSpecSingle", "rbSpecComb", "rbCombRlt", "rbSummary", "rbSST" })
        {
            // Each report style is chosen, then previewed. A page count other than "0/0" marks a
            // finished preview.
            steps.Add(Do(fm => { Get<RadioButton>(VP(fm), rb).PerformClick(); ((ViewPrintUC)VP(fm)).ShowReport(null); }));
            steps.Add(Click("btnRptPreview"));
            steps.Add(S(fm => Idle()(fm) && Get<Label>(VP(fm), "lbPage").Text != "0/0"));
            steps.Add(Do(fm => pages[rb] = Get<List<Bitmap>>(VP(fm), "imgs").Count));
        }
        Run(Admin, steps.ToArray());
        // The report of all chromatograms gives four pages; every other style gives one.
        Assert.Equal(new[] { 1, 4, 1, 1, 1, 1, 1 }, pages.Values);
    }

    [Fact]
    public void SstResult_SkipsTheRsdLimitWhenOnlyOneRunHasAValue()
    {
        U20 a = Chrom(Dir, "a", 1), b = Chrom(Dir, "b", 1);
        foreach (U20 u in new[] { a, b })
        {
            U2000.calibrate.Compound c = new U2000.calibrate.Compound(u.method.Compounds.D) { name = "B", timeWidth = 0.1f };
            // b's compound window is at 9 min, where there is no peak, so only a has a value for
            // B.
            c.peakRetentionTimes.Add(u == a ? 4 : 9);
            u.method.Compounds.D.List.Add(c);
            u.Analysis(true, true); u.Manual_Execute(); u.PrepareRltPeaks(); u.Calculate(); u.Make(true);
        }
        SstResult r = new SstResult { ClmName = "clmArea", rsdperL = 5 };
        r.Calculate("B", new List<gvColumnItem> { new gvColumnItem { clm_name = "clmArea", visible = true } }, new[] { a, b }, a);
        // With a value from only one run, the RSD is NaN and its limit is not applied, so the
        // result is 1.
        Assert.True(float.IsNaN(r.rsdper));
        Assert.Equal(1, r.result);
    }
}
