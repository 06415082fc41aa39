using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ZenvaTia.Properties;

namespace ZenvaTia {
    public partial class TracksControl : UserControl {

        /// <summary>
        /// Hit test by row only: each channel's tag row is stretched across the full data width, so
        /// any X inside a row matches. Returns -1 when there is no model or no row contains the
        /// point.
        /// </summary>
        private int GetClickedChannelIndex( Point p) {
            RectangleF rFill;

            if ( tm != null )
                for ( int i = 0; i < tm.Channels.Count; i++ ) {
                    rFill = new RectangleF( 0, tm.Channels[i].rTag.Top, rq.Width, tm.Channels[i].rTag.Height );
                    if ( rFill.Contains( p ) )
                        return i;
                }
            return -1;
        }

        bool IsCtrlKeyDown() {
            return ( ( ModifierKeys & Keys.Control ) != 0 );
        }

        private bool GetDragWritesOn() {
            return ta.Checked;
        }

        private void picData_MouseMove( object sender, MouseEventArgs e ) {
            int dragEndMS = 0, dragStartMS = 0;
            bool writesOn;

            if ( !ug )
                return;

            if ( tl == null )
                return;

            bool isMovingOverRect = false;
            foreach ( Rectangle r in uz ) {
                if ( r.Contains( e.Location ) ) {
                    rq.Cursor = GetDragWritesOn() ? Cursors.Hand : Cursors.Cross;
                    isMovingOverRect = true;
                    break;
                }
            }

            if ( !isMovingOverRect )
                rq.Cursor = Cursors.Default;

            if ( e.Button != MouseButtons.Left && e.Button != MouseButtons.Right ) {
                return;
            }

            // While the pointer is outside every track rectangle in write mode, the anchor follows
            // it, so a drag that comes back in starts fresh from the entry point.
            if ( !isMovingOverRect && GetDragWritesOn() )
                ut = e.Location;

            vh();
            dragEndMS = ahb( e.X );
            dragStartMS = ahb( ut.X );
            writesOn = ( e.Button == MouseButtons.Left );

            // Swap so the range always runs from the earlier to the later time, whichever way the
            // mouse moves.
            if ( dragStartMS > dragEndMS ) {
                dragEndMS = dragStartMS;
                dragStartMS = ahb( e.X );
            }

            if ( !GetDragWritesOn() ) {

                if ( !isMovingOverRect || e.Button == MouseButtons.Right )
                    return;

                // Select mode: the first move records the anchor channel and start time; later
                // moves only extend the far corner.
                if ( ub < 0 ) {
                    ub = GetClickedChannelIndex( e.Location );
                    tz = dragEndMS;
                    rq.Invalidate();
                    return;
                }

                uc = GetClickedChannelIndex( e.Location );
                // The selection end is clamped to the data length; for example, 400 events at 25
                // ms each cap it at 10000 ms.
                ua = Math.Min( dragEndMS, tl.BaseChannelData.Length * tm.MS_PER_EVENT );
                rq.Invalidate();
                return;
            }

            if ( !isMovingOverRect )
                return;

            int selChannelIndex = GetClickedChannelIndex( ut );
            int newChannelIndex = GetClickedChannelIndex( e.Location );
            if ( newChannelIndex < 0 ) {
                return;
            }

            // When the drag crosses into another channel, the range restarts at the current point,
            // so the earlier span is not copied onto the new channel.
            if ( newChannelIndex != selChannelIndex ) {
                ut = e.Location;
                dragStartMS = ahb( ut.X );
            }

            // With Ctrl held, -1 means writing to every unlocked channel at once.
            if ( ( ModifierKeys & Keys.Control ) != 0 )
                newChannelIndex = -1;

            DrawChannelDataArray( dragStartMS, dragEndMS, newChannelIndex, writesOn );
        }

