using System;

namespace ZenvaTia
{
    using System.ComponentModel;
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.Windows.Forms;
    using System.Xml.Serialization;




    public partial class TracksControl : System.Windows.Forms.UserControl
    {
        private void pictureBox3_MouseDown(object sender, MouseEventArgs e)
        {
            
            if (tl == null)
            {
                return;
            }
            ClearChannels();
            if (ro.Height < 10)
            {
                return;
            }
            if (ro.Width < 10)
            {
                return;
            }
            if (ur == null)
            {
                return;
            }

            int ms = curXToMs(e.X);
            if (e.Button == MouseButtons.Right)
            {
                // The context menus are only offered after a drag has set ug.
                if (!ug)
                {
                    return;
                }
                if (HasRange == false)
                {
                    sl.Show(ro, e.Location);
                    return;
                }

                //reset contextmenu
                ry.DropDownItems.Clear();
                rx.DropDownItems.Clear();
                // Index -1 is the "all channels" entry. Each item's Tag carries the channel index,
                // or -1, for the click handlers.
                for (int i = -1; i < tm.Channels.Count; i++)
                {
                    ToolStripMenuItem newitem =
                        new ToolStripMenuItem(i < 0 ? Properties.Resources.AllChannels : tm.Channels[i].DisplayName, null, mnuSubExport_Click);
                    newitem.Tag = i;
                    ry.DropDownItems.Add(newitem);

                    ToolStripMenuItem newchannelitem =
                        new ToolStripMenuItem((i < 0 ?  Properties.Resources.AllChannels : tm.Channels[i].DisplayName), null, mnuChannel_Item_Click);
                    newchannelitem.Tag = i;
                    rx.DropDownItems.Add(newchannelitem);


                }

                rw.Show(ro, e.Location);
                return;
            }

            // Right-button presses have returned above, so the flag passed here is false.
            this.ur(ms, e.Button == MouseButtons.Right);
            // A press starts a new range anchored at ms. Its end stays unset until a drag or click
            // supplies one.
            this.ty = -1;
            tx = ms;
            CurPos = ms;
        }

        /// <summary>
        /// Maps a pixel column to milliseconds: tq is the first visible ms and tw the ms per pixel.
        /// With tq = 1000 and tw = 20, x = 50 gives 2000.
        /// </summary>
        private int curXToMs(int curx)
        {
            return this.tq + curx * this.tw;
        }

        /// <summary>
        /// Integer division truncates, so a time that falls inside one pixel maps to that pixel's
        /// left column.
        /// </summary>
        private int msToCurX(int msx)
        {
            return (msx - this.tq) / this.tw;
        }

        private void pictureBox3_MouseMove(object sender, MouseEventArgs mouseEventArgs)
        {
            if (tl == null)
            {

                return;
            }

            if (ro.Height < 10)
            {
                
                return;
            }
            if (ro.Width < 10)
            {
                
                return;
            }

            if (ur == null)
            {
                return;
            }

            if (mouseEventArgs.Button == MouseButtons.Right)
            {
                return;
            }

            int ms = curXToMs(mouseEventArgs.X);


            if (ms >= tl.MaxMS)
            {
                return;
            }

            // The range only extends to the right of its anchor. Positions left of tx are ignored.
            if (this.tx > ms)
            {
                return;
            }
            this.ty = ms;

            if (HasRange == false)
            {
                this.tx = -1;
                this.ty = -1;
                this.ro.Invalidate();
            }
            else
            {
                this.ug = true;
                this.ur(this.tx, true);
                this.ro.Invalidate();
            }

        }

        private void pictureBox3_MouseClick(object sender, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Left)
            {
                return;
            }
            if (tl == null)
            {
                return;
            }
            int curx = e.X;
            

            int ms = curXToMs(curx);


            if (ms >= tl.MaxMS)
            {
                return;
            }

            if (this.tx > ms)
            {
                return;
            }

            this.ty = ms;

            this.ro.Invalidate();
            this.rq.Invalidate();
        }

