using System;
using System.Drawing;
using System.Windows.Forms;

namespace ZenvaTia
{
    public delegate void ValueChangedHandler(object sender, decimal value);

    /// <summary>
    /// A small trackbar drawn with DrawMiniStyleHelper. A vertical bar has its Maximum at the top.
    /// The mouse moves the tracker to the pointer on a press and while dragging, raising Scroll;
    /// ValueChanged follows every change of Value.
    /// </summary>
    public class MiniTrackBar : Control
    {
        int _minimum;
        int _maximum = 10;
        int _value;
        bool _dragging;

        public MiniTrackBar()
        {
            SetStyle(ControlStyles.SupportsTransparentBackColor | ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint
                | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw, true);
            TrackerSize = new Size(16, 16);
            TrackLineHeight = 3;
        }

        public Color BorderColor { get; set; }
        public Color TickColor { get; set; }
        public Color TrackerColor { get; set; }
        public Color TrackLineColor { get; set; }
        public int IndentHeight { get; set; }
        public int IndentWidth { get; set; }
        public int LargeChange { get; set; }
        public int TickHeight { get; set; }
        public int TrackLineHeight { get; set; }
        public Orientation Orientation { get; set; }
        public TickStyle TextTickStyle { get; set; }
        public TickStyle TickStyle { get; set; }
        public Size TrackerSize { get; set; }

        /// <summary>
        /// Lowering Maximum below Value moves Value down with it.
        /// </summary>
        public int Maximum
        {
            get { return _maximum; }
            set { _maximum = value; Value = _value; Invalidate(); }
        }

        public int Minimum
        {
            get { return _minimum; }
            set { _minimum = value; Value = _value; Invalidate(); }
        }

        /// <summary>
        /// Kept within Minimum..Maximum.
        /// </summary>
        public int Value
        {
            get { return _value; }
            set
            {
                int v = Math.Max(_minimum, Math.Min(_maximum, value));
                if (v == _value)
                    return;
                _value = v;
                Invalidate();
                if (ValueChanged != null)
                    ValueChanged(this, v);
            }
        }

        public event EventHandler Scroll;
        public event ValueChangedHandler ValueChanged;

        // Pixels the tracker can travel along the bar.
        int Travel()
        {
            if (Orientation == Orientation.Horizontal)
                return Math.Max(1, Width - 2 * IndentWidth - TrackerSize.Width);
            return Math.Max(1, Height - 2 * IndentHeight - TrackerSize.Height);
        }

        Rectangle TrackerRect()
        {
            int offset = (int)((long)(_value - _minimum) * Travel() / Math.Max(1, _maximum - _minimum));
            if (Orientation == Orientation.Horizontal)
                return new Rectangle(IndentWidth + offset, (Height - TrackerSize.Height) / 2, TrackerSize.Width, TrackerSize.Height);
            return new Rectangle((Width - TrackerSize.Width) / 2, Height - IndentHeight - TrackerSize.Height - offset, TrackerSize.Width, TrackerSize.Height);
        }

        // The value whose tracker is centred on p.
        int ValueAt(Point p)
        {
            int pos;
            if (Orientation == Orientation.Horizontal)
                pos = p.X - IndentWidth - TrackerSize.Width / 2;
            else
                pos = Height - IndentHeight - TrackerSize.Height / 2 - p.Y;
            return _minimum + (int)Math.Round((double)pos * (_maximum - _minimum) / Travel());
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            RectangleF line;
            if (Orientation == Orientation.Horizontal)
                line = new RectangleF(IndentWidth + TrackerSize.Width / 2f, (Height - TrackLineHeight) / 2f, Travel(), TrackLineHeight);
            else
                line = new RectangleF((Width - TrackLineHeight) / 2f, IndentHeight + TrackerSize.Height / 2f, TrackLineHeight, Travel());
            DrawMiniStyleHelper.DrawAquaPillSingleLayer(g, line, TrackLineColor, Orientation);
            DrawMiniStyleHelper.DrawAquaPill(g, TrackerRect(), TrackerColor, Orientation);
            using (Pen border = new Pen(BorderColor))
                g.DrawRectangle(border, 0, 0, Width - 1, Height - 1);
            base.OnPaint(e);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            if (e.Button != MouseButtons.Left)
                return;
            _dragging = true;
            ScrollTo(e.Location);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (_dragging)
                ScrollTo(e.Location);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            _dragging = false;
        }

        void ScrollTo(Point p)
        {
            int old = _value;
            Value = ValueAt(p);
            if (_value != old && Scroll != null)
                Scroll(this, EventArgs.Empty);
        }
    }
}
