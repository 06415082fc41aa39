/*
 * Handles mouse, scroll, zoom and paint events for a multi-channel track view. Left clicks and
 * drags on the waveform anchor and extend a time range and move the playhead, and right clicks on
 * the timeline set the sequence end. reCalcScaling turns the zoom step and scroll position into ms
 * per pixel and the visible ms span, which curXToMs and msToCurX then use, so the paint handlers
 * call it before converting anything. Dragging a range sets m_paused, which later decides whether
 * right-click menus open and whether track-name indicators are drawn.
 */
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
        /// <summary>
        /// ClearChannels runs as soon as a sequence is loaded, before the size and handler checks,
        /// so it happens even when the click is then ignored. Right clicks never reach the
        /// range-anchoring code at the end; they only open a context menu.
        /// </summary>
        private void pbWaveform_MouseDown(object sender, MouseEventArgs e)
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
                // The context menus are only offered after a drag has set m_paused.
                if (!m_paused)
                {
                    return;
                }
                if (!HasRange)
                {
                    ctxCursor.Show(pbWaveform, e.Location);
                    return;
                }

                //reset contextmenu
                mnuRangeOff.DropDownItems.Clear();
                mnuRangeOn.DropDownItems.Clear();
                // The loop starts at -1 so each submenu's first item is the all-channels entry.
                // Tag carries the channel index, with -1 meaning all channels, for the click
                // handlers to read.
                for (int i = -1; i < m_controller.Channels.Count; i++)
                {
                    ToolStripMenuItem newitem =
                        new ToolStripMenuItem(i < 0 ? Properties.Resources.AllChannels : m_controller.Channels[i].DisplayName, null, mnuRangeOffChannel_Click);
                    newitem.Tag = i;
                    mnuRangeOff.DropDownItems.Add(newitem);

                    ToolStripMenuItem newchannelitem =
                        new ToolStripMenuItem((i < 0 ?  Properties.Resources.AllChannels : m_controller.Channels[i].DisplayName), null, mnuRangeOnChannel_Click);
                    newchannelitem.Tag = i;
                    mnuRangeOn.DropDownItems.Add(newchannelitem);


                }

                ctxRange.Show(pbWaveform, e.Location);
                return;
            }

            // The callback gets the clicked position first. The old range end is then cleared and
            // ms becomes the anchor that MouseMove and MouseUp extend from.
            this.OnMouseDownTimeLine(ms, e.Button == MouseButtons.Right);
            this.m_rangeEndMS = -1;
            m_rangeStartMS = ms;
            CurPos = ms;
        }

        /// <summary>
        /// Maps a pixel column to milliseconds: m_viewStartMS is the first visible ms and m_msPerPixel the ms per pixel.
        /// With m_viewStartMS = 1000 and m_msPerPixel = 20, x = 50 gives 2000.
        /// </summary>
        private int curXToMs(int curx)
        {
            return this.m_viewStartMS + curx * this.m_msPerPixel;
        }

        /// <summary>
        /// Inverse of curXToMs, using integer division that truncates toward zero. With
        /// m_viewStartMS = 1000 and m_msPerPixel = 20, ms = 2019 gives 50, and ms = 960 gives -2,
        /// which lies left of the view.
        /// </summary>
        private int msToCurX(int msx)
        {
            return (msx - this.m_viewStartMS) / this.m_msPerPixel;
        }

        /// <summary>
        /// Runs only while the left button is held. Each move sets the range end to the cursor
        /// time, ignoring positions at or past MaxMS.
        /// </summary>
        private void pbWaveform_MouseMove(object sender, MouseEventArgs mouseEventArgs)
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

            // The range only extends to the right of its anchor. Positions left of m_rangeStartMS are ignored.
            if (this.m_rangeStartMS > ms)
            {
                return;
            }
            this.m_rangeEndMS = ms;

            // If the new end still doesn't make HasRange true, both ends are reset to -1 so no
            // half-built range remains. Otherwise the drag pauses the view and reports the range
            // start with true as the second argument.
            if (!HasRange)
            {
                this.m_rangeStartMS = -1;
                this.m_rangeEndMS = -1;
                this.pbWaveform.Invalidate();
            }
            else
            {
                this.m_paused = true;
                this.OnMouseDownTimeLine(this.m_rangeStartMS, true);
                this.pbWaveform.Invalidate();
            }

        }

        /// <summary>
        /// Sets the final range end under the same bounds as MouseMove, but it doesn't change
        /// m_paused or call OnMouseDownTimeLine. It also repaints the track grid.
        /// </summary>
        private void pbWaveform_MouseUp(object sender, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Left)
            {
                return;
            }
            if (m_sequence == null)
            {
                return;
            }
            int ms = curXToMs(e.X);


            if (ms >= m_sequence.MaxMS)
            {
                return;
            }

            if (this.m_rangeStartMS > ms)
            {
                return;
            }

            this.m_rangeEndMS = ms;

            this.pbWaveform.Invalidate();
            this.pbTrackGrid.Invalidate();
        }

        private void ScrollToPosition(object sender, ScrollEventArgs e)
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

        /// <summary>
        /// Has to run before any x/ms conversion after the zoom, scroll position or control width
        /// changes, because curXToMs and msToCurX read the fields it sets.
        /// </summary>
        private void reCalcScaling()
        {

            
            // Each zoom step adds 10 ms per pixel, so m_zoomStep = 3 gives 30 ms per pixel.
            this.m_msPerPixel = 10 * m_zoomStep;

            // tbPosition.Value is in ten-thousandths of MaxMS. A value of 2500 starts the view a quarter
            // of the way in.
            m_viewStartMS =  (int) ( tbPosition.Value*0.0001f * m_sequence.MaxMS);

            // m_viewSpanMS is the visible span in ms. A 500 px view at m_zoomStep = 1 covers 5000 ms.
            this.m_viewSpanMS = pbWaveform.Width * 10 * m_zoomStep;
            this.m_viewEndMS = this.m_viewStartMS + this.m_viewSpanMS;
            this.m_viewWidthPx = pbWaveform.Width;

            // When the view would run past the sequence, m_viewEndMS is clamped to MaxMS - 1 and m_viewWidthPx becomes
            // the pixel width actually used. pbTrackGrid_Paint tests for this exact value to shade the area
            // past the end.
            if (m_viewEndMS > m_sequence.MaxMS)
            {
                // Example: with MaxMS = 60000, m_viewStartMS = 58000 and m_msPerPixel = 10,
                // m_viewEndMS becomes 59999 and m_viewWidthPx becomes 1999 / 10 = 199.
                this.m_viewEndMS = m_sequence.MaxMS - 1;
                this.m_viewWidthPx = (m_viewEndMS - m_viewStartMS) / this.m_msPerPixel;
            }
           
        }
        /// <summary>
        /// Draws the current playhead time in lime at the left. The sequence end is drawn in red at
        /// x = 65 only when a sequence is loaded.
        /// </summary>
        private void pbCorner_Paint(object sender, PaintEventArgs e)
        {
            e.Graphics.Clear(Color.Black);
            
            e.Graphics.DrawString(curTimeMS(this.m_curPosMS), this.Font, Brushes.Lime, new PointF( 5,5));
            if (m_sequence == null)
            {
                return;
            }
            e.Graphics.DrawString(curTimeMS(m_sequence.EndMS), this.Font, Brushes.Red, new PointF(65, 5));
        }

        /// <summary>
        /// The flag test also accepts right clicks combined with other buttons. Positions past the
        /// end clamp to MaxMS itself, not MaxMS - 1. Unlike MouseDown, there is no 50 ms floor
        /// here.
        /// </summary>
        private void pbTimeline_MouseUp(object sender, MouseEventArgs e)
        {
            if (m_sequence == null)
            {
                return;
            }
            if ((e.Button & MouseButtons.Right) != MouseButtons.Right)
            {
                return;
            }

            int ms = curXToMs(e.X);


            if (ms >= m_sequence.MaxMS)
            {
                ms = m_sequence.MaxMS;
            }
            m_sequence.EndMS = ms;

            pbCorner.Refresh();
            this.DrawAll();
            OnEndMSChanged();
        }
        
        /// <summary>
        /// Sets the end on press, clamped to the range 50 through MaxMS. A click at x = 0 with
        /// m_viewStartMS = 0 therefore sets EndMS to 50.
        /// </summary>
        private void pbTimeline_MouseDown(object sender, MouseEventArgs e)
        {

            if (m_sequence == null)
            {
                return;
            }
            if ((e.Button & MouseButtons.Right) != MouseButtons.Right)
            {
                return;
            }

            int ms = curXToMs(e.X);


            if (ms >= m_sequence.MaxMS)
            {
                ms = m_sequence.MaxMS;
            }

            if (ms < 50)
            {
                ms = 50;
            }
            m_sequence.EndMS = ms;

            pbCorner.Refresh();
            this.DrawAll();
            OnEndMSChanged();
        }

        private void pbTrackGrid_Paint(object sender, PaintEventArgs e)
        {

            if (m_sequence == null)
            {
                return;
            }

            Graphics g = e.Graphics;
            g.Clear(this.BackColor);
            int rowTop = this.m_trackSpacing;
            // Scaling is recalculated on every paint, so the grid always matches the current
            // width, zoom and scroll.
            reCalcScaling();

            // Converts the visible ms span to event indices. x2width is the pixel width of one
            // event, so MS_PER_EVENT = 50 with m_msPerPixel = 10 gives 5 px per event.
            int curChannelX = m_viewStartMS / m_controller.MS_PER_EVENT;
            int curChannelXEnd = m_viewEndMS / m_controller.MS_PER_EVENT;
            float x2width = (float)m_controller.MS_PER_EVENT / m_msPerPixel;
            SolidBrush textBackColor = new SolidBrush(this.ForeColor);
            // Both lists are rebuilt from scratch on each paint, so they only describe the layout
            // of the last paint.
            m_trackRows.Clear();
            m_noteUINotes.Clear();
            int curRectTop = 0;
            int curRectEnd = 0;
            // Evaluated once so that the row loop and the overlay step below agree, even if the
            // selection changes in between.
            bool hasSelRect = HasSelRect();
           
            for (int i = 0; i < m_controller.Channels.Count; i++)
            {
                // Each channel gets a header strip of height m_trackSpacing above its row. rowTop always points
                // just below the current strip.
                g.FillRectangle(textBackColor, new Rectangle(0, rowTop - this.m_trackSpacing, this.pbTrackGrid.Width, this.m_trackSpacing));

                Rectangle rectangle = new Rectangle(0, rowTop, this.pbTrackGrid.Width, this.m_controller.Channels[i].RenderHeight);
                // m_trackRows holds one row rectangle per channel, in channel order.
                this.m_trackRows.Add(rectangle);
                if (m_sequence.LockedChannels[i])
                {
                    g.FillRectangle(this.hatchBrush, rectangle);
                }

                // The event rectangles are inset 4 px at the top and bottom of the row, so a row
                // of height 40 gets 32 px bars starting at rowTop + 4.
                RectangleF[] rectFs = this.m_sequence.CalcTangles(i, curChannelX, curChannelXEnd, x2width, rowTop + 4, rectangle.Height - 8);
                if (rectFs != null && rectFs.Length > 0)
                {

                    SolidBrush brush = new SolidBrush(this.m_controller.Channels[i].DrawColor);

                    g.FillRectangles(brush, rectFs);
                    brush.Dispose();
                }

                // Records the pixel top of the first selected row and the bottom of the last
                // selected row for the selection rectangle drawn after the loop.
                if (hasSelRect)
                {
                    if (i == this.m_selFirstChannel)
                    {
                        curRectTop = rowTop;
                    }
                    if (i == this.m_selLastChannel)
                    {
                        curRectEnd = rowTop + rectangle.Height;
                    }
                }

                rowTop += this.m_trackSpacing + rectangle.Height;
            }
            // Draws the header strip below the last row, then fills everything beneath it with
            // m_blankBrush.
            g.FillRectangle(textBackColor, new Rectangle(0, rowTop - this.m_trackSpacing, pbTrackGrid.Width, this.m_trackSpacing));
            g.FillRectangle(this.m_blankBrush, new Rectangle(0, rowTop, this.pbTrackGrid.Width, this.pbTrackGrid.Height - rowTop));

            textBackColor.Dispose();
          
            // The red end line is drawn only when EndMS falls inside the view. The +1 lets an
            // EndMS of MaxMS show when the view end was clamped to MaxMS - 1.
            if (this.m_sequence.EndMS >= this.m_viewStartMS && this.m_sequence.EndMS <= this.m_viewEndMS + 1)
            {
                int x = this.msToCurX(this.m_sequence.EndMS);
                g.DrawLine(this.redPen, x, 0.0f, x, rowTop);
            }
            // A time range spans the full height. A selection rectangle covers only rows m_selFirstChannel
            // through m_selLastChannel.
            if (this.HasRange)
            {
                int rangeLeft = this.msToCurX(this.m_rangeStartMS);
                int rangeRight = this.msToCurX(this.m_rangeEndMS);
                g.FillRectangle(this.rangeBrush, new Rectangle(rangeLeft, 0, rangeRight - rangeLeft, this.pbTrackGrid.Height));
            }
            else if (hasSelRect)
            {
                int selLeft = this.msToCurX(this.m_selStartMS);
                int selRight = this.msToCurX(this.m_selEndMS);
                Rectangle rect = new Rectangle(selLeft, curRectTop, selRight - selLeft, curRectEnd - curRectTop);
                g.FillRectangle(this.rangeBrush, rect);
                g.DrawRectangle(this.selectionFramePen, rect);
            }

            // The playhead is drawn after the range and selection fills, so it stays visible on
            // top of them.
            int playheadX = this.msToCurX(this.m_curPosMS);
            g.DrawLine(this.m_playheadPen, playheadX, 0.0f, playheadX, rowTop);

            if (this.m_viewEndMS == this.m_sequence.MaxMS - 1)
            {
                int endX = this.msToCurX(this.m_viewEndMS);
                g.FillRectangle(this.pastEndBrush, endX + 1, 0, this.pbTrackGrid.Width - endX, this.pbTrackGrid.Height);
            }
        }


        /// <summary>
        /// True only when selection isn't blocked, the start is non-negative, the end lies strictly
        /// after the start, and the channel span isn't inverted. A single channel (first == last)
        /// counts.
        /// </summary>
        public bool HasSelRect()
        {
            if (!this.SelectionBlocked())
                return this.m_selStartMS >= 0 && (this.m_selEndMS > this.m_selStartMS && this.m_selLastChannel >= this.m_selFirstChannel);
            return false;
        }

        private void pbTrackNames_Paint(object sender, PaintEventArgs e)
        {
            if (m_sequence == null)
            {
                return;
            }
            reCalcScaling();
            Graphics g = e.Graphics;
            g.SmoothingMode = SmoothingMode.AntiAlias;
            g.Clear(this.BackColor);

            // Converts the playhead time to an event index. Each channel's indicator is shown
            // while not paused if bit i of that event's base data is set.
            int curChannelX = m_curPosMS / m_controller.MS_PER_EVENT;
            for (int i = 0; i < this.m_controller.Channels.Count; ++i)
            {
                this.m_controller.Channels[i].DrawTag(g);
                if (!this.m_paused)
                {
                    if (Util.GetBit(this.m_sequence.BaseChannelData[curChannelX], i))
                    {
                        this.m_controller.Channels[i].DrawIndicator(g);
                    }
                }
            }
        }

        /// <summary>
        /// Takes the zoom step straight from the slider and resets m_zoomMark to -1 before
        /// rebuilding the render objects and redrawing.
        /// </summary>
        private void tbZoom_Scroll(object sender, EventArgs e)
        {
            this.m_zoomStep = tbZoom.Value;
            this.m_zoomMark = -1;
            this.RefreshAllRenderObjects();
            this.DrawAll();
        }

    }
}
