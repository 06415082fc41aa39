/*
 * Edits the track grid of a sequence while playback is paused. Mouse drags either paint channel
 * bits into BaseChannelData or build a rectangular channel-and-time selection, depending on
 * chkDrawMode. Right-clicks open the selection or paste menus, and the name strip selects, locks
 * or renames channels. GetClickedChannelIndex maps a point to a channel row and is shared by the
 * grid and the name strip. Writes go through Util.SetBit and skip locked channels; the range menu
 * items write over m_rangeStartMS to m_rangeEndMS and can flip each bit where the audio is quiet.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ZenvaTia.Properties;

namespace ZenvaTia {
    public partial class TracksControl : UserControl {

        /// <summary>
        /// Builds a strip at each channel's tag top and height, with x spanning 0 to the grid
        /// width, and returns the first channel that contains p; returns -1 when there is no
        /// controller or no hit.
        /// </summary>
        private int GetClickedChannelIndex( Point p) {
            RectangleF rFill;

            if ( m_controller != null )
                for ( int i = 0; i < m_controller.Channels.Count; i++ ) {
                    rFill = new RectangleF( 0, m_controller.Channels[i].rTag.Top, pbTrackGrid.Width, m_controller.Channels[i].rTag.Height );
                    if ( rFill.Contains( p ) )
                        return i;
                }
            return -1;
        }

        bool IsCtrlKeyDown() {
            return ( ( ModifierKeys & Keys.Control ) != 0 );
        }

        /// <summary>
        /// Checked means a drag writes bits; unchecked means a drag selects.
        /// </summary>
        private bool GetDragWritesOn() {
            return chkDrawMode.Checked;
        }

        private void pbTrackGrid_MouseMove( object sender, MouseEventArgs e ) {
            int dragEndMS = 0, dragStartMS = 0;
            bool writesOn;

            // Editing is only possible while paused.
            if ( !m_paused )
                return;

            if ( m_sequence == null )
                return;

            bool isMovingOverRect = false;
            foreach ( Rectangle r in m_trackRows ) {
                if ( r.Contains( e.Location ) ) {
                    // The hand cursor means draw mode and the cross means select mode; any point
                    // outside m_trackRows gets the default cursor.
                    pbTrackGrid.Cursor = GetDragWritesOn() ? Cursors.Hand : Cursors.Cross;
                    isMovingOverRect = true;
                    break;
                }
            }

            if ( !isMovingOverRect )
                pbTrackGrid.Cursor = Cursors.Default;

            if ( e.Button != MouseButtons.Left && e.Button != MouseButtons.Right ) {
                return;
            }

            // In draw mode the anchor follows the pointer outside the rows, so re-entering a row
            // starts a fresh stroke there.
            if ( !isMovingOverRect && GetDragWritesOn() )
                m_dragAnchor = e.Location;

            // Scaling is recomputed before any x position is turned into milliseconds.
            reCalcScaling();
            dragEndMS = curXToMs( e.X );
            dragStartMS = curXToMs( m_dragAnchor.X );
            // In draw mode the left button writes on and the right button writes off.
            writesOn = ( e.Button == MouseButtons.Left );

            // Orders the range: an anchor at 800 ms and the pointer at 300 ms give start 300 and
            // end 800.
            if ( dragStartMS > dragEndMS ) {
                dragEndMS = dragStartMS;
                dragStartMS = curXToMs( e.X );
            }

            if ( !GetDragWritesOn() ) {

                if ( !isMovingOverRect || e.Button == MouseButtons.Right )
                    return;

                // A negative first channel, as set by ClearChannels, makes this move start a new
                // selection at the pointer's channel and time.
                if ( m_selFirstChannel < 0 ) {
                    m_selFirstChannel = GetClickedChannelIndex( e.Location );
                    m_selAnchorChannel = m_selFirstChannel;
                    m_selStartMS = dragEndMS;
                    pbTrackGrid.Invalidate();
                    return;
                }

                m_selLastChannel = GetClickedChannelIndex( e.Location );
                // Dragged upward, the anchor channel m_selAnchorChannel becomes the last channel.
                m_selFirstChannel = Math.Min( m_selAnchorChannel, m_selLastChannel );
                m_selLastChannel = Math.Max( m_selAnchorChannel, m_selLastChannel );
                // Caps the end at the sequence length, so 1000 events at 25 ms each cap it at
                // 25000 ms.
                m_selEndMS = Math.Min( dragEndMS, m_sequence.BaseChannelData.Length * m_controller.MS_PER_EVENT );
                pbTrackGrid.Invalidate();
                return;
            }

            if ( !isMovingOverRect )
                return;

            int selChannelIndex = GetClickedChannelIndex( m_dragAnchor );
            int newChannelIndex = GetClickedChannelIndex( e.Location );
            if ( newChannelIndex < 0 ) {
                return;
            }

            // Moving into another channel restarts the stroke at the pointer, so a stroke never
            // spans rows diagonally.
            if ( newChannelIndex != selChannelIndex ) {
                m_dragAnchor = e.Location;
                dragStartMS = curXToMs( m_dragAnchor.X );
                dragEndMS = dragStartMS;
            }

            // With Ctrl held, -1 makes DrawChannelDataArray write every unlocked channel.
            if ( ( ModifierKeys & Keys.Control ) != 0 )
                newChannelIndex = -1;

            DrawChannelDataArray( dragStartMS, dragEndMS, newChannelIndex, writesOn );
        }

        private void pbTrackGrid_MouseDown( object sender, MouseEventArgs e ) {
            // Ignore all clicks on pictures if sequence is null.
            if ( m_sequence == null )
                return;

            if ( !m_paused )
                return;

            // A right-click in select mode opens either the selection menu or the paste menu.
            if ( e.Button == MouseButtons.Right && !GetDragWritesOn() ) {
                int clickMS = curXToMs( e.X );
                m_pasteChannel = GetClickedChannelIndex( e.Location );
                // The bounds are inclusive in both time and channel.
                bool inSelection = clickMS >= m_selStartMS && clickMS <= m_selEndMS && m_pasteChannel >= m_selFirstChannel && m_pasteChannel <= m_selLastChannel;

                if ( HasSelRect() && inSelection ) {
                    ctxSelection.Show( pbTrackGrid, e.Location );
                    return;
                }

                // Without copied data, or past the sequence end, no menu is shown.
                if ( m_copyBuffer.Length == 0 || clickMS >= m_sequence.MaxMS )
                    return;

                if ( OnMouseDownTimeLine != null )
                    OnMouseDownTimeLine( clickMS, e.Button == System.Windows.Forms.MouseButtons.Right );

                // m_rangeStartMS holds the clicked time and m_rangeEndMS is set to -1; both are used later as the event
                // range by SetChannelBitAtIndex.
                m_rangeEndMS = -1;
                m_rangeStartMS = clickMS;
                // The paste target channel comes from m_pasteChannel, set above.
                CurPos = clickMS;
                // Undo is offered only when a snapshot exists.
                mnuUndo.Visible = m_undoSnapshots.Count > 0;
                ctxPaste.Show( pbTrackGrid, e.Location );
                return;
            }

            // Any other click clears the selection and runs as a move from this anchor, so a
            // single click writes one event or starts a selection.
            m_dragAnchor = e.Location;
            ClearChannels();
            pbTrackGrid_MouseMove( sender, e );
        }

        /// <summary>
        /// Hides any open rename box, selects the row and lines the box up with it; a right-click
        /// also opens the channel menu.
        /// </summary>
        private void pbTrackNames_MouseDown( object sender, MouseEventArgs e ) {
            int iChannel = GetClickedChannelIndex( e.Location );
            txtTrackName.Visible = false;
            if ( iChannel < 0 )
                return;

            ClearChannels();
            m_channel = m_controller.Channels[iChannel];
            m_controller.Channels[iChannel].isSelected = true;
            txtTrackName.Top = pbTrackNames.Top + (int)m_channel.rTag.Top + 2;

            if ( e.Button == MouseButtons.Right )
                ctxChannel.Show( pbTrackNames, e.Location );
        }

        /// <summary>
        /// A double-click toggles the row's lock, which DrawChannelDataArray and the range items
        /// respect.
        /// </summary>
        private void pbTrackNames_MouseDoubleClick( object sender, MouseEventArgs e ) {
            int iChannel = GetClickedChannelIndex( e.Location );
            if ( iChannel < 0 )
                return;

            ClearChannels();
            m_channel = m_controller.Channels[iChannel];
            m_controller.Channels[iChannel].isSelected = true;
            m_sequence.LockedChannels[iChannel] = !m_sequence.LockedChannels[iChannel];
            pbTrackGrid.Invalidate();
            NotifySequenceEdited();
        }

        /// <summary>
        /// Resets the selection to -1 sentinels, which MouseMove reads as "no selection started",
        /// and unmarks all channels.
        /// </summary>
        public void ClearChannels() {
            if ( m_controller == null )
                return;

            // Clear selection.
            m_selFirstChannel = -1;
            m_selLastChannel = -1;
            m_selStartMS = -1;
            m_selEndMS = -1;
            for ( int i = 0; i < m_controller.Channels.Count; i++ ) {
                m_controller.Channels[i].isSelected = false;
            }
        }

        #region Drag_Set_Data

        /// <summary>
        /// Writes events from iFromMS / MS_PER_EVENT through iToMS / MS_PER_EVENT inclusive, so 120
        /// to 260 ms at 50 ms per event gives events 2 to 5, stopping at the array length. Channel
        /// -1 means every unlocked channel in Channels. An exception is swallowed, and the redraw
        /// and notifications are then skipped.
        /// </summary>
        private void DrawChannelDataArray( int iFromMS, int iToMS, int iChannel, bool bOn ) {
            if ( iChannel >= 0 && m_sequence.LockedChannels[iChannel] )
                return;

            int FirstEvent = iFromMS / m_controller.MS_PER_EVENT;
            int LastEvent = iToMS / m_controller.MS_PER_EVENT;
            try {
                for ( int i = FirstEvent; i <= LastEvent && i < m_sequence.BaseChannelData.Length; i++ ) {
                    if ( iChannel >= 0 )
                        m_sequence.BaseChannelData[i] = Util.SetBit( m_sequence.BaseChannelData[i], iChannel, bOn );
                    else {
                        // Do not set bits for locked channels.
                        for ( int j = 0; j < m_controller.Channels.Count; j++ )
                            if ( !m_sequence.LockedChannels[j] )
                                m_sequence.BaseChannelData[i] = Util.SetBit( m_sequence.BaseChannelData[i], j, bOn );
                    }
                }
                pbTrackGrid.Invalidate();
                NotifySequenceEdited();
                // Marks the controller as having unsaved changes.
                m_controller.SetDirty();
            }
            catch ( Exception ) {
            }
        }

        #endregion
        #region Update_AudioSync_Points

        private void mnuRangeOnChannel_Click( object sender, System.EventArgs e ) {
            ToolStripMenuItem tsmi = (ToolStripMenuItem)sender;

            try {
                // The item's Tag holds the channel index; -1 means all unlocked channels, whose
                // locks are checked per bit.
                int iIndex = Convert.ToInt32( tsmi.Tag );
                if ( iIndex >= 0 )
                    if ( m_sequence.LockedChannels[iIndex] )
                        return;

                // chkRightChannel picks which audio channel supplies the loudness samples.
                if ( chkRightChannel.Checked )
                    SetChannelBitAtIndex( iIndex, true, RenderWaveFile.AudioChannel.Right );
                else
                    SetChannelBitAtIndex( iIndex, true, RenderWaveFile.AudioChannel.Left );
            }
            catch ( Exception ) {
            }
        }

        private void mnuRangeOffChannel_Click( object sender, System.EventArgs e ) {
            ToolStripMenuItem tsmi = (ToolStripMenuItem)sender;

            try {
                int iIndex = Convert.ToInt32( tsmi.Tag );
                if ( iIndex >= 0 )
                    if ( m_sequence.LockedChannels[iIndex] )
                        return;

                if ( chkRightChannel.Checked )
                    SetChannelBitAtIndex( iIndex, false, RenderWaveFile.AudioChannel.Right );
                else
                    SetChannelBitAtIndex( iIndex, false, RenderWaveFile.AudioChannel.Left );
            }
            catch ( Exception ) {
            }
        }

        #region Helper_Methods

        /// <summary>
        /// For each event from m_rangeStartMS / MS_PER_EVENT through m_rangeEndMS / MS_PER_EVENT,
        /// writes bOn, or its inverse when the threshold is on and the audio is quiet.
        /// </summary>
        private void SetChannelBitAtIndex( int iIndex, bool bOn, RenderWaveFile.AudioChannel AudioChannel ) {
            try {
                int iFirstEvent = m_rangeStartMS / m_controller.MS_PER_EVENT;
                int iLastEvent = m_rangeEndMS / m_controller.MS_PER_EVENT;

                for ( int iEvent = iFirstEvent; iEvent <= iLastEvent; iEvent++ ) {
                    bool bOnValue = bOn;

                    if ( mnuAudioThreshold.Checked ) {
                        // Maps the event to a peak sample: event 10 at 50 ms per event with 10 ms
                        // per peak reads sample 50.
                        int SampleIndex = iEvent * m_controller.MS_PER_EVENT / RenderWaveFile.WaveDrawing.MS_PER_PEAK;
                        // A sample below 255 minus the slider value flips the bit, so raising the
                        // slider raises the cut level.
                        if ( m_controller.Media.AudioData[(int)AudioChannel][SampleIndex] < ( 255 - tbVertical.Value ) )
                            bOnValue = !bOnValue;
                    }

                    // With index -1 this path covers only channels 0 to 7, not Channels.Count.
                    if ( iIndex >= 0 )
                        m_sequence.BaseChannelData[iEvent] = Util.SetBit( m_sequence.BaseChannelData[iEvent], iIndex, bOnValue );
                    else
                        for ( int i = 0; i < 8; i++ ) {
                            if ( !m_sequence.LockedChannels[i] )
                                m_sequence.BaseChannelData[iEvent] = Util.SetBit( m_sequence.BaseChannelData[iEvent], i, bOnValue );
                        }

                    pbTrackGrid.Invalidate();
                }
                NotifySequenceEdited();
            }
            catch ( Exception ex ) {
                // The events before the failing one are already written.
                NotifySequenceEdited();
                MessageBox.Show( ex.Message, ac.zt( 67 ) );
            }
        }

        #endregion
        #endregion
        #region Edit Control Names

        /// <summary>
        /// Opens the rename box over the selected channel's row with its text selected and focused.
        /// </summary>
        void mnuRenameChannel_Click( object sender, System.EventArgs e ) {
            txtTrackName.Text = m_channel.DisplayName;
            txtTrackName.Top = (int)m_channel.rTag.Top + pbTrackNames.Top;
            txtTrackName.Visible = true;
            txtTrackName.SelectAll();
            txtTrackName.Focus();
        }

        void txtTrackName_KeyDown( object sender, KeyEventArgs e ) {
            if ( e.KeyCode == Keys.Enter )
                EditControlNameFinish();
        }

        void txtTrackName_Leave( object sender, EventArgs e ) {
            EditControlNameFinish();
        }

        private void EditControlNameFinish() {
            // Enter and focus loss both finish editing. Mono reports the focus loss of the hidden box
            // only later, after another tag may have been clicked, so the second run does nothing.
            if ( !txtTrackName.Visible )
                return;
            txtTrackName.Visible = false;
            // The name is stored on m_channel, which the last name-strip click set.
            m_channel.DisplayName = txtTrackName.Text;
            pbTrackNames.Invalidate();
        }
        #endregion
        #region Menu Enable/Disables

        /// <summary>
        /// Toggling the threshold repaints the waveform and shows or hides the threshold slider and
        /// the audio channel picker.
        /// </summary>
        private void mnuAudioThreshold_Click( object sender, System.EventArgs e ) {
            pbWaveform.Invalidate();
            tbVertical.Visible = mnuAudioThreshold.Checked;
            chkRightChannel.Visible = mnuAudioThreshold.Checked;
        }
        #endregion
    }
}