        private void picData_MouseDown( object sender, MouseEventArgs e ) {
            // Ignore all clicks on pictures if sequence is null.
            if ( tl == null )
                return;

            if ( !ug )
                return;

            if ( e.Button == MouseButtons.Right && !GetDragWritesOn() ) {
                int clickMS = ahb( e.X );
                ud = GetClickedChannelIndex( e.Location );
                // The bounds are inclusive in both time and channel; with no selection all four
                // bounds are -1.
                bool inSelection = clickMS >= tz && clickMS <= ua && ud >= ub && ud <= uc;

                if ( HasSelRect() && inSelection ) {
                    tb.Show( rq, e.Location );
                    return;
                }

                if ( vb.Length == 0 || clickMS >= tl.MaxMS )
                    return;

                if ( ur != null )
                    ur( clickMS, e.Button == System.Windows.Forms.MouseButtons.Right );

                // tx holds the clicked time and ty is set to -1; both are used later as the event
                // range by SetChannelBitAtIndex.
                ty = -1;
                tx = clickMS;
                CurPos = clickMS;
                tg.Visible = vc.Count > 0;
                te.Show( rq, e.Location );
                return;
            }

            // The anchor is set and the old selection cleared before the move handler runs, so a
            // plain click without dragging still writes or selects at the click point.
            ut = e.Location;
            ClearChannels();
            picData_MouseMove( sender, e );
        }

        private void picTags_MouseDown( object sender, MouseEventArgs e ) {
            int iChannel = GetClickedChannelIndex( e.Location );
            sc.Visible = false;
            if ( iChannel < 0 )
                return;

            ClearChannels();
            uv = tm.Channels[iChannel];
            tm.Channels[iChannel].isSelected = true;
            // The +2 offsets the edit box inside the tag row.
            sc.Top = rr.Top + (int)uv.rTag.Top + 2;

            if ( e.Button == MouseButtons.Right )
                rs.Show( rr, e.Location );
        }

        private void picTags_MouseDoubleClick( object sender, MouseEventArgs e ) {
            int iChannel = GetClickedChannelIndex( e.Location );
            if ( iChannel < 0 )
                return;

            ClearChannels();
            uv = tm.Channels[iChannel];
            tm.Channels[iChannel].isSelected = true;
            // Double-click toggles the lock on the channel under the pointer.
            tl.LockedChannels[iChannel] = !tl.LockedChannels[iChannel];
            rq.Invalidate();
        }

        public void ClearChannels() {
            if ( tm == null )
                return;

            // Clear selection.
            ub = -1;
            uc = -1;
            tz = -1;
            ua = -1;
            for ( int i = 0; i < tm.Channels.Count; i++ ) {
                tm.Channels[i].isSelected = false;
            }
        }

        #region Drag_Set_Data

        private void DrawChannelDataArray( int iFromMS, int iToMS, int iChannel, bool bOn ) {
            if ( iChannel >= 0 && tl.LockedChannels[iChannel] )
                return;

            // Milliseconds are turned into event slots by integer division; with 25 ms per event,
            // 1000 to 1040 ms covers events 40 and 41. Both ends are included.
            int FirstEvent = iFromMS / tm.MS_PER_EVENT;
            int LastEvent = iToMS / tm.MS_PER_EVENT;
            try {
                for ( int i = FirstEvent; i <= LastEvent && i < tl.BaseChannelData.Length; i++ ) {
                    if ( iChannel >= 0 )
                        tl.BaseChannelData[i] = Util.SetBit( tl.BaseChannelData[i], iChannel, bOn );
                    else {
                        // Do not set bits for locked channels.
                        for ( int j = 0; j < tm.Channels.Count; j++ )
                            if ( !tl.LockedChannels[j] )
                                tl.BaseChannelData[i] = Util.SetBit( tl.BaseChannelData[i], j, bOn );
                    }
                }
                rq.Invalidate();
                vf();
                tm.SetDirty();
            }
            catch ( Exception ) {
            }
        }

        #endregion
        #region Update_AudioSync_Points

