using System;
using System.Drawing;
using System.Windows.Forms;

namespace ZenvaTia
{
    public delegate void ValueChangedHandler(object sender, decimal value);

    public delegate void ClickTimeLineEventHandler(int ms, bool pause);

    // SHELL (to be completed by the timeline work): declarations only, so the build gets past
    // its declaration errors.
    public class MiniTrackBar : Control
    {
        public MiniTrackBar()
        {
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);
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
        public int Maximum { get; set; }
        public int Minimum { get; set; }
        public int Value { get; set; }
        public Orientation Orientation { get; set; }
        public TickStyle TextTickStyle { get; set; }
        public TickStyle TickStyle { get; set; }
        public Size TrackerSize { get; set; }

        public event EventHandler Scroll;
        public event ValueChangedHandler ValueChanged;
    }
}
