/*
 * Each test points the globals' exe, download, backup and controller folders at a fresh temp
 * folder holding a Request.xml for version 1.4. Web requests go through a proxy on a closed port,
 * so no request succeeds unless Serve starts an HttpListener and points the proxy at it. Message
 * boxes block the test thread in their own message loop, so Answer answers them from a WinForms
 * timer in the queued order, records their text, and presses Update on frmUpdate. Dispose puts
 * back the globals, the proxy and the exe config, then deletes the folder.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Ionic.Zip;
using Xunit;
using ZenvaTia;
using ZenvaTia.Data;
using ZenvaTia.Forms;

// These tests answer every message box in the process and DownloadPackage ends in Application.Exit:
// they run alone.
[CollectionDefinition("Update", DisableParallelization = true)]
public class UpdateCollection { }

/// <summary>
/// About and updates: the version list, the update-check setting, the check and the package install,
/// each in a folder of its own standing for the exe's folder.
/// </summary>
[Collection("Update")]
public class UpdateTests : IDisposable
{
    /// <summary>
    /// The trailing '/' lets the paths below be built by plain concatenation, as in dir +
    /// "downloads".
    /// </summary>
    readonly string dir = Path.Combine(Path.GetTempPath(), "UpdateTests-" + Guid.NewGuid().ToString("N")) + "/";
    /// <summary>
    /// Dispose restores these in the same order they are read here.
    /// </summary>
    readonly string[] kept;
    readonly bool keptCheck;
    readonly IWebProxy keptProxy = WebRequest.DefaultWebProxy;
    /// <summary>
    /// The config of the running test host, which UseProgramConfig replaces for a test and Dispose
    /// restores.
    /// </summary>
    readonly string config = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None).FilePath;
    readonly List<string> shown = new List<string>();
    string updateText;
    /// <summary>
    /// Set once a test has put the program's config in place, so Dispose deletes it when no earlier
    /// copy was kept.
    /// </summary>
    bool usedConfig;
    System.Windows.Forms.Timer timer;
    HttpListener listener;

    public UpdateTests()
    {
        globals g = globals.All;
        kept = new[] { g._exePath, g._downloadDir, g._backupDir, g._controllerDir, g._loc_version };
        keptCheck = g._checkUpdate;
        g._exePath = dir;
        g._downloadDir = dir + "downloads";
        g._backupDir = dir + "backups";
        g._controllerDir = dir + "controllers";
        Directory.CreateDirectory(g._downloadDir);
        Directory.CreateDirectory(g._backupDir);
        // The first row gives the local version, 1.4, which CheckAnswersOff asserts. The next two
        // are the rows the About grid lists.
        File.WriteAllText(dir + "Request.xml", List(new[] { "1.4", "", "", "" },
            new[] { "1.4", "", "http://www.vendor.example/bugtracker/1.4", "Changes of 1.4" },
            new[] { "1.3", "", "http://www.vendor.example/bugtracker/1.3", "Changes of 1.3" }));
        // No update server unless a test serves one: the proxy is a closed port.
        WebRequest.DefaultWebProxy = new WebProxy("http://127.0.0.1:1");
    }

    public void Dispose()
    {
        globals g = globals.All;
        g._exePath = kept[0]; g._downloadDir = kept[1]; g._backupDir = kept[2]; g._controllerDir = kept[3]; g._loc_version = kept[4];
        g._checkUpdate = keptCheck;
        WebRequest.DefaultWebProxy = keptProxy;
        if (timer != null) timer.Dispose();
        if (listener != null) listener.Close();
        // A kept copy means a config existed before, so it is put back. Otherwise a config this
        // test placed is deleted.
        if (File.Exists(config + ".kept")) { File.Copy(config + ".kept", config, true); File.Delete(config + ".kept"); }
        else if (usedConfig) File.Delete(config);
        Directory.Delete(dir, true);
    }

    // An update list in Request.xml's form; each row: version, package, bugtracker, changes.
    static string List(params string[][] rows)
    {
        StringBuilder sb = new StringBuilder("<?xml version=\"1.0\" encoding=\"utf-8\"?><Request>");
        for (int i = 0; i < rows.Length; i++)
            sb.AppendFormat("<Info><ID>{0}</ID><Version>{1}</Version><VersionDescription>What {1} brings.</VersionDescription>" +
                "<Package>{2}</Package><bugtracker>{3}</bugtracker><changes>{4}</changes></Info>", i, rows[i][0], rows[i][1], rows[i][2], rows[i][3]);
        return sb + "</Request>";
    }

    // A zip archive of the given entries: name, text, name, text...
    static byte[] Zip(params string[] entries)
    {
        using (ZipFile zip = new ZipFile())
        using (MemoryStream ms = new MemoryStream())
        {
            // Entries go in name/text pairs, so an odd count runs past the end of the array.
            for (int i = 0; i < entries.Length; i += 2)
                zip.AddEntry(entries[i], entries[i + 1]);
            zip.Save(ms);
            return ms.ToArray();
        }
    }

    // The update server: an HttpListener the program reaches as its proxy (as with http_proxy),
    // answering each file name it is asked with its bytes.
    void Serve(Dictionary<string, byte[]> files)
    {
        // Binding port 0 lets the system choose a free port. It is stopped at once so the
        // HttpListener can take the same port.
        TcpListener free = new TcpListener(IPAddress.Loopback, 0);
        free.Start();
        int port = ((IPEndPoint)free.LocalEndpoint).Port;
        free.Stop();
        listener = new HttpListener();
        // '+' accepts any host name, since proxied requests carry the original host in their URL.
        listener.Prefixes.Add("http://+:" + port + "/");
        listener.Start();
        new Thread(() =>
        {
            try
            {
                while (true)
                {
                    HttpListenerContext c = listener.GetContext();
                    byte[] body;
                    // Only the last path segment is looked up, so a package URL ending in
                    // ZenvaTia_1.5.zip is served from that key whatever its host.
                    if (files.TryGetValue(Path.GetFileName(c.Request.Url.AbsolutePath), out body))
                    {
                        c.Response.ContentLength64 = body.Length;
                        c.Response.OutputStream.Write(body, 0, body.Length);
                    }
                    else
                        c.Response.StatusCode = 404;
                    c.Response.Close();
                }
            }
            catch (Exception) { }
        }) { IsBackground = true }.Start();
        WebRequest.DefaultWebProxy = new WebProxy("http://127.0.0.1:" + port);
    }

    // Answers, in order, the message boxes the code shows (their texts go to shown), and presses
    // Update on frmUpdate after noting what it tells.
    void Answer(params DialogResult[] answers)
    {
        Queue<DialogResult> queue = new Queue<DialogResult>(answers);
        timer = new System.Windows.Forms.Timer();
        // Ticks run on the UI thread every 50 ms, including while a modal box is running its own
        // loop.
        timer.Interval = 50;
        timer.Tick += delegate
        {
            foreach (Form f in Application.OpenForms.Cast<Form>().ToArray())
            {
                // Message boxes are found by type name and their text is read from a private field
                // of that form. DialogResult.None marks a box that is still waiting.
                if (f.GetType().Name == "MessageBoxForm" && f.Visible && f.DialogResult == DialogResult.None)
                {
                    shown.Add((string)f.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(f));
                    // Dequeue throws if more boxes appear than answers were queued.
                    DialogResult answer = queue.Dequeue();
                    // The button is chosen by matching its caption to the result's name, such as
                    // "Yes", "No" or "OK".
                    f.Controls.OfType<Button>().First(b => b.Text == answer.ToString()).PerformClick();
                }
                else if (f is frmUpdate && updateText == null)
                {
                    updateText = f.Controls.OfType<TextBox>().First().Text;
                    Button update = f.Controls.OfType<Button>().First(b => b.Text == "Update");
                    f.BeginInvoke((Action)update.PerformClick);
                }
            }
        };
        timer.Start();
    }

    static T Find<T>(Form f, string name) where T : Control
    {
        // Searches child controls recursively and takes the first match.
        return (T)f.Controls.Find(name, true)[0];
    }

    frmAbout OpenAbout()
    {
        // With the check off, InitInfo reads only the local Request.xml before the About form
        // loads its list.
        globals.All._checkUpdate = false;
        globals.All.InitInfo();
        frmAbout about = new frmAbout();
        about.Show();
        return about;
    }

    // The exe's config in the runner's place, as OpenExeConfiguration finds it (kept and put back).
    void UseProgramConfig()
    {
        if (File.Exists(config)) File.Copy(config, config + ".kept", true);
        // Copies the program's config from the test output folder over the runner's config.
        File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ZenvaTia.exe.config"), config, true);
        usedConfig = true;
    }

    // A restart: InitAll in a fresh AppDomain whose exe config is that file (Mono's
    // ConfigurationManager does not read it again in this one).
    bool CheckAfterRestart()
    {
        AppDomainSetup setup = new AppDomainSetup();
        setup.ApplicationBase = AppDomain.CurrentDomain.BaseDirectory;
        // The new domain reads this file as its exe config at start-up, which is what a restart
        // does.
        setup.ConfigurationFile = config;
        AppDomain d = AppDomain.CreateDomain("restart", null, setup);
        try
        {
            d.SetData("dir", dir);
            // The callback is static, so nothing from the test instance crosses into the other
            // domain; dir and the result pass through SetData and GetData.
            d.DoCallBack(Restart);
            return (bool)d.GetData("check");
        }
        finally { AppDomain.Unload(d); }
    }

    static void Restart()
    {
        globals g = globals.All;
        string dir = (string)AppDomain.CurrentDomain.GetData("dir");
        g._exePath = dir; g._downloadDir = dir + "downloads"; g._backupDir = dir + "backups"; g._controllerDir = dir + "controllers";
        // Same folders and closed proxy as the constructor, so InitAll in the new domain cannot
        // reach a network.
        WebRequest.DefaultWebProxy = new WebProxy("http://127.0.0.1:1");
        g.InitAll();
        AppDomain.CurrentDomain.SetData("check", g._checkUpdate);
    }

    [Fact]
    public void AboutListsVersionsFromRequestXmlAndShowsChangesOfSelectedRow()
    {
        using (frmAbout about = OpenAbout())
        {
            DataGridView grid = Find<DataGridView>(about, "dgvChanges");
            // The first Request.xml row is not listed; the grid shows only the two version rows.
            Assert.Equal(new[] { "1.4", "1.3" }, grid.Rows.Cast<DataGridViewRow>().Select(r => r.Cells[0].Value));
            Assert.Equal("http://www.vendor.example/bugtracker/1.3", grid.Rows[1].Cells[1].Value);
            // Selecting a row fills txtChange with that row's changes.
            grid.Rows[1].Selected = true;
            Assert.Equal("Changes of 1.3", Find<TextBox>(about, "txtChange").Text);
        }
    }

    [Fact]
    public void LinkCellOpensItsLink()
    {
        // A link the system can open here: a script that notes it ran.
        File.WriteAllText(dir + "open.sh", "#!/bin/sh\ntouch " + dir + "opened\n");
        // Made executable so that opening the link runs the script.
        System.Diagnostics.Process.Start("chmod", "+x " + dir + "open.sh").WaitForExit();
        File.WriteAllText(dir + "Request.xml", List(new[] { "1.4", "", "", "" }, new[] { "1.4", "", dir + "open.sh", "" }));
        using (frmAbout about = OpenAbout())
        {
            DataGridView grid = Find<DataGridView>(about, "dgvChanges");
            // An OK answer is queued in case an error box appears; the empty shown list then
            // proves none did.
            Answer(DialogResult.OK);
            // Column 1 of row 0 is the link cell holding the script path.
            typeof(DataGridView).GetMethod("OnCellContentClick", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(grid, new object[] { new DataGridViewCellEventArgs(1, 0) });
            // Waits up to 5 s for the started process to create the marker file.
            for (int i = 0; i < 50 && !File.Exists(dir + "opened"); i++) Thread.Sleep(100);
            Assert.True(File.Exists(dir + "opened"));
            Assert.Empty(shown);
        }
    }

    [Fact]
    public void UpdateButtonSwitchesTheCheckInTheExeConfigAndItSurvivesARestart()
    {
        UseProgramConfig();
        // A config without the key yet: the first switch adds it, the second changes it.
        File.WriteAllText(config, File.ReadAllText(config).Replace("<add key=\"checkupdate\" value=\"True\" />", ""));
        using (frmAbout about = OpenAbout())
        {
            Button button = Find<Button>(about, "btnUpdate");
            globals.All._checkUpdate = true;
            // Answers in order: yes to turning off, yes to turning on, no to checking now.
            Answer(DialogResult.Yes, DialogResult.Yes, DialogResult.No);
            button.PerformClick();                       // off? yes
            Assert.False(globals.All._checkUpdate);
            Assert.Equal(gls.str_db_update, button.Text);
            Assert.Contains("key=\"checkupdate\" value=\"False\"", File.ReadAllText(config));
            // A fresh domain reading the same config starts with the check off, so the setting
            // persists.
            Assert.False(CheckAfterRestart());

            button.PerformClick();                       // on? yes, check now? no
            Assert.True(globals.All._checkUpdate);
            Assert.Equal(gls.str_db_updated, button.Text);
            Assert.Contains("key=\"checkupdate\" value=\"True\"", File.ReadAllText(config));
            Assert.True(CheckAfterRestart());
            Assert.Equal(new[] { gls.msg_db_check_off, gls.msg_db_check_on, gls.msg_db_update }, shown);
        }
    }

    [Fact]
    public void CheckNowRunsTheCheckAndShowsItsAnswer()
    {
        UseProgramConfig();
        using (frmAbout about = OpenAbout())
        {
            globals.All._checkUpdate = true;
            // Answers: no to turning the check off, yes to checking now, OK on the result box.
            Answer(DialogResult.No, DialogResult.Yes, DialogResult.OK);
            Find<Button>(about, "btnUpdate").PerformClick();
            // No server here: the check fails quietly and says so.
            Assert.Equal(new[] { gls.msg_db_check_off, gls.msg_db_update, "请求更新数据失败。" }, shown);
            Assert.True(globals.All._checkUpdate);
        }
    }

    [Fact]
    public void NewerVersionOpensUpdateWhichDownloadsUnzipsBacksUpAndInstalls()
    {
        // The first row names the package to fetch; the second row carries the changes of 1.5.
        string newList = List(new[] { "1.5", "http://updates.example/pkg/ZenvaTia_1.5.zip", "", "" }, new[] { "1.5", "", "", "Changes of 1.5" });
        Serve(new Dictionary<string, byte[]> {
            { "Request.xml", Encoding.UTF8.GetBytes(newList) },
            { "ZenvaTia_1.5.zip", Zip("Request.xml", newList, "lang/de.txt", "neu") } });
        Directory.CreateDirectory(dir + "lang");
        File.WriteAllText(dir + "lang/old.txt", "old");
        // Kept to compare with the copy the install leaves under backups/1.4.
        string oldList = File.ReadAllText(dir + "Request.xml");
        globals.All._checkUpdate = true;
        // Only one OK is queued, for the success box; frmUpdate is handled by the Update press in
        // Answer.
        Answer(DialogResult.OK);

        // The whole update runs inside this InitInfo call, because the timer presses Update while
        // the code waits in its dialog.
        Assert.Equal("已经请求最新版本数据。", globals.All.InitInfo());

        // The text frmUpdate showed includes the new version's description.
        Assert.Contains("What 1.5 brings.", updateText);
        Assert.Equal(new[] { "已经成功更新数据。" }, shown);
        Assert.Equal(newList, File.ReadAllText(dir + "Request.xml"));
        Assert.Equal("neu", File.ReadAllText(dir + "lang/de.txt"));
        Assert.Equal(oldList, File.ReadAllText(dir + "backups/1.4/Request.xml"));
        Assert.True(File.Exists(dir + "backups/1.4/lang/old.txt"));
        // The download folder is empty once the install is done.
        Assert.Empty(Directory.GetFileSystemEntries(dir + "downloads"));
    }

    [Fact]
    public void UnzipRefusesAnArchiveWithAnEntryOutsideTheFolderAndWritesNothing()
    {
        // The second entry's name climbs out of the target folder.
        File.WriteAllBytes(dir + "bad.zip", Zip("good.txt", "good", "../evil.txt", "evil"));
        Assert.False(ReadZip.Unzip(dir + "bad.zip", dir + "out"));
        Assert.False(File.Exists(dir + "evil.txt"));
        // Refused as a whole: not even the good entry is written before the archive is rejected.
        Assert.False(File.Exists(dir + "out/good.txt"));
        // A missing archive also gives false rather than an exception.
        Assert.False(ReadZip.Unzip(dir + "missing.zip", dir + "out"));
    }

    [Fact]
    public void CheckAnswersOffAndUpToDateWithoutDialog()
    {
        globals g = globals.All;
        g._checkUpdate = false;
        // With the check off, the version and info rows come only from the local Request.xml.
        Assert.Equal("检查更新已被用户禁用。", g.InitInfo());
        Assert.Equal("1.4", g._loc_version);
        Assert.Equal(2, g.Info.Rows.Count);

        g._checkUpdate = true;
        Serve(new Dictionary<string, byte[]> { { "Request.xml", Encoding.UTF8.GetBytes(List(new[] { "1.4", "", "", "" })) } });
        // The server offers the same 1.4, so the answer is that no update is needed and no dialog
        // opens.
        Assert.Equal("1.4已经是最新版本，无需更新。", g.InitInfo());
    }
}
