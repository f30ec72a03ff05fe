/*
 * Each test runs the Python backup server script as a child process with key k1 and a fresh
 * temporary root, and takes the server's address from the first line it prints. The tests then set
 * the backup forms' and controls' private fields and call their handlers through reflection. Files
 * are saved locally as chromatograms, and the results of uploads, verifies, downloads and deletes
 * are checked in two places: the forms' grids and labels, and the server's root folder on disk.
 * The constructor puts an administrator at the front of Gbl.users, and Dispose restores the saved
 * list, stops the server and removes both temporary folders.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Common.Data;
using Common.UserMgr;
using Xunit;

/// <summary>
/// The backup jobs against the stand-in stubs/backupserver, each test starting its own on a free port:
/// U2000on's Backup window (test, auto backup), Quavivan's View Original and Check Backup, through their
/// own handlers. Workers report through the test thread's context, pumped while waiting.
/// </summary>
[Collection("Gbl")]
public class BackupTests : IDisposable
{
    /// <summary>
    /// CodeBase is a URI, so it goes through Uri.LocalPath to become a file path; the stub script
    /// is then found two folders above the assembly's folder.
    /// </summary>
    static readonly string Root = Path.GetFullPath(Path.Combine(Path.GetDirectoryName(new Uri(typeof(BackupTests).Assembly.CodeBase).LocalPath), "..", ".."));
    /// <summary>
    /// The server's root, passed as --root; only the local folder is created here. The "N" format
    /// gives 32 hex digits with no hyphens, so every test instance gets its own folders.
    /// </summary>
    readonly string store = Path.Combine(Path.GetTempPath(), "bks" + Guid.NewGuid().ToString("N"));
    readonly string local = Path.Combine(Path.GetTempPath(), "bkl" + Guid.NewGuid().ToString("N"));
    /// <summary>
    /// Open loads files as this user, and the constructor inserts it first into Gbl.users.
    /// </summary>
    readonly User admin = new User { name = "admin", rank = -1 };
    /// <summary>
    /// Field initializers run before the constructor body, so this copy holds the list as it was
    /// before the administrator is inserted, and Dispose restores from it.
    /// </summary>
    readonly System.Collections.Generic.List<User> users = new System.Collections.Generic.List<User>(Common.Gbl.users);
    readonly PluginTests.Pump pump = new PluginTests.Pump();
    Process server;
    string target;

    /// <summary>
    /// The local folder must exist before Nch saves into it, and the server is started last, once
    /// the users are in place.
    /// </summary>
    public BackupTests()
    {
        Directory.CreateDirectory(local);
        // The loader BackupFm's queue reads with.
        Common.Gbl.users.Insert(0, admin);
        StartServer();
    }

    public void Dispose()
    {
        // The server is stopped before its root is deleted; StopServer returns early if a test
        // already stopped it.
        StopServer();
        // The list is cleared and refilled rather than replaced, so code holding Gbl.users keeps
        // the same instance.
        Common.Gbl.users.Clear();
        Common.Gbl.users.AddRange(users);
        Directory.Delete(store, true);
        Directory.Delete(local, true);
        pump.Dispose();
    }

    void StartServer()
    {
        // Port 0 lets the system choose a free port, which the server then reports on its first
        // output line.
        ProcessStartInfo psi = new ProcessStartInfo("python3", "\"" + Path.Combine(Root, "stubs", "backupserver", "backupserver.py") +
            "\" --port 0 --key k1 --root \"" + store + "\"");
        // Standard output can only be redirected with UseShellExecute off.
        psi.UseShellExecute = false;
        psi.RedirectStandardOutput = true;
        server = Process.Start(psi);
        // "listening on 127.0.0.1:PORT"
        target = server.StandardOutput.ReadLine().Split(' ').Last();
    }

    void StopServer()
    {
        // Tests may stop the server themselves, so a second call from Dispose does nothing.
        if (server.HasExited) return;
        server.Kill();
        server.WaitForExit();
    }

    static T Get<T>(object o, string name)
    {
        // Both public and non-public instance fields are found. An unknown name makes GetField
        // return null, and GetValue then throws instead of returning a default.
        return (T)o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).GetValue(o);
    }

    void Call(object o, string name, params object[] args)
    {
        // A new control installs Mono's WinForms context, whose posts go to the thread that first made one.
        System.Threading.SynchronizationContext.SetSynchronizationContext(pump);
        // Only non-public instance methods are looked up. An exception thrown by the handler comes
        // back wrapped in a TargetInvocationException.
        o.GetType().GetMethod(name, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(o, args);
    }

    /// <summary>
    /// The two arguments fill a WinForms handler's sender and EventArgs parameters.
    /// </summary>
    void Click(object o, string handler) { Call(o, handler, null, EventArgs.Empty); }

    /// <summary>
    /// The test fails if the condition is still false after 20000 ms of pumping.
    /// </summary>
    void Until(Func<bool> done) { Assert.True(pump.Until(done, 20000)); }

    /// <summary>The stored files, as folder/name.</summary>
    string[] Stored()
    {
        // Each path is cut past the root and its separator, so the results read like
        // "lab/day1/s1.NCH". A file named ".key" at the root is left out.
        return Directory.GetFiles(store, "*", SearchOption.AllDirectories).Select(f => f.Substring(store.Length + 1))
            .Where(f => f != ".key").OrderBy(f => f).ToArray();
    }

    /// <summary>Saves a chromatogram as the acquisition does, stamped as this software's own or not.</summary>
    string Nch(string name, bool own)
    {
        U20 u = new U20();
        // There are 100 samples of sin(i/10) plus the name's length, so names of different lengths
        // give different data: "s1" adds 2 and "s22" adds 3.
        u.ordinate_values.AddRange(Enumerable.Range(0, 100).Select(i => (float)Math.Sin(i / 10.0) + name.Length));
        u.path = local;
        u.name = name;
        // Only stamped files count as this software's own; the auto backup skips the others.
        if (own) u.SetMake();
        Assert.True(u.Save());
        return Path.Combine(local, name + ".NCH");
    }

    U20 Open(string file)
    {
        U20 u = new U20();
        Assert.True(u.Load(admin, file));
        return u;
    }

    [Fact]
    public void BackupFm_AutoBackup_UploadsAndMarksTheQueuedFiles_SkipsOthers_KeepsThemOnFailure()
    {
        // The unstamped file sits between the two stamped ones, so the skip happens in the middle
        // of the queue.
        string s1 = Nch("s1", true), other = Nch("other", false), s2 = Nch("s2", true);
        // Kept to prove that the refused run leaves s1 byte for byte as it was.
        byte[] before = File.ReadAllBytes(s1);
        U2000on.BackupFm fm = new U2000on.BackupFm();
        Get<TextBox>(fm, "tbTarget").Text = target;
        Get<TextBox>(fm, "tbFolder").Text = "lab/day1";
        // The server was started with k1, so this first key is refused.
        Get<TextBox>(fm, "tbKey").Text = "k2";
        BackgroundWorker bgw = Get<BackgroundWorker>(fm, "bgw");
        DataGridView gv = Get<DataGridView>(fm, "gv");
        fm.Append(s1);
        fm.Append(other);
        fm.Append(s2);
        Action run = () =>
        {
            // Checking the box and calling its click handler starts the worker. The wait ends only
            // when the worker is idle and no row is current.
            fm.cbAutoBackup.Checked = true;
            Click(fm, "cbAutoBackup_Click");
            Until(() => !bgw.IsBusy && Get<DataGridViewRow>(fm, "Current") == null);
        };
        // A refused upload leaves the file as it was and the worker stopped, its row to go again.
        run();
        // The status names the first queued file, followed by the failure text; backslashes are
        // turned into slashes before the comparison.
        Assert.StartsWith(s1 + " " + Common.Txts.Help.Failed, Get<Label>(fm, "lbStatus").Text.Replace('\\', '/'));
        Assert.Equal(before, File.ReadAllBytes(s1));
        Assert.Empty(Stored());
        // Auto backup is switched off before the key is corrected, so the next run starts from an
        // unchecked box.
        fm.cbAutoBackup.Checked = false;
        Click(fm, "cbAutoBackup_Click");
        Get<TextBox>(fm, "tbKey").Text = "k1";
        run();
        // Cell 2 of each row holds that row's outcome. The middle, unstamped file is marked as not
        // this software's own and is not uploaded.
        Assert.Equal(new[] { Common.Txts.Backup.FileBackuped, Common.Txts.Backup.FileIsnotMy, Common.Txts.Backup.FileBackuped },
            gv.Rows.Cast<DataGridViewRow>().Select(r => r.Cells[2].Value));
        Assert.Equal(new[] { "lab/day1/s1.NCH", "lab/day1/s2.NCH" }, Stored());
        // The copy is the file, marked with where it went, and not counted as modified.
        Assert.Equal(File.ReadAllBytes(s2), File.ReadAllBytes(Path.Combine(store, "lab/day1/s2.NCH")));
        U20 u = Open(s1);
        // The target is stored as an http URL with a trailing slash, followed by the folder and
        // the file name as typed.
        Assert.Equal(new[] { "http://" + target + "/", "lab/day1", "s1.NCH" }, new[] { u.BackupTarget, u.BackupFolder, u.BackupName });
        Assert.True(u.Backuped);
        Assert.False(u.Modified);
    }

    [Fact]
    public void CheckBackup_VerifiesTheOpenedFileAgainstTheServerCopy_DownloadsIt_DeletesIt()
    {
        string s1 = Nch("s1", true);
        // The upload is made straight through U20, without the form, into folder "lab" with the
        // right key.
        Open(s1).BackupUpload(target, "lab", "k1");
        string copy = Path.Combine(store, "lab", "s1.NCH");
        U20 u = Open(s1);
        int shown = 0;
        // Each Set callback adds one to shown. Six operations run below, which gives the final
        // check of at least 6.
        u.Set(x => shown++);
        Quavivan.BackupUC uc = new Quavivan.BackupUC();
        uc.ShowBackupInfo(u);
        // ShowBackupInfo fills the three boxes from the marks the upload left in the file.
        Assert.Equal("http://" + target + "/|lab|s1.NCH", string.Join("|", new[] { "tbbkTarget", "tbbkFolder", "tbbkName" }.Select(t => Get<TextBox>(uc, t).Text)));
        Func<string, Func<string>, string> run = (handler, status) =>
        {
            // The three results are cleared first, so the wait that follows sees this run's result
            // and not the previous one.
            u.BackupVerify = u.BackupGetFile = u.BackupDelete = "";
            Click(uc, handler);
            Until(() => status() != "");
            return status();
        };
        Assert.Equal(Common.Txts.Help.Success, run("btnbkVerify_Click", () => u.BackupVerify));
        // Another copy at the server: verify fails, and the download takes the copy back into the file's place.
        File.WriteAllBytes(copy, File.ReadAllBytes(Nch("s22", true)));
        // s22's samples are offset by 3 rather than 2, so the server copy no longer matches the
        // local file.
        Assert.Equal(Common.Txts.Help.Failed, run("btnbkVerify_Click", () => u.BackupVerify));
        Assert.Equal(Common.Txts.Backup.FileModified, u.BackupInfo);
        Assert.Equal(Common.Txts.Help.Success, run("btnbkDownload_Click", () => u.BackupGetFile));
        // After the download, the local file holds exactly the server's bytes.
        Assert.Equal(File.ReadAllBytes(copy), File.ReadAllBytes(s1));
        uc.ShowBackupStatus(u);
        // ShowBackupStatus shows the finished download as 100 and names the local file.
        Assert.Equal(100, Get<ProgressBar>(uc, "pbbkGet").Value);
        Assert.Equal(s1, Get<Label>(uc, "lbbkInfo").Text.Replace('\\', '/'));
        // The local file now equals the copy, so the verify passes again.
        Assert.Equal(Common.Txts.Help.Success, run("btnbkVerify_Click", () => u.BackupVerify));
        Assert.Equal(Common.Txts.Help.Success, run("btnbkDelete_Click", () => u.BackupDelete));
        Assert.Empty(Stored());
        // The copy is already gone, so the second delete fails and the server's 404 appears in
        // BackupInfo.
        Assert.Equal(Common.Txts.Help.Failed, run("btnbkDelete_Click", () => u.BackupDelete));
        Assert.Contains("404", u.BackupInfo);
        Assert.True(shown >= 6);
    }

    [Fact]
    public void BackupFm_Test_SucceedsWithTheKey_FailsWithAWrongKeyOrAStoppedServer()
    {
        U2000on.BackupFm fm = new U2000on.BackupFm();
        Get<TextBox>(fm, "tbTarget").Text = target;
        Get<TextBox>(fm, "tbFolder").Text = "lab";
        Button btnTest = Get<Button>(fm, "btnTest");
        // btnTest is disabled while a test runs, so the button becoming enabled again marks the
        // end of one run.
        Func<string, string> test = key =>
        {
            Get<TextBox>(fm, "tbKey").Text = key;
            Click(fm, "btnTest_Click");
            Until(() => btnTest.Enabled);
            return Get<Label>(fm, "lbTestV").Text;
        };
        Assert.Equal(Common.Txts.Help.Success, test("k1"));
        // A wrong key and an unreachable server both yield text that starts with the failure word.
        Assert.StartsWith(Common.Txts.Help.Failed, test("k2"));
        StopServer();
        Assert.StartsWith(Common.Txts.Help.Failed, test("k1"));
        // No folder, no test.
        Get<TextBox>(fm, "tbFolder").Text = "";
        // The empty-folder check is read without waiting, so it is made on this thread before any
        // request.
        Click(fm, "btnTest_Click");
        Assert.Equal(Common.Txts.Backup.FolderNull, Get<Label>(fm, "lbStatus").Text);
    }

    [Fact]
    public void ViewOriginal_ListsByFolderDatesFilter_Downloads_Deletes_ModifiesKey()
    {
        // Each file's content is its own relative path, so a downloaded file shows where it came
        // from.
        foreach (string f in new[] { "lab/a.NCH", "lab/b.txt", "lab/sub/c.nch", "lab/old.NCH", "other/d.NCH" })
        {
            Directory.CreateDirectory(Path.GetDirectoryName(Path.Combine(store, f)));
            File.WriteAllText(Path.Combine(store, f), f);
        }
        // Forty days back puts this file outside the first 7-day range but inside the later 50-day
        // one.
        File.SetLastWriteTime(Path.Combine(store, "lab/old.NCH"), DateTime.Today.AddDays(-40));
        bool super = Common.Gbl.SUPER;
        // SUPER is raised only while the control is being built and is restored right after.
        Common.Gbl.SUPER = true;
        Quavivan.ViewOriginalUC uc = new Quavivan.ViewOriginalUC();
        Common.Gbl.SUPER = super;
        DataGridView gv = Get<DataGridView>(uc, "gvFiles");
        uc.cbTarget.Text = target;
        uc.cbFolder.Text = "lab";
        uc.cbFilter.Text = "*.nch";
        uc.dtpDateFrom.Value = DateTime.Today.AddDays(-7);
        uc.dtpDateTo.Value = DateTime.Today;
        Get<TextBox>(uc, "tbKey").Text = "k1";
        // Each row becomes target|folder|name|D, where D marks a row whose name cell carries a
        // Tag, as the sub-folder row does. Each query ends when cbFolder is enabled again.
        Func<string[]> query = () =>
        {
            Click(uc, "btnQuery_Click");
            Until(() => uc.cbFolder.Enabled);
            return gv.Rows.Cast<DataGridViewRow>().Select(r => string.Join("|", r.Cells[5].Value, r.Cells[4].Value, r.Cells[0].Value,
                r.Cells[0].Tag == null ? "" : "D")).ToArray();
        };
        // In the folder: the sub-folder and the file of the week that match the filter.
        Assert.Equal(new[] { target + "|lab|sub|D", target + "|lab|a.NCH|" }, query());
        // Only files are counted: the sub-folder row is not, and the "*.nch" filter admits a.NCH
        // but not b.txt.
        Assert.Equal(Common.Txts.Backup.File + ": 1", uc.lbStatus.Text);
        uc.cbIncludeSub.Checked = true;
        uc.dtpDateFrom.Value = DateTime.Today.AddDays(-50);
        // With sub-folders included, c.nch appears under lab/sub and no folder row is listed.
        // other/d.NCH lies outside "lab" and stays out.
        Assert.Equal(new[] { target + "|lab|a.NCH|", target + "|lab|old.NCH|", target + "|lab/sub|c.nch|" }, query());
        // Rooted and empty folders are refused before any query.
        uc.cbFolder.Text = "/lab";
        Click(uc, "btnQuery_Click");
        // The rooted folder is refused without a query, and the status shows why.
        Assert.Equal(Common.Txts.Backup.FolderRooted, uc.lbStatus.Text);
        uc.cbFolder.Text = "lab";
        // This restores the three-row list that the following steps index: a.NCH, old.NCH and
        // c.nch.
        query();

        // Download the checked files, and open them from the list.
        gv.Rows[0].Cells[2].Value = gv.Rows[2].Cells[2].Value = true;
        Click(uc, "btnDownload_Click");
        // With no download folder set, the click only asks for one.
        Assert.Equal(Common.Txts.Backup.SetDownFolder, uc.lbStatus.Text);
        uc.lbDownFolderV.Text = local;
        Click(uc, "btnDownload_Click");
        // The button's text returns to Download when the download finishes.
        Until(() => Get<Button>(uc, "btnDownload").Text == Common.Txts.Backup.Download);
        Assert.Equal(Common.Txts.Backup.Download + ": 2", uc.lbStatus.Text);
        // Cell 1 holds the downloaded name for the two checked rows and stays empty for old.NCH.
        Assert.Equal(new object[] { "a.NCH", null, "c.nch" }, gv.Rows.Cast<DataGridViewRow>().Select(r => r.Cells[1].Value));
        // c.nch is saved straight into the download folder, not into a sub folder.
        Assert.Equal("lab/sub/c.nch", File.ReadAllText(Path.Combine(local, "c.nch")));
        string[] opened = null;
        uc.OnOpenFile += files => opened = files;
        gv.Rows[0].Selected = gv.Rows[1].Selected = true;
        Click(uc, "miOpenFile_Click");
        // Rows 0 and 1 are selected, but only a.NCH was downloaded, so only its local path is
        // passed to OnOpenFile.
        Assert.Equal(new[] { Path.Combine(local, "a.NCH") }, opened.Select(f => f.Replace('\\', '/')));

        // Delete the files whose Delete button is marked (a second click unmarks).
        Call(uc, "gvFiles_CellClick", null, new DataGridViewCellEventArgs(3, 0));
        Call(uc, "gvFiles_CellClick", null, new DataGridViewCellEventArgs(3, 1));
        Call(uc, "gvFiles_CellClick", null, new DataGridViewCellEventArgs(3, 1));
        Click(uc, "btnDelete_Click");
        Assert.Equal(new[] { "lab/old.NCH", "lab/sub/c.nch" }, gv.Rows.Cast<DataGridViewRow>().Select(r => r.Cells[4].Value + "/" + r.Cells[0].Value));
        // Only a.NCH is removed from the store; the other files are untouched.
        Assert.Equal(new[] { "lab/b.txt", "lab/old.NCH", "lab/sub/c.nch", "other/d.NCH" }, Stored());

        // Modify the key: the repeat must match; then the old key is refused and the new one lists.
        Get<TextBox>(uc, "tbOldKey").Text = "k1";
        Get<TextBox>(uc, "tbNewKey").Text = "k2";
        Get<TextBox>(uc, "tbNewKey2").Text = "k3";
        Click(uc, "btnModify_Click");
        // The new key and its repeat differ, so nothing changes and k1 still lists both files.
        Assert.Equal(2, query().Length);
        Get<TextBox>(uc, "tbNewKey2").Text = "k2";
        Click(uc, "btnModify_Click");
        Assert.Equal(Common.Txts.Backup.ModifyKey + ": " + Common.Txts.Help.Success, uc.lbStatus.Text);
        // After the change, k1 is refused with 403 and the list comes back empty.
        Assert.Empty(query());
        Assert.Contains("403", uc.lbStatus.Text);
        Get<TextBox>(uc, "tbKey").Text = "k2";
        Assert.Equal(2, query().Length);
    }
}
