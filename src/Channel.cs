/*
 * Holds the name, comment, colour and output polarity of one controller channel, and draws its
 * on-screen tag and colour indicator. Each property setter calls NotifyChanged, which marks the
 * owning controller dirty only after Init has attached it. The owner is not serialized, so Init
 * must run again after deserialization before Pin or dirty tracking work. SetTagBounds must run
 * before DrawTag or DrawIndicator, which otherwise draw nothing.
 */
#nullable enable
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using ZenvaTia.Data;

namespace ZenvaTia
{
	[Serializable]
	public class Channel
	{

		#nullable disable
		[NonSerialized] private ZenvaTiaController _owner;
		#nullable enable

		private string _displayname = string.Empty;
		private string _comment = string.Empty;
		private Color _drawColor = Color.Orange;
		private bool _hiOut;
		private int _renderHeight = 20; // rendering height as int on form's display

		[NonSerialized] public RectangleF rTag = RectangleF.Empty;
		[NonSerialized] public RectangleF rIndicator = RectangleF.Empty;
		[NonSerialized] private GraphicsPath? gpTag = null;

		[NonSerialized] public bool isSelected;

		public Channel() { }
		public Channel(string disp) { _displayname = disp; }

		public string DisplayName
		{
			get => _displayname;
			set { _displayname = value; NotifyChanged(); }
		}

		public string Comment
		{
			get => _comment;
			set { _comment = value; NotifyChanged(); }
		}

		public Color DrawColor
		{
			get => _drawColor;
			set { _drawColor = value; NotifyChanged(); }
		}

		public bool HiOut {
			get => _hiOut;
			set { _hiOut = value; NotifyChanged(); }
		}

		public ushort Pin {
			get {
				if (_owner == null)
					return 0;
				// The row is the owner's pin mapping and the column is this channel's position in
				// the owner's Channels list, so reordering channels changes the pin.
				return ZenvaTiaController.PIN_MAPS[(int)_owner.PinMapping, _owner.Channels.IndexOf(this)];
			}
		}

		public Bitmap Sample {
			get {
				var bmp = new Bitmap(48, 24);

				var g = Graphics.FromImage(bmp);
				g.Clear(Color.White);

				var brush = new SolidBrush(_drawColor);
				g.FillRectangle(brush, 26, 2, 22, 22);
				brush.Dispose();

				g.DrawLine(Pens.Black, 12, 2, 12, 22);

				// With HiOut the top segment lies left of the x=12 stroke and the bottom one right
				// of it; otherwise the step is mirrored.
				if (HiOut)
				{
					g.DrawLine(Pens.Black, 2, 2, 12, 2);
					g.DrawLine(Pens.Black, 12, 22, 22, 22);
				}
				else
				{
					g.DrawLine(Pens.Black, 12, 2, 22, 2);
					g.DrawLine(Pens.Black, 2, 22, 12, 22);
				}

				g.Dispose();

				return bmp;
			}
		}

		[Browsable(false)]
		public int RenderHeight { // rendering height as int on form's display
			get => _renderHeight;
			// Values below 20 become 20, so 12 gives 20; the new height reaches rTag only at the
			// next SetTagBounds.
			set => _renderHeight = Math.Max(value, 20);
		}

		public void Init(ZenvaTiaController c)
		{
			_owner = c;
		}
		
		public virtual void DrawTag(Graphics g)
		{
			if (rTag == Rectangle.Empty) return;	// skip drawing if it is not sized yet

			// The rounded path is cached and reused until SetTagBounds disposes it.
			if (gpTag is null) {
				gpTag = Util.GetRoundedRect(rTag, 5f);
			}

			g.FillPath(Brushes.Black, gpTag);
			g.DrawString(PinNameDisplay(), globals.All.KeyFont, Brushes.White, rTag.Left + 4f, rTag.Top + 5f);

			if (isSelected) {
				g.DrawPath(Pens.Red, gpTag);
			} else {
				g.DrawPath(Pens.White, gpTag);
			}
		}

		public string PinNameDisplay() { return _displayname; }

		public string ReportDisplay()
		{
			// For example, "Bell" on pin 3 with HiOut false gives "Bell" padded with dots to 30
			// characters, then "...#03, HiOut? False , Comment: ".
			return _displayname.PadRight(30, '.') + "..." +
					"#" + Pin.ToString("00") +
					", HiOut? " + _hiOut.ToString().PadRight(6) +
					", Comment: " + _comment;
		}

		// indicator at the right end of the tag
		public virtual void DrawIndicator(Graphics g)
		{
			if (rIndicator == RectangleF.Empty) return;	// skip drawing if it is not sized yet

			var brushSpotLight = new SolidBrush(_drawColor);

			g.FillEllipse(brushSpotLight, rIndicator);
			g.DrawEllipse(Pens.White, rIndicator);
			brushSpotLight.Dispose();
		}

		public void SetTagBounds(float left, float top, float width)
		{
			rTag = new RectangleF(left, top, width, _renderHeight);
			gpTag?.Dispose();
			gpTag = null;
			// For a height of 20 and a right edge of 100, the indicator is a 16-pixel square from
			// x 78 to 94, inset 2 from the top.
			rIndicator = new RectangleF(rTag.Right - rTag.Height - 2, rTag.Top + 2, rTag.Height - 4, rTag.Height - 4);
		}

		void NotifyChanged() { _owner?.SetDirty(); }
	}
}
