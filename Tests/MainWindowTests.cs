/*
 * Builds the real main window, loads a small saved controller through its private
 * LoadControllerFile, and then drives menus, keys, handlers and tree clicks through reflection.
 * Ctl reads private fields of the window, and Call invokes members by name. A single shared
 * WinForms timer, set up by WhenShown or by hand, answers dialogs from inside their modal loops.
 * Pump waits while processing window messages. Tick runs the window's nested TickHandler directly
 * with a chosen time. Dispose stops playback and marks the controller clean before the window is
 * disposed.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;
using ZenvaTia;
using ZenvaTia.Data;

// The main window as the program builds it (run under Xvfb): its jobs through the hooked controls and handlers.
public class MainWindowTests : IDisposable
{
    /// <summary>
    /// Public is included because some members reached by name, such as the tree's OnMouseDown, are
    /// not private fields of the window.
    /// </summary>
    const BindingFlags Any = BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance;
    // With the hidden-string stand-in the controllers menu reads the folder "5709" and the files "5723.altd".
    static readonly string MenuDir = Path.Combine(Environment.CurrentDirectory, "5709");
    /// <summary>
    /// Created on demand by SaveController; deleted in Dispose only if it exists.
    /// </summary>
    readonly string dir = Path.Combine(Path.GetTempPath(), "mwt-" + Guid.NewGuid().ToString("N"));
    frmMain form;
    /// <summary>
    /// Shared by every dialog-answering handler in a test; 100 ms gives a modal window time to
    /// appear.
    /// </summary>
    readonly Timer watch = new Timer { Interval = 100 };

    public MainWindowTests()
    {
        // MenuDir is removed after InitAll, so the window finds no controllers except the ones a
        // test places there.
        globals.All.InitAll();
        if (Directory.Exists(MenuDir)) Directory.Delete(MenuDir, true);
    }

    public void Dispose()
    {
        watch.Dispose();
        if (form != null && !form.IsDisposed)
        {
            // Playback is stopped and the controller marked clean before disposal, so closing does
            // not raise a save prompt with no one to answer it. The null check covers tests that
            // load nothing.
            form.StopSeq();
            Ctl<ZenvaTiaController>("_controller")?.SetClean();
            form.Dispose();
        }
        if (Directory.Exists(MenuDir)) Directory.Delete(MenuDir, true);
        if (Directory.Exists(dir)) Directory.Delete(dir, true);
    }

    T Ctl<T>(string name) => (T)typeof(frmMain).GetField(name, Any).GetValue(form);
    /// <summary>
    /// The overload is picked by the exact runtime types of the arguments, so no argument may be
    /// null; a.GetType() would throw.
    /// </summary>
    static object Call(object o, string name, params object[] args) =>
        o.GetType().GetMethod(name, Any, null, args.Select(a => a.GetType()).ToArray(), null).Invoke(o, args);
    SequencePlayerMain Player => Ctl<SequencePlayerMain>("_player");
    ZenvaTiaController Controller => Ctl<ZenvaTiaController>("_controller");

    static string SaveController(string path, string name)
    {
        ZenvaTiaController c = new ZenvaTiaController();
        c.InitNew(4);
        c.DisplayName = name;
        // A 5000 ms sequence leaves room for the 1000 ms and 2000 ms times used by the tick tests.
        c.Sequence.EndMS = 5000;
        Directory.CreateDirectory(Path.GetDirectoryName(path));
        c.FilePath = path;
        Assert.True(ZenvaTiaController.Save(c));
        return path;
    }

    void Open(string name = "Show")
    {
        form = new frmMain();
        form.Show();
        // The window is shown before the controller is loaded, and queued messages are processed
        // afterwards, so the panels reflect the loaded controller.
        Call(form, "LoadControllerFile", SaveController(Path.Combine(dir, name + ".altd"), name));
        Application.DoEvents();
    }

    /// <summary>
    /// Calls the key handler directly with the window as sender, with no message queue in between.
    /// </summary>
    void Key(string handler, Keys key) => Call(form, handler, form, new KeyEventArgs(key));

    // Acts on the first other window once it shows (from a timer inside its modal loop).
    void WhenShown(Action<Form> act)
    {
        // The handler stays attached after it stops the timer, so calling watch.Start again runs
        // it for the next dialog.
        watch.Tick += (s, e) =>
        {
            // Only a visible form other than the main window counts; until one appears, each tick
            // does nothing.
            Form f = Application.OpenForms.Cast<Form>().FirstOrDefault(x => !(x is frmMain) && x.Visible);
            if (f == null) return;
            watch.Stop();
            act(f);
        };
        watch.Start();
    }

    [Fact]
    public void Start_LoadsTheNewestControllerAndShowsEveryPanel()
    {
        SaveController(Path.Combine(MenuDir, "old", "5723.altd"), "Old");
        // "old" is set one day older, so the only thing that separates the two files is their
        // write time.
        File.SetLastWriteTime(Path.Combine(MenuDir, "old", "5723.altd"), DateTime.Now.AddDays(-1));
        SaveController(Path.Combine(MenuDir, "new", "5723.altd"), "New");
        form = new frmMain();
        form.Show();
        Application.DoEvents();

        // The newest file by write time is the one loaded at start-up.
        Assert.Equal("New", Controller.DisplayName);
        // Both controllers under MenuDir appear in the menu.
        Assert.Equal(2, Ctl<ToolStripMenuItem>("mnuControllers").DropDownItems.Count);
        Assert.Equal("New", Ctl<TreeView>("tvControllers").Nodes[0].Text);
        Assert.Same(Controller, Ctl<PropertyGrid>("ncProperties").SelectedObject);
        Control.ControlCollection panels = Ctl<TabPage>("tpController").Controls;
        Assert.Contains(Ctl<DataGridView>("dgvChannel"), panels.Cast<Control>());
        Assert.Contains(Ctl<ZenvaTia.Controls.MediaControl>("mcMedia"), panels.Cast<Control>());
        Assert.True(Ctl<TracksControl>("tcTimeline").Visible);
        Assert.True(form.KeyPreview);
    }

    [Fact]
    public void Stop_WithNothingLoaded_DoesNothing()
    {
        form = new frmMain();
        form.Show();
        // With no controller loaded, Stop and the R key must neither throw nor close the window.
        Ctl<ToolStripButton>("btnStop").PerformClick();
        Key("OnFormKeyDown", Keys.R);
        Assert.Null(Controller);
        Assert.False(form.IsDisposed);
    }

    [Fact]
    public void TreeSelection_SwitchesThePanel_AndAClickSelectsTheTab()
    {
        Open();
        TreeView tree = Ctl<TreeView>("tvControllers");
        TabControl tabs = Ctl<TabControl>("tabMain");
        // Another tab is selected first, so the mouse-down's switch back to the controller tab can
        // be seen.
        tabs.SelectedIndex = 1;
        // OnMouseDown is called by reflection with a left click at (5, 5), as a real click on the
        // tree would raise it.
        Call(tree, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0));
        Assert.Same(Ctl<TabPage>("tpController"), tabs.SelectedTab);

        // Child node 0 shows the channel grid, child node 1 the media panel, and the root node the
        // property grid; only one panel is visible at a time.
        tree.SelectedNode = tree.Nodes[0].Nodes[0];
        Assert.True(Ctl<DataGridView>("dgvChannel").Visible);
        tree.SelectedNode = tree.Nodes[0].Nodes[1];
        Assert.True(Ctl<ZenvaTia.Controls.MediaControl>("mcMedia").Visible);
        Assert.False(Ctl<DataGridView>("dgvChannel").Visible);
        tree.SelectedNode = tree.Nodes[0];
        Assert.True(Ctl<PropertyGrid>("ncProperties").Visible);
    }

    [Fact]
    public void NewController_TheDialogSavesItAndTheWindowShowsIt()
    {
        Open();
        // A random suffix keeps the folder clear of existing ones; it is deleted at the end.
        string name = "New " + Guid.NewGuid().ToString("N").Substring(0, 6);
        WhenShown(f =>
        {
            ((TextBox)f.GetType().GetField("txtFolderName", Any).GetValue(f)).Text = name;
            Call(f, "btnAddFolder_Click", f, EventArgs.Empty);
        });
        Ctl<ToolStripMenuItem>("mnuNew").PerformClick();

        Assert.Equal(name, Controller.DisplayName);
        Assert.True(File.Exists(Controller.FilePath));
        Assert.Equal(name, Ctl<TreeView>("tvControllers").Nodes[0].Text);
        Directory.Delete(Path.GetDirectoryName(Controller.FilePath), true);
    }

    [Fact]
    public void CopyCurrent_OpensTheDialogAsAClone()
    {
        Open("Haunt");
        string typed = null;
        // The dialog is closed without saving, after its proposed name has been read.
        WhenShown(f => { typed = ((TextBox)f.GetType().GetField("txtFolderName", Any).GetValue(f)).Text; f.Close(); });
        Ctl<ToolStripMenuItem>("mnuCopyCurrent").PerformClick();
        // The copy is offered as the current name plus " copy", and the window keeps showing the
        // original.
        Assert.Equal("Haunt copy", typed);
        Assert.Equal("Haunt", Controller.DisplayName);
    }

    [Fact]
    public void CopyCurrent_SavesTheMediaTypeChosenInTheDialog()
    {
        Open("Haunt");
        Controller.Media.SerialMediaType = SerialMediaType.Video;
        string name = null;
        // The handler reads name through the closure, so every loop pass types the name set just
        // before it.
        WhenShown(f =>
        {
            ((TextBox)f.GetType().GetField("txtFolderName", Any).GetValue(f)).Text = name;
            // Only the "Picked" pass changes the type, to "Picture"; the "Kept" pass leaves the
            // Video type taken from the source.
            if (name.StartsWith("Picked")) ((ComboBox)f.GetType().GetField("cboType", Any).GetValue(f)).SelectedItem = "Picture";
            Call(f, "btnAddFolder_Click", f, EventArgs.Empty);
        });
        // The copy keeps the source's type unless another is picked.
        foreach (string copy in new[] { "Kept ", "Picked " })
        {
            name = copy + Guid.NewGuid().ToString("N").Substring(0, 6);
            // The handler stopped the timer on the previous pass, so it is started again for the
            // next dialog.
            watch.Start();
            Ctl<ToolStripMenuItem>("mnuCopyCurrent").PerformClick();
            Assert.Equal(name, Controller.DisplayName);
            Assert.Equal(name.StartsWith("Picked") ? SerialMediaType.Picture : SerialMediaType.Video, ZenvaTiaController.Load(Controller.FilePath).Media.SerialMediaType);
            Directory.Delete(Path.GetDirectoryName(Controller.FilePath), true);
        }
    }

    [Fact]
    public void Add4Channels_OnTheMasterNodeMenu_ShowsEightChannels()
    {
        Open();
        // Four channels plus four gives eight.
        Ctl<ToolStripMenuItem>("mnuAdd4").PerformClick();
        Assert.Equal(8, Controller.Channels.Count);
        // After the add, the channel node has no context menu.
        Assert.Null(Ctl<TreeView>("tvControllers").Nodes[0].Nodes[0].ContextMenuStrip);
    }

    [Fact]
    public void Save_WritesTheFileAndShowsTheStatus()
    {
        Open();
        Controller.DisplayName = "Renamed";
        Ctl<ToolStripMenuItem>("mnuSave").PerformClick();
        Assert.Equal("Renamed", ZenvaTiaController.Load(Controller.FilePath).DisplayName);
        // The status text is checked exactly as the window writes it.
        Assert.Equal("Sequenced saved", Ctl<ToolStripStatusLabel>("lblStatus").Text);
    }

    [Fact]
    public void Closing_AChangedController_PromptsAndCancelKeepsTheWindow()
    {
        Open();
        // Marking the controller dirty makes closing ask about saving; Cancel must keep the window
        // open.
        Controller.SetDirty();
        bool prompted = false;
        WhenShown(f => { prompted = true; f.DialogResult = DialogResult.Cancel; f.Close(); });
        form.Close();
        Application.DoEvents();
        Assert.True(prompted);
        Assert.False(form.IsDisposed);
    }

    [Fact]
    public void SaveChosenOnClosingOrOpeningAnother_WhenItFails_KeepsTheWindowAndTheChanges()
    {
        Open();
        // The item's Tag holds the path of a second saved controller, as the click handler
        // expects.
        ToolStripMenuItem other = new ToolStripMenuItem { Tag = SaveController(Path.Combine(dir, "Other.altd"), "Other") };
        Controller.DisplayName = "Renamed";
        // Yes to each save prompt, then OK to the save error.
        watch.Tick += (s, e) =>
        {
            foreach (Form f in Application.OpenForms.Cast<Form>().Where(x => !(x is frmMain) && x.Visible).ToArray())
            {
                f.DialogResult = DialogResult.Yes;
                f.Close();
            }
        };
        watch.Start();
        // Opening the controller file with FileShare.None makes the save fail for both the close
        // and the switch to the other controller.
        using (File.Open(Controller.FilePath, FileMode.Open, FileAccess.Read, FileShare.None))
        {
            form.Close();
            Call(form, "OnControllerMenuItemClick", other, EventArgs.Empty);
        }
        Application.DoEvents();
        Assert.False(form.IsDisposed);
        Assert.Equal("Renamed", Controller.DisplayName);
        // After the failed saves, the window, the renamed controller and its dirty state all
        // remain.
        Assert.True(Controller.IsDirty());
    }

    [Fact]
    public void Exit_ClosesTheWindow()
    {
        Open();
        // Exit closes the window, which leaves it disposed.
        Ctl<ToolStripMenuItem>("mnuExit").PerformClick();
        Assert.True(form.IsDisposed);
    }

    [Fact]
    public void SendSequence_Of500EventsOrMore_IsRefusedWithItsMessage()
    {
        Open();
        // A serial port on /dev/null gives the window a port object without real hardware.
        typeof(frmMain).GetField("_serCom", Any).SetValue(form, new SerialCom(new System.IO.Ports.SerialPort("/dev/null")));
        Controller.Sequence.EndMS = 60000;
        // Alternating 0 and 1 over 500 frames makes every frame a change, so the sequence has at
        // least 500 events.
        for (int i = 0; i < 500; i++)
            Controller.Sequence.BaseChannelData[i] = (byte)(i % 2);
        Ctl<TextBox>("txtDebug").Text = "before";
        bool refused = false;
        WhenShown(f => { refused = true; f.Close(); });
        Call(form, "tsbSendSequence_Click", form, EventArgs.Empty);
        Assert.True(refused);
        // The debug box is unchanged, so the refusal came before anything was written there.
        Assert.Equal("before", Ctl<TextBox>("txtDebug").Text);
    }

    [Fact]
    public void StatusMessage_ShowsThenClearsOnTheTimer()
    {
        Open();
        ToolStripStatusLabel status = Ctl<ToolStripStatusLabel>("lblStatus");
        // The status timer is shortened so the clearing can be seen within the 2 s wait.
        Ctl<Timer>("statusTimer").Interval = 50;
        Call(form, "ShowStatusMessage", "Hello");
        Assert.Equal("Hello", status.Text);
        Assert.True(Pump(() => status.Text == "", 2000));
    }

    [Fact]
    public void About_Opens()
    {
        Open();
        Form shown = null;
        WhenShown(f => { shown = f; f.Close(); });
        Ctl<ToolStripMenuItem>("mnuAbout").PerformClick();
        Assert.IsType<frmAbout>(shown);
    }

    [Fact]
    public void Keys_SpacePlaysAndPauses_RRestarts()
    {
        Open();
        Key("OnFormKeyDown", Keys.Space);
        Assert.True(Player.IsPlaying);
        // Space pauses what it started, and R plays again from close to 0 ms.
        Key("OnFormKeyDown", Keys.Space);
        Assert.True(Player.IsPaused);
        Key("OnFormKeyDown", Keys.R);
        Assert.True(Player.IsPlaying);
        Assert.InRange(Player.CurrentMS, 0, 200);
    }

    [Theory]
    [InlineData("ncProperties")]
    [InlineData("dgvChannel")]
    [InlineData("txtTrackName")]
    public void Keys_AreIgnoredWhileAGridOrTheRenameBoxHasFocus(string name)
    {
        Open();
        TracksControl tl = Ctl<TracksControl>("tcTimeline");
        // The rename box belongs to the timeline control, so it is read from there; the other two
        // are the window's own fields.
        Control c = name == "txtTrackName" ? (Control)typeof(TracksControl).GetField(name, Any).GetValue(tl) : Ctl<Control>(name);
        // Controls on a tab page are first made the visible panel, so that they can take focus.
        if (c.Parent is TabPage) Call(form, "ShowModePanel", c);
        c.Visible = true;
        // The window is activated so that Focus can land on the control.
        form.Activate();
        c.Focus();
        Application.DoEvents();
        Assert.True(c.ContainsFocus);
        Key("OnFormKeyDown", Keys.Space);
        // Space did not start playback while the control had focus.
        Assert.False(Player.IsPlaying);
    }

    [Fact]
    public void RecordKeys_SetBitsUnderTheCursor_ButNotOnLockedChannelsNorPastTheEnd()
    {
        Open();
        // In record mode, held number keys set bits at the cursor.
        Ctl<ToolStripButton>("tsbRecord").Checked = true;
        Key("OnFormKeyDown", Keys.D1);
        Key("OnFormKeyDown", Keys.D2);
        Key("OnFormKeyDown", Keys.D3);
        // Key 3 is released again, so only keys 1 and 2 remain down.
        Key("OnFormKeyUp", Keys.D3);
        Controller.Sequence.LockedChannels[1] = true;
        Player.Start();
        // Start then Pause leaves the player at a fixed time, so Tick alone sets the position.
        Player.Pause();

        Tick(1000);
        // Only the lowest bit is set. Key 3 was released, and channel 1 is locked, so key 2 sets
        // no bit.
        byte frame = Controller.Sequence.BaseChannelData[1000 / Controller.MS_PER_EVENT];
        Assert.Equal(1, frame);

        // A sequence that ends with the timeline: its last tick is one frame past the data.
        Controller.Sequence.EndMS = Controller.MaxMS;
        // The tick at MaxMS falls one frame past the data and must not throw.
        Assert.Null(Record.Exception(() => Tick(Controller.MaxMS)));
    }

    [Fact]
    public void Tick_PastTheRangeEnd_PausesAndRewindsToTheRangeStart()
    {
        Open();
        TracksControl tl = Ctl<TracksControl>("tcTimeline");
        // The play range is set through the timeline's private fields, with no mouse use.
        typeof(TracksControl).GetField("m_rangeStartMS", Any).SetValue(tl, 1000);
        typeof(TracksControl).GetField("m_rangeEndMS", Any).SetValue(tl, 2000);
        Player.Start();
        Tick(2000);
        Assert.True(Player.IsPaused);
        // A tick at the range end pauses playback and returns both the player and the timeline
        // cursor to 1000.
        Assert.Equal(1000, Player.CurrentMS);
        Assert.Equal(1000, tl.CurPos);
    }

    [Fact]
    public void TimelineClick_MovesThePlayer()
    {
        Open();
        TracksControl tl = Ctl<TracksControl>("tcTimeline");
        ((Delegate)typeof(TracksControl).GetField("OnMouseDownTimeLine", Any).GetValue(tl)).DynamicInvoke(1500, false);
        Application.DoEvents();
        Assert.Equal(1500, Player.CurrentMS);
        Assert.Equal(1500, tl.CurPos);
    }

    [Fact]
    public void PlayingInRecordMode_LoopsAtTheEnd_AndTheCursorFollows()
    {
        Open();
        Controller.Sequence.EndMS = 300;
        Ctl<ToolStripButton>("tsbRecord").Checked = true;
        Key("OnFormKeyDown", Keys.Space);
        // 800 ms is past the 300 ms end. Pump with a never-true condition is just a wait that
        // still processes messages.
        Pump(() => false, 800);
        // Still playing, with the cursor moved, shows that record mode loops instead of stopping
        // at the end.
        Assert.True(Pump(() => Player.IsPlaying && Ctl<TracksControl>("tcTimeline").CurPos > 0, 1000));
    }

    static bool Pump(Func<bool> done, int ms)
    {
        // Checks every 10 ms, processing messages each time, until the condition holds or the time
        // runs out; it returns whether the condition was met.
        for (DateTime end = DateTime.Now.AddMilliseconds(ms); DateTime.Now < end; System.Threading.Thread.Sleep(10))
        {
            Application.DoEvents();
            if (done()) return true;
        }
        return false;
    }

    void Tick(int ms)
    {
        // TickHandler is a non-public nested type of the window, made through reflection. Owner
        // and Args are public fields, and Run takes one argument, passed as null here.
        Type t = typeof(frmMain).GetNestedType("TickHandler", BindingFlags.NonPublic);
        object h = Activator.CreateInstance(t);
        t.GetField("Owner").SetValue(h, form);
        t.GetField("Args").SetValue(h, new SequencePlayer.TickArgs(ms));
        // Runs synchronously on the test thread, so its effects can be checked right after.
        t.GetMethod("Run").Invoke(h, new object[] { null });
    }
}
