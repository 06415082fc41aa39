using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ZenvaTia {
    public partial class TracksControl : UserControl {
        /// <summary>
        /// Layout stays suspended until every control is configured, so anchors resolve once.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TracksControl));
            this.ctxChannel = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.mnuRenameChannel = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuDrawColor = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuSelect = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuSelectChannel = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuSelectChannelView = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuSelectChannelWhole = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuSelectAllChannels = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuSelectAllChannelsView = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuSelectAllChannelsWhole = new System.Windows.Forms.ToolStripMenuItem();
            this.ctxRange = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.mnuRangeOn = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuRangeOnChannel = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuRangeOff = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuRangeOffChannel = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuRangeSeparator = new System.Windows.Forms.ToolStripSeparator();
            this.mnuAudioThreshold = new System.Windows.Forms.ToolStripMenuItem();
            this.txtTrackName = new System.Windows.Forms.TextBox();
            this.ctxCursor = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.mnuRangeToCursor = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuRangeFromCursor = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuRangeAll = new System.Windows.Forms.ToolStripMenuItem();
            this.imlToggles = new System.Windows.Forms.ImageList(this.components);
            this.pnlTracks = new System.Windows.Forms.Panel();
            this.tbTrackScroll = new MiniTrackBar();
            this.pbTrackGrid = new System.Windows.Forms.PictureBox();
            this.pbTrackNames = new System.Windows.Forms.PictureBox();
            this.ctxMenu4 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.mnuItem18 = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuItem19 = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuItem20 = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuItem21 = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuItem22 = new System.Windows.Forms.ToolStripMenuItem();
            this.ctxSelection = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.mnuCopy = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuClearSelection = new System.Windows.Forms.ToolStripMenuItem();
            this.ctxPaste = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.mnuPaste = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuUndo = new System.Windows.Forms.ToolStripMenuItem();
            this.chkDrawMode = new System.Windows.Forms.CheckBox();
            this.pbCorner = new System.Windows.Forms.PictureBox();
            this.pbWaveform = new System.Windows.Forms.PictureBox();
            this.pbTimeline = new System.Windows.Forms.PictureBox();
            this.chkRightChannel = new System.Windows.Forms.CheckBox();
            this.lblStatus = new System.Windows.Forms.Label();
            this.tbPosition = new MiniTrackBar();
            this.tbZoom = new MiniTrackBar();
            this.tbVertical = new MiniTrackBar();
            this.ctxChannel.SuspendLayout();
            this.ctxRange.SuspendLayout();
            this.ctxCursor.SuspendLayout();
            this.pnlTracks.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbTrackGrid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbTrackNames)).BeginInit();
            this.ctxMenu4.SuspendLayout();
            this.ctxSelection.SuspendLayout();
            this.ctxPaste.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbCorner)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbWaveform)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbTimeline)).BeginInit();
            this.SuspendLayout();
            // 
            // ctxChannel
            // 
            this.ctxChannel.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuRenameChannel,
            this.mnuDrawColor,
            this.mnuSelect});
            this.ctxChannel.Name = ac.zt(16404);
            this.ctxChannel.Size = new System.Drawing.Size(139, 70);
            // 
            // mnuRenameChannel
            // 
            this.mnuRenameChannel.Image = (System.Drawing.Image)resources.GetObject(ac.zt(16422));
            this.mnuRenameChannel.Name = ac.zt(16452);
            this.mnuRenameChannel.Size = new System.Drawing.Size(138, 22);
            this.mnuRenameChannel.Text = ac.zt(16476);
            this.mnuRenameChannel.Click += new System.EventHandler(this.mnuRenameChannel_Click);
            // 
            // mnuDrawColor
            // 
            this.mnuDrawColor.Image = (System.Drawing.Image)resources.GetObject(ac.zt(16483));
            this.mnuDrawColor.Name = ac.zt(16515);
            this.mnuDrawColor.Size = new System.Drawing.Size(138, 22);
            this.mnuDrawColor.Text = ac.zt(16541);
            this.mnuDrawColor.Click += new System.EventHandler(this.mnuDrawColor_Click);
            // 
            // mnuSelect
            // 
            this.mnuSelect.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuSelectChannel,
            this.mnuSelectAllChannels});
            this.mnuSelect.Image = (System.Drawing.Image)resources.GetObject(ac.zt(16551));
            this.mnuSelect.Name = ac.zt(16586);
            this.mnuSelect.Size = new System.Drawing.Size(138, 22);
            this.mnuSelect.Text = ac.zt(16615);
            // 
            // mnuSelectChannel
            // 
            this.mnuSelectChannel.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuSelectChannelView,
            this.mnuSelectChannelWhole});
            this.mnuSelectChannel.Name = ac.zt(16628);
            this.mnuSelectChannel.Size = new System.Drawing.Size(165, 22);
            this.mnuSelectChannel.Text = ac.zt(16657);
            // 
            // mnuSelectChannelView
            // 
            this.mnuSelectChannelView.Name = ac.zt(16674);
            this.mnuSelectChannelView.Size = new System.Drawing.Size(145, 22);
            this.mnuSelectChannelView.Text = ac.zt(16705);
            this.mnuSelectChannelView.Click += new System.EventHandler(this.mnuSelectChannelView_Click);
            // 
            // mnuSelectChannelWhole
            // 
            this.mnuSelectChannelWhole.Name = ac.zt(16720);
            this.mnuSelectChannelWhole.Size = new System.Drawing.Size(145, 22);
            this.mnuSelectChannelWhole.Text = ac.zt(16747);
            this.mnuSelectChannelWhole.Click += new System.EventHandler(this.mnuSelectChannelWhole_Click);
            // 
            // mnuSelectAllChannels
            // 
            this.mnuSelectAllChannels.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuSelectAllChannelsView,
            this.mnuSelectAllChannelsWhole});
            this.mnuSelectAllChannels.Name = ac.zt(16758);
            this.mnuSelectAllChannels.Size = new System.Drawing.Size(165, 22);
            this.mnuSelectAllChannels.Text = ac.zt(16779);
            // 
            // mnuSelectAllChannelsView
            // 
            this.mnuSelectAllChannelsView.Name = ac.zt(16792);
            this.mnuSelectAllChannelsView.Size = new System.Drawing.Size(145, 22);
            this.mnuSelectAllChannelsView.Text = ac.zt(16705);
            this.mnuSelectAllChannelsView.Click += new System.EventHandler(this.mnuSelectAllChannelsView_Click);
            // 
            // mnuSelectAllChannelsWhole
            // 
            this.mnuSelectAllChannelsWhole.Name = ac.zt(16824);
            this.mnuSelectAllChannelsWhole.Size = new System.Drawing.Size(145, 22);
            this.mnuSelectAllChannelsWhole.Text = ac.zt(16747);
            this.mnuSelectAllChannelsWhole.Click += new System.EventHandler(this.mnuSelectAllChannelsWhole_Click);
            // 
            // ctxRange
            // 
            this.ctxRange.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuRangeOn,
            this.mnuRangeOff,
            this.mnuRangeSeparator,
            this.mnuAudioThreshold});
            this.ctxRange.Name = ac.zt(16852);
            this.ctxRange.Size = new System.Drawing.Size(153, 76);
            // 
            // mnuRangeOn
            // 
            this.mnuRangeOn.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuRangeOnChannel});
            this.mnuRangeOn.Image = (System.Drawing.Image)resources.GetObject(ac.zt(16863));
            this.mnuRangeOn.Name = ac.zt(16894);
            this.mnuRangeOn.Size = new System.Drawing.Size(152, 22);
            this.mnuRangeOn.Text = ac.zt(16919);
            // 
            // mnuRangeOnChannel
            // 
            this.mnuRangeOnChannel.Name = ac.zt(16928);
            this.mnuRangeOnChannel.Size = new System.Drawing.Size(106, 22);
            this.mnuRangeOnChannel.Text = ac.zt(16951);
            // 
            // mnuRangeOff
            // 
            this.mnuRangeOff.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuRangeOffChannel});
            this.mnuRangeOff.Image = (System.Drawing.Image)resources.GetObject(ac.zt(16957));
            this.mnuRangeOff.Name = ac.zt(16989);
            this.mnuRangeOff.Size = new System.Drawing.Size(152, 22);
            this.mnuRangeOff.Text = ac.zt(17015);
            // 
            // mnuRangeOffChannel
            // 
            this.mnuRangeOffChannel.Name = ac.zt(17025);
            this.mnuRangeOffChannel.Size = new System.Drawing.Size(117, 22);
            this.mnuRangeOffChannel.Text = ac.zt(17050);
            this.mnuRangeOffChannel.Click += new System.EventHandler(this.mnuRangeOffChannel_Click);
            // 
            // mnuRangeSeparator
            // 
            this.mnuRangeSeparator.Name = ac.zt(4698);
            this.mnuRangeSeparator.Size = new System.Drawing.Size(149, 6);
            // 
            // mnuAudioThreshold
            // 
            this.mnuAudioThreshold.CheckOnClick = true;
            this.mnuAudioThreshold.Image = (System.Drawing.Image)resources.GetObject(ac.zt(17058));
            this.mnuAudioThreshold.Name = ac.zt(17073);
            this.mnuAudioThreshold.Size = new System.Drawing.Size(152, 22);
            this.mnuAudioThreshold.Text = ac.zt(17082);
            this.mnuAudioThreshold.Click += new System.EventHandler(this.mnuAudioThreshold_Click);
            // 
            // txtTrackName
            // 
            this.txtTrackName.Location = new System.Drawing.Point(8, 3);
            this.txtTrackName.MaxLength = 40;
            this.txtTrackName.Name = ac.zt(17098);
            this.txtTrackName.Size = new System.Drawing.Size(122, 20);
            this.txtTrackName.TabIndex = 28;
            this.txtTrackName.Visible = false;
            this.txtTrackName.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtTrackName_KeyDown);
            this.txtTrackName.Leave += new System.EventHandler(this.txtTrackName_Leave);
            // 
            // ctxCursor
            // 
            this.ctxCursor.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuRangeToCursor,
            this.mnuRangeFromCursor,
            this.mnuRangeAll});
            this.ctxCursor.Name = ac.zt(17108);
            this.ctxCursor.Size = new System.Drawing.Size(175, 70);
            // 
            // mnuRangeToCursor
            // 
            this.mnuRangeToCursor.Image = (System.Drawing.Image)resources.GetObject(ac.zt(17116));
            this.mnuRangeToCursor.Name = ac.zt(17157);
            this.mnuRangeToCursor.Size = new System.Drawing.Size(174, 22);
            this.mnuRangeToCursor.Text = ac.zt(17192);
            this.mnuRangeToCursor.Click += new System.EventHandler(this.mnuRangeToCursor_Click);
            // 
            // mnuRangeFromCursor
            // 
            this.mnuRangeFromCursor.Image = (System.Drawing.Image)resources.GetObject(ac.zt(17213));
            this.mnuRangeFromCursor.Name = ac.zt(17252);
            this.mnuRangeFromCursor.Size = new System.Drawing.Size(174, 22);
            this.mnuRangeFromCursor.Text = ac.zt(17285);
            this.mnuRangeFromCursor.Click += new System.EventHandler(this.mnuRangeFromCursor_Click);
            // 
            // mnuRangeAll
            // 
            this.mnuRangeAll.Image = (System.Drawing.Image)resources.GetObject(ac.zt(17304));
            this.mnuRangeAll.Name = ac.zt(17337);
            this.mnuRangeAll.Size = new System.Drawing.Size(174, 22);
            this.mnuRangeAll.Text = ac.zt(17364);
            this.mnuRangeAll.Click += new System.EventHandler(this.mnuRangeAll_Click);
            // 
            // imlToggles
            // 
            this.imlToggles.ImageStream = (System.Windows.Forms.ImageListStreamer)resources.GetObject(ac.zt(17375));
            this.imlToggles.TransparentColor = System.Drawing.Color.Transparent;
            this.imlToggles.Images.SetKeyName(0, ac.zt(17391));
            this.imlToggles.Images.SetKeyName(1, ac.zt(17403));
            this.imlToggles.Images.SetKeyName(2, ac.zt(17426));
            this.imlToggles.Images.SetKeyName(3, ac.zt(17438));
            // 
            // pnlTracks
            // 
            this.pnlTracks.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlTracks.Controls.Add(this.tbTrackScroll);
            this.pnlTracks.Controls.Add(this.pbTrackGrid);
            this.pnlTracks.Controls.Add(this.txtTrackName);
            this.pnlTracks.Controls.Add(this.pbTrackNames);
            this.pnlTracks.Location = new System.Drawing.Point(0, 118);
            this.pnlTracks.Name = ac.zt(17450);
            this.pnlTracks.Size = new System.Drawing.Size(542, 132);
            this.pnlTracks.TabIndex = 34;
            this.pnlTracks.Resize += new System.EventHandler(this.pnlTracks_Resize);
            // 
            // tbTrackScroll
            // 
            this.tbTrackScroll.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tbTrackScroll.BackColor = System.Drawing.Color.Transparent;
            this.tbTrackScroll.BorderColor = System.Drawing.Color.Transparent;
            this.tbTrackScroll.Font = new System.Drawing.Font(ac.zt(5534), 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tbTrackScroll.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(123)))), ((int)(((byte)(125)))), ((int)(((byte)(123)))));
            this.tbTrackScroll.IndentHeight = 3;
            this.tbTrackScroll.IndentWidth = 3;
            this.tbTrackScroll.Location = new System.Drawing.Point(517, 0);
            this.tbTrackScroll.Maximum = 100;
            this.tbTrackScroll.Minimum = 0;
            this.tbTrackScroll.Name = ac.zt(17457);
            this.tbTrackScroll.Orientation = System.Windows.Forms.Orientation.Vertical;
            this.tbTrackScroll.Size = new System.Drawing.Size(22, 129);
            this.tbTrackScroll.TabIndex = 37;
            this.tbTrackScroll.TabStop = false;
            this.tbTrackScroll.TextTickStyle = System.Windows.Forms.TickStyle.None;
            this.tbTrackScroll.TickColor = System.Drawing.Color.FromArgb(((int)(((byte)(148)))), ((int)(((byte)(146)))), ((int)(((byte)(148)))));
            this.tbTrackScroll.TickHeight = 4;
            this.tbTrackScroll.TickStyle = System.Windows.Forms.TickStyle.None;
            this.tbTrackScroll.TrackerColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.tbTrackScroll.TrackerSize = new System.Drawing.Size(16, 16);
            this.tbTrackScroll.TrackLineColor = System.Drawing.Color.Black;
            this.tbTrackScroll.TrackLineHeight = 3;
            this.tbTrackScroll.Value = 50;
            this.tbTrackScroll.Scroll += new System.EventHandler(this.tbTrackScroll_Scroll);
            // 
            // pbTrackGrid
            // 
            this.pbTrackGrid.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pbTrackGrid.BackColor = System.Drawing.Color.Black;
            this.pbTrackGrid.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pbTrackGrid.Location = new System.Drawing.Point(136, 0);
            this.pbTrackGrid.Name = ac.zt(17469);
            this.pbTrackGrid.Size = new System.Drawing.Size(381, 129);
            this.pbTrackGrid.TabIndex = 24;
            this.pbTrackGrid.TabStop = false;
            this.pbTrackGrid.Paint += new System.Windows.Forms.PaintEventHandler(this.pbTrackGrid_Paint);
            this.pbTrackGrid.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pbTrackGrid_MouseDown);
            this.pbTrackGrid.MouseMove += new System.Windows.Forms.MouseEventHandler(this.pbTrackGrid_MouseMove);
            this.pbTrackGrid.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pbTracks_MouseUp);
            // 
            // pbTrackNames
            // 
            this.pbTrackNames.BackColor = System.Drawing.Color.Black;
            this.pbTrackNames.Location = new System.Drawing.Point(3, 0);
            this.pbTrackNames.Name = ac.zt(17480);
            this.pbTrackNames.Size = new System.Drawing.Size(131, 129);
            this.pbTrackNames.TabIndex = 25;
            this.pbTrackNames.TabStop = false;
            this.pbTrackNames.Paint += new System.Windows.Forms.PaintEventHandler(this.pbTrackNames_Paint);
            this.pbTrackNames.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.pbTrackNames_MouseDoubleClick);
            this.pbTrackNames.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pbTrackNames_MouseDown);
            this.pbTrackNames.MouseLeave += new System.EventHandler(this.pbTrackNames_MouseLeave);
            this.pbTrackNames.MouseMove += new System.Windows.Forms.MouseEventHandler(this.pbTrackNames_MouseMove);
            this.pbTrackNames.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pbTracks_MouseUp);
            // 
            // ctxMenu4
            // 
            this.ctxMenu4.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuItem18,
            this.mnuItem20,
            this.mnuItem21,
            this.mnuItem22});
            this.ctxMenu4.Name = ac.zt(17489);
            this.ctxMenu4.Size = new System.Drawing.Size(242, 92);
            // 
            // mnuItem18
            // 
            this.mnuItem18.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuItem19});
            this.mnuItem18.Name = ac.zt(17503);
            this.mnuItem18.Size = new System.Drawing.Size(241, 22);
            this.mnuItem18.Text = ac.zt(17545);
            // 
            // mnuItem19
            // 
            this.mnuItem19.Name = ac.zt(17573);
            this.mnuItem19.Size = new System.Drawing.Size(112, 22);
            this.mnuItem19.Text = ac.zt(17598);
            // 
            // mnuItem20
            // 
            this.mnuItem20.Name = ac.zt(17606);
            this.mnuItem20.Size = new System.Drawing.Size(241, 22);
            this.mnuItem20.Text = ac.zt(16541);
            // 
            // mnuItem21
            // 
            this.mnuItem21.Name = ac.zt(17633);
            this.mnuItem21.Size = new System.Drawing.Size(241, 22);
            this.mnuItem21.Text = ac.zt(17675);
            // 
            // mnuItem22
            // 
            this.mnuItem22.Name = ac.zt(17703);
            this.mnuItem22.Size = new System.Drawing.Size(241, 22);
            this.mnuItem22.Text = ac.zt(17736);
            // 
            // ctxSelection
            // 
            this.ctxSelection.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuCopy,
            this.mnuClearSelection});
            this.ctxSelection.Name = ac.zt(17759);
            this.ctxSelection.Size = new System.Drawing.Size(103, 48);
            // 
            // mnuCopy
            // 
            this.mnuCopy.Image = (System.Drawing.Image)resources.GetObject(ac.zt(17770));
            this.mnuCopy.Name = ac.zt(17797);
            this.mnuCopy.Size = new System.Drawing.Size(102, 22);
            this.mnuCopy.Text = ac.zt(17818);
            this.mnuCopy.Click += new System.EventHandler(this.mnuCopy_Click);
            // 
            // mnuClearSelection
            // 
            this.mnuClearSelection.Image = (System.Drawing.Image)resources.GetObject(ac.zt(17822));
            this.mnuClearSelection.Name = ac.zt(17850);
            this.mnuClearSelection.Size = new System.Drawing.Size(102, 22);
            this.mnuClearSelection.Text = ac.zt(17872);
            this.mnuClearSelection.Click += new System.EventHandler(this.mnuClearSelection_Click);
            // 
            // ctxPaste
            // 
            this.ctxPaste.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuPaste,
            this.mnuUndo});
            this.ctxPaste.Name = ac.zt(17877);
            this.ctxPaste.Size = new System.Drawing.Size(131, 48);
            // 
            // mnuPaste
            // 
            this.mnuPaste.Image = (System.Drawing.Image)resources.GetObject(ac.zt(17885));
            this.mnuPaste.Name = ac.zt(17918);
            this.mnuPaste.Size = new System.Drawing.Size(130, 22);
            this.mnuPaste.Text = ac.zt(17945);
            this.mnuPaste.Click += new System.EventHandler(this.mnuPaste_Click);
            // 
            // mnuUndo
            // 
            this.mnuUndo.Image = (System.Drawing.Image)resources.GetObject(ac.zt(17956));
            this.mnuUndo.Name = ac.zt(17984);
            this.mnuUndo.Size = new System.Drawing.Size(130, 22);
            this.mnuUndo.Text = ac.zt(18006);
            this.mnuUndo.Click += new System.EventHandler(this.mnuUndo_Click);
            // 
            // chkDrawMode
            // 
            this.chkDrawMode.Appearance = System.Windows.Forms.Appearance.Button;
            this.chkDrawMode.ImageIndex = 1;
            this.chkDrawMode.ImageList = this.imlToggles;
            this.chkDrawMode.Location = new System.Drawing.Point(11, 65);
            this.chkDrawMode.Name = ac.zt(18011);
            this.chkDrawMode.Size = new System.Drawing.Size(34, 32);
            this.chkDrawMode.TabIndex = 39;
            this.chkDrawMode.UseVisualStyleBackColor = true;
            this.chkDrawMode.CheckedChanged += new System.EventHandler(this.chkDrawMode_CheckedChanged);
            // 
            // pbCorner
            // 
            this.pbCorner.BackColor = System.Drawing.Color.Black;
            this.pbCorner.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pbCorner.Location = new System.Drawing.Point(0, 0);
            this.pbCorner.Name = ac.zt(18019);
            this.pbCorner.Size = new System.Drawing.Size(135, 26);
            this.pbCorner.TabIndex = 22;
            this.pbCorner.TabStop = false;
            this.pbCorner.Paint += new System.Windows.Forms.PaintEventHandler(this.pbCorner_Paint);
            // 
            // pbWaveform
            // 
            this.pbWaveform.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pbWaveform.BackColor = System.Drawing.Color.Black;
            this.pbWaveform.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pbWaveform.Location = new System.Drawing.Point(136, 26);
            this.pbWaveform.Name = ac.zt(18026);
            this.pbWaveform.Size = new System.Drawing.Size(403, 71);
            this.pbWaveform.TabIndex = 19;
            this.pbWaveform.TabStop = false;
            this.pbWaveform.Paint += new System.Windows.Forms.PaintEventHandler(this.pbWaveform_Paint);
            this.pbWaveform.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pbWaveform_MouseDown);
            this.pbWaveform.MouseMove += new System.Windows.Forms.MouseEventHandler(this.pbWaveform_MouseMove);
            this.pbWaveform.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pbWaveform_MouseUp);
            // 
            // pbTimeline
            // 
            this.pbTimeline.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pbTimeline.BackColor = System.Drawing.Color.Silver;
            this.pbTimeline.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pbTimeline.Location = new System.Drawing.Point(136, 1);
            this.pbTimeline.Name = ac.zt(18034);
            this.pbTimeline.Size = new System.Drawing.Size(403, 25);
            this.pbTimeline.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pbTimeline.TabIndex = 17;
            this.pbTimeline.TabStop = false;
            this.pbTimeline.Paint += new System.Windows.Forms.PaintEventHandler(this.pbTimeline_Paint);
            this.pbTimeline.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pbTimeline_MouseDown);
            this.pbTimeline.MouseMove += new System.Windows.Forms.MouseEventHandler(this.pbTimeline_MouseDown);
            // 
            // chkRightChannel
            // 
            this.chkRightChannel.Appearance = System.Windows.Forms.Appearance.Button;
            this.chkRightChannel.ImageIndex = 2;
            this.chkRightChannel.ImageList = this.imlToggles;
            this.chkRightChannel.Location = new System.Drawing.Point(80, 65);
            this.chkRightChannel.Name = ac.zt(18042);
            this.chkRightChannel.Size = new System.Drawing.Size(34, 32);
            this.chkRightChannel.TabIndex = 40;
            this.chkRightChannel.UseVisualStyleBackColor = true;
            this.chkRightChannel.Visible = false;
            this.chkRightChannel.CheckedChanged += new System.EventHandler(this.chkRightChannel_CheckedChanged);
            // 
            // lblStatus
            // 
            this.lblStatus.ForeColor = System.Drawing.Color.Silver;
            this.lblStatus.Location = new System.Drawing.Point(8, 101);
            this.lblStatus.Name = ac.zt(18058);
            this.lblStatus.Size = new System.Drawing.Size(122, 13);
            this.lblStatus.TabIndex = 41;
            this.lblStatus.Text = ac.zt(18068);
            this.lblStatus.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // tbPosition
            // 
            this.tbPosition.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tbPosition.BackColor = System.Drawing.Color.Transparent;
            this.tbPosition.BorderColor = System.Drawing.Color.Transparent;
            this.tbPosition.Font = new System.Drawing.Font(ac.zt(5534), 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tbPosition.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(123)))), ((int)(((byte)(125)))), ((int)(((byte)(123)))));
            this.tbPosition.IndentHeight = 4;
            this.tbPosition.IndentWidth = 1;
            this.tbPosition.LargeChange = 1;
            this.tbPosition.Location = new System.Drawing.Point(136, 95);
            this.tbPosition.Maximum = 10000;
            this.tbPosition.Minimum = 1;
            this.tbPosition.Name = ac.zt(18075);
            this.tbPosition.Size = new System.Drawing.Size(403, 24);
            this.tbPosition.TabIndex = 37;
            this.tbPosition.TabStop = false;
            this.tbPosition.TextTickStyle = System.Windows.Forms.TickStyle.None;
            this.tbPosition.TickColor = System.Drawing.Color.FromArgb(((int)(((byte)(148)))), ((int)(((byte)(146)))), ((int)(((byte)(148)))));
            this.tbPosition.TickHeight = 4;
            this.tbPosition.TickStyle = System.Windows.Forms.TickStyle.None;
            this.tbPosition.TrackerColor = System.Drawing.Color.Maroon;
            this.tbPosition.TrackerSize = new System.Drawing.Size(16, 16);
            this.tbPosition.TrackLineColor = System.Drawing.Color.Black;
            this.tbPosition.TrackLineHeight = 3;
            this.tbPosition.Value = 1;
            this.tbPosition.ValueChanged += new ValueChangedHandler(this.tbPosition_ValueChanged);
            this.tbPosition.Scroll += new System.EventHandler(this.tbPosition_Scroll);
            // 
            // tbZoom
            // 
            this.tbZoom.BackColor = System.Drawing.Color.Transparent;
            this.tbZoom.BorderColor = System.Drawing.Color.Transparent;
            this.tbZoom.Font = new System.Drawing.Font(ac.zt(5534), 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tbZoom.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(123)))), ((int)(((byte)(125)))), ((int)(((byte)(123)))));
            this.tbZoom.IndentHeight = 4;
            this.tbZoom.IndentWidth = 1;
            this.tbZoom.LargeChange = 1;
            this.tbZoom.Location = new System.Drawing.Point(3, 26);
            this.tbZoom.Maximum = 5;
            this.tbZoom.Minimum = 1;
            this.tbZoom.Name = ac.zt(18086);
            this.tbZoom.Size = new System.Drawing.Size(111, 24);
            this.tbZoom.TabIndex = 35;
            this.tbZoom.TabStop = false;
            this.tbZoom.TextTickStyle = System.Windows.Forms.TickStyle.None;
            this.tbZoom.TickColor = System.Drawing.Color.FromArgb(((int)(((byte)(148)))), ((int)(((byte)(146)))), ((int)(((byte)(148)))));
            this.tbZoom.TickHeight = 4;
            this.tbZoom.TickStyle = System.Windows.Forms.TickStyle.None;
            this.tbZoom.TrackerColor = System.Drawing.Color.DarkSlateBlue;
            this.tbZoom.TrackerSize = new System.Drawing.Size(16, 16);
            this.tbZoom.TrackLineColor = System.Drawing.Color.Black;
            this.tbZoom.TrackLineHeight = 3;
            this.tbZoom.Value = 1;
            this.tbZoom.Scroll += new System.EventHandler(this.tbZoom_Scroll);
            // 
            // tbVertical
            // 
            this.tbVertical.BackColor = System.Drawing.Color.Transparent;
            this.tbVertical.BorderColor = System.Drawing.Color.Transparent;
            this.tbVertical.Font = new System.Drawing.Font(ac.zt(5534), 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tbVertical.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(123)))), ((int)(((byte)(125)))), ((int)(((byte)(123)))));
            this.tbVertical.IndentHeight = 1;
            this.tbVertical.IndentWidth = 1;
            this.tbVertical.LargeChange = 1;
            this.tbVertical.Location = new System.Drawing.Point(117, 26);
            this.tbVertical.Maximum = 254;
            this.tbVertical.Minimum = 1;
            this.tbVertical.Name = ac.zt(18093);
            this.tbVertical.Orientation = System.Windows.Forms.Orientation.Vertical;
            this.tbVertical.Size = new System.Drawing.Size(18, 71);
            this.tbVertical.TabIndex = 36;
            this.tbVertical.TabStop = false;
            this.tbVertical.TextTickStyle = System.Windows.Forms.TickStyle.None;
            this.tbVertical.TickColor = System.Drawing.Color.FromArgb(((int)(((byte)(148)))), ((int)(((byte)(146)))), ((int)(((byte)(148)))));
            this.tbVertical.TickHeight = 4;
            this.tbVertical.TickStyle = System.Windows.Forms.TickStyle.None;
            this.tbVertical.TrackerColor = System.Drawing.Color.LimeGreen;
            this.tbVertical.TrackerSize = new System.Drawing.Size(16, 16);
            this.tbVertical.TrackLineColor = System.Drawing.Color.Magenta;
            this.tbVertical.TrackLineHeight = 3;
            this.tbVertical.Value = 1;
            this.tbVertical.Visible = false;
            this.tbVertical.Scroll += new System.EventHandler(this.tbVertical_Scroll);
            // 
            // TracksControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.Controls.Add(this.lblStatus);
            this.Controls.Add(this.chkRightChannel);
            this.Controls.Add(this.chkDrawMode);
            this.Controls.Add(this.tbPosition);
            this.Controls.Add(this.tbZoom);
            this.Controls.Add(this.pnlTracks);
            this.Controls.Add(this.pbCorner);
            this.Controls.Add(this.pbWaveform);
            this.Controls.Add(this.pbTimeline);
            this.Controls.Add(this.tbVertical);
            this.DoubleBuffered = true;
            this.MinimumSize = new System.Drawing.Size(300, 120);
            this.Name = ac.zt(18104);
            this.Size = new System.Drawing.Size(542, 253);
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.TracksControl_MouseMove);
            this.ctxChannel.ResumeLayout(false);
            this.ctxRange.ResumeLayout(false);
            this.ctxCursor.ResumeLayout(false);
            this.pnlTracks.ResumeLayout(false);
            this.pnlTracks.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbTrackGrid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbTrackNames)).EndInit();
            this.ctxMenu4.ResumeLayout(false);
            this.ctxSelection.ResumeLayout(false);
            this.ctxPaste.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pbCorner)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbWaveform)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbTimeline)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
