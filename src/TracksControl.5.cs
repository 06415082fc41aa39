using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Xml.Serialization;

namespace ZenvaTia {
    public partial class TracksControl : UserControl {

        void mnuDrawColor_Click(object sender, EventArgs e) {
            ColorDialog colorDiag = new ColorDialog();
            colorDiag.Color = uv.DrawColor;
            if (colorDiag.ShowDialog() == DialogResult.OK) {
                uv.DrawColor = colorDiag.Color;
                rq.Invalidate();
            }

        }
        void mnuSelectRangeInsert_Click(object sender, EventArgs e) {
            UpdateCaretPositions();
            SetSelectRange(tq, tr, tm.Channels.IndexOf(uv), false);
        }

        private void mnuSelectRangeSelectAll_Click(object sender, EventArgs e) {
            SetSelectRange(0, tl.MaxMS, tm.Channels.IndexOf(uv), false);


        }

        private void mnuSelectRangeRemove_Click(object sender, EventArgs e) {
            UpdateCaretPositions();
            SetSelectRange(tq, tr, -1, false);
        }

        private void mnuSelectRangeSelectAll_Click_1(object sender, EventArgs e) {
            SetSelectRange(0, tl.MaxMS, -1, false);

        }

        private void mnuPlaceCursor_Click(object sender, EventArgs e) {
            tx = 0;
            ty = to;

            DrawAll();
        }
        private void mnuPlaceCursorAtEnd_Click(object sender, EventArgs e) {
            // Does nothing when to lies beyond the audio length.
            if (to > tm.Media.AudioMS) return;
            tx = to;
            ty = tm.Media.AudioMS;

            DrawAll();
        }
        private void mnuPlaceCursorAll_Click(object sender, EventArgs e) {
            if (to > tm.Media.AudioMS) return; 
            tx = 0;
            ty = tm.Media.AudioMS;
            to = 0;

            DrawAll();


        }
        private void ctxTracks_MouseMove(object sender, MouseEventArgs e) {
            if (tm == null) {
                return;
            }


            foreach (Channel ch in tm.Channels) {
                ch.isSelected = ch.rTag.Contains(e.Location);

            }
            rr.Cursor = Cursors.Default;
            rr.Invalidate();

        }

        private void RefreshPaintRanges() {
            int b = vd;
            for (int c = 0; c < tm.Channels.Count; c++) {
                tm.Channels[c].SetTagBounds(vd, b, rr.Width - vd * 2);
                b += vd + tm.Channels[c].RenderHeight;
                tm.Channels[c].isSelected = false;

            }
            RefreshAllRenderObjects();

            rr.Invalidate();
            DrawAll();
            // Total stacked track height plus a 10 pixel margin, which decides whether the scroll
            // bar shows.
            us = b + 10;
            setHScroll();

        }
        private void changeHeightAll(object sender, EventArgs e) {

        }
        private void ctxTracks_MouseDown(object sender, MouseEventArgs e) {
            Rectangle rct = rr.ClientRectangle;
            // Only clicks outside rr clear the channel selection.
            if (rct.Contains(e.Location)) return;
            if (tm == null) return;

            foreach (Channel ch in tm.Channels)
                ch.isSelected = false;
            rr.Invalidate();
        }
        private void ctxTracks_MouseUp(object sender, MouseEventArgs e) {
        }

        private void setHScroll() {

            // The handler is detached while the bar is reconfigured, and removing it before
            // re-adding keeps it attached only once across repeated calls.
            sz.Scroll -= new EventHandler(ctxTracks_Scroll);
            if (us > sq.Height) {
                sz.Visible = true;
                rq.Width = ro.Width - sz.Width - 2;
                rq.Height = us;
                rr.Height = us;
                sz.Maximum = us - sq.Height;
                sz.Value = Math.Min(-rr.Top, sz.Maximum);
            } else {
                sz.Visible = false;
                rq.Width = ro.Width;
                rq.Height = sq.Height;
                rr.Height = sq.Height;
                rq.Top = 0;
                rr.Top = 0;
            }

            sz.Scroll += new EventHandler(ctxTracks_Scroll);
        }
        private void sqTrackView_Paint(object sender, EventArgs e) {
            setHScroll();
        }

