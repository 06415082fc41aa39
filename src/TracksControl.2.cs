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
            this.ctxMenu1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.mnuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuItem2 = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuItem3 = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuItem4 = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuItem5 = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuItem6 = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuItem7 = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuItem8 = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuItem9 = new System.Windows.Forms.ToolStripMenuItem();
            this.ctxMenu2 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.mnuItem10 = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuItem11 = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuItem12 = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuItem13 = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.mnuItem14 = new System.Windows.Forms.ToolStripMenuItem();
            this.txtTrackName = new System.Windows.Forms.TextBox();
            this.ctxMenu3 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.mnuItem15 = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuItem16 = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuItem17 = new System.Windows.Forms.ToolStripMenuItem();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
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
            this.ctxMenu5 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.mnuItem23 = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuItem24 = new System.Windows.Forms.ToolStripMenuItem();
            this.ctxMenu6 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.mnuItem25 = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuItem26 = new System.Windows.Forms.ToolStripMenuItem();
            this.chkToggle1 = new System.Windows.Forms.CheckBox();
            this.pbCorner = new System.Windows.Forms.PictureBox();
            this.pbWaveform = new System.Windows.Forms.PictureBox();
            this.pbTimeline = new System.Windows.Forms.PictureBox();
            this.chkToggle2 = new System.Windows.Forms.CheckBox();
            this.lblStatus = new System.Windows.Forms.Label();
            this.tbPosition = new MiniTrackBar();
            this.tbZoom = new MiniTrackBar();
            this.tbVertical = new MiniTrackBar();
            this.ctxMenu1.SuspendLayout();
            this.ctxMenu2.SuspendLayout();
            this.ctxMenu3.SuspendLayout();
            this.pnlTracks.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbTrackGrid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbTrackNames)).BeginInit();
            this.ctxMenu4.SuspendLayout();
            this.ctxMenu5.SuspendLayout();
            this.ctxMenu6.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbCorner)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbWaveform)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbTimeline)).BeginInit();
            this.SuspendLayout();
            // 
            // ctxMenu1
            // 
            this.ctxMenu1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuItem1,
            this.mnuItem2,
            this.mnuItem3});
            this.ctxMenu1.Name = ac.zt(16404);
            this.ctxMenu1.Size = new System.Drawing.Size(139, 70);
            // 
            // mnuItem1
            // 
            this.mnuItem1.Image = (System.Drawing.Image)resources.GetObject(ac.zt(16422));
            this.mnuItem1.Name = ac.zt(16452);
            this.mnuItem1.Size = new System.Drawing.Size(138, 22);
            this.mnuItem1.Text = ac.zt(16476);
            this.mnuItem1.Click += new System.EventHandler(this.tsmi_ctxtname_Click);
            // 
            // mnuItem2
            // 
            this.mnuItem2.Image = (System.Drawing.Image)resources.GetObject(ac.zt(16483));
            this.mnuItem2.Name = ac.zt(16515);
            this.mnuItem2.Size = new System.Drawing.Size(138, 22);
            this.mnuItem2.Text = ac.zt(16541);
            this.mnuItem2.Click += new System.EventHandler(this.mnuDrawColor_Click);
            // 
            // mnuItem3
            // 
            this.mnuItem3.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuItem4,
            this.mnuItem7});
            this.mnuItem3.Image = (System.Drawing.Image)resources.GetObject(ac.zt(16551));
            this.mnuItem3.Name = ac.zt(16586);
            this.mnuItem3.Size = new System.Drawing.Size(138, 22);
            this.mnuItem3.Text = ac.zt(16615);
            // 
            // mnuItem4
            // 
            this.mnuItem4.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuItem5,
            this.mnuItem6});
            this.mnuItem4.Name = ac.zt(16628);
            this.mnuItem4.Size = new System.Drawing.Size(165, 22);
            this.mnuItem4.Text = ac.zt(16657);
            // 
            // mnuItem5
            // 
            this.mnuItem5.Name = ac.zt(16674);
            this.mnuItem5.Size = new System.Drawing.Size(145, 22);
            this.mnuItem5.Text = ac.zt(16705);
            this.mnuItem5.Click += new System.EventHandler(this.mnuSelectRangeInsert_Click);
            // 
            // mnuItem6
            // 
            this.mnuItem6.Name = ac.zt(16720);
            this.mnuItem6.Size = new System.Drawing.Size(145, 22);
            this.mnuItem6.Text = ac.zt(16747);
            this.mnuItem6.Click += new System.EventHandler(this.mnuSelectRangeSelectAll_Click);
            // 
            // mnuItem7
            // 
            this.mnuItem7.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuItem8,
            this.mnuItem9});
            this.mnuItem7.Name = ac.zt(16758);
            this.mnuItem7.Size = new System.Drawing.Size(165, 22);
            this.mnuItem7.Text = ac.zt(16779);
            // 
            // mnuItem8
            // 
            this.mnuItem8.Name = ac.zt(16792);
            this.mnuItem8.Size = new System.Drawing.Size(145, 22);
            this.mnuItem8.Text = ac.zt(16705);
            this.mnuItem8.Click += new System.EventHandler(this.mnuSelectRangeRemove_Click);
            // 
            // mnuItem9
            // 
            this.mnuItem9.Name = ac.zt(16824);
            this.mnuItem9.Size = new System.Drawing.Size(145, 22);
            this.mnuItem9.Text = ac.zt(16747);
            this.mnuItem9.Click += new System.EventHandler(this.mnuSelectRangeSelectAll_Click_1);
            // 
            // ctxMenu2
            // 
            this.ctxMenu2.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuItem10,
            this.mnuItem12,
            this.mnuSeparator1,
            this.mnuItem14});
            this.ctxMenu2.Name = ac.zt(16852);
            this.ctxMenu2.Size = new System.Drawing.Size(153, 76);
            // 
            // mnuItem10
            // 
            this.mnuItem10.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuItem11});
            this.mnuItem10.Image = (System.Drawing.Image)resources.GetObject(ac.zt(16863));
            this.mnuItem10.Name = ac.zt(16894);
            this.mnuItem10.Size = new System.Drawing.Size(152, 22);
            this.mnuItem10.Text = ac.zt(16919);
            // 
            // mnuItem11
            // 
            this.mnuItem11.Name = ac.zt(16928);
            this.mnuItem11.Size = new System.Drawing.Size(106, 22);
            this.mnuItem11.Text = ac.zt(16951);
            // 
            // mnuItem12
            // 
            this.mnuItem12.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuItem13});
            this.mnuItem12.Image = (System.Drawing.Image)resources.GetObject(ac.zt(16957));
            this.mnuItem12.Name = ac.zt(16989);
            this.mnuItem12.Size = new System.Drawing.Size(152, 22);
            this.mnuItem12.Text = ac.zt(17015);
            // 
            // mnuItem13
            // 
            this.mnuItem13.Name = ac.zt(17025);
            this.mnuItem13.Size = new System.Drawing.Size(117, 22);
            this.mnuItem13.Text = ac.zt(17050);
            this.mnuItem13.Click += new System.EventHandler(this.miSetRangeRight_Click);
            // 
            // mnuSeparator1
            // 
            this.mnuSeparator1.Name = ac.zt(4698);
            this.mnuSeparator1.Size = new System.Drawing.Size(149, 6);
            // 
            // mnuItem14
            // 
            this.mnuItem14.CheckOnClick = true;
            this.mnuItem14.Image = (System.Drawing.Image)resources.GetObject(ac.zt(17058));
            this.mnuItem14.Name = ac.zt(17073);
            this.mnuItem14.Size = new System.Drawing.Size(152, 22);
            this.mnuItem14.Text = ac.zt(17082);
            this.mnuItem14.Click += new System.EventHandler(this.ctxt_Opening);
            // 
            // txtTrackName
            // 
            this.txtTrackName.Location = new System.Drawing.Point(8, 3);
            this.txtTrackName.MaxLength = 40;
            this.txtTrackName.Name = ac.zt(17098);
            this.txtTrackName.Size = new System.Drawing.Size(122, 20);
            this.txtTrackName.TabIndex = 28;
            this.txtTrackName.Visible = false;
            this.txtTrackName.KeyDown += new System.Windows.Forms.KeyEventHandler(this.tbControlEdit_KeyDown);
            this.txtTrackName.Leave += new System.EventHandler(this.tbControlEdit_LostFocus);
            // 
            // ctxMenu3
            // 
            this.ctxMenu3.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuItem15,
            this.mnuItem16,
            this.mnuItem17});
            this.ctxMenu3.Name = ac.zt(17108);
            this.ctxMenu3.Size = new System.Drawing.Size(175, 70);
            // 
            // mnuItem15
            // 
            this.mnuItem15.Image = (System.Drawing.Image)resources.GetObject(ac.zt(17116));
            this.mnuItem15.Name = ac.zt(17157);
            this.mnuItem15.Size = new System.Drawing.Size(174, 22);
            this.mnuItem15.Text = ac.zt(17192);
            this.mnuItem15.Click += new System.EventHandler(this.mnuPlaceCursor_Click);
            // 
            // mnuItem16
            // 
            this.mnuItem16.Image = (System.Drawing.Image)resources.GetObject(ac.zt(17213));
            this.mnuItem16.Name = ac.zt(17252);
            this.mnuItem16.Size = new System.Drawing.Size(174, 22);
            this.mnuItem16.Text = ac.zt(17285);
            this.mnuItem16.Click += new System.EventHandler(this.mnuPlaceCursorAtEnd_Click);
            // 
            // mnuItem17
            // 
            this.mnuItem17.Image = (System.Drawing.Image)resources.GetObject(ac.zt(17304));
            this.mnuItem17.Name = ac.zt(17337);
            this.mnuItem17.Size = new System.Drawing.Size(174, 22);
            this.mnuItem17.Text = ac.zt(17364);
            this.mnuItem17.Click += new System.EventHandler(this.mnuPlaceCursorAll_Click);
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = (System.Windows.Forms.ImageListStreamer)resources.GetObject(ac.zt(17375));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, ac.zt(17391));
            this.imageList1.Images.SetKeyName(1, ac.zt(17403));
            this.imageList1.Images.SetKeyName(2, ac.zt(17426));
            this.imageList1.Images.SetKeyName(3, ac.zt(17438));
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
            this.pnlTracks.Resize += new System.EventHandler(this.sqTrackView_Paint);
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
            this.tbTrackScroll.Scroll += new System.EventHandler(this.ctxTracks_Scroll);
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
            this.pbTrackGrid.Paint += new System.Windows.Forms.PaintEventHandler(this.pictureBox3_Paint_1);
            this.pbTrackGrid.MouseDown += new System.Windows.Forms.MouseEventHandler(this.picData_MouseDown);
            this.pbTrackGrid.MouseMove += new System.Windows.Forms.MouseEventHandler(this.picData_MouseMove);
            this.pbTrackGrid.MouseUp += new System.Windows.Forms.MouseEventHandler(this.ctxTracks_MouseUp);
            // 
            // pbTrackNames
            // 
            this.pbTrackNames.BackColor = System.Drawing.Color.Black;
            this.pbTrackNames.Location = new System.Drawing.Point(3, 0);
            this.pbTrackNames.Name = ac.zt(17480);
            this.pbTrackNames.Size = new System.Drawing.Size(131, 129);
            this.pbTrackNames.TabIndex = 25;
            this.pbTrackNames.TabStop = false;
            this.pbTrackNames.Paint += new System.Windows.Forms.PaintEventHandler(this.pictureBox3_Paint_2);
            this.pbTrackNames.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.picTags_MouseDoubleClick);
            this.pbTrackNames.MouseDown += new System.Windows.Forms.MouseEventHandler(this.picTags_MouseDown);
            this.pbTrackNames.MouseLeave += new System.EventHandler(this.pbTrackNames_MouseLeave);
            this.pbTrackNames.MouseMove += new System.Windows.Forms.MouseEventHandler(this.ctxTracks_MouseMove);
            this.pbTrackNames.MouseUp += new System.Windows.Forms.MouseEventHandler(this.ctxTracks_MouseUp);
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
            // ctxMenu5
            // 
            this.ctxMenu5.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuItem23,
            this.mnuItem24});
            this.ctxMenu5.Name = ac.zt(17759);
            this.ctxMenu5.Size = new System.Drawing.Size(103, 48);
            // 
            // mnuItem23
            // 
            this.mnuItem23.Image = (System.Drawing.Image)resources.GetObject(ac.zt(17770));
            this.mnuItem23.Name = ac.zt(17797);
            this.mnuItem23.Size = new System.Drawing.Size(102, 22);
            this.mnuItem23.Text = ac.zt(17818);
            this.mnuItem23.Click += new System.EventHandler(this.mnuCopyPasteRangeApply_Click);
            // 
            // mnuItem24
            // 
            this.mnuItem24.Image = (System.Drawing.Image)resources.GetObject(ac.zt(17822));
            this.mnuItem24.Name = ac.zt(17850);
            this.mnuItem24.Size = new System.Drawing.Size(102, 22);
            this.mnuItem24.Text = ac.zt(17872);
            this.mnuItem24.Click += new System.EventHandler(this.mnuItem24_Click);
            // 
            // ctxMenu6
            // 
            this.ctxMenu6.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuItem25,
            this.mnuItem26});
            this.ctxMenu6.Name = ac.zt(17877);
            this.ctxMenu6.Size = new System.Drawing.Size(131, 48);
            // 
            // mnuItem25
            // 
            this.mnuItem25.Image = (System.Drawing.Image)resources.GetObject(ac.zt(17885));
            this.mnuItem25.Name = ac.zt(17918);
            this.mnuItem25.Size = new System.Drawing.Size(130, 22);
            this.mnuItem25.Text = ac.zt(17945);
            this.mnuItem25.Click += new System.EventHandler(this.mnuCopyPasteRangeApply_Click_1);
            // 
            // mnuItem26
            // 
            this.mnuItem26.Image = (System.Drawing.Image)resources.GetObject(ac.zt(17956));
            this.mnuItem26.Name = ac.zt(17984);
            this.mnuItem26.Size = new System.Drawing.Size(130, 22);
            this.mnuItem26.Text = ac.zt(18006);
            this.mnuItem26.Click += new System.EventHandler(this.mnuItem26_Click);
            // 
            // chkToggle1
            // 
            this.chkToggle1.Appearance = System.Windows.Forms.Appearance.Button;
            this.chkToggle1.ImageIndex = 1;
            this.chkToggle1.ImageList = this.imageList1;
            this.chkToggle1.Location = new System.Drawing.Point(11, 65);
            this.chkToggle1.Name = ac.zt(18011);
            this.chkToggle1.Size = new System.Drawing.Size(34, 32);
            this.chkToggle1.TabIndex = 39;
            this.chkToggle1.UseVisualStyleBackColor = true;
            this.chkToggle1.CheckedChanged += new System.EventHandler(this.chkLockTracks_CheckedChanged);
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
            this.pbCorner.Paint += new System.Windows.Forms.PaintEventHandler(this.pictureBox3_Paint);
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
            this.pbWaveform.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pictureBox3_MouseDown);
            this.pbWaveform.MouseMove += new System.Windows.Forms.MouseEventHandler(this.pictureBox3_MouseMove);
            this.pbWaveform.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pictureBox3_MouseClick);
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
            this.pbTimeline.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pictureBox3_MouseDown2);
            this.pbTimeline.MouseMove += new System.Windows.Forms.MouseEventHandler(this.pictureBox3_MouseDown2);
            // 
            // chkToggle2
            // 
            this.chkToggle2.Appearance = System.Windows.Forms.Appearance.Button;
            this.chkToggle2.ImageIndex = 2;
            this.chkToggle2.ImageList = this.imageList1;
            this.chkToggle2.Location = new System.Drawing.Point(80, 65);
            this.chkToggle2.Name = ac.zt(18042);
            this.chkToggle2.Size = new System.Drawing.Size(34, 32);
            this.chkToggle2.TabIndex = 40;
            this.chkToggle2.UseVisualStyleBackColor = true;
            this.chkToggle2.Visible = false;
            this.chkToggle2.CheckedChanged += new System.EventHandler(this.chkClearTracks_CheckedChanged);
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
            this.tbPosition.ValueChanged += new ValueChangedHandler(this.numericValueChanged);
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
            this.tbZoom.Scroll += new System.EventHandler(this.trackBarPosition_Scroll);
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
            this.tbVertical.Scroll += new System.EventHandler(this.picCtxTracks_Paint);
            // 
            // TracksControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.Controls.Add(this.lblStatus);
            this.Controls.Add(this.chkToggle2);
            this.Controls.Add(this.chkToggle1);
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
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.sqTrackView_MouseMove);
            this.ctxMenu1.ResumeLayout(false);
            this.ctxMenu2.ResumeLayout(false);
            this.ctxMenu3.ResumeLayout(false);
            this.pnlTracks.ResumeLayout(false);
            this.pnlTracks.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbTrackGrid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbTrackNames)).EndInit();
            this.ctxMenu4.ResumeLayout(false);
            this.ctxMenu5.ResumeLayout(false);
            this.ctxMenu6.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pbCorner)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbWaveform)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbTimeline)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
