using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using ZenvaTia;

namespace ZenvaTia
{
	///<summary>
	/// TracksControl
	///</summary>
	public partial class TracksControl : System.Windows.Forms.UserControl
	{
		System.ComponentModel.IContainer components;
		private PictureBox pictureBox1;
		private PictureBox pictureBox2;
		private PictureBox pictureBox3;
		private PictureBox pictureBox4;
		private PictureBox pictureBox5;
		private ContextMenuStrip trackContextMenuStrip;
		private ToolStripMenuItem toolStripAlwaysMute;
		private ToolStripMenuItem toolStripExportMidi;
		private ToolStripMenuItem toolStripExportAudio;
		private ContextMenuStrip trackGroupMenu;
		private ToolStripMenuItem toolStripRename;
		private ToolStripMenuItem toolStripAddGroup;
		private ToolStripMenuItem toolStripDeleteGroup;
		private ToolStripMenuItem toolStripDeleteTrack;
		private TextBox txtChannelName;
		private ToolStripSeparator toolStripSeparator1;
		private ToolStripMenuItem volumeToolStripMenuItem;
		private ToolStripMenuItem levelToolStripMenuItem;
		private ToolStripMenuItem modulationToolStripMenuItem;
		private ToolStripMenuItem levelToolStripMenuItem1;
		private ToolStripMenuItem distributionToolStripMenuItem;
		private ToolStripMenuItem vibratoRateToolStripMenuItem;
		private ToolStripMenuItem vibratoLevelToolStripMenuItem;
		private ContextMenuStrip toolTipContextMenu;
		private ToolStripMenuItem fixEmbouchureToolStripMenuItem;
		private ToolStripMenuItem scaleLevelToolStripMenuItem;
		private ToolStripMenuItem increaseToolStripMenuItem;
		private ImageList imageList1;
		private Panel panel1;
		private ContextMenuStrip contextMenuStrip11;
		private ToolStripMenuItem overwriteToolStripMenuItem;
		private ToolStripMenuItem toolStripMenuItem1;
		private ToolStripMenuItem toolStripMenuItem2;
		private ToolStripMenuItem toolStripMenuItem3;
		private MiniTrackBar miniTrackBar1;
		private MiniTrackBar miniTrackBar2;
		private MiniTrackBar miniTrackBar3;
		private MiniTrackBar miniTrackBar4;
		private CheckBox alwaysSilentCheckBox;
		private ContextMenuStrip unMuteTrackToolTip;
		private ToolStripMenuItem toolStripUnMuteAllTracks;
		private ToolStripMenuItem toolStripMuteAllTracks;
		private ContextMenuStrip soloTrackToolTip;
		private ToolStripMenuItem toolStripUnsoloAllTracks;
		private ToolStripMenuItem toolStripsoloAllTracks;
		private ToolStripMenuItem toolStripMenuItem4;
		private CheckBox checkBox1;
		private Label label1;
		/// <summary>
		/// Fields marked this way are left out of binary serialization.
		/// </summary>
		[NonSerialized]
		Sequence m_sequence;
		[NonSerialized]
		ZenvaTiaController m_controller;
		int m_viewLeft;
		int m_viewTop;
		int m_scrollX;
		int m_scrollY;
		int m_dragTrack;
		int m_hoverTrack;
		public event ClickTimeLineEventHandler OnMouseDownTimeLine;
		[NonSerialized]
		Channel m_channel;
		
		int m_movableSequenceHandle = 1;
		int TRACK_HEIGHT = 10;
		int m_firstX = -1;
		int m_firstY = -1;
		int m_secoundX = -1;
		int m_secoundY = -1;
		int m_prevWidth = -1;
		int m_prevHeight = -1;
		int m_prevMouseX = -1;
		int m_prevMouseY = -1;
		int m_prevTimeLineMouseX = -1;
		private bool m_trackMouseDown = true;
		Pen  m_bluePen   = new Pen ( Color.Lime);
		Pen  redPen   = new Pen(Color.Red);
		/// <summary>
		/// Alpha 150 of 255 keeps whatever is under a selection partly visible.
		/// </summary>
		Brush selectionBounds = new SolidBrush(Color.FromArgb(150, Color.Red));
		Pen m_otherPen = new Pen(Color.Silver);
		Pen groupFramePen = new Pen(Color.DarkGray);
		Pen layoutFrame = new Pen(Color.Silver);
		Brush m_blankBrush = new SolidBrush(Color.Black);
		/// <summary>
		/// Without this flag, measured text widths ignore trailing spaces.
		/// </summary>
		StringFormat stringFormat = new StringFormat(StringFormatFlags.MeasureTrailingSpaces);

		Point ptPropertyLabel = new Point(-1, -1);
		int expand_top_bottom_val = 100;
		Point mousePt = new System.Drawing.Point();
		[NonSerialized]
		RenderWaveFile.WaveDrawing waveDrawing = new RenderWaveFile.WaveDrawing();
		[NonSerialized]
		SolidBrush soloBrush = new SolidBrush(Color.FromArgb(40, Color.White));
		[NonSerialized]
		HatchBrush hatchBrush = new HatchBrush(System.Drawing.Drawing2D.HatchStyle.Percent10, Color.FromArgb(140, Color.AliceBlue));
		[NonSerialized]
		HatchBrush RedhatchBrush = new HatchBrush(System.Drawing.Drawing2D.HatchStyle.HorizontalBrick, Color.FromArgb(100, Color.Red));
		[NonSerialized]
		List<Rectangle> m_notesOnScreenCache = new List<Rectangle>();
		[NonSerialized]
		List<Rectangle> m_noteUINotes = new List<Rectangle>();
		[NonSerialized]
		byte[] keys = new byte[0];
		[NonSerialized]
		List<byte[]> undoKeys = new List<byte[]>();

		int m_selectedTrack=1;

		public TracksControl()
		{
			// The tooltips below attach to child controls, so this has to run first.
			InitializeComponent();
			layoutFrame.DashStyle = DashStyle.Dot;
			// Repaints the whole control on resize and draws into an off-screen buffer. Background
			// erasing is skipped, so painting must cover the full client area.
			SetStyle(ControlStyles.ResizeRedraw | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);
			new System.Windows.Forms.ToolTip().SetToolTip(pictureBox1, (string)ac.zt(16287));
			new System.Windows.Forms.ToolTip().SetToolTip(miniTrackBar1, (string)ac.zt(16315));
			new System.Windows.Forms.ToolTip().SetToolTip(alwaysSilentCheckBox, (string)ac.zt(16336));
			new System.Windows.Forms.ToolTip().SetToolTip(miniTrackBar2, (string)ac.zt(16360));
		}

		/// <summary>
		/// Runs once per application domain, before the first instance is created or any static
		/// member is used.
		/// </summary>
		static TracksControl()
		{
			ae.aaa();
		}

		///<summary>
		///Clean up any resources being used.
		///</summary>
		protected override void Dispose(bool disposing)
		{
			// Managed components are released only on an explicit Dispose. The finalizer path must
			// not touch other managed objects.
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			// Always called, whichever path was taken, so the base control can release its window
			// handle.
			base.Dispose(disposing);
		}
	}
}
