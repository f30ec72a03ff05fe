/*
 * These tests cover the chromatogram data and its method as the programs use them: Chrom builds a
 * fixed synthetic run, Process takes it through the analysis chain, and SamePeaks compares two
 * processed runs. Round trips go through the native file, CDF, DAT and TXT files, and MTD bytes,
 * and the tests check that signal, method, archives, signatures and holders come back. xUnit
 * builds a new instance for each test, so each test gets its own temporary folder, which Dispose
 * deletes with everything in it. The shared users Admin and Usr are static and never changed;
 * Usr's Owner is Admin.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Common;
using Common.Data;
using Common.ICtrls;
using Common.MethodUC;
using Common.UserMgr;
using U2000.analysis;
using U2000.calibrate;
using Xunit;

/// <summary>
/// The chromatogram document, its files and people, and the method with its parts, through the
/// calls the programs make. Each test's files go to a folder of its own, removed after it.
/// </summary>
[Collection("Gbl")]
public class DataTests : IDisposable
{
    /// <summary>
    /// The field initializer runs once per test instance. The "N" format gives a Guid with no
    /// hyphens, so the folder name stays one plain token.
    /// </summary>
    readonly string Dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "DataTests" + Guid.NewGuid().ToString("N"))).FullName;
    public void Dispose() { Directory.Delete(Dir, true); }
    /// <summary>
    /// The rank tests below show that rank -1 may sign as charger while ranks 1 and -2 are refused.
    /// </summary>
    static readonly User Admin = new User { name = "adm", rank = -1 };
    static readonly User Usr = new User { name = "usr", rank = 1, Owner = Admin };

    /// <summary>10 min at 20 Hz: peaks at 2, 4 and 6 min over a rising baseline with noise.</summary>
    U20 Chrom()
    {
        U20 u = new U20();
        Random rnd = new Random(3);
        // 12000 samples with t = i / 1200 minutes gives 1200 samples a minute, or 20 Hz, and ends
        // at 10 min.
        for (int i = 0; i < 12000; i++)
        {
            // The baseline rises from 1 to 3 over the run, and the noise stays within ±0.005. Seed
            // 3 makes every call give the same values.
            double t = i / 1200.0, v = 1 + 0.2 * t + 0.01 * (rnd.NextDouble() - 0.5);
            // Each triple is centre minute, height and sigma in seconds, and (t - centre) * 60
            // turns minutes into seconds. For example, at t = 4 the middle peak adds 25, and one
            // sigma later (4 + 4/60 min) it adds 25·e^-0.5 ≈ 15.2.
            foreach (double[] p in new[] { new[] { 2, 10, 3.0 }, new[] { 4, 25, 4.0 }, new[] { 6, 15, 3.0 } })
                v += p[1] * Math.Exp(-Math.Pow((t - p[0]) * 60 / p[2], 2) / 2);
            u.ordinate_values.Add((float)v);
        }
        // The compound's retention time of 4 min lies at the tallest peak's centre, and its window
        // is 0.1 wide.
        Compound c = new Compound(u.method.Compounds.D) { name = "B", timeWidth = 0.1f };
        c.peakRetentionTimes.Add(4);
        u.method.Compounds.D.List.Add(c);
        // SamePeaks demands exactly three peaks, so this minimum must stay below the smallest
        // peak's area.
        u.method.ItgResult.D.MinArea = 20;
        u.path = Dir;
        u.name = "c" + Guid.NewGuid().ToString("N");
        return u;
    }

    /// <summary>
    /// Both sides of a comparison go through the same order of steps: analysis, manual commands,
    /// result peaks, calculation and Make. The instance is returned so calls can be chained.
    /// </summary>
    static U20 Process(U20 u)
    {
        Assert.True(u.Analysis(true, true));
        u.Manual_Execute();
        u.PrepareRltPeaks();
        u.Calculate();
        u.Make(true);
        return u;
    }

    /// <summary>
    /// dt bounds the gap in peak time and rel the relative gap in area. For example, rel 0.01 with
    /// area 200 accepts 198 to 202. With 0 and 0 both must match exactly.
    /// </summary>
    static void SamePeaks(U20 a, U20 b, float dt, float rel)
    {
        Assert.Equal(3, a.RltPeaks.Count);
        Assert.Equal(a.RltPeaks.Count, b.RltPeaks.Count);
        for (int i = 0; i < a.RltPeaks.Count; i++)
        {
            Assert.InRange(b.RltPeaks[i].PeakPoint.X, a.RltPeaks[i].PeakPoint.X - dt, a.RltPeaks[i].PeakPoint.X + dt);
            Assert.InRange(b.RltPeaks[i].area, a.RltPeaks[i].area * (1 - rel), a.RltPeaks[i].area * (1 + rel));
            Assert.Equal(a.RltPeaks[i].name, b.RltPeaks[i].name);
        }
    }

    /// <summary>Runs f while closing the message boxes it shows, as a user would.</summary>
    static T Dismissing<T>(Func<T> f)
    {
        // The closer thread polls every 50 ms until the finally block sets done.
        bool done = false;
        Thread closer = new Thread(() =>
        {
            while (!done)
            {
                Thread.Sleep(50);
                try
                {
                    // OpenForms may change while it is enumerated from this thread and then throws
                    // InvalidOperationException; that is swallowed and the next poll tries again.
                    // Close is posted with BeginInvoke so it runs on the form's own thread.
                    foreach (Form fm in Application.OpenForms)
                        if (fm.GetType().Name.Contains("MessageBox")) { Form g = fm; g.BeginInvoke((Action)(() => g.Close())); }
                }
                catch (InvalidOperationException) { }
            }
        }) { IsBackground = true };
        // It is a background thread, so it cannot keep the test process alive.
        closer.Start();
        try { return f(); }
        finally { done = true; }
    }

    [Fact]
    public void Nch_KeepsSignalMethodResultsArchivesSignaturesAndUsers()
    {
        U20 u = Chrom();
        u.login = Admin;
        u.Current = Usr;
        u.U2000_sample = Usr.UI;
        // The archive, signature and holder set up below are then saved and must come back from
        // the file.
        u.SetMake();
        Archive a = new Archive { text = Admin.Text, uRank = Admin.rank };
        a.method.From(u.method);
        // This audit reason must come back as the current archive's first item.
        a.ais.Add(new AuditItem { item = Txts.OffMain.SampleFinish, reason = "m.MTD" });
        u.archives.Add(a);
        // Index 0 makes the added archive the current one that v.CurArchive returns.
        u.idxCurArch = 0;
        // login is Admin, whose rank may sign, so ChargerSign succeeds.
        Assert.True(u.ChargerSign());
        u.Current = Admin;
        // Moving the holder to Admin adds a record to U2000_currents, which the loaded copy must
        // repeat.
        u.refresh_U2000_currents();
        Assert.True(u.Save());

        U20 v = new U20();
        // The file is loaded with Usr as the login, but the holder read back is still "adm".
        Assert.True(v.Load(Usr, u.fullname));
        // Both runs are processed after the load, so the results compared come from the saved and
        // the loaded method.
        Process(u);
        Process(v);
        Assert.Equal(u.ordinate_values, v.ordinate_values);
        Assert.True(v.method.Identical(u.method));
        SamePeaks(u, v, 0, 0);
        Assert.NotNull(v.RetPeak("B"));
        Assert.Equal(a.name, v.CurArchive.name);
        Assert.Equal("m.MTD", v.CurArchive.ais[0].reason);
        Assert.True(v.CurArchive.method.Identical(u.method));
        // A native file has an empty prefix, while the imported formats get "*", as the next test
        // checks.
        Assert.Equal("", v.PrefixName);
        Assert.Equal(u.U2000_chargers[0].time, v.U2000_chargers.Single().time);
        Assert.Equal("adm", v.U2000_chargers[0].name);
        Assert.Equal("usr", v.U2000_sample.name);
        Assert.Equal("adm", v.Current.name);
        Assert.Equal(u.U2000_currents, v.U2000_currents);
        Assert.True(v.IsMy);
        // The bytes written on save must be identical, so nothing is lost or reordered.
        Assert.Equal(u.SaveBytes, v.SaveBytes);
    }

    [Fact]
    public void CdfDatTxt_GiveTheSameSignalAndPeaks()
    {
        U20 u = Process(Chrom());
        u.ExportCDF();
        // Each DAT sample is an Int32 in thousandths followed by a 0. For example, 1.2345f is
        // written as 1235 and 0.
        string dat = Path.Combine(Dir, u.name + ".DAT"), txt = Path.Combine(Dir, u.name + ".TXT");
        using (BinaryWriter w = new BinaryWriter(File.Create(dat)))
            foreach (float v in u.ordinate_values) { w.Write(Convert.ToInt32(v * 1000)); w.Write(0); }
        StringBuilder sb = new StringBuilder("Time[min]\tSignal[mV]\r\n");
        for (int i = 0; i < u.ordinate_values.Count; i++)
            sb.Append((i / 1200.0).ToString("R", System.Globalization.CultureInfo.InvariantCulture) + "\t"
                + u.ordinate_values[i].ToString("R", System.Globalization.CultureInfo.InvariantCulture) + "\r\n");
        File.WriteAllText(txt, sb.ToString());

        foreach (string file in new[] { Path.Combine(Dir, u.name + ".CDF"), dat, txt })
        {
            U20 v = new U20();
            // Each fresh run gets a copy of u's method, so any difference in peaks can only come
            // from the signal read.
            v.method.From(u.method);
            Assert.True(v.Load(Usr, file));
            Assert.Equal(u.ordinate_values.Count, v.ordinate_values.Count);
            // Every 97th sample is checked. The 0.001 tolerance covers DAT's rounding to
            // thousandths, which is at most 0.0005.
            for (int i = 0; i < u.ordinate_values.Count; i += 97)
                Assert.InRange(v.ordinate_values[i], u.ordinate_values[i] - 0.001f, u.ordinate_values[i] + 0.001f);
            // Every format must give a sampling rate of 20 Hz, within two decimal places.
            Assert.Equal(20, v.analyse.argu.freq, 2);
            SamePeaks(u, Process(v), 0.01f, 0.01f);
            // The run loaded from these formats has the loading user as its holder.
            Assert.Same(Usr, v.Current);
            Assert.Equal("*", v.PrefixName);
        }
    }

    [Fact]
    public void Load_RefusesAFileThatDoesNotParse()
    {
        string nch = Path.Combine(Dir, "bad.NCH"), txt = Path.Combine(Dir, "bad.TXT");
        // A few bytes that do not form a valid file.
        File.WriteAllBytes(nch, new byte[] { 7, 0, 0, 0, 1, 2 });
        // The second data row has a time of "abc", which cannot be parsed.
        File.WriteAllText(txt, "Time[min]\tSignal[mV]\r\n0\t1\r\nabc\t2\r\n");
        // Dismissing closes the message box Load shows, so Load returns instead of blocking.
        Assert.False(Dismissing(() => new U20().Load(Usr, nch)));
        Assert.False(Dismissing(() => new U20().Load(Usr, txt)));
    }

    [Fact]
    public void Mtd_ReadGivesAnIdenticalMethodWithThePlugInBlocks()
    {
        // Solvaro's controls, created as Gbl.LoadCtrlGroups creates them (without its static list).
        string dll = Path.Combine(Path.GetDirectoryName(new Uri(typeof(DataTests).Assembly.CodeBase).LocalPath), "..", "..", "bin", "Config", "Solvaro.DLL");
        // The first concrete IProduct type in the plug-in DLL is used. The true passed to
        // CreateInstance also allows a non-public constructor.
        Type type = Assembly.LoadFrom(dll).GetTypes().First(t => !t.IsAbstract && typeof(IProduct).IsAssignableFrom(t));
        IProduct product = (IProduct)Activator.CreateInstance(type, true);
        // The group name is the lower-case DLL name, a colon and the control name, the same form
        // the offline tests put in InsConfig.names.
        List<Ctrl> ctrls = product.OnCtrls.ConvertAll(ic => new Ctrl(ic) { file_group_name = "solvaro.dll:" + ic.Name });
        // New resets each control method, so the values set next are the only ones that differ
        // from the defaults.
        foreach (Ctrl c in ctrls) if (c.iCtrl.Method != null) c.iCtrl.Method.New();
        IChannel channel = product.OnCtrls.OfType<IChannel>().First();
        MemoryStream unit = new MemoryStream();
        // BinaryWriter.Write(string) writes a length prefix before the text. The channel method
        // reads "uV" from it, a value that must survive the round trip.
        new BinaryWriter(unit).Write("uV");
        channel.Method.Read(new BinaryReader(new MemoryStream(unit.ToArray())));

        Method m = new Method();
        m.InsConfig.ctrls.AddRange(ctrls);
        // One value that differs from the default is set in each part of the method, so Identical
        // and the byte comparison cover every part.
        m.ItgResult.D.ProgParas.Add(new ProgPara { TimeA = 1, TimeB = 2, Lock = true });
        m.ItgResult.D.ManuCommands.Add(new ManuCommand { style = ManualStyle.Name, TimeA = 4, name = "B" });
        m.ItgResult.Result.Add(new gvColumnItem { clm_name = "clmArea", header = "A", width = 60 });
        m.Compounds.D.List.Add(new Compound(m.Compounds.D) { name = "B" });
        m.Calculate.D.CusCalcus[0].header = "h";
        m.GraphOpt.Colors[0] = Color.Gold;
        m.ReportEdit.Audit = true;
        MemoryStream ms = new MemoryStream();
        m.MtdWrite(new BinaryWriter(ms));
        byte[] bytes = ms.ToArray();

        // The controls are reset again, so after MtdRead their values can only come from the
        // bytes.
        foreach (Ctrl c in ctrls) if (c.iCtrl.Method != null) c.iCtrl.Method.New();
        Method r = new Method();
        r.InsConfig.ctrls.AddRange(ctrls);
        r.MtdRead(new BinaryReader(new MemoryStream(bytes)));
        Assert.Equal("uV", channel.DetectorUnit);
        Assert.True(r.Identical(m));

        // Without the controls (the offline program) the blocks are kept and written again as read.
        Method f = new Method();
        // With no controls, the plug-in blocks are kept as raw bytes and must be written back
        // unchanged.
        f.MtdRead(new BinaryReader(new MemoryStream(bytes)));
        Assert.True(f.Identical(m));
        Assert.Empty(m.Changes(f));
        ms = new MemoryStream();
        f.MtdWrite(new BinaryWriter(ms));
        Assert.Equal(bytes, ms.ToArray());
    }

    [Fact]
    public void Changes_ListsExactlyTheSettingsThatDiffer()
    {
        Method a = Chrom().method, b = new Method();
        b.From(a);
        Assert.Empty(a.Changes(b));
        // Three settings are changed, in an order different from the order Changes reports them
        // in.
        b.ItgResult.D.MinWidth = 2;
        b.GraphOpt.Colors[1] = Color.Gold;
        b.Compounds.D.List[0].timeWidth = 0.2f;
        List<AuditItem> ais = a.Changes(b);
        // Changes lists Compounds, then ItgResult, then GraphOpt, with indices counted from 1, so
        // List[0] becomes "[1]" and Colors[1] becomes "[2]".
        Assert.Equal(new[] { Txts.Compounds.Compounds + "[1].timeWidth", Txts.ItgResult.ItgResult + ".MinWidth", Txts.GraphOpt.GraphOpt + ".Colors[2]" },
            ais.Select(ai => ai.item));
        // The old values are the 0.1 width set in Chrom, a MinWidth of 1, and Red as the second
        // colour; colours are written as "ColorArgb: " and their ARGB number.
        Assert.Equal(new[] { "0.1", "1", "ColorArgb: " + Color.Red.ToArgb() }, ais.Select(ai => ai.oldv));
        Assert.Equal(new[] { "0.2", "2", "ColorArgb: " + Color.Gold.ToArgb() }, ais.Select(ai => ai.newv));
        Assert.False(a.Identical(b));
    }

    [Fact]
    public void ChargerSign_AndHolderChanges_FollowTheRanks()
    {
        U20 u = Chrom();
        u.Current = Usr;
        // Usr (rank 1) and a rank -2 user owned by Admin are both refused.
        foreach (User other in new[] { Usr, new User { name = "as", rank = -2, Owner = Admin } })
        {
            u.login = other;
            Assert.False(u.ChargerSign());
        }
        // login is still the rank -2 user from the loop's last pass. That user has write right
        // over a file held by Usr even though it may not sign.
        Assert.True(u.rWrite);
        u.login = Admin;
        Assert.True(u.ChargerSign());
        Assert.Equal("adm", u.U2000_chargers.Single().name);

        u.Current = Admin;
        u.refresh_U2000_currents();
        // Refreshing twice with the same holder still leaves a single record.
        u.refresh_U2000_currents();
        string[] line = u.U2000_currents.Single().Split('|');
        // The first and third '|'-separated fields both hold Admin.Text.
        Assert.Equal(new[] { Admin.Text, Admin.Text }, new[] { line[0], line[2] });
        u.login = Usr;
        // Once Admin holds the file, Usr loses write right.
        Assert.False(u.rWrite);
    }
}