        private void sqTrackView_MouseMove(object sender, MouseEventArgs e) {

        }
        private void picCtxTracks_Paint(object sender, EventArgs e) {
            ro.Invalidate();
        }
        private void numericValueChanged(object sender, decimal value) {
            chkClearTracks_CheckedChanged(this, EventArgs.Empty);
        }
        private void ctxTracks_Scroll(object sender, EventArgs e) {
            // The offset counts back from Maximum. Example: Maximum 200 and Value 150 give Top
            // -50.
            rr.Top = -(sz.Maximum - sz.Value);
            rq.Top = -(sz.Maximum - sz.Value);
        }
        private void chkLockTracks_CheckedChanged(object sender, EventArgs e) {
            ta.ImageIndex = ta.Checked ? 0 : 1;
            ClearChannels();

            rq.Invalidate();




        }
        private void chkClearTracks_CheckedChanged(object sender, EventArgs e) {
            if (tl == null) {
                return;
            }
            UpdateCaretPositions();
            RefreshAllRenderObjects();
            DrawAll();
        }
        private void mnuCopyPasteRangeApply_Click(object sender, EventArgs e) {
            try {
                UpdateCaretPositions();
                int startIndex, endIndex;
                // Converts milliseconds to event indexes. Example: MS_PER_EVENT 50 and tz 1000
                // give index 20.
                startIndex = tz / tm.MS_PER_EVENT;
                endIndex = ua / tm.MS_PER_EVENT;
                // If the end lies before the start, the negative size throws, and the catch below
                // shows the message.
                vb = new byte[endIndex - startIndex];

                Array.Copy(tl.BaseChannelData, startIndex, vb, 0, vb.Length);
                ue = ub;
                uf = uc;
                ClearChannels();
                rq.Invalidate();
            } catch (Exception ex) {
                MessageBox.Show(ex.Message, ac.zt(67));
            }
        }


        private void stashCachedChannels() {
            vc.Add(new byte[tl.BaseChannelData.Length]);
            Array.Copy(tl.BaseChannelData, vc[vc.Count - 1], tl.BaseChannelData.Length);

            // At most 10 snapshots are kept, and the oldest is dropped first.
            if (vc.Count > 10) {
                vc.RemoveAt(0);
            }

        }
        private void mnuCopyPasteRangeApply_Click_1(object sender, EventArgs e) {
            if (vb.Length < 1) return;
            if (ud < 0) return;
            // The snapshot is taken before any bit changes so the state before the paste can be
            // restored.
            stashCachedChannels();
            UpdateCaretPositions();

            int startPosition = tx / tm.MS_PER_EVENT;
            int sourceChannel = ue;
            while (sourceChannel <= uf) {
                // This shifts the copied block so its first channel lands on ud. Example: ue=2,
                // uf=4, ud=5 copies channels 2, 3, 4 onto 5, 6, 7.
                int targetChannel = sourceChannel - ue + ud;
                // Source channels that would map past the last channel are skipped.
                if (targetChannel < tm.Channels.Count) {
                    if (!tl.LockedChannels[targetChannel]) {
                        // A paste near the end is cut off at the end of the data.
                        for (int k = startPosition; k < startPosition + vb.Length && k < tl.BaseChannelData.Length; k++) {
                            // Each data byte holds one on/off bit per channel, so the source
                            // channel's bit is copied into the target channel's bit position and
                            // other channels in that byte keep their bits.
                            tl.BaseChannelData[k] = Util.SetBit(tl.BaseChannelData[k], targetChannel, Util.GetBit(vb[k - startPosition], sourceChannel));
                        }
                    }
                }
                sourceChannel++;
            }
            rq.Invalidate();
            NotifySequenceEdited();
        }
    }
}
