using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Xml.Serialization;

namespace ZenvaTia {
    public partial class TracksControl : UserControl {

        void mnuDrawColor_Click(object sender, EventArgs e) {
            ColorDialog colorDiag = new ColorDialog();
            colorDiag.Color = m_channel.DrawColor;
            if (colorDiag.ShowDialog() == DialogResult.OK) {
                m_channel.DrawColor = colorDiag.Color;
                pbTrackGrid.Invalidate();
            }
            colorDiag.Dispose();
        }
        void mnuSelectRangeInsert_Click(object sender, EventArgs e) {
            reCalcScaling();
            SetSelectRange(tq, tr, m_controller.Channels.IndexOf(m_channel), false);
        }

        private void mnuSelectRangeSelectAll_Click(object sender, EventArgs e) {
            SetSelectRange(0, m_sequence.MaxMS, m_controller.Channels.IndexOf(m_channel), false);


        }

        private void mnuSelectRangeRemove_Click(object sender, EventArgs e) {
            reCalcScaling();
            SetSelectRange(tq, tr, -1, false);
        }

        private void mnuSelectRangeSelectAll_Click_1(object sender, EventArgs e) {
            SetSelectRange(0, m_sequence.MaxMS, -1, false);

        }

        private void mnuPlaceCursor_Click(object sender, EventArgs e) {
            m_firstX = 0;
            m_firstY = to;

            DrawAll();
        }
        private void mnuPlaceCursorAtEnd_Click(object sender, EventArgs e) {
            // Does nothing when to lies beyond the audio length.
            if (to > m_controller.Media.AudioMS) return;
            m_firstX = to;
            m_firstY = m_controller.Media.AudioMS;

            DrawAll();
        }
        private void mnuPlaceCursorAll_Click(object sender, EventArgs e) {
            if (to > m_controller.Media.AudioMS) return; 
            m_firstX = 0;
            m_firstY = m_controller.Media.AudioMS;
            to = 0;

            DrawAll();


        }
        private void ctxTracks_MouseMove(object sender, MouseEventArgs e) {
            if (m_controller == null) {
                return;
            }


            foreach (Channel ch in m_controller.Channels) {
                ch.isSelected = ch.rTag.Contains(e.Location);

            }
            pbTrackNames.Cursor = Cursors.Default;
            pbTrackNames.Invalidate();

        }

        private void RefreshPaintRanges() {
            int b = m_selectedTrack;
            for (int c = 0; c < m_controller.Channels.Count; c++) {
                m_controller.Channels[c].SetTagBounds(m_selectedTrack, b, pbTrackNames.Width - m_selectedTrack * 2);
                b += m_selectedTrack + m_controller.Channels[c].RenderHeight;
                m_controller.Channels[c].isSelected = false;

            }
            RefreshAllRenderObjects();

            pbTrackNames.Invalidate();
            DrawAll();
            // Total stacked track height plus a 10 pixel margin, which decides whether the scroll
            // bar shows.
            us = b + 10;
            setHScroll();

        }
        private void changeHeightAll(object sender, EventArgs e) {

        }
        private void ctxTracks_MouseDown(object sender, MouseEventArgs e) {
            Rectangle rct = pbTrackNames.ClientRectangle;
            // Only clicks outside pbTrackNames clear the channel selection.
            if (rct.Contains(e.Location)) return;
            if (m_controller == null) return;

            foreach (Channel ch in m_controller.Channels)
                ch.isSelected = false;
            pbTrackNames.Invalidate();
        }
        private void ctxTracks_MouseUp(object sender, MouseEventArgs e) {
        }

        private void setHScroll() {

            // The handler is detached while the bar is reconfigured, and removing it before
            // re-adding keeps it attached only once across repeated calls.
            tbTrackScroll.Scroll -= new EventHandler(ctxTracks_Scroll);
            if (us > pnlTracks.Height) {
                tbTrackScroll.Visible = true;
                pbTrackGrid.Width = pbWaveform.Width - tbTrackScroll.Width - 2;
                pbTrackGrid.Height = us;
                pbTrackNames.Height = us;
                // Placed here, beside the grid: Mono does not move a hidden anchored control when
                // its panel is scaled or resized.
                tbTrackScroll.SetBounds(pbTrackGrid.Right + 2, 0, tbTrackScroll.Width, pnlTracks.Height);
                tbTrackScroll.Maximum = us - pnlTracks.Height;
                // The inverse of ctxTracks_Scroll: Maximum is the top of the tracks.
                tbTrackScroll.Value = Math.Min(tbTrackScroll.Maximum + pbTrackNames.Top, tbTrackScroll.Maximum);
            } else {
                tbTrackScroll.Visible = false;
                pbTrackGrid.Width = pbWaveform.Width;
                pbTrackGrid.Height = pnlTracks.Height;
                pbTrackNames.Height = pnlTracks.Height;
                pbTrackGrid.Top = 0;
                pbTrackNames.Top = 0;
            }

            tbTrackScroll.Scroll += new EventHandler(ctxTracks_Scroll);
        }
        private void sqTrackView_Paint(object sender, EventArgs e) {
            setHScroll();
        }

