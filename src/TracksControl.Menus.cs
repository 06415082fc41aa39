/*
 * Handles the menu, mouse, scroll and checkbox events of the tracks area. These cover a channel's
 * draw color, selection and playback ranges in milliseconds, highlighting of channel name tags,
 * vertical layout of the tracks, and copy and paste of per-channel bits in the sequence's event
 * data. LayoutTracks computes m_tracksHeight, and setTrackScroll reads it to decide whether the
 * scroll bar shows and how tall the grid and name boxes are. Copy keeps a slice of BaseChannelData
 * plus the selected channel span, and paste writes bits from that slice back at the range start
 * after saving an undo snapshot.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Xml.Serialization;

namespace ZenvaTia {
    public partial class TracksControl : UserControl {

        /// <summary>
        /// Seeds the dialog with the current channel's color and only stores and repaints on OK;
        /// the dialog is disposed either way.
        /// </summary>
        void mnuDrawColor_Click(object sender, EventArgs e) {
            ColorDialog colorDiag = new ColorDialog();
            colorDiag.Color = m_channel.DrawColor;
            if (colorDiag.ShowDialog() == DialogResult.OK) {
                m_channel.DrawColor = colorDiag.Color;
                pbTrackGrid.Invalidate();
            }
            colorDiag.Dispose();
        }
        void mnuSelectChannelView_Click(object sender, EventArgs e) {
            // Rescales first so m_viewStartMS and m_viewEndMS describe the visible span; the
            // channel index is the channel's position in m_controller.Channels.
            reCalcScaling();
            SetSelectRange(m_viewStartMS, m_viewEndMS, m_controller.Channels.IndexOf(m_channel), false);
        }

        private void mnuSelectChannelWhole_Click(object sender, EventArgs e) {
            SetSelectRange(0, m_sequence.MaxMS, m_controller.Channels.IndexOf(m_channel), false);


        }

        private void mnuSelectAllChannelsView_Click(object sender, EventArgs e) {
            reCalcScaling();
            // Passes -1 in place of a channel index for the all-channels selection, as the
            // whole-sequence variant below also does.
            SetSelectRange(m_viewStartMS, m_viewEndMS, -1, false);
        }

        private void mnuSelectAllChannelsWhole_Click(object sender, EventArgs e) {
            SetSelectRange(0, m_sequence.MaxMS, -1, false);

        }

        private void mnuRangeToCursor_Click(object sender, EventArgs e) {
            // Sets the playback range from time zero up to the cursor, then redraws.
            m_rangeStartMS = 0;
            m_rangeEndMS = m_curPosMS;

            DrawAll();
        }
        private void mnuRangeFromCursor_Click(object sender, EventArgs e) {
            // Does nothing when m_curPosMS lies beyond the audio length.
            if (m_curPosMS > m_controller.Media.AudioMS) return;
            m_rangeStartMS = m_curPosMS;
            m_rangeEndMS = m_controller.Media.AudioMS;

            DrawAll();
        }
        private void mnuRangeAll_Click(object sender, EventArgs e) {
            // Uses the same cursor guard as the handler above, then spans the whole audio and
            // moves the cursor back to zero.
            if (m_curPosMS > m_controller.Media.AudioMS) return; 
            m_rangeStartMS = 0;
            m_rangeEndMS = m_controller.Media.AudioMS;
            m_curPosMS = 0;

            DrawAll();


        }
        private void pbTrackNames_MouseMove(object sender, MouseEventArgs e) {
            if (m_controller == null) {
                return;
            }


            // Every channel's flag is rewritten, so a tag that no longer contains the pointer
            // loses its highlight.
            foreach (Channel ch in m_controller.Channels) {
                ch.isSelected = ch.rTag.Contains(e.Location);

            }
            pbTrackNames.Cursor = Cursors.Default;
            pbTrackNames.Invalidate();

        }

        private void LayoutTracks() {
            // b is the top of the next tag, starting one spacing down, and each channel adds
            // spacing plus its render height. Example: spacing 4 and heights 20 and 30 put tags at
            // 4 and 28, b ends at 62, and m_tracksHeight becomes 72.
            int b = m_trackSpacing;
            for (int c = 0; c < m_controller.Channels.Count; c++) {
                m_controller.Channels[c].SetTagBounds(m_trackSpacing, b, pbTrackNames.Width - m_trackSpacing * 2);
                b += m_trackSpacing + m_controller.Channels[c].RenderHeight;
                m_controller.Channels[c].isSelected = false;

            }
            RefreshAllRenderObjects();

            pbTrackNames.Invalidate();
            DrawAll();
            // setTrackScroll reads m_tracksHeight, so this must be set before the call.
            m_tracksHeight = b + 10;
            setTrackScroll();

        }
        private void changeHeightAll(object sender, EventArgs e) {

        }
        private void ctxTracks_MouseDown(object sender, MouseEventArgs e) {
            // Only clicks outside pbTrackNames clear the channel selection.
            if (pbTrackNames.ClientRectangle.Contains(e.Location)) return;
            if (m_controller == null) return;

            foreach (Channel ch in m_controller.Channels)
                ch.isSelected = false;
            pbTrackNames.Invalidate();
        }
        private void pbTracks_MouseUp(object sender, MouseEventArgs e) {
        }

        private void setTrackScroll() {

            // The handler is removed while sizes, Maximum and Value are rewritten and added back
            // at the end; removing first also keeps it from being attached twice.
            tbTrackScroll.Scroll -= new EventHandler(tbTrackScroll_Scroll);
            if (m_tracksHeight > pnlTracks.Height) {
                tbTrackScroll.Visible = true;
                pbTrackGrid.Width = pbWaveform.Width - tbTrackScroll.Width - 2;
                pbTrackGrid.Height = m_tracksHeight;
                pbTrackNames.Height = m_tracksHeight;
                // Placed here, beside the grid: Mono does not move a hidden anchored control when
                // its panel is scaled or resized.
                tbTrackScroll.SetBounds(pbTrackGrid.Right + 2, 0, tbTrackScroll.Width, pnlTracks.Height);
                // Maximum is the overflow height. Example: tracks 600 and panel 400 give Maximum
                // 200; a current Top of -50 gives Value 150, and positive sums are clamped to
                // Maximum.
                tbTrackScroll.Maximum = m_tracksHeight - pnlTracks.Height;
                // The inverse of tbTrackScroll_Scroll: Maximum is the top of the tracks.
                tbTrackScroll.Value = Math.Min(tbTrackScroll.Maximum + pbTrackNames.Top, tbTrackScroll.Maximum);
            } else {
                tbTrackScroll.Visible = false;
                pbTrackGrid.Width = pbWaveform.Width;
                pbTrackGrid.Height = pnlTracks.Height;
                pbTrackNames.Height = pnlTracks.Height;
                // When everything fits, both boxes return to the top so no earlier scroll offset
                // remains.
                pbTrackGrid.Top = 0;
                pbTrackNames.Top = 0;
            }

            tbTrackScroll.Scroll += new EventHandler(tbTrackScroll_Scroll);
        }
        private void pnlTracks_Resize(object sender, EventArgs e) {
            setTrackScroll();
        }

        private void TracksControl_MouseMove(object sender, MouseEventArgs e) {

        }
        private void tbVertical_Scroll(object sender, EventArgs e) {
            pbWaveform.Invalidate();
        }
        private void tbPosition_ValueChanged(object sender, decimal value) {
            // Reuses the right-channel handler to rescale, rebuild render objects and redraw.
            chkRightChannel_CheckedChanged(this, EventArgs.Empty);
        }
        private void tbTrackScroll_Scroll(object sender, EventArgs e) {
            // A Value equal to Maximum puts the boxes at top 0, and Value 0 shifts them up by
            // Maximum to show the bottom. Example: Maximum 200 and Value 150 give Top -50.
            pbTrackNames.Top = -(tbTrackScroll.Maximum - tbTrackScroll.Value);
            pbTrackGrid.Top = -(tbTrackScroll.Maximum - tbTrackScroll.Value);
        }
        private void chkDrawMode_CheckedChanged(object sender, EventArgs e) {
            // The image index follows the check state, then channels are cleared and the grid
            // repainted.
            chkDrawMode.ImageIndex = chkDrawMode.Checked ? 0 : 1;
            ClearChannels();

            pbTrackGrid.Invalidate();




        }
        private void chkRightChannel_CheckedChanged(object sender, EventArgs e) {
            // Returns early with no sequence loaded, since scaling and drawing depend on it.
            if (m_sequence == null) {
                return;
            }
            reCalcScaling();
            RefreshAllRenderObjects();
            DrawAll();
        }
        private void mnuCopy_Click(object sender, EventArgs e) {
            try {
                reCalcScaling();
                int startIndex, endIndex;
                // Converts milliseconds to event indexes. Example: MS_PER_EVENT 50 and m_selStartMS 1000
                // give index 20.
                startIndex = m_selStartMS / m_controller.MS_PER_EVENT;
                endIndex = m_selEndMS / m_controller.MS_PER_EVENT;
                // One byte per event holds the bits of all channels, so the channel span is stored
                // separately. If start exceeds end, the negative size throws, and any thrown
                // exception is shown in the message box.
                m_copyBuffer = new byte[endIndex - startIndex];

                Array.Copy(m_sequence.BaseChannelData, startIndex, m_copyBuffer, 0, m_copyBuffer.Length);
                m_copyFirstChannel = m_selFirstChannel;
                m_copyLastChannel = m_selLastChannel;
                ClearChannels();
                pbTrackGrid.Invalidate();
            } catch (Exception ex) {
                MessageBox.Show(ex.Message, ac.zt(67));
            }
        }


        private void pushUndoSnapshot() {
            // Stores a full copy of the event data and keeps at most the 10 newest snapshots by
            // dropping the oldest.
            m_undoSnapshots.Add(new byte[m_sequence.BaseChannelData.Length]);
            Array.Copy(m_sequence.BaseChannelData, m_undoSnapshots[m_undoSnapshots.Count - 1], m_sequence.BaseChannelData.Length);

            if (m_undoSnapshots.Count > 10) {
                m_undoSnapshots.RemoveAt(0);
            }

        }
        private void mnuPaste_Click(object sender, EventArgs e) {
            // Nothing is pasted with an empty buffer or a negative target channel, and no undo
            // snapshot is taken then.
            if (m_copyBuffer.Length < 1) return;
            if (m_pasteChannel < 0) return;
            pushUndoSnapshot();
            reCalcScaling();

            // Paste starts at the playback range start, not at the selection.
            int startPosition = m_rangeStartMS / m_controller.MS_PER_EVENT;
            int sourceChannel = m_copyFirstChannel;
            while (sourceChannel <= m_copyLastChannel) {
                // This shifts the copied block so its first channel lands on m_pasteChannel. Example: m_copyFirstChannel=2,
                // m_copyLastChannel=4, m_pasteChannel=5 copies channels 2, 3, 4 onto 5, 6, 7.
                int targetChannel = sourceChannel - m_copyFirstChannel + m_pasteChannel;
                // Channels shifted past the last one are skipped, and locked channels are left
                // unchanged.
                if (targetChannel < m_controller.Channels.Count) {
                    if (!m_sequence.LockedChannels[targetChannel]) {
                        // k stops at the buffer length or the end of the event data, so a paste
                        // near the end is cut short. Bit sourceChannel of each buffer byte is
                        // written into bit targetChannel of the matching event.
                        for (int k = startPosition; k < startPosition + m_copyBuffer.Length && k < m_sequence.BaseChannelData.Length; k++) {
                            m_sequence.BaseChannelData[k] = Util.SetBit(m_sequence.BaseChannelData[k], targetChannel, Util.GetBit(m_copyBuffer[k - startPosition], sourceChannel));
                        }
                    }
                }
                sourceChannel++;
            }
            pbTrackGrid.Invalidate();
            // Raised once, after all channels are written.
            NotifySequenceEdited();
        }
    }
}
