/*
 * Builds a real form around a TracksControl over an 8-channel controller. The tests then reach the
 * control's private picture boxes, track bars, check box and menu items through reflection, call
 * the protected On* handlers, and check the BaseChannelData bits afterwards. Ms and Frame turn
 * pixel x into time and frame under the control's starting zoom and position. Row gives a
 * channel's vertical centre from tag rectangles that exist only after painting. xUnit builds a
 * fresh instance, form and controller for each test, and timeline records every
 * OnMouseDownTimeLine report as "ms" or "ms pause".
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;
using ZenvaTia;

// The timeline editor as the program joins it (run under Xvfb): mouse events go through the designer's
// hooks on the real picture boxes, menu items are clicked, and the sequence bits are checked.
public class TracksControlTests : IDisposable
{
    /// <summary>
    /// Any lets F and Raise reach private fields and the protected On* methods.
    /// </summary>
    const BindingFlags Any = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;
    readonly Form form = new Form { Size = new Size(900, 600) };
    readonly TracksControl tc = new TracksControl { Dock = DockStyle.Fill };
    readonly ZenvaTiaController c = new ZenvaTiaController();
    readonly List<string> timeline = new List<string>();

    public TracksControlTests()
    {
        // Eight channels: the tests use channels 0 to 7, and select-all expects 7 as the last
        // channel.
        c.InitNew(8);
        form.Controls.Add(tc);
        form.Show();
        tc.InitShowTracks(c, c.Sequence);
        tc.OnMouseDownTimeLine += (ms, pause) => timeline.Add(ms + (pause ? " pause" : ""));
        // Lets the shown form process its pending messages so the control is laid out at its
        // docked size before the grid is painted.
        Application.DoEvents();
        // The grid's row rectangles, which the drag handlers hit-test, are made while painting.
        F<Control>("pbTrackGrid").Refresh();
    }

    public void Dispose()
    {
        form.Dispose();
    }

    /// <summary>
    /// Reads a private TracksControl field by name. A misspelt name makes GetField return null and
    /// fails with a NullReferenceException.
    /// </summary>
    T F<T>(string name) { return (T)typeof(TracksControl).GetField(name, Any).GetValue(tc); }

    void Raise(string box, string ev, MouseButtons b, int x, int y)
    {
        // Calls Control's protected On<ev> on the named box, so the control's own handlers run
        // just as for a real event. A double-click gets a click count of 2.
        typeof(Control).GetMethod("On" + ev, Any).Invoke(F<Control>(box), new object[] { new MouseEventArgs(b, ev == "MouseDoubleClick" ? 2 : 1, x, y, 0) });
    }

    void Drag(string box, MouseButtons b, int y, params int[] xs)
    {
        // Every step of a drag stays on one row: a down at the first x, a move for each later x,
        // and an up at the last.
        Raise(box, "MouseDown", b, xs[0], y);
        foreach (int x in xs.Skip(1))
            Raise(box, "MouseMove", b, x, y);
        Raise(box, "MouseUp", b, xs.Last(), y);
    }

    void Click(string item) { F<ToolStripMenuItem>(item).PerformClick(); }

    // The position bar rests at its minimum 1 of 10000, so x = 0 is MaxMS / 10000 = 30 ms; zoom 1 is 10 ms a pixel.
    static int Ms(int x) { return 30 + 10 * x; }
    /// <summary>
    /// Example: x = 100 gives 1030 ms, and integer division by MILLIS_PER_FRAME rounds it down to a
    /// frame.
    /// </summary>
    static int Frame(int x) { return Ms(x) / ZenvaTiaController.MILLIS_PER_FRAME; }
    /// <summary>
    /// rTag is filled in when the grid is painted, which is why the constructor refreshes it before
    /// any test calls this.
    /// </summary>
    int Row(int ch) { return (int)(c.Channels[ch].rTag.Top + c.Channels[ch].rTag.Height / 2); }
    /// <summary>
    /// Lists, in ascending order, the frames whose bit for the channel is set.
    /// </summary>
    List<int> Frames(int ch) { return Enumerable.Range(0, c.Sequence.BaseChannelData.Length).Where(f => Util.GetBit(c.Sequence.BaseChannelData[f], ch)).ToList(); }
    /// <summary>
    /// Inclusive on both ends: Span(3, 5) is 3, 4, 5.
    /// </summary>
    static List<int> Span(int first, int last) { return Enumerable.Range(first, last - first + 1).ToList(); }

    void SetFrames(int ch, int first, int last)
    {
        // Writes bits straight into the sequence data, without going through the control.
        for (int f = first; f <= last; f++)
            c.Sequence.BaseChannelData[f] = Util.SetBit(c.Sequence.BaseChannelData[f], ch, true);
    }

    /// <summary>
    /// Tests that don't call this run in select mode.
    /// </summary>
    void DrawMode() { F<CheckBox>("chkDrawMode").Checked = true; }

    [Fact]
    public void DrawMode_LeftDragSetsExactlyThoseFrames_RightDragClears()
    {
        DrawMode();
        // Both ends are inclusive: the frames under x 100 and x 200 are set, and only on the
        // dragged channel.
        Drag("pbTrackGrid", MouseButtons.Left, Row(1), 100, 150, 200);
        Assert.Equal(Span(Frame(100), Frame(200)), Frames(1));
        Assert.Empty(Frames(0));
        Assert.Empty(Frames(2));
        Assert.True(c.IsDirty());

        Drag("pbTrackGrid", MouseButtons.Right, Row(1), 120, 140);
        // Right-drag clears 120 to 140 inclusive, leaving the frames before Frame(120) and after
        // Frame(140) of the earlier stroke.
        Assert.Equal(Span(Frame(100), Frame(120) - 1).Concat(Span(Frame(140) + 1, Frame(200))), Frames(1));
    }

    [Fact]
    public void DrawMode_LeftwardDragIntoAnotherChannel_StartsAfreshThere()
    {
        DrawMode();
        Raise("pbTrackGrid", "MouseDown", MouseButtons.Left, 200, Row(1));
        Raise("pbTrackGrid", "MouseMove", MouseButtons.Left, 150, Row(1));
        // The pointer moves to channel 0 at x 120. Channel 1 keeps only 150 to 200, and channel 0
        // starts a new stroke at 120 rather than taking the span from 200.
        Raise("pbTrackGrid", "MouseMove", MouseButtons.Left, 120, Row(0));
        Raise("pbTrackGrid", "MouseMove", MouseButtons.Left, 100, Row(0));
        Assert.Equal(Span(Frame(150), Frame(200)), Frames(1));
        Assert.Equal(Span(Frame(100), Frame(120)), Frames(0));
    }

    [Fact]
    public void Editing_OnlyWhilePaused()
    {
        DrawMode();
        // Paused is false here, so the whole drag must leave the bits untouched.
        tc.Paused = false;
        Drag("pbTrackGrid", MouseButtons.Left, Row(0), 100, 200);
        Assert.Empty(Frames(0));
    }

    [Fact]
    public void SelectMode_CopyPasteOnAnotherChannelAndTime_ThenUndo()
    {
        SetFrames(0, 22, 25);
        SetFrames(1, 30, 31);
        // Channels 0-1 from x 100 to 200, dragged downward and then upward: the same block each time.
        foreach (int[] rows in new[] { new[] { 0, 1 }, new[] { 1, 0 } })
        {
            // Select, then right-click inside: the copy menu.
            Raise("pbTrackGrid", "MouseDown", MouseButtons.Left, 100, Row(rows[0]));
            // No MouseUp is raised; the selection still spans from x 100 to 200 and over both
            // rows.
            Raise("pbTrackGrid", "MouseMove", MouseButtons.Left, 150, Row(rows[0]));
            Raise("pbTrackGrid", "MouseMove", MouseButtons.Left, 200, Row(rows[1]));
            // Right-clicking inside the selection opens the selection menu rather than the paste
            // menu.
            Raise("pbTrackGrid", "MouseDown", MouseButtons.Right, 150, Row(0));
            Assert.True(F<ContextMenuStrip>("ctxSelection").Visible);
            Click("mnuCopy");

            // Right-click on channel 4 at x 300: the paste menu; the block lands there, shifted by the same channels.
            Raise("pbTrackGrid", "MouseDown", MouseButtons.Right, 300, Row(4));
            Assert.True(F<ContextMenuStrip>("ctxPaste").Visible);
            // A right-click outside the selection also moves the cursor there and reports it to
            // the timeline as paused.
            Assert.Equal(Ms(300), tc.CurPos);
            Assert.Equal(Ms(300) + " pause", timeline.Last());
            Click("mnuPaste");
            // The paste is shifted by the frames between the selection's start and the click.
            // Channels are offset too: channel 0 goes to 4 and channel 1 to 5, while the source
            // stays as it was.
            int shift = Frame(300) - Frame(100);
            Assert.Equal(Span(22 + shift, 25 + shift), Frames(4));
            Assert.Equal(Span(30 + shift, 31 + shift), Frames(5));
            Assert.Equal(Span(22, 25), Frames(0));

            // The undo item shows once a paste can be undone.
            Raise("pbTrackGrid", "MouseDown", MouseButtons.Right, 300, Row(4));
            Click("mnuUndo");
            Assert.Empty(Frames(4));
            Assert.Empty(Frames(5));
            Assert.Equal(Span(22, 25), Frames(0));
        }
    }

    [Fact]
    public void DoubleClickTag_LocksChannel_WhichRefusesDrawingAndPaste()
    {
        // Marking the controller clean first proves that locking a channel by itself makes it
        // dirty.
        c.SetClean();
        Raise("pbTrackNames", "MouseDoubleClick", MouseButtons.Left, 20, Row(2));
        Assert.True(c.Sequence.LockedChannels[2]);
        Assert.True(c.IsDirty());

        SetFrames(0, 22, 25);
        // Draw mode is still off, so this drag selects channel 0 from x 100 to 200 instead of
        // drawing.
        Drag("pbTrackGrid", MouseButtons.Left, Row(0), 100, 200);
        Raise("pbTrackGrid", "MouseDown", MouseButtons.Right, 150, Row(0));
        Click("mnuCopy");
        Raise("pbTrackGrid", "MouseDown", MouseButtons.Right, 300, Row(2));
        Click("mnuPaste");
        // A paste aimed at the locked channel leaves its frames empty.
        Assert.Empty(Frames(2));

        DrawMode();
        Drag("pbTrackGrid", MouseButtons.Left, Row(2), 100, 200);
        Assert.Empty(Frames(2));

        // A second double-click on the tag toggles the lock off.
        Raise("pbTrackNames", "MouseDoubleClick", MouseButtons.Left, 20, Row(2));
        Assert.False(c.Sequence.LockedChannels[2]);
    }

    [Fact]
    public void RightClickTag_RenameEndsWithEnterOrLeave()
    {
        TextBox box = F<TextBox>("txtTrackName");
        Raise("pbTrackNames", "MouseDown", MouseButtons.Right, 20, Row(3));
        Assert.True(F<ContextMenuStrip>("ctxChannel").Visible);
        Click("mnuRenameChannel");
        Assert.True(box.Visible);
        // The box opens holding the current name, and the default names count from 1, so index 3
        // reads "Channel 4".
        Assert.Equal("Channel 4", box.Text);
        // While the name box is open CanQueryKeys is false; it is true again once the rename ends.
        Assert.False(tc.CanQueryKeys());
        box.Text = "Fog";
        typeof(Control).GetMethod("OnKeyDown", Any).Invoke(box, new object[] { new KeyEventArgs(Keys.Enter) });
        Assert.Equal("Fog", c.Channels[3].DisplayName);
        Assert.False(box.Visible);
        Assert.True(tc.CanQueryKeys());

        // A focus loss reported later, once another tag is clicked, renames nothing more.
        Raise("pbTrackNames", "MouseDown", MouseButtons.Left, 20, Row(0));
        typeof(Control).GetMethod("OnLeave", Any).Invoke(box, new object[] { EventArgs.Empty });
        Assert.Equal("Channel 1", c.Channels[0].DisplayName);

        Raise("pbTrackNames", "MouseDown", MouseButtons.Right, 20, Row(0));
        Click("mnuRenameChannel");
        box.Text = "Smoke";
        // A Leave with no Enter also commits the rename.
        typeof(Control).GetMethod("OnLeave", Any).Invoke(box, new object[] { EventArgs.Empty });
        Assert.Equal("Smoke", c.Channels[0].DisplayName);
    }

    [Fact]
    public void RightClickTag_SelectRanges()
    {
        Raise("pbTrackNames", "MouseDown", MouseButtons.Right, 20, Row(2));
        Click("mnuSelectChannelWhole");
        Assert.True(tc.HasSelRect());
        // The bits are set after the selection but before the copy, so the copy takes the data as
        // it stands at Copy. Channel 3 lies outside the selection, which is why channel 7 stays
        // empty.
        SetFrames(2, 5, 9);
        SetFrames(3, 5, 9);
        Click("mnuCopy");
        Raise("pbTrackGrid", "MouseDown", MouseButtons.Right, 300, Row(6));
        Click("mnuPaste");
        // The whole of channel 2, and only it, is copied to channel 6 from x 300 on.
        Assert.Equal(Span(5 + Frame(300), 9 + Frame(300)), Frames(6));
        Assert.Empty(Frames(7));

        Raise("pbTrackNames", "MouseDown", MouseButtons.Right, 20, Row(2));
        Click("mnuSelectAllChannelsView");
        Assert.True(tc.HasSelRect());
        Assert.Equal(0, F<int>("m_selFirstChannel"));
        Assert.Equal(7, F<int>("m_selLastChannel"));
    }

    [Fact]
    public void Waveform_DragMakesRange_RangeMenusSetFramesOnAndOff()
    {
        Drag("pbWaveform", MouseButtons.Left, 30, 100, 150, 200);
        Assert.True(tc.HasRange);
        Assert.Equal(Ms(100), tc.StartPosition);
        Assert.Equal(Ms(200), tc.EndPosition);
        // Three reports, all at the range start: the first without pause and the next two with
        // pause.
        Assert.Equal(new[] { Ms(100).ToString(), Ms(100) + " pause", Ms(100) + " pause" }, timeline);
        // Moving on with no button keeps the range.
        Raise("pbWaveform", "MouseMove", MouseButtons.None, 300, 30);
        Assert.Equal(Ms(200), tc.EndPosition);

        Raise("pbWaveform", "MouseDown", MouseButtons.Right, 150, 30);
        ToolStripItemCollection on = F<ToolStripMenuItem>("mnuRangeOn").DropDownItems, off = F<ToolStripMenuItem>("mnuRangeOff").DropDownItems;
        // Nine items: index 0 covers all channels, and each of the eight channels follows, so
        // channel n is at 1 + n.
        Assert.Equal(9, on.Count);
        // Marked clean so the next assertion shows that a range command makes the sequence dirty.
        c.SetClean();
        on[1 + 3].PerformClick();
        Assert.Equal(Span(Frame(100), Frame(200)), Frames(3));
        Assert.True(c.IsDirty());
        Assert.Empty(Frames(2));
        on[0].PerformClick();
        Assert.All(Enumerable.Range(0, 8), ch => Assert.Equal(Span(Frame(100), Frame(200)), Frames(ch)));
        // Switching off channel 3 over the range leaves the other channels, for example channel 2,
        // still set.
        off[1 + 3].PerformClick();
        Assert.Empty(Frames(3));
        Assert.Equal(Span(Frame(100), Frame(200)), Frames(2));
    }

    [Fact]
    public void Waveform_ThresholdGatesTheRangeByAudioLevel()
    {
        // One peak per 10 ms: loud (200) from 1000 ms to 1500 ms, quiet (20) elsewhere.
        byte[] peaks = Enumerable.Range(0, 1200).Select(i => (byte)(i >= 100 && i < 150 ? 200 : 20)).ToArray();
        c.Media.AudioData = new[] { peaks, peaks };
        F<ToolStripMenuItem>("mnuAudioThreshold").Checked = true;
        // With the threshold item checked, the vertical bar sets the gate level. The frame
        // assertion below rests on 155 letting the loud peaks through and not the quiet ones.
        F<MiniTrackBar>("tbVertical").Value = 155;
        // x 47 is 500 ms and x 147 is 1500 ms. Only the loud half of that range, frames 20 to 29,
        // gets set on channel 0.
        Drag("pbWaveform", MouseButtons.Left, 30, 47, 147);
        Raise("pbWaveform", "MouseDown", MouseButtons.Right, 100, 30);
        F<ToolStripMenuItem>("mnuRangeOn").DropDownItems[1].PerformClick();
        Assert.Equal(Span(20, 29), Frames(0));
    }

    [Fact]
    public void Waveform_CursorMenuWithoutRange()
    {
        // No range exists, so the right-click opens the cursor menu instead of the range menus.
        tc.CurPos = 2500;
        Raise("pbWaveform", "MouseDown", MouseButtons.Right, 100, 30);
        Assert.True(F<ContextMenuStrip>("ctxCursor").Visible);
        Click("mnuRangeToCursor");
        Assert.True(tc.HasRange);
        Assert.Equal(0, tc.StartPosition);
        // Range to cursor runs from 0 to the current cursor position.
        Assert.Equal(2500, tc.EndPosition);
        tc.ClearRange();
        Assert.False(tc.HasRange);
    }

    [Fact]
    public void RightClickRuler_SetsEnd_NotBelow50ms()
    {
        Raise("pbTimeline", "MouseDown", MouseButtons.Right, 100, 10);
        // x 100 is 1030 ms. At x 0 the end would be 30 ms, which is raised to the 50 ms floor, and
        // a left click leaves the end alone.
        Assert.Equal(Ms(100), c.Sequence.EndMS);
        Raise("pbTimeline", "MouseDown", MouseButtons.Right, 0, 10);
        Assert.Equal(50, c.Sequence.EndMS);
        Raise("pbTimeline", "MouseDown", MouseButtons.Left, 100, 10);
        Assert.Equal(50, c.Sequence.EndMS);
    }

    [Fact]
    public void ZoomAndPositionBars_ChangeTheTimeUnderThePointer()
    {
        MiniTrackBar zoom = F<MiniTrackBar>("tbZoom"), pos = F<MiniTrackBar>("tbPosition");
        // A click at the right end of the zoom bar takes it to 5, so a pixel is now 50 ms. The
        // position is unchanged, so x 100 is 30 + 5000 ms.
        typeof(Control).GetMethod("OnMouseDown", Any).Invoke(zoom, new object[] { new MouseEventArgs(MouseButtons.Left, 1, zoom.Width, 5, 0) });
        Assert.Equal(5, zoom.Value);
        Raise("pbTimeline", "MouseDown", MouseButtons.Right, 100, 10);
        Assert.Equal(30 + 50 * 100, c.Sequence.EndMS);

        // A click mid-bar puts the position near 5000 of 10000. The view then starts at that
        // fraction of MaxMS, with x 100 still 5000 ms further on.
        typeof(Control).GetMethod("OnMouseDown", Any).Invoke(pos, new object[] { new MouseEventArgs(MouseButtons.Left, 1, pos.Width / 2, 5, 0) });
        Assert.InRange(pos.Value, 4000, 6000);
        Raise("pbTimeline", "MouseDown", MouseButtons.Right, 100, 10);
        Assert.Equal((int)(pos.Value * 0.0001f * c.Sequence.MaxMS) + 50 * 100, c.Sequence.EndMS);
    }
}
