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
            
            if (m_sequence == null)
            {
                return;
            }
            ClearChannels();
            if (pbWaveform.Height < 10)
            {
                return;
            }
            if (pbWaveform.Width < 10)
            {
                return;
            }
            if (OnMouseDownTimeLine == null)
            {
                return;
            }

            int ms = curXToMs(e.X);
            if (e.Button == MouseButtons.Right)
            {
                // The context menus are only offered after a drag has set m_trackMouseDown.
                if (!m_trackMouseDown)
                {
                    return;
                }
                if (HasRange == false)
                {
                    ctxMenu3.Show(pbWaveform, e.Location);
                    return;
                }

                //reset contextmenu
                mnuItem12.DropDownItems.Clear();
                mnuItem10.DropDownItems.Clear();
                // Index -1 is the "all channels" entry. Each item's Tag carries the channel index,
                // or -1, for the click handlers.
                for (int i = -1; i < m_controller.Channels.Count; i++)
                {
                    ToolStripMenuItem newitem =
                        new ToolStripMenuItem(i < 0 ? Properties.Resources.AllChannels : m_controller.Channels[i].DisplayName, null, miSetRangeRight_Click);
                    newitem.Tag = i;
                    mnuItem12.DropDownItems.Add(newitem);

                    ToolStripMenuItem newchannelitem =
                        new ToolStripMenuItem((i < 0 ?  Properties.Resources.AllChannels : m_controller.Channels[i].DisplayName), null, miSetRangeLeft_Click);
                    newchannelitem.Tag = i;
                    mnuItem10.DropDownItems.Add(newchannelitem);


                }

                ctxMenu2.Show(pbWaveform, e.Location);
                return;
            }

            // Right-button presses have returned above, so the flag passed here is false.
            this.OnMouseDownTimeLine(ms, e.Button == MouseButtons.Right);
            // A press starts a new range anchored at ms. Its end stays unset until a drag or click
            // supplies one.
            this.m_firstY = -1;
            m_firstX = ms;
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
            if (m_sequence == null)
            {

                return;
            }

            if (pbWaveform.Height < 10)
            {
                
                return;
            }
            if (pbWaveform.Width < 10)
            {
                
                return;
            }

            if (OnMouseDownTimeLine == null)
            {
                return;
            }

            if (mouseEventArgs.Button != MouseButtons.Left)
            {
                return;
            }

            int ms = curXToMs(mouseEventArgs.X);


            if (ms >= m_sequence.MaxMS)
            {
                return;
            }

            // The range only extends to the right of its anchor. Positions left of m_firstX are ignored.
            if (this.m_firstX > ms)
            {
                return;
            }
            this.m_firstY = ms;

            if (HasRange == false)
            {
                this.m_firstX = -1;
                this.m_firstY = -1;
                this.pbWaveform.Invalidate();
            }
            else
            {
                this.m_trackMouseDown = true;
                this.OnMouseDownTimeLine(this.m_firstX, true);
                this.pbWaveform.Invalidate();
            }

        }

        private void pictureBox3_MouseClick(object sender, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Left)
            {
                return;
            }
            if (m_sequence == null)
            {
                return;
            }
            int curx = e.X;
            

            int ms = curXToMs(curx);


            if (ms >= m_sequence.MaxMS)
            {
                return;
            }

            if (this.m_firstX > ms)
            {
                return;
            }

            this.m_firstY = ms;

            this.pbWaveform.Invalidate();
            this.pbTrackGrid.Invalidate();
        }

        private void trackBarScale_Scroll(object sender, ScrollEventArgs e)
        {

            if (m_sequence == null)
            {
                return;
            }
            // reCalcScaling reads tbPosition.Value, so NewValue is copied in before recalculating.
            tbPosition.Value = e.NewValue;

            this.reCalcScaling();
            this.RefreshAllRenderObjects();
            this.DrawAll();
        }

        private void reCalcScaling()
        {

            
            // Each zoom step adds 10 ms per pixel, so tk = 3 gives 30 ms per pixel.
            this.tw = 10 * tk;

            // tbPosition.Value is in ten-thousandths of MaxMS. A value of 2500 starts the view a quarter
            // of the way in.
            tq =  (int) ( tbPosition.Value*0.0001f * m_sequence.MaxMS);

            // ts is the visible span in ms. A 500 px view at tk = 1 covers 5000 ms.
            this.ts = pbWaveform.Width * 10 * tk;
            this.tr = this.tq + this.ts;
            this.tt = pbWaveform.Width;

            // When the view would run past the sequence, tr is clamped to MaxMS - 1 and tt becomes
            // the pixel width actually used. Paint_1 tests for this exact value to shade the area
            // past the end.
            if (tr > m_sequence.MaxMS)
            {
                this.tr = m_sequence.MaxMS - 1;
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
            if (m_sequence == null)
            {
                return;
            }
            s = curTimeMS(m_sequence.EndMS);
            e.Graphics.DrawString(s, this.Font, Brushes.Red, new PointF(65, 5));
        }

        private void pictureBox3_MouseUp(object sender, MouseEventArgs e)
        {
            if (m_sequence == null)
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


            if (ms >= m_sequence.MaxMS)
            {
                ms = m_sequence.MaxMS;
            }
            m_sequence.EndMS = ms;

            pbCorner.Refresh();
            this.DrawAll();
            OnEndMSChanged();
        }
        
        private void pictureBox3_MouseDown2(object sender, MouseEventArgs e)
        {

            if (m_sequence == null)
            {
                return;
            }
            if ((e.Button & MouseButtons.Right) != MouseButtons.Right)
            {
                return;
            }

            int curx = e.X;
            int ms = curXToMs(curx);


            if (ms >= m_sequence.MaxMS)
            {
                ms = m_sequence.MaxMS;
            }

            // The end point is never placed before 50 ms.
            if (ms < 50)
            {
                ms = 50;
            }
            m_sequence.EndMS = ms;

            pbCorner.Refresh();
            this.DrawAll();
            OnEndMSChanged();
        }

        private void pictureBox3_Paint_1(object sender, PaintEventArgs e)
        {

            if (m_sequence == null)
            {
                return;
            }

            Graphics g = e.Graphics;
            g.Clear(this.BackColor);
            int h1 = this.m_selectedTrack;
            reCalcScaling();

            // These are the first and last event indices in view. x2width is the pixel width of
            // one event: 20 ms events at 10 ms per pixel are 2 px wide.
            int curChannelX = tq / m_controller.MS_PER_EVENT;
            int curChannelXEnd = tr / m_controller.MS_PER_EVENT;
            float x2width = (float)m_controller.MS_PER_EVENT / (float)tw;
            SolidBrush textBackColor = new SolidBrush(this.ForeColor);
            m_notesOnScreenCache.Clear();
            m_noteUINotes.Clear();
            int curRectTop = 0;
            int curRectEnd = 0;
            bool hasSelRect = HasSelRect();
           
            for (int i = 0; i < m_controller.Channels.Count; i++)
            {
                // Each channel gets a header strip of height m_selectedTrack above its row. h1 always points
                // just below the current strip.
                g.FillRectangle((Brush)textBackColor, new Rectangle(0, h1 - this.m_selectedTrack, this.pbTrackGrid.Width, this.m_selectedTrack));

                Rectangle rectangle = new Rectangle(0, h1, this.pbTrackGrid.Width, this.m_controller.Channels[i].RenderHeight);
                // m_notesOnScreenCache holds one row rectangle per channel, in channel order.
                this.m_notesOnScreenCache.Add(rectangle);
                if (m_sequence.LockedChannels[i])
                {
                    g.FillRectangle((Brush)this.hatchBrush, rectangle);
                }

                // Event bars are inset 4 px from the top and bottom of the row.
                RectangleF[] rectFs = this.m_sequence.CalcTangles(i, curChannelX, curChannelXEnd, x2width, h1 + 4, rectangle.Height - 8);
                if (rectFs != null && rectFs.Length > 0)
                {

                    SolidBrush brush = new SolidBrush(this.m_controller.Channels[i].DrawColor);

                    g.FillRectangles((Brush)brush, rectFs);
                    brush.Dispose();
                }

                if (hasSelRect == true)
                {
                    if (i == this.m_prevWidth)
                    {
                        curRectTop = h1;
                    }
                    if (i == this.m_prevHeight)
                    {
                        curRectEnd = h1 + rectangle.Height;
                    }
                }

                h1 += this.m_selectedTrack + rectangle.Height;
            }
            g.FillRectangle((Brush)textBackColor, new Rectangle(0, h1 - this.m_selectedTrack, pbTrackGrid.Width, this.m_selectedTrack));
            g.FillRectangle(this.m_blankBrush, new Rectangle(0, h1, this.pbTrackGrid.Width, this.pbTrackGrid.Height - h1));

            textBackColor.Dispose();
          
            // The end marker is drawn only when EndMS lies in the visible window.
            if (this.m_sequence.EndMS >= this.tq && this.m_sequence.EndMS <= this.tr + 1)
            {
                int x = this.msToCurX(this.m_sequence.EndMS);
                g.DrawLine(this.redPen, (float)x, 0.0f, (float)x, (float)h1);
            }
            // A time range spans the full height. A selection rectangle covers only rows m_prevWidth
            // through m_prevHeight.
            if (this.HasRange)
            {
                int num8 = this.msToCurX(this.m_firstX);
                int num9 = this.msToCurX(this.m_firstY);
                g.FillRectangle((Brush)this.soloBrush, new Rectangle(num8, 0, num9 - num8, this.pbTrackGrid.Height));
            }
            else if (hasSelRect)
            {
                int num11 = this.msToCurX(this.m_secoundX);
                int num12 = this.msToCurX(this.m_secoundY);
                Rectangle rect = new Rectangle(num11, curRectTop, num12 - num11, curRectEnd - curRectTop);
                g.FillRectangle((Brush)this.soloBrush, rect);
                g.DrawRectangle(this.layoutFrame, rect);
            }

            int num13 = this.msToCurX(this.to);
            g.DrawLine(this.m_bluePen, (float)num13, 0.0f, (float)num13, (float)h1);

            if (this.tr == this.m_sequence.MaxMS - 1)
            {
                int endX = this.msToCurX(this.tr);
                g.FillRectangle((Brush)this.RedhatchBrush, endX + 1, 0, this.pbTrackGrid.Width - endX, this.pbTrackGrid.Height);
            }
        }


        public bool HasSelRect()
        {
            if (!this.SelectionBlocked())
                return this.m_secoundX >= 0 && (this.m_secoundY > this.m_secoundX && this.m_prevHeight >= this.m_prevWidth);
            return false;
        }

        private void pictureBox3_Paint_2(object sender, PaintEventArgs e)
        {
            if (m_sequence == null)
            {
                return;
            }
            reCalcScaling();
            Graphics g = e.Graphics;
            g.SmoothingMode = SmoothingMode.AntiAlias;
            g.Clear(this.BackColor);

            int curChannelX = to / m_controller.MS_PER_EVENT;
            int i = 0;
            for (; (i >= this.m_controller.Channels.Count ? 0 : 1) != 0; ++i)
            {
                this.m_controller.Channels[i].DrawTag(g);
                if (!this.m_trackMouseDown)
                {
                    // Bit i of the event under the playhead tells whether channel i's indicator is
                    // lit.
                    if (Util.GetBit(this.m_sequence.BaseChannelData[curChannelX], i))
                    {
                        this.m_controller.Channels[i].DrawIndicator(g);
                    }
                }
            }
        }

        private void trackBarPosition_Scroll(object sender, EventArgs e)
        {
            this.tk = tbZoom.Value;
            this.tu = -1;
            this.RefreshAllRenderObjects();
            this.DrawAll();
        }

    }
}
