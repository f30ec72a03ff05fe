/*
 * Common's services are exercised directly, or through their real dialogs, which a timer scripts
 * from inside the modal loop. Drive queues one action per tick and returns whatever the dialog's
 * show call returns, and controls are found by name with Find. Aside moves a configuration file
 * away during a test, then deletes whatever the test wrote and puts the file and the Gbl.users
 * list back. LogFm's query runs on this thread, on an instance that was never constructed and has
 * only its working fields set.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Runtime.Serialization;
using System.Windows.Forms;
using Common;
using Common.UserMgr;
using U2000;
using Xunit;

/// <summary>
/// Common's base services as the programs use them: the user store and login, texts, the audit log
/// read by 002's LogFm, grid columns, images, the software label and the installation check. The
/// tests share Gbl's statics and files under Application.StartupPath, so they run one at a time; and
/// since Mono's modal dialogs disable every form of the process, apart from the other classes.
/// </summary>
[CollectionDefinition("Gbl", DisableParallelization = true)]
public class GblCollection { }

/// <summary>
/// Collection "Gbl" refers to the definition above, so these tests never run alongside BackupTests
/// either.
/// </summary>
[Collection("Gbl")]
public class BaseTests
{
    /// <summary>
    /// The path is joined with backslashes under StartupPath; Users.dat and Txts.txt are read and
    /// written there.
    /// </summary>
    static readonly string Config = Application.StartupPath + "\\Config\\";

    /// <summary>Runs the action with the file set aside, and puts it back after.</summary>
    static void Aside(string file, Action action)
    {
        // The user list is copied before the action, because the action may reload or extend it.
        List<User> users = new List<User>(Gbl.users);
        bool had = File.Exists(file);
        // With the original moved away, the code under test sees a missing file.
        if (had) File.Move(file, file + ".aside");
        try { action(); }
        finally
        {
            // Whatever the action wrote is removed before the original returns. The finally block
            // runs even if an assertion fails, and the exception still propagates.
            if (File.Exists(file)) File.Delete(file);
            if (had) File.Move(file + ".aside", file);
            Gbl.users.Clear();
            Gbl.users.AddRange(users);
        }
    }

    /// <summary>Runs each step on a timer tick inside the modal loop that show starts; the result of show.</summary>
    internal static T Drive<T>(Func<T> show, params Action[] steps)
    {
        // Counts the steps run, so the test can tell whether the dialog closed early.
        int i = 0;
        using (Timer timer = new Timer { Interval = 50 })
        {
            // A WinForms timer ticks on this thread's message loop, which the modal loop keeps
            // pumping. Each tick runs one step, 50 ms apart, and later ticks do nothing.
            timer.Tick += (s, e) => { if (i < steps.Length) steps[i++](); };
            timer.Start();
            // show blocks until the dialog closes, so the last step has to close it.
            T result = show();
            // If the dialog closed before every step ran, the test fails here.
            Assert.Equal(steps.Length, i);
            return result;
        }
    }

    /// <summary>
    /// The search covers nested controls and takes the first match; an unknown name throws rather
    /// than returning null.
    /// </summary>
    internal static T Find<T>(Form form, string name) where T : Control { return (T)form.Controls.Find(name, true)[0]; }

    [Fact]
    public void FreshStoreStartsWithTheAdministratorAndSavedUsersComeBack()
    {
        Aside(Config + "Users.dat", () =>
        {
            // With no Users.dat, the store starts with only an administrator whose key is made
            // from an empty password.
            Gbl.LoadUsers();
            User admin = Assert.Single(Gbl.users);
            Assert.Equal("admin", admin.name);
            Assert.Equal(-1, admin.rank);
            Assert.Equal(User.MakeKey("admin", ""), admin.key);

            // The user manager, logged in as that administrator, creates an assistant with a key and a
            // signature and a user of level 3, and saves them with OK.
            U2000on.UsersFm fm = new U2000on.UsersFm();
            Func<string, string, string, string, byte[], Action> create = (name, rank, level, key, sign) => () =>
            {
                Find<TextBox>(fm, "tbName").Text = name;
                // The rank is chosen by its item text, as the user would choose it.
                Find<ComboBox>(fm, "cbRank").SelectedItem = rank;
                Find<TextBox>(fm, "tbLevel").Text = level;
                Find<TextBox>(fm, "tbKey").Text = key;
                Find<PictureBox>(fm, "pbSign").Tag = sign;
                Find<Button>(fm, "btnUser").PerformClick();
            };
            // The dialog runs as the administrator, and the three steps are two creations followed
            // by OK.
            Assert.Equal(DialogResult.OK, Drive(() => fm.ShowDialog(admin),
                create("助理甲", Txts.OnMain.rkAssist, "", "k2", new byte[] { 1, 2, 3 }),
                create("u3", Txts.OnMain.rkUser, "3", "k3", new byte[0]),
                () => Find<Button>(fm, "btnOK").PerformClick()));

            Gbl.LoadUsers();
            Assert.Equal(new[] { "admin", "助理甲", "u3" }, Gbl.users.ConvertAll(u => u.name));
            // The assistant gets rank -2, and the level "3" becomes rank 3.
            Assert.Equal(new[] { -1, -2, 3 }, Gbl.users.ConvertAll(u => u.rank));
            Assert.Null(Gbl.users[0].Owner);
            // Both new users belong to the administrator who created them, and the administrator
            // has no owner.
            Assert.Same(Gbl.users[0], Gbl.users[1].Owner);
            Assert.Same(Gbl.users[0], Gbl.users[2].Owner);
            Assert.Equal("k2", Gbl.users[1].KeyText);
            // The key is stored as MakeKey of name and password, so a test can rebuild it from
            // "u3" and "k3".
            Assert.Equal(User.MakeKey("u3", "k3"), Gbl.users[2].key);
            Assert.Equal(new byte[] { 1, 2, 3 }, Gbl.users[1].sign);
            // An empty signature comes back empty, not null.
            Assert.Empty(Gbl.users[2].sign);
            Assert.Equal("admin", Gbl.users[2].UI.owName);
        });
    }

    [Fact]
    public void LoginRefusesEmptyNameUnknownUserWrongKeyAndUnlistedRank()
    {
        Aside(Config + "Users.dat", () =>
        {
            Gbl.LoadUsers();
            // u2 is given rank 2, a rank that the first login's list leaves out.
            User user = new User { name = "u2", rank = 2, idxOwner = 0 };
            user.key = User.MakeKey(user.name, "pw");
            Gbl.users.Add(user);
            LoginFm dlg = Gbl.dlgLogin;
            Func<string, string, Action> login = (name, key) => () =>
            {
                Find<ComboBox>(dlg, "cbName").Text = name;
                Find<TextBox>(dlg, "tbKey").Text = key;
                Find<Button>(dlg, "btnOK").PerformClick();
            };
            // This check runs on the tick after a login attempt, while the dialog is still open.
            Func<string, Action> refused = text => () => Assert.Equal(text, Find<Label>(dlg, "lbInfo").Text);

            // Only ranks -1, -2 and 1 are allowed. A name of one space is refused as empty, then
            // come an unknown name and a wrong key, and then u2, whose correct key still fails
            // because its rank is not listed. Only admin, rank -1, is accepted, and true is
            // returned.
            Assert.True(Drive(() => dlg.ModelShow(new int[] { -1, -2, 1 }),
                login(" ", ""), refused(Txts.OnMain.PleaseSet + ": " + Txts.OnMain.UsrName),
                login("nobody", ""), refused(Txts.OnMain.NoUser),
                login("u2", "px"), refused(Txts.OnMain.WrongKey),
                login("u2", "pw"), refused(Txts.OnMain.NoRight),
                login("admin", "")));
            Assert.Same(Gbl.users[0], dlg.LoginUser);

            // Without a rank list, u2 is let in.
            Assert.True(Drive(() => dlg.ModelShow(), login("u2", "pw")));
            Assert.Same(user, dlg.LoginUser);
            // Cancel makes ModelShow return false.
            Assert.False(Drive(() => dlg.ModelShow(), () => Find<Button>(dlg, "btnCancel").PerformClick()));
        });
    }

    [Fact]
    public void TextsWrittenAndEditedAreReadBack()
    {
        string help = Txts.Help.Help, hard = Txts.OnMain.Hard;
        Aside(Config + "Txts.txt", () =>
        {
            try
            {
                // The current texts are written as Section.Name=value lines.
                Txts.TxtsFile(false);
                List<string> lines = new List<string>(File.ReadAllLines(Config + "Txts.txt"));
                Assert.Contains("OnMain.rkAdmin=管理员", lines);
                Assert.Contains("Help.Help=帮助", lines);
                Assert.DoesNotContain("Backup.Help=帮助", lines);
                // The file leaves out Backup.Help and every Titles entry.
                Assert.DoesNotContain(lines, l => l.StartsWith("Titles."));

                lines[lines.IndexOf("Help.Help=帮助")] = "Help.Help=求助";
                // The two characters \n are written into the file and must come back as a newline.
                lines[lines.IndexOf("OnMain.Hard=硬件")] = "OnMain.Hard=硬件\\n配置";
                // A key that matches no text must be ignored when the file is read.
                lines.Add("Nothing.Such=x");
                File.WriteAllLines(Config + "Txts.txt", lines);
                Txts.TxtsFile(true);
                Assert.Equal("求助", Txts.Help.Help);
                Assert.Equal("硬件\n配置", Txts.OnMain.Hard);
                // A line left unedited keeps its value.
                Assert.Equal("管理员", Txts.OnMain.rkAdmin);
            }
            finally
            {
                Txts.Titles.Help = help;
                Txts.OnMain.Hard = hard;
            }
        });
    }

    [Fact]
    public void AuditEntriesAreFoundByLogFmsQueryForTheirDateAndType()
    {
        // A fresh GUID picks this test's entries out from the others logged that day.
        string mark = Guid.NewGuid().ToString();
        Gbl.WriteLogFile("File", mark, "a.MTD");
        Gbl.WriteLog(LogItemStyle.BinaryData, "Sample", mark, "b.NCH", new byte[] { 7, 8 });
        Gbl.WriteLogInsConfig("Rate", mark, null);
        // Entries are kept under Audit\yyyy-MM\dd\ for the day they were written.
        string day = Application.StartupPath + "\\Audit\\" + DateTime.Now.ToString("yyyy-MM") + "\\" + DateTime.Now.ToString("dd") + "\\";
        // A file in that folder that is not an entry must not break the query.
        File.WriteAllText(day + mark + ".bad", "not an entry");

        try
        {
            // The range runs from today at 00:00:00 to 23:59:59, which covers all three writes.
            List<LogItem> items = Query(DateTime.Today, DateTime.Today.AddDays(1).AddSeconds(-1)).FindAll(li => li.note1 == mark || li.operate == mark);
            Assert.Equal(3, items.Count);
            LogItem sample = items.Find(li => li.style == LogItemStyle.Sample);
            Assert.Equal(new byte[] { 7, 8 }, sample.tag);
            Assert.Equal("b.NCH", sample.note2);
            Assert.Equal(LogItemStyle.File, items.Find(li => li.operate == "File").style);
            Assert.Equal(LogItemStyle.InsConfig, items.Find(li => li.operate == "Rate").style);
            // The entry's time is checked against the current time, to within one minute.
            Assert.True(Math.Abs((sample.time - DateTime.Now).TotalMinutes) < 1);

            // A range that ends one second before today excludes everything written today.
            Assert.DoesNotContain(Query(DateTime.Today.AddDays(-2), DateTime.Today.AddSeconds(-1)), li => li.note1 == mark || li.operate == mark);
        }
        finally
        {
            foreach (string file in Directory.GetFiles(day))
                if (file.Contains(mark) || File.ReadAllText(file).Contains(mark)) File.Delete(file);
        }
    }

    /// <summary>LogFm's own query (its background work), run on this thread over the range.</summary>
    static List<LogItem> Query(DateTime from, DateTime to)
    {
        Type t = typeof(U2000on.LogFm);
        // GetUninitializedObject skips the constructor, so no form or control is created; the
        // fields set below are the only state the instance has.
        object fm = FormatterServices.GetUninitializedObject(t);
        BindingFlags bf = BindingFlags.NonPublic | BindingFlags.Instance;
        List<LogItem> items = new List<LogItem>();
        // WorkerReportsProgress is on, so reporting progress from the work does not throw.
        t.GetField("bgw", bf).SetValue(fm, new BackgroundWorker { WorkerReportsProgress = true });
        t.GetField("items", bf).SetValue(fm, items);
        t.GetField("dtFrom", bf).SetValue(fm, from);
        t.GetField("dtTo", bf).SetValue(fm, to);
        // The work runs at once on this thread, with null sender and arguments.
        t.GetMethod("bgw_DoWork", bf).Invoke(fm, new object[] { null, null });
        return items;
    }

    [Fact]
    public void ColumnDialogSetsVisibilityOrderWidthAndFormatAndDefaultsComeBackFromTag()
    {
        DataGridView gv = new DataGridView();
        foreach (string name in new[] { "a", "b", "c" })
            gv.Columns.Add(name, name.ToUpper());
        gv.Columns["b"].Width = 100;
        // The format and right alignment given to b are defaults that must come back from the Tag.
        gv.Columns["b"].DefaultCellStyle.Format = "0.00";
        gv.Columns["b"].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
        // InitGv stores the starting column settings in gv.Tag, where they are read further down.
        Gbl.InitGv(gv);

        GvColumnsFm dlg = new GvColumnsFm();
        DataGridView rows = Find<DataGridView>(dlg, "gv");
        Assert.Equal(DialogResult.OK, Drive(() => dlg.ShowDialog(gv), () =>
        {
            // Column 1 of the dialog's grid lists the headers in display order.
            Assert.Equal(new object[] { "A", "B", "C" }, new[] { rows[1, 0].Value, rows[1, 1].Value, rows[1, 2].Value });
            rows[0, 0].Value = false;
            // Cells 0, 2 and 3 hold visibility, width and format, so a is hidden and b gets width
            // 60 and format "0.000".
            rows[2, 1].Value = 60;
            rows[3, 1].Value = "0.000";
            rows.CurrentCell = rows[1, 2];
            // c's row is selected and moved up, which gives display indexes a 0, c 1, b 2.
            Find<Button>(dlg, "btnUp").PerformClick();
            Find<Button>(dlg, "btnOK").PerformClick();
        }));
        Assert.False(gv.Columns["a"].Visible);
        Assert.Equal(new[] { 0, 2, 1 }, new[] { gv.Columns["a"].DisplayIndex, gv.Columns["b"].DisplayIndex, gv.Columns["c"].DisplayIndex });
        Assert.Equal(60, gv.Columns["b"].Width);
        Assert.Equal("0.000", gv.Columns["b"].DefaultCellStyle.Format);

        List<gvColumnItem> dft = gv.Tag as List<gvColumnItem>;
        // The right alignment was recorded as StringAlignment.Far.
        Assert.Equal(StringAlignment.Far, dft[1].align);
        // Applying the stored defaults undoes every change made in the dialog.
        Gbl.gvApplyCI(gv, dft);
        Assert.True(gv.Columns["a"].Visible);
        Assert.Equal(new[] { 0, 1, 2 }, new[] { gv.Columns["a"].DisplayIndex, gv.Columns["b"].DisplayIndex, gv.Columns["c"].DisplayIndex });
        Assert.Equal(100, gv.Columns["b"].Width);
        Assert.Equal("0.00", gv.Columns["b"].DefaultCellStyle.Format);
    }

    [Fact]
    public void InstallationCheckFindsChangedAndLostFiles()
    {
        string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
        Directory.CreateDirectory(dir);
        try
        {
            string a = Path.Combine(dir, "a.dll"), b = Path.Combine(dir, "b.dll"), c = Path.Combine(dir, "c.dll");
            File.WriteAllText(a, "aaa");
            File.WriteAllText(b, "bbb");
            File.WriteAllText(c, "ccc");
            Md5 md5 = new Md5();
            // The checksum list is built over the folder; no file name is passed in the string
            // array.
            md5.Create(dir, new string[0], new BackgroundWorker());
            string chk = Path.Combine(dir, "IQ.chk");
            // gbl.Save writes the list through md5.Save into IQ.chk.
            Assert.True(gbl.Save(md5.Save, chk));

            // One character of b changes and c disappears.
            File.WriteAllText(b, "bbB");
            File.Delete(c);
            Md5 certificate = new Md5();
            Assert.True(gbl.Load(certificate.Load, chk));
            Assert.Equal(md5.dateCreate, certificate.dateCreate);
            // Items are made for the two files that still exist and checked against the loaded
            // list.
            MdItem ia = Md5.NewItem(new FileInfo(a)), ib = Md5.NewItem(new FileInfo(b));
            ia.Check(certificate);
            ib.Check(certificate);
            Assert.True(ia.good);
            Assert.False(ib.good);
            Assert.Equal(Txts.Help.Failed, ib.status);
            // c.dll, which no file was checked against, is the only entry left not good; b's entry
            // is not among them even though ib failed.
            Assert.Equal(new[] { "c.dll" }, certificate.items.FindAll(it => !it.good).ConvertAll(it => it.name));
        }
        finally { Directory.Delete(dir, true); }
    }

    [Fact]
    public void PathRulesOfTheSaveFolders()
    {
        // Null means no invalid character; the drive colon, the backslashes, % and spaces all
        // pass.
        Assert.Null(Gbl.InvalidPathChars("D:\\Data\\%M %D\\"));
        // Each invalid character is returned once, in the order it first appears.
        Assert.Equal("<|", Gbl.InvalidPathChars("a<b|c<"));
        DateTime now = DateTime.Now;
        // %Y, %M and %D become today's date parts, and %C becomes the counter 7 padded to four
        // digits.
        Assert.Equal("Data\\" + now.ToString("yyyy") + "-" + now.ToString("MM") + "-" + now.ToString("dd") + "\\0007",
            Gbl.ParseFmt("Data\\%Y-%M-%D\\%C", 7));
    }

    [Fact]
    public void CombinedImageLaysTheSecondOverTheFirst()
    {
        // b is left blank except for one blue pixel at (3,3).
        Bitmap a = new Bitmap(32, 32), b = new Bitmap(16, 16);
        using (Graphics g = Graphics.FromImage(a)) g.Clear(Color.Red);
        b.SetPixel(3, 3, Color.Blue);
        Bitmap c = (Bitmap)Imgs.Combine(a, b);
        Assert.Equal(a.Size, c.Size);
        Assert.Equal(Color.Blue.ToArgb(), c.GetPixel(3, 3).ToArgb());
        // At (20,20), outside b's 16 by 16 area, a's red remains.
        Assert.Equal(Color.Red.ToArgb(), c.GetPixel(20, 20).ToArgb());
        // The icon made from the 32 by 32 result is 32 wide.
        Assert.Equal(32, Imgs.GetIcon(c).Width);
    }

    [Fact]
    public void SoftwareLabelIsValidOnlyOnItsStripOfItsForm()
    {
        Form form = new Form();
        ToolStrip strip = new ToolStrip(), other = new ToolStrip();
        form.Controls.Add(strip);
        MyToolLabel label = new MyToolLabel();
        strip.Items.Add(label);
        // Valid only for this form together with this strip: another form fails, and so does the
        // same form once the label has been added to another strip.
        Assert.True(label.IsValid(form, strip));
        Assert.False(label.IsValid(new Form(), strip));
        other.Items.Add(label);
        Assert.False(label.IsValid(form, strip));
    }
}