        private void sqTrackView_MouseMove(object sender, MouseEventArgs e) {

        }
        private void picCtxTracks_Paint(object sender, EventArgs e) {
            pbWaveform.Invalidate();
        }
        private void numericValueChanged(object sender, decimal value) {
            chkClearTracks_CheckedChanged(this, EventArgs.Empty);
        }
        private void ctxTracks_Scroll(object sender, EventArgs e) {
            // The offset counts back from Maximum. Example: Maximum 200 and Value 150 give Top
            // -50.
            pbTrackNames.Top = -(tbTrackScroll.Maximum - tbTrackScroll.Value);
            pbTrackGrid.Top = -(tbTrackScroll.Maximum - tbTrackScroll.Value);
        }
        private void chkLockTracks_CheckedChanged(object sender, EventArgs e) {
            chkToggle1.ImageIndex = chkToggle1.Checked ? 0 : 1;
            ClearChannels();

            pbTrackGrid.Invalidate();




        }
        private void chkClearTracks_CheckedChanged(object sender, EventArgs e) {
            if (m_sequence == null) {
                return;
            }
            reCalcScaling();
            RefreshAllRenderObjects();
            DrawAll();
        }
        private void mnuCopyPasteRangeApply_Click(object sender, EventArgs e) {
            try {
                reCalcScaling();
                int startIndex, endIndex;
                // Converts milliseconds to event indexes. Example: MS_PER_EVENT 50 and m_secoundX 1000
                // give index 20.
                startIndex = m_secoundX / m_controller.MS_PER_EVENT;
                endIndex = m_secoundY / m_controller.MS_PER_EVENT;
                // If the end lies before the start, the negative size throws, and the catch below
                // shows the message.
                keys = new byte[endIndex - startIndex];

                Array.Copy(m_sequence.BaseChannelData, startIndex, keys, 0, keys.Length);
                m_prevMouseY = m_prevWidth;
                m_prevTimeLineMouseX = m_prevHeight;
                ClearChannels();
                pbTrackGrid.Invalidate();
            } catch (Exception ex) {
                MessageBox.Show(ex.Message, ac.zt(67));
            }
        }


        private void stashCachedChannels() {
            undoKeys.Add(new byte[m_sequence.BaseChannelData.Length]);
            Array.Copy(m_sequence.BaseChannelData, undoKeys[undoKeys.Count - 1], m_sequence.BaseChannelData.Length);

            // At most 10 snapshots are kept, and the oldest is dropped first.
            if (undoKeys.Count > 10) {
                undoKeys.RemoveAt(0);
            }

        }
        private void mnuCopyPasteRangeApply_Click_1(object sender, EventArgs e) {
            if (keys.Length < 1) return;
            if (m_prevMouseX < 0) return;
            // The snapshot is taken before any bit changes so the state before the paste can be
            // restored.
            stashCachedChannels();
            reCalcScaling();

            int startPosition = m_firstX / m_controller.MS_PER_EVENT;
            int sourceChannel = m_prevMouseY;
            while (sourceChannel <= m_prevTimeLineMouseX) {
                // This shifts the copied block so its first channel lands on m_prevMouseX. Example: m_prevMouseY=2,
                // m_prevTimeLineMouseX=4, m_prevMouseX=5 copies channels 2, 3, 4 onto 5, 6, 7.
                int targetChannel = sourceChannel - m_prevMouseY + m_prevMouseX;
                // Source channels that would map past the last channel are skipped.
                if (targetChannel < m_controller.Channels.Count) {
                    if (!m_sequence.LockedChannels[targetChannel]) {
                        // A paste near the end is cut off at the end of the data.
                        for (int k = startPosition; k < startPosition + keys.Length && k < m_sequence.BaseChannelData.Length; k++) {
                            // Each data byte holds one on/off bit per channel, so the source
                            // channel's bit is copied into the target channel's bit position and
                            // other channels in that byte keep their bits.
                            m_sequence.BaseChannelData[k] = Util.SetBit(m_sequence.BaseChannelData[k], targetChannel, Util.GetBit(keys[k - startPosition], sourceChannel));
                        }
                    }
                }
                sourceChannel++;
            }
            pbTrackGrid.Invalidate();
            NotifySequenceEdited();
        }
    }
}