        private void trackBarScale_Scroll(object sender, ScrollEventArgs e)
        {

            if (tl == null)
            {
                return;
            }
            // reCalcScaling reads sy.Value, so NewValue is copied in before recalculating.
            sy.Value = e.NewValue;

            this.reCalcScaling();
            this.RefreshAllRenderObjects();
            this.DrawAll();
        }

        private void reCalcScaling()
        {

            
            // Each zoom step adds 10 ms per pixel, so tk = 3 gives 30 ms per pixel.
            this.tw = 10 * tk;

            // sy.Value is in ten-thousandths of MaxMS. A value of 2500 starts the view a quarter
            // of the way in.
            tq =  (int) ( sy.Value*0.0001f * tl.MaxMS);

            // ts is the visible span in ms. A 500 px view at tk = 1 covers 5000 ms.
            this.ts = ro.Width * 10 * tk;
            this.tr = this.tq + this.ts;
            this.tt = ro.Width;

            // When the view would run past the sequence, tr is clamped to MaxMS - 1 and tt becomes
            // the pixel width actually used. Paint_1 tests for this exact value to shade the area
            // past the end.
            if (tr > tl.MaxMS)
            {
                this.tr = tl.MaxMS - 1;
                this.tt = (tr - tq) / this.tw;
            }
           
        }
        private void pictureBox3_Paint(object sender, PaintEventArgs e)
        {
            String s;
            e.Graphics.Clear(Color.Black);
            
            // The current time is drawn even when there is no timeline.
            s = curTimeMS(this.to);
            e.Graphics.DrawString(s, this.Font, Brushes.Lime, new PointF( 5,5));
            if (tl == null)
            {
                return;
            }
            s = curTimeMS(tl.EndMS);
            e.Graphics.DrawString(s, this.Font, Brushes.Red, new PointF(65, 5));
        }

        private void pictureBox3_MouseUp(object sender, MouseEventArgs e)
        {
            if (tl == null)
            {
                return;
            }
            // Tested as a bit mask so a right press combined with other buttons still sets the end
            // point.
            if ((e.Button & MouseButtons.Right) != MouseButtons.Right)
            {
                return;
            }

            int curx = e.X;
            int ms = curXToMs(curx);


            if (ms >= tl.MaxMS)
            {
                ms = tl.MaxMS;
            }
            tl.EndMS = ms;

            rn.Refresh();
            this.DrawAll();
            OnEndMSChanged();
        }
        
        private void pictureBox3_MouseDown2(object sender, MouseEventArgs e)
        {

            if (tl == null)
            {
                return;
            }
            if ((e.Button & MouseButtons.Right) != MouseButtons.Right)
            {
                return;
            }

            int curx = e.X;
            int ms = curXToMs(curx);


            if (ms >= tl.MaxMS)
            {
                ms = tl.MaxMS;
            }

            // The end point is never placed before 50 ms.
            if (ms < 50)
            {
                ms = 50;
            }
            tl.EndMS = ms;

            rn.Refresh();
            this.DrawAll();
            OnEndMSChanged();
        }

