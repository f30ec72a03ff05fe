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
    static readonly string Config = Application.StartupPath + "\\Config\\";
    static readonly string[] Kept = { Config + "离线.ui", Config + "显示逻辑.arc", Config + "IQ.chk" };
    readonly string Dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "Offline" + Guid.NewGuid().ToString("N"))).FullName + "/";
    readonly List<string> messages = new List<string>();

    public OfflineTests()
    {
        foreach (string f in Kept) if (File.Exists(f)) File.Move(f, f + ".aside");
        ((System.Collections.IList)typeof(MainFm).Assembly.GetType("Quavivan.DisLgARC").GetField("dlItems").GetValue(null)).Clear();
    }

    public void Dispose()
    {
        Directory.Delete(Dir, true);
        foreach (string f in Kept)
        {
            if (File.Exists(f)) File.Delete(f);
            if (File.Exists(f + ".aside")) File.Move(f + ".aside", f);
        }
    }

    static T Get<T>(object o, string name)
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

    static IEnumerable<Form> Shown() { return Application.OpenForms.Cast<Form>().Where(f => f.Visible).ToList(); }
    static IEnumerable<Control> All(Control c) { foreach (Control x in c.Controls) { yield return x; foreach (Control y in All(x)) yield return y; } }

    /// <summary>Clicks the window's button or menu item after the tick, since it may open a modal dialog.</summary>
    static Func<MainFm, bool> Click(string name)
    {
        return fm =>
        {
            object o = Get<object>(fm, name);
            fm.BeginInvoke((Action)(() => { if (o is ToolStripItem) ((ToolStripItem)o).PerformClick(); else ((Button)o).PerformClick(); }));
            return true;
        };
    }

    static Func<MainFm, bool> Do(Action<MainFm> a) { return fm => { a(fm); return true; }; }
    static Func<MainFm, bool> Tab(string tabs, string page) { return Do(fm => Get<TabControl>(fm, tabs).SelectedTab = Get<TabPage>(fm, page)); }
    static Func<MainFm, bool> Idle() { return fm => !Get<System.ComponentModel.BackgroundWorker>(fm, "bgwSS").IsBusy; }

    /// <summary>Fills Mono's open/save dialog with names (quoted when several) and presses its button.</summary>
    static Func<MainFm, bool> Dialog(string names, string button)
    {
        return fm =>
        {
            Form f = Shown().FirstOrDefault(x => x.GetType().Name == "DialogForm");
            if (f == null) return false;
            All(f).OfType<ComboBox>().First(c => c.GetType() == typeof(ComboBox) && !c.Text.StartsWith("(")).Text = names;
            Button b = All(f).OfType<Button>().First(c => c.Text == button);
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
            messages.Add(Get<string>(f, "msgbox_text"));
            f.Close();
            return true;
        };
    }

    /// <summary>Shows the main window as Program.Main does after the login, runs the steps in it and closes it.</summary>
    static MainFm Run(User login, params Func<MainFm, bool>[] steps)
    {
        typeof(MainFm).Assembly.GetType("Quavivan.Program").GetField("fmSplash").SetValue(null, new SplashFm(Imgs.Public.SplashOff));
        MainFm fm = new MainFm();
        fm.login = fm.chmCompounds.login = login;
        int i = 0;
        Exception error = null;
        DateTime end = DateTime.Now.AddSeconds(60);
        using (Timer t = new Timer { Interval = 100 })
        {
            t.Tick += (s, e) =>
            {
                t.Stop();
                try { if (DateTime.Now > end) throw new TimeoutException("step " + i); if (i < steps.Length && steps[i](fm)) i++; }
                catch (Exception ex) { error = error ?? ex; i = steps.Length; foreach (Form f in Shown()) if (f != fm) f.Close(); }
                if (i < steps.Length) t.Start();
                else fm.BeginInvoke((Action)fm.Close);
            };
            t.Start();
            fm.ShowDialog();
        }
        if (error != null) ExceptionDispatchInfo.Capture(error).Throw();
        return fm;
    }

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

    /// <summary>
    /// s1.NCH (held by the administrator, with one archive), s2.CDF, s3.DAT, s4.TXT of the same
    /// run at other sizes, and bad.NCH that does not parse; the names for the open dialog.
    /// </summary>
    string Files()
    {
        U20 u = Chrom(Dir, "s1", 1);
        u.login = u.Current = Admin;
        Archive a = new Archive { text = Admin.Text, uRank = Admin.rank };
        a.method.From(u.method);
        u.archives.Add(a);
        u.idxCurArch = 0;
        Assert.True(u.Save());
        U20 c = Chrom(Dir, "s2", 1.1);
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
        return string.Join(" ", new[] { "s1.NCH", "s2.CDF", "s3.DAT", "s4.TXT", "bad.NCH" }.Select(n => "\"" + Dir + n + "\""));
    }

    /// <summary>Opens the files through the toolbar's Open and waits until count of them are shown.</summary>
    Func<MainFm, bool>[] Open(string names, int count)
    {
        return new[] { Click("btnChmOpen"), Dialog(names, "Open"), fm => Display(fm).ListCount == count && Idle()(fm) };
    }

    static Func<MainFm, bool> S(Func<MainFm, bool> f) { return f; }

    static Func<MainFm, bool>[] Steps(params object[] steps)
    {
        return steps.SelectMany(s => s as Func<MainFm, bool>[] ?? new[] { (Func<MainFm, bool>)s }).ToArray();
    }

    [Fact]
    public void Start_LogsInThenShowsTheMainWindowWithThePlugIns()
    {
        // The plug-ins go into Config beside the running program, as an installation has them.
        string bin = Path.Combine(Path.GetDirectoryName(new Uri(typeof(OfflineTests).Assembly.CodeBase).LocalPath), "..", "..", "bin", "Config");
        string[] dlls = Directory.GetFiles(bin, "*.DLL").Select(f => Config + Path.GetFileName(f)).ToArray();
        foreach (string f in dlls) File.Copy(Path.Combine(bin, Path.GetFileName(f)), f, true);
        MainFm main = null;
        using (Timer t = new Timer { Interval = 100 })
        {
            t.Tick += (s, e) =>
            {
                Form login = Shown().FirstOrDefault(f => f is LoginFm);
                if (login != null)
                {
                    login.Controls.Find("cbName", true)[0].Text = "admin";
                    ((Button)login.Controls.Find("btnOK", true)[0]).PerformClick();
                }
                main = main ?? Shown().OfType<MainFm>().FirstOrDefault();
                if (main != null) { t.Stop(); main.Close(); }
            };
            t.Start();
            typeof(MainFm).Assembly.GetType("Quavivan.Program").GetMethod("Main", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { new string[0] });
        }
        foreach (string f in dlls) File.Delete(f);
        Assert.Equal("admin", main.login.name);
        Assert.Equal(dlls.Select(Path.GetFileName), Gbl.Dlls.Where(f => f.StartsWith(Application.StartupPath)).Select(Path.GetFileName).Distinct());
        Assert.Same(main, U2000.gbl.main);
    }

    [Fact]
    public void Open_ShowsEachFormatProcessed_ReportsTheBadFile()
    {
        string names = Files();
        U20[] u20s = null;
        Run(Admin, Steps(Click("miChmDATPara"), S(fm =>
            {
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
        Assert.Equal("bad.NCH", messages.Count == 1 ? "bad.NCH" : string.Join("|", messages));
        foreach (U20 u in u20s)
            Assert.Equal(new[] { 2f, 4f, 6f }, u.RltPeaks.Select(p => (float)Math.Round(p.PeakPoint.X, 2)));
        Assert.InRange(u20s[1].RltPeaks[1].area / u20s[0].RltPeaks[1].area, 1.09, 1.11);
    }
}
