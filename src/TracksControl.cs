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
		private PictureBox pbCorner;
		private PictureBox pbWaveform;
		private PictureBox pbTimeline;
		private PictureBox pbTrackGrid;
		private PictureBox pbTrackNames;
		private ContextMenuStrip ctxChannel;
		private ToolStripMenuItem mnuRenameChannel;
		private ToolStripMenuItem mnuDrawColor;
		private ToolStripMenuItem mnuSelect;
		private ContextMenuStrip ctxRange;
		private ToolStripMenuItem mnuRangeOn;
		private ToolStripMenuItem mnuRangeOff;
		private ToolStripMenuItem mnuRangeOnChannel;
		private ToolStripMenuItem mnuRangeOffChannel;
		private TextBox txtTrackName;
		private ToolStripSeparator mnuRangeSeparator;
		private ToolStripMenuItem mnuAudioThreshold;
		private ToolStripMenuItem mnuSelectChannel;
		private ToolStripMenuItem mnuSelectChannelView;
		private ToolStripMenuItem mnuSelectChannelWhole;
		private ToolStripMenuItem mnuSelectAllChannels;
		private ToolStripMenuItem mnuSelectAllChannelsView;
		private ToolStripMenuItem mnuSelectAllChannelsWhole;
		private ContextMenuStrip ctxCursor;
		private ToolStripMenuItem mnuRangeToCursor;
		private ToolStripMenuItem mnuRangeFromCursor;
		private ToolStripMenuItem mnuRangeAll;
		private ImageList imlToggles;
		private Panel pnlTracks;
		private ContextMenuStrip ctxMenu4;
		private ToolStripMenuItem mnuItem18;
		private ToolStripMenuItem mnuItem19;
		private ToolStripMenuItem mnuItem20;
		private ToolStripMenuItem mnuItem21;
		private MiniTrackBar tbZoom;
		private MiniTrackBar tbVertical;
		private MiniTrackBar tbPosition;
		private MiniTrackBar tbTrackScroll;
		private CheckBox chkDrawMode;
		private ContextMenuStrip ctxSelection;
		private ToolStripMenuItem mnuCopy;
		private ToolStripMenuItem mnuClearSelection;
		private ContextMenuStrip ctxPaste;
		private ToolStripMenuItem mnuPaste;
		private ToolStripMenuItem mnuUndo;
		private ToolStripMenuItem mnuItem22;
		private CheckBox chkRightChannel;
		private Label lblStatus;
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
		int m_selAnchorChannel;
		int m_hoverTrack;
		public delegate void ClickTimeLineEventHandler(int ms, bool pause);
		public event ClickTimeLineEventHandler OnMouseDownTimeLine;
		[NonSerialized]
		Channel m_channel;
		
		int m_movableSequenceHandle = 1;
		int TRACK_HEIGHT = 10;
		int m_rangeStartMS = -1;
		int m_rangeEndMS = -1;
		int m_selStartMS = -1;
		int m_selEndMS = -1;
		int m_selFirstChannel = -1;
		int m_selLastChannel = -1;
		int m_pasteChannel = -1;
		int m_copyFirstChannel = -1;
		int m_copyLastChannel = -1;
		private bool m_paused = true;
		Pen  m_playheadPen   = new Pen ( Color.Lime);
		Pen  redPen   = new Pen(Color.Red);
		/// <summary>
		/// Alpha 150 of 255 keeps whatever is under a selection partly visible.
		/// </summary>
		Brush selectionBounds = new SolidBrush(Color.FromArgb(150, Color.Red));
		Pen m_otherPen = new Pen(Color.Silver);
		Pen groupFramePen = new Pen(Color.DarkGray);
		Pen selectionFramePen = new Pen(Color.Silver);
		Brush m_blankBrush = new SolidBrush(Color.Black);
		/// <summary>
		/// Without this flag, measured text widths ignore trailing spaces.
		/// </summary>
		StringFormat stringFormat = new StringFormat(StringFormatFlags.MeasureTrailingSpaces);

		Point ptPropertyLabel = new Point(-1, -1);
		int expand_top_bottom_val = 100;
		Point m_dragAnchor = new System.Drawing.Point();
		[NonSerialized]
		RenderWaveFile.WaveDrawing waveDrawing = new RenderWaveFile.WaveDrawing();
		[NonSerialized]
		SolidBrush rangeBrush = new SolidBrush(Color.FromArgb(40, Color.White));
		[NonSerialized]
		HatchBrush hatchBrush = new HatchBrush(System.Drawing.Drawing2D.HatchStyle.Percent10, Color.FromArgb(140, Color.AliceBlue));
		[NonSerialized]
		HatchBrush pastEndBrush = new HatchBrush(System.Drawing.Drawing2D.HatchStyle.HorizontalBrick, Color.FromArgb(100, Color.Red));
		[NonSerialized]
		List<Rectangle> m_trackRows = new List<Rectangle>();
		[NonSerialized]
		List<Rectangle> m_noteUINotes = new List<Rectangle>();
		[NonSerialized]
		byte[] m_copyBuffer = new byte[0];
		[NonSerialized]
		List<byte[]> m_undoSnapshots = new List<byte[]>();

		int m_trackSpacing=1;
		// Zoom step (tbZoom), playback position, visible window m_viewStartMS..m_viewEndMS of
		// m_viewSpanMS ms at m_msPerPixel ms per pixel, and the stacked height of the tracks.
		int m_zoomStep = 1;
		int m_curPosMS;
		int m_viewStartMS;
		int m_viewEndMS;
		int m_viewSpanMS;
		int m_viewWidthPx;
		int m_zoomMark;
		int m_msPerPixel;
		int m_tracksHeight;

		public TracksControl()
		{
			// The tooltips below attach to child controls, so this has to run first.
			InitializeComponent();
			// The grid takes its width from pbWaveform. Mono lays out pnlTracks before pbWaveform, so
			// the grid is sized again once pbWaveform has its new width.
			pbWaveform.Resize += new EventHandler(pnlTracks_Resize);
			selectionFramePen.DashStyle = DashStyle.Dot;
			// Repaints the whole control on resize and draws into an off-screen buffer. Background
			// erasing is skipped, so painting must cover the full client area.
			SetStyle(ControlStyles.ResizeRedraw | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);
			new System.Windows.Forms.ToolTip().SetToolTip(pbCorner, ac.zt(16287));
			new System.Windows.Forms.ToolTip().SetToolTip(tbZoom, ac.zt(16315));
			new System.Windows.Forms.ToolTip().SetToolTip(chkDrawMode, ac.zt(16336));
			new System.Windows.Forms.ToolTip().SetToolTip(tbVertical, ac.zt(16360));
		}

		/// <summary>
		/// Runs once per application domain, before the first instance is created or any static
		/// member is used.
		/// </summary>
		static TracksControl()
		{
			ae.aaa();
		}

		/// <summary>
		/// Shows the controller's channels and its sequence, which may be null. Undo snapshots
		/// belong to the sequence they were taken from.
		/// </summary>
		public void InitShowTracks(ZenvaTiaController c, Sequence s)
		{
			if (s != m_sequence)
				m_undoSnapshots.Clear();
			m_controller = c;
			m_sequence = s;
			ClearChannels();
			m_zoomStep = tbZoom.Value;
			if (m_sequence != null)
				LayoutTracks();
			else
				DrawAll();
		}

		/// <summary>
		/// Playback position in ms. Kept inside the sequence, since the tags read the frame under it.
		/// </summary>
		public int CurPos
		{
			get { return m_curPosMS; }
			set
			{
				m_curPosMS = m_sequence == null ? value : Math.Min(value, m_sequence.MaxMS - 1);
				DrawAll();
			}
		}

		/// <summary>
		/// While paused the grid and the range menus take edits; while playing the tags show the live
		/// channels.
		/// </summary>
		public bool Paused
		{
			get { return m_paused; }
			set
			{
				m_paused = value;
				DrawAll();
			}
		}

		public bool HasRange
		{
			get { return m_rangeStartMS >= 0 && m_rangeEndMS > m_rangeStartMS; }
		}

		public int StartPosition
		{
			get { return m_rangeStartMS; }
		}

		public int EndPosition
		{
			get { return m_rangeEndMS; }
		}

		public void ClearRange()
		{
			m_rangeStartMS = -1;
			m_rangeEndMS = -1;
			pbWaveform.Invalidate();
			pbTrackGrid.Invalidate();
		}

		/// <summary>
		/// False while a channel name is being edited, so typed keys stay in the box.
		/// </summary>
		public bool CanQueryKeys()
		{
			return !txtTrackName.Visible;
		}

		public void DrawAll()
		{
			pbCorner.Invalidate();
			pbTimeline.Invalidate();
			pbWaveform.Invalidate();
			pbTrackGrid.Invalidate();
			pbTrackNames.Invalidate();
		}

		public void RefreshAllRenderObjects()
		{
			if (m_sequence != null)
				reCalcScaling();
		}

		private void NotifySequenceEdited()
		{
			m_sequence.SetDirty();
		}

		/// <summary>
		/// Nothing more to do: the EndMS setter marks the sequence dirty and the callers repaint.
		/// </summary>
		private void OnEndMSChanged()
		{
		}

		/// <summary>
		/// Nothing blocks a selection; changing the drag mode clears it instead.
		/// </summary>
		private bool SelectionBlocked()
		{
			return false;
		}

		/// <summary>
		/// mm:ss.ff, e.g. 83450 gives "01:23.45".
		/// </summary>
		private string curTimeMS(int ms)
		{
			TimeSpan span = TimeSpan.FromMilliseconds(ms);
			return string.Format("{0:00}:{1:00}.{2:00}", (int)span.TotalMinutes, span.Seconds, span.Milliseconds / 10);
		}

		/// <summary>
		/// Selects iFromMS..iToMS on one channel, or on all when iChannel is -1, in place of any
		/// range. Every caller passes false for bFlag, which nothing reads.
		/// </summary>
		private void SetSelectRange(int iFromMS, int iToMS, int iChannel, bool bFlag)
		{
			m_selStartMS = iFromMS;
			m_selEndMS = Math.Min(iToMS, m_sequence.BaseChannelData.Length * m_controller.MS_PER_EVENT);
			m_selFirstChannel = iChannel < 0 ? 0 : iChannel;
			m_selLastChannel = iChannel < 0 ? m_controller.Channels.Count - 1 : iChannel;
			ClearRange();
		}

		private void tbPosition_Scroll(object sender, EventArgs e)
		{
			ScrollToPosition(sender, new ScrollEventArgs(ScrollEventType.ThumbTrack, tbPosition.Value));
		}

		private void pbTrackNames_MouseLeave(object sender, EventArgs e)
		{
			if (m_controller == null)
				return;
			foreach (Channel ch in m_controller.Channels)
				ch.isSelected = false;
			pbTrackNames.Invalidate();
		}

		/// <summary>
		/// Second item of the selection menu: the only other thing the code does with a selection
		/// is to drop it.
		/// </summary>
		private void mnuClearSelection_Click(object sender, EventArgs e)
		{
			ClearChannels();
			pbTrackGrid.Invalidate();
		}

		/// <summary>
		/// Undo: puts back the frames saved before the last paste.
		/// </summary>
		private void mnuUndo_Click(object sender, EventArgs e)
		{
			Array.Copy(m_undoSnapshots[m_undoSnapshots.Count - 1], m_sequence.BaseChannelData, m_sequence.BaseChannelData.Length);
			m_undoSnapshots.RemoveAt(m_undoSnapshots.Count - 1);
			pbTrackGrid.Invalidate();
			NotifySequenceEdited();
		}

		/// <summary>
		/// Time ruler of the visible window: a label every step, at least 60 px apart, and four
		/// ticks between labels; the sequence end and the playhead are marked.
		/// </summary>
		private void pbTimeline_Paint(object sender, PaintEventArgs e)
		{
			Graphics g = e.Graphics;
			g.Clear(pbTimeline.BackColor);
			if (m_sequence == null)
				return;
			reCalcScaling();
			int h = pbTimeline.ClientSize.Height;
			int step = 1000 * (1 + 60 * m_msPerPixel / 1000);
			for (int ms = m_viewStartMS / step * step; ms <= m_viewEndMS; ms += step / 5)
			{
				int x = msToCurX(ms);
				if (ms % step == 0)
				{
					g.DrawLine(Pens.Black, x, h / 2, x, h);
					g.DrawString(curTimeMS(ms), Font, Brushes.Black, x + 2, 0);
				}
				else
					g.DrawLine(Pens.Black, x, h * 3 / 4, x, h);
			}
			DrawEndAndPlayhead(g, h);
		}

		/// <summary>
		/// The sequence end and the playhead, as lines across a strip of height h.
		/// </summary>
		private void DrawEndAndPlayhead(Graphics g, int h)
		{
			int end = msToCurX(m_sequence.EndMS);
			g.DrawLine(redPen, end, 0, end, h);
			int pos = msToCurX(m_curPosMS);
			g.DrawLine(m_playheadPen, pos, 0, pos, h);
		}

		/// <summary>
		/// Peaks of the scare track in the visible window, one bar per pixel hanging from the top so
		/// that the threshold line (level 255 - tbVertical.Value) sits beside tbVertical's tracker.
		/// Then the range, the sequence end and the playhead.
		/// </summary>
		private void pbWaveform_Paint(object sender, PaintEventArgs e)
		{
			Graphics g = e.Graphics;
			g.Clear(pbWaveform.BackColor);
			if (m_sequence == null)
				return;
			reCalcScaling();
			int h = pbWaveform.ClientSize.Height;
			byte[][] peaks = m_controller.Media.AudioData;
			if (peaks != null)
			{
				byte[] row = peaks[(int)(chkRightChannel.Checked ? RenderWaveFile.AudioChannel.Right : RenderWaveFile.AudioChannel.Left)];
				int perPixel = Math.Max(1, m_msPerPixel / RenderWaveFile.WaveDrawing.MS_PER_PEAK);
				for (int x = 0; x <= msToCurX(m_viewEndMS); x++)
				{
					int first = curXToMs(x) / RenderWaveFile.WaveDrawing.MS_PER_PEAK;
					if (first >= row.Length)
						break;
					int peak = 0;
					for (int i = first; i < first + perPixel && i < row.Length; i++)
						peak = Math.Max(peak, row[i]);
					g.DrawLine(Pens.SteelBlue, x, 0, x, peak * h / 255);
				}
				if (mnuAudioThreshold.Checked)
				{
					int y = (255 - tbVertical.Value) * h / 255;
					g.DrawLine(Pens.Magenta, 0, y, pbWaveform.Width, y);
				}
			}
			if (HasRange)
			{
				int x1 = msToCurX(m_rangeStartMS);
				g.FillRectangle(rangeBrush, x1, 0, msToCurX(m_rangeEndMS) - x1, h);
			}
			DrawEndAndPlayhead(g, h);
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
				foreach (IDisposable d in new IDisposable[] { m_playheadPen, redPen, selectionBounds, m_otherPen, groupFramePen, selectionFramePen, m_blankBrush, stringFormat, rangeBrush, hatchBrush, pastEndBrush })
					d.Dispose();
			}
			// Always called, whichever path was taken, so the base control can release its window
			// handle.
			base.Dispose(disposing);
		}
	}
}
