/*
 * Paints pill-shaped gradient fills, such as progress-bar segments, with GDI+. DrawAquaPill makes
 * two passes: a full-size background fill with a five-stop blend built from the input color, then
 * a body fill inset by three pixels with a four-stop blend that starts at white.
 * DrawAquaPillSingleLayer makes one pass with a blend of the input color that is lightened step by
 * step. Both methods build a LinearGradientBrush across the short axis, pass it to FillPill and
 * then dispose it. FillPill picks the shape from the aspect ratio: two end circles joined by a
 * rectangle, or a single circle when the area is square.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace ZenvaTia
{
    /// <summary>
    /// DrawMiniStyle辅助类
    /// </summary>
    public sealed class DrawMiniStyleHelper
    {


        //禁止实例化
        private DrawMiniStyleHelper()
        { }

        /// <summary>
        /// 绘制Aqua样式进度条的方法
        /// </summary>
        /// <param name="g">GDI+绘图表面</param>
        /// <param name="drawRectF">绘制区域</param>
        /// <param name="drawColor">绘制颜色</param>
        /// <param name="orientation">绘制方向</param>
        public static void DrawAquaPill(Graphics g, RectangleF drawRectF, Color drawColor, Orientation orientation)
        {
            //0.变量初始化
            Color clStart = Color.Transparent;
            Color clUpperMiddle = Color.Transparent;
            Color clLowerMiddle = Color.Transparent;
            Color clEnd = Color.Transparent;
            Color clBorderStart = Color.Transparent;
            LinearGradientBrush brush = null;

            //1.绘制进度条背景
            //获取颜色
            ColorBlend backCb = new ColorBlend();
            // Five positions here need exactly five colors, which are assigned when Colors is set
            // below.
            backCb.Positions = new Single[] { 0.0F, 0.25F, 0.5F, 0.75F, 1.0F };
            clStart = ColorHelper.FromRgb(128, 128, 128);
            // clLowerMiddle is mixed from the gray clStart, so clStart must not be overwritten
            // until after this line.
            clLowerMiddle = ColorHelper.MixColorAlpha(drawColor, clStart, 100);
            clUpperMiddle = ColorHelper.MixColor(Color.White, ColorHelper.MixColorAlpha(drawColor, ColorHelper.FromRgb(64, 64, 64), 100), 20);
            clEnd = ColorHelper.MixColorAlpha(drawColor, ColorHelper.FromRgb(192, 192, 192), 100);
            clBorderStart = ColorHelper.BlendColor(ColorHelper.MixColorAlpha(drawColor, Color.White, 100), Color.White, 75);
            // clStart is reassigned only now, after its gray value has been used, so moving this
            // line earlier would change clLowerMiddle.
            clStart = ColorHelper.MixColor(Color.White, ColorHelper.MixColorAlpha(drawColor, Color.Black, 100), 40);
            backCb.Colors = new Color[] { clStart, clUpperMiddle, clLowerMiddle, clEnd, clBorderStart };

            //创建画刷
            if (orientation == Orientation.Horizontal)
                brush = new LinearGradientBrush(new Point((int)drawRectF.Left, (int)drawRectF.Top - 1), new Point((int)drawRectF.Left, (int)drawRectF.Top + (int)drawRectF.Height + 1), clStart, clBorderStart);
            else
                brush = new LinearGradientBrush(new Point((int)drawRectF.Left - 1, (int)drawRectF.Top), new Point((int)drawRectF.Left + (int)drawRectF.Width + 1, (int)drawRectF.Top), clStart, clBorderStart);
            // InterpolationColors replaces the two endpoint colors passed to the constructor. The
            // gradient line reaches one pixel past both edges of the rectangle.
            brush.InterpolationColors = backCb;
            DrawMiniStyleHelper.FillPill(brush, drawRectF, g);
            // The brush holds a GDI+ handle, so it is disposed before the variable is reused for
            // the second pass.
            brush.Dispose();

            //2.绘制主体
            clUpperMiddle = Color.White;
            // The blend object is reused. The four colors here match the four positions on the
            // next line, and both are set before the blend is given to the brush.
            backCb.Colors = new Color[] { clUpperMiddle, clLowerMiddle, clEnd, clBorderStart };
            backCb.Positions = new Single[] { 0.0F, 0.5F, 0.75F, 1.0F };
            if (orientation == Orientation.Horizontal)
            {
                // The float coordinates are truncated to int. The gradient runs from Top to
                // Top+Height-1.
                brush = new LinearGradientBrush(new Point((int)drawRectF.Left + 1, (int)drawRectF.Top), new Point((int)drawRectF.Left + 1, (int)drawRectF.Top + (int)drawRectF.Height - 1), clUpperMiddle, clBorderStart);
            }
            else
            {
                brush = new LinearGradientBrush(new Point((int)drawRectF.Left, (int)drawRectF.Top + 1), new Point((int)drawRectF.Left + (int)drawRectF.Width - 1, (int)drawRectF.Top + 1), clUpperMiddle, clBorderStart);
            }
            brush.InterpolationColors = backCb;
            // Inflating by -3 shrinks every side by 3. For example, 100x20 at (0,0) becomes 94x14
            // at (3,3), so three pixels of the background stay visible as a rim.
            DrawMiniStyleHelper.FillPill(brush, RectangleF.Inflate(drawRectF, -3, -3), g);
            brush.Dispose();

        }

        /// <summary>
        /// Same shape as DrawAquaPill, but with one pass, no inset body and a gradient that covers
        /// the full rectangle.
        /// </summary>
        public static void DrawAquaPillSingleLayer(Graphics g, RectangleF drawRectF, Color drawColor, Orientation orientation)
        {
            Color clStart = Color.Transparent;
            Color clUpperMiddle = Color.Transparent;
            Color clLowerMiddle = Color.Transparent;
            Color clEnd = Color.Transparent;
            LinearGradientBrush brush = null;

            //2.绘制进度条背景
            //获取颜色
            ColorBlend backCb = new ColorBlend();
            clStart = drawColor;
            // Each ControlPaint.Light call lightens the color before it, so the stops run from
            // drawColor to its lightest form.
            clUpperMiddle = ControlPaint.Light(clStart);
            clLowerMiddle = ControlPaint.Light(clUpperMiddle);
            clEnd = ControlPaint.Light(clLowerMiddle);
            // Uneven stops: the first lightening is reached at 25% of the way and the second at
            // 65%.
            backCb.Positions = new Single[] { 0.0F, 0.25F, 0.65F, 1.0F };
            backCb.Colors = new Color[] { clStart, clUpperMiddle, clLowerMiddle, clEnd };

            //创建画刷
            if (orientation == Orientation.Horizontal)
                brush = new LinearGradientBrush(new Point((int)drawRectF.Left, (int)drawRectF.Top), new Point((int)drawRectF.Left, (int)drawRectF.Top + (int)drawRectF.Height), clStart, clEnd);
            else
                brush = new LinearGradientBrush(new Point((int)drawRectF.Left, (int)drawRectF.Top), new Point((int)drawRectF.Left + (int)drawRectF.Width, (int)drawRectF.Top), clStart, clEnd);
            brush.InterpolationColors = backCb;
            DrawMiniStyleHelper.FillPill(brush, drawRectF, g);
            brush.Dispose();
        }

        /// <summary>
        /// 绘制进度条
        /// </summary>
        /// <param name="b">画刷</param>
        /// <param name="rect">区域</param>
        /// <param name="g">Graphics</param>
        public static void FillPill(Brush b, RectangleF rect, Graphics g)
        {
            float rectTop;
            float rectLeft;
            float rectSpan;
            float rectWidth = rect.Width;
            float rectHeight = rect.Height;

            // For a wide rect of 100x20 at (0,0), the end circles are 20x20 at x=0 and x=80, and
            // the joining rectangle covers x=10 to x=90.
            if (rectWidth > rectHeight)
            {
                g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;

                //left section
                g.FillEllipse(b, new RectangleF(rect.Left, rect.Top, rect.Height, rect.Height));
                //right section
                g.FillEllipse(b, new RectangleF(rect.Left + rect.Width - rect.Height, rect.Top, rect.Height, rect.Height));
                rectSpan = rect.Width - rect.Height;

                // The rectangle starts at the left circle's center and spans the distance between
                // the two centers.
                rectLeft = rect.Left + rect.Height / 2;
                g.FillRectangle(b, new RectangleF(rectLeft, rect.Top, rectSpan, rect.Height));
                // The mode is set back to Default, not to whatever mode the caller had before.
                g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.Default;

                return;
            }
            else if (rectWidth < rectHeight)
            {
                // For a tall rect of 20x100 at (0,0), the end circles sit at y=0 and y=80, and the
                // rectangle covers y=10 to y=90.
                g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;

                //top
                g.FillEllipse(b, new RectangleF(rect.Left, rect.Top, rect.Width, rect.Width));
                //bottom
                g.FillEllipse(b, new RectangleF(rect.Left,rect.Top+rect.Height-rect.Width, rect.Width, rect.Width));
                rectTop = rect.Top + rect.Width / 2;

                rectSpan = rect.Height - rect.Width;
                g.FillRectangle(b, new RectangleF(rect.Left, rectTop, rect.Width, rectSpan));
                g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.Default;

                return;
            }
            else if (rect.Width == rect.Height)
            {
                // With equal sides, the pill is a single circle, so one ellipse covers it.
                g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
                g.FillEllipse(b, rect);
                g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.Default;
            }
        }
    }//class
}