        private void pictureBox3_Paint_1(object sender, PaintEventArgs e)
        {

            if (tl == null)
            {
                return;
            }

            Graphics g = e.Graphics;
            g.Clear(this.BackColor);
            int h1 = this.vd;
            reCalcScaling();

            // These are the first and last event indices in view. x2width is the pixel width of
            // one event: 20 ms events at 10 ms per pixel are 2 px wide.
            int curChannelX = tq / tm.MS_PER_EVENT;
            int curChannelXEnd = tr / tm.MS_PER_EVENT;
            float x2width = (float)tm.MS_PER_EVENT / (float)tw;
            SolidBrush textBackColor = new SolidBrush(this.ForeColor);
            uz.Clear();
            va.Clear();
            int curRectTop = 0;
            int curRectEnd = 0;
            bool hasSelRect = HasSelRect();
           
            for (int i = 0; i < tm.Channels.Count; i++)
            {
                // Each channel gets a header strip of height vd above its row. h1 always points
                // just below the current strip.
                g.FillRectangle((Brush)textBackColor, new Rectangle(0, h1 - this.vd, this.rq.Width, this.vd));

                Rectangle rectangle = new Rectangle(0, h1, this.rq.Width, this.tm.Channels[i].RenderHeight);
                // uz holds one row rectangle per channel, in channel order.
                this.uz.Add(rectangle);
                if (tl.LockedChannels[i])
                {
                    g.FillRectangle((Brush)this.ux, rectangle);
                }

                // Event bars are inset 4 px from the top and bottom of the row.
                RectangleF[] rectFs = this.tl.CalcTangles(i, curChannelX, curChannelXEnd, x2width, h1 + 4, rectangle.Height - 8);
                if (rectFs != null && rectFs.Length > 0)
                {

                    SolidBrush brush = new SolidBrush(this.tm.Channels[i].DrawColor);

                    g.FillRectangles((Brush)brush, rectFs);
                    brush.Dispose();
                }

                if (hasSelRect == true)
                {
                    if (i == this.ub)
                    {
                        curRectTop = h1;
                    }
                    if (i == this.uc)
                    {
                        curRectEnd = h1 + rectangle.Height;
                    }
                }

                h1 += this.vd + rectangle.Height;
            }
            g.FillRectangle((Brush)textBackColor, new Rectangle(0, h1 - this.vd, rq.Width, this.vd));
            g.FillRectangle(this.un, new Rectangle(0, h1, this.rq.Width, this.rq.Height - h1));

            textBackColor.Dispose();
          
            // The end marker is drawn only when EndMS lies in the visible window.
            if (this.tl.EndMS >= this.tq && this.tl.EndMS <= this.tr + 1)
            {
                int x = this.msToCurX(this.tl.EndMS);
                g.DrawLine(this.ui, (float)x, 0.0f, (float)x, (float)h1);
            }
            // A time range spans the full height. A selection rectangle covers only rows ub
            // through uc.
            if (this.HasRange)
            {
                int num8 = this.msToCurX(this.tx);
                int num9 = this.msToCurX(this.ty);
                g.FillRectangle((Brush)this.uw, new Rectangle(num8, 0, num9 - num8, this.rq.Height));
            }
            else if (hasSelRect)
            {
                int num11 = this.msToCurX(this.tz);
                int num12 = this.msToCurX(this.ua);
                Rectangle rect = new Rectangle(num11, curRectTop, num12 - num11, curRectEnd - curRectTop);
                g.FillRectangle((Brush)this.uw, rect);
                g.DrawRectangle(this.um, rect);
            }

            int num13 = this.msToCurX(this.to);
            g.DrawLine(this.uh, (float)num13, 0.0f, (float)num13, (float)h1);

            if (this.tr == this.tl.MaxMS - 1)
            {
                int endX = this.msToCurX(this.tr);
                g.FillRectangle((Brush)this.uy, endX + 1, 0, this.rq.Width - endX, this.rq.Height);
            }
        }


        public bool HasSelRect()
        {
            if (!this.SelectionBlocked())
                return this.tz >= 0 && (this.ua > this.tz && this.uc >= this.ub);
            return false;
        }

        private void pictureBox3_Paint_2(object sender, PaintEventArgs e)
        {
            if (tl == null)
            {
                return;
            }
            reCalcScaling();
            Graphics g = e.Graphics;
            g.SmoothingMode = SmoothingMode.AntiAlias;
            g.Clear(this.BackColor);

            int curChannelX = to / tm.MS_PER_EVENT;
            int i = 0;
            for (; (i >= this.tm.Channels.Count ? 0 : 1) != 0; ++i)
            {
                this.tm.Channels[i].DrawTag(g);
                if (!this.ug)
                {
                    // Bit i of the event under the playhead tells whether channel i's indicator is
                    // lit.
                    if (Util.GetBit(this.tl.BaseChannelData[curChannelX], i))
                    {
                        this.tm.Channels[i].DrawIndicator(g);
                    }
                }
            }
        }

        private void trackBarPosition_Scroll(object sender, EventArgs e)
        {
            this.tk = sw.Value;
            this.tu = -1;
            this.RefreshAllRenderObjects();
            this.DrawAll();
        }

    }
}