        private void miSetRangeLeft_Click( object sender, System.EventArgs e ) {
            ToolStripMenuItem tsmi = (ToolStripMenuItem)sender;

            try {
                int iIndex = Convert.ToInt32( tsmi.Tag );
                // A negative Tag means all channels; a locked single channel stops the whole
                // action.
                if ( iIndex >= 0 )
                    if ( tl.LockedChannels[iIndex] )
                        return;

                // ti picks which audio channel supplies the loudness samples.
                if ( ti.Checked )
                    SetChannelBitAtIndex( iIndex, true, RenderWaveFile.AudioChannel.Right );
                else
                    SetChannelBitAtIndex( iIndex, true, RenderWaveFile.AudioChannel.Left );
            }
            catch ( Exception ) {
            }
        }

        private void miSetRangeRight_Click( object sender, System.EventArgs e ) {
            ToolStripMenuItem tsmi = (ToolStripMenuItem)sender;

            try {
                int iIndex = Convert.ToInt32( tsmi.Tag );
                if ( iIndex >= 0 )
                    if ( tl.LockedChannels[iIndex] )
                        return;

                if ( ti.Checked )
                    SetChannelBitAtIndex( iIndex, false, RenderWaveFile.AudioChannel.Right );
                else
                    SetChannelBitAtIndex( iIndex, false, RenderWaveFile.AudioChannel.Left );
            }
            catch ( Exception ) {
            }
        }

        #region Helper_Methods

        private void SetChannelBitAtIndex( int iIndex, bool bOn, RenderWaveFile.AudioChannel AudioChannel ) {
            try {
                int iFirstEvent = tx / tm.MS_PER_EVENT;
                int iLastEvent = ty / tm.MS_PER_EVENT;

                for ( int iEvent = iFirstEvent; iEvent <= iLastEvent; iEvent++ ) {
                    bool bOnValue = bOn;

                    if ( se.Checked ) {
                        // Audio samples are taken as one per 10 ms; for example, event 7 at 25 ms
                        // per event gives 175 / 10 = 17.
                        int SampleIndex = iEvent * tm.MS_PER_EVENT / 10;
                        // Samples below 255 minus the threshold invert the bit, so only loud
                        // enough audio keeps the requested value.
                        if ( (int)tm.Media.AudioData[(int)AudioChannel][SampleIndex] < ( 255 - sx.Value ) )
                            bOnValue = !bOnValue;
                    }

                    if ( iIndex >= 0 )
                        tl.BaseChannelData[iEvent] = Util.SetBit( tl.BaseChannelData[iEvent], iIndex, bOnValue );
                    else
                        for ( int i = 0; i < 8; i++ ) {
                            if ( !tl.LockedChannels[i] )
                                tl.BaseChannelData[iEvent] = Util.SetBit( tl.BaseChannelData[iEvent], i, bOnValue );
                        }

                    rq.Invalidate();
                }
            }
            catch ( Exception ) {
            }
        }

        #endregion
        #endregion
        #region Edit Control Names

        void tsmi_ctxtname_Click( object sender, System.EventArgs e ) {
            sc.Text = uv.DisplayName;
            sc.Top = (int)uv.rTag.Top + rr.Top;
            sc.Visible = true;
            sc.SelectAll();
            sc.Focus();
        }

        void tbControlEdit_KeyDown( object sender, KeyEventArgs e ) {
            if ( e.KeyCode == Keys.Enter )
                EditControlNameFinish();
        }

        void tbControlEdit_LostFocus( object sender, EventArgs e ) {
            EditControlNameFinish();
        }

        private void EditControlNameFinish() {
            // Enter and focus loss both finish editing, so this can run twice; it writes the same
            // text again.
            sc.Visible = false;
            uv.DisplayName = sc.Text;
            rr.Invalidate();
        }
        #endregion
        #region Menu Enable/Disables

        private void ctxt_Opening( object sender, System.EventArgs e ) {
            ro.Invalidate();
            // Threshold and channel choice only matter when audio inversion is on.
            sx.Visible = se.Checked;
            ti.Visible = se.Checked;
        }
        #endregion
    }
}
