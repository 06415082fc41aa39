/*
 * Event handlers for the main form: the channel grid, splitter, window closing, audio sliders,
 * live-output button, binding-source changes, menus, controller tree, property grid and serial
 * toolbar. They share three fields: _controller holds the loaded sequence and its dirty state,
 * _serCom is the serial link to the board, and _player plays audio. Most handlers check these
 * fields for null and return early, so a missing sequence, connection or player turns an action
 * into a no-op or a message. Wherever the serial link is torn down, the code stops it,
 * unsubscribes the message handler, disposes it and sets _serCom to null, so later checks see no
 * connection.
 */
using ArduinoUploader;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.IO.Ports;
using System.Runtime.Versioning;
using System.Windows.Forms;

using Ionic.Zip;
using ZenvaTia.Data;

namespace ZenvaTia
{
    public partial class frmMain
    {
        /// <summary>
        /// Only two columns react. Column 3 opens a color picker for the channel's draw color.
        /// Column 2 calls EndEdit so the grid commits the pending cell edit at once instead of when
        /// the cell loses focus.
        /// </summary>
        private void dgvChannel_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.ColumnIndex == 3)
            {
                // The binding source's Current item is the channel whose row was clicked, because
                // the grid is bound through bsChannels.
                Channel channel = (Channel)bsChannels.Current;
                ColorDialog colorDialog = new ColorDialog();
                colorDialog.Color = channel.DrawColor;
                if (colorDialog.ShowDialog() == DialogResult.OK)
                {
                    channel.DrawColor = colorDialog.Color;
                    // ResetBindings(false) refreshes the bound controls with the new color without
                    // treating it as a schema change, and DrawAll repaints the timeline in that
                    // color.
                    bsChannels.ResetBindings(false);
                    tcTimeline.DrawAll();
                }
                // The dialog is disposed whether the user chose OK or cancelled.
                colorDialog.Dispose();
            }
            if (e.ColumnIndex == 2)
            {
                dgvChannel.EndEdit();
            }
        }

        /// <summary>
        /// Resizing the split changes the timeline's area, so its render objects are rebuilt before
        /// the tab repaints.
        /// </summary>
        private void splitMain_SplitterMoved(object sender, EventArgs e)
        {
            tcTimeline.RefreshAllRenderObjects();
            tabMain.Refresh();
        }

        /// <summary>
        /// Returns false when no link is open. Otherwise it asks the board for its version string
        /// and lets the controller compare it; on a mismatch it shows a message followed by the
        /// text the board reported.
        /// </summary>
        private bool CheckBoardVersion()
        {
            if (_serCom == null)
            {
                return false;
            }
            string text = _serCom.GetBoardVersion();
            if (_controller.VersionMatch(text))
            {
                return true;
            }
            ShowSerialResponse(ac.zt(6115) + text);
            return false;
        }

        /// <summary>
        /// Cancel keeps the form open. Yes saves first, and a save that fails or is cancelled
        /// keeps the form open with its changes. No closes without saving.
        /// </summary>
        private void OnFormClosing(object sender, FormClosingEventArgs e)
        {
            if (_controller != null && _controller.IsDirty())
            {
                DialogResult dialogResult = MessageBox.Show(ac.zt(5836), ac.zt(5882), MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
                if (dialogResult == DialogResult.Cancel)
                {
                    e.Cancel = true;
                    return;
                }
                if (dialogResult == DialogResult.Yes)
                {
                    try
                    {
                        // Errors from saving are only shown. Whether the form closes is decided by
                        // re-checking IsDirty, so a failed or cancelled save leaves the sequence
                        // dirty and cancels the close.
                        mnuSave_Click(this, EventArgs.Empty);
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show(ex.Message);
                    }
                    if (_controller.IsDirty())
                    {
                        e.Cancel = true;
                        return;
                    }
                }
            }
            // The serial link is stopped, unsubscribed, disposed and nulled so that later null
            // checks on _serCom treat the board as disconnected.
            if (_serCom != null)
            {
                _serCom.Stop();
                _serCom.NewMessage -= new SerialCom.NewMessageEventHandler(SerialCom_NewMessage);
                _serCom.Dispose();
                _serCom = null;
            }
        }

        /// <summary>
        /// The trackbar value goes straight to the player; with no player the move is ignored.
        /// </summary>
        private void tbVolume_Scroll(object sender, EventArgs e)
        {
            if (_player != null)
            {
                _player.Volume = tbVolume.Value;
            }
        }

        private void tbBalance_Scroll(object sender, EventArgs e)
        {
            if (_player != null)
            {
                _player.Balance = tbBalance.Value;
            }
        }

        private void lw(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// The button's Checked state is flipped by hand, and the live-output image is shown only
        /// while it is checked.
        /// </summary>
        private void ToggleLiveOutput(object sender, EventArgs e)
        {
            btnLiveOutput.Checked = !btnLiveOutput.Checked;
            if (btnLiveOutput.Checked)
            {
                btnLiveOutput.BackgroundImage = imgLiveOutput;
                return;
            }
            btnLiveOutput.BackgroundImage = null;
        }

        private void ly(object sender, EventArgs e)
        {
        }

        private void lz(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Any sequence change repaints the timeline. LastProperty names the property that changed
        /// and decides whether the property grid must also refresh or the controller tree must
        /// resync.
        /// </summary>
        private void bsSequence_CurrentItemChanged(object sender, EventArgs e)
        {
            tcTimeline.DrawAll();
            if (_controller.Sequence.LastProperty == ac.zt(6130))
            {
                ncProperties.Refresh();
            }
            if (_controller.Sequence.LastProperty == ac.zt(3579))
            {
                _controller.SyncTreeView(ref tvControllers);
            }
        }

        private void bsChannels_CurrentItemChanged(object sender, EventArgs e)
        {
            tcTimeline.DrawAll();
        }

        /// <summary>
        /// The debug text is cleared and the status is set to red. The serial link is then torn
        /// down like on closing, so the form treats the board as disconnected once the firmware
        /// upload starts.
        /// </summary>
        private void mnuFirmware_Click(object sender, EventArgs e)
        {
            txtDebug.Text = string.Empty;
            lblComStatus.Text = ac.zt(3788);
            lblComStatus.ForeColor = Color.Red;
            if (_serCom != null)
            {
                _serCom.Stop();
                _serCom.NewMessage -= new SerialCom.NewMessageEventHandler(SerialCom_NewMessage);
                _serCom.Dispose();
                _serCom = null;
            }
            new SerialUploader().Upload();
        }

        private void mnuAbout_Click(object sender, EventArgs e)
        {
            using (frmAbout about = new frmAbout())
            {
                about.ShowDialog();
            }
        }

        /// <summary>
        /// Without a controller or sequence it returns quietly. Playback is stopped before the
        /// controller dialog opens, and errors from the dialog are shown in a message box.
        /// </summary>
        private void mnuCopyCurrent_Click(object sender, EventArgs e)
        {
            if (_controller == null)
            {
                return;
            }
            _player.Stop();
            if (_controller.Sequence == null)
            {
                return;
            }
            try
            {
                ShowControllerDialog(true);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        private void mnuWeb_Click(object sender, EventArgs e)
        {
            // The URL is assembled from nine pieces. If it cannot be opened, the error is
            // swallowed and nothing is shown.
            string url = string.Concat(ac.zt(2847), ac.zt(2789), ac.zt(2910), ac.zt(2840), ac.zt(2915), ac.zt(2808), ac.zt(2927), ac.zt(2843), ac.zt(2943));
            try
            {
                Process.Start(url);
            }
            catch (Exception)
            {
            }
        }

        private void mnuRefreshControllers_Click(object sender, EventArgs e)
        {
            RefreshControllerMenu(false);
        }

        private void mnuOpenFolder_Click(object sender, EventArgs e)
        {
            // The folder is created if it is missing, so the open call always gets an existing
            // path.
            DirectoryInfo directoryInfo = new DirectoryInfo(ac.zt(5709));
            if (!directoryInfo.Exists)
            {
                directoryInfo.Create();
            }
            Util.OpenFile(directoryInfo.FullName);
        }

        private void tvControllers_NodeMouseDoubleClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            TreeNode node = e.Node;
            // Only nodes tagged with a string are opened; that string is passed on as the file
            // path.
            if (node != null && node.Tag.GetType() == typeof(string))
            {
                Util.OpenFile(e.Node.Tag.ToString());
            }
        }

        private void btnClearDebug_Click(object sender, EventArgs e)
        {
            txtDebug.Text = string.Empty;
        }

        /// <summary>
        /// After a property edit, the tree and timeline are resynced. The status text changes only
        /// when the sequence is dirty; otherwise it is left as it was.
        /// </summary>
        private void ncProperties_PropertyValueChanged(object sender, EventArgs e)
        {
            if (_controller == null)
            {
                return;
            }
            _controller.SyncTreeView(ref tvControllers);
            tcTimeline.DrawAll();
            if (_controller.IsDirty())
            {
                lblStatus.Text = ac.zt(6141);
            }
        }

        private void tsbRefreshPorts_Click(object sender, EventArgs e)
        {
            // Refreshing is refused while a link is open, so the selected port keeps matching the
            // open connection.
            if (_serCom != null)
            {
                MessageBox.Show(ac.zt(6152));
                return;
            }
            cmbComPorts.Items.Clear();
            string[] portNames = SerialPort.GetPortNames();
            for (int i = 0; i < portNames.Length; i++)
            {
                cmbComPorts.Items.Add(portNames[i]);
            }
            // Selects the last port found: with COM1 and COM3 that is index 1, COM3. With no
            // ports, Count - 1 is -1, which leaves nothing selected.
            cmbComPorts.SelectedIndex = cmbComPorts.Items.Count - 1;
        }

        /// <summary>
        /// Checks run in order: open link, loaded controller, event frame count below FRAMES_MAX,
        /// then a ready board. A count equal to FRAMES_MAX is already rejected.
        /// </summary>
        private void tsbSendSequence_Click(object sender, EventArgs e)
        {
            if (_serCom == null)
            {
                MessageBox.Show(ac.zt(6055), ac.zt(6174), MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return;
            }
            if (_controller == null)
            {
                MessageBox.Show(ac.zt(6196));
                return;
            }
            int eventFrameCount = _controller.Sequence.GetEventFrameCount();
            if (eventFrameCount >= Sequence.FRAMES_MAX)
            {
                MessageBox.Show(ac.zt(6273) + eventFrameCount.ToString() + ac.zt(6289) + Sequence.FRAMES_MAX.ToString(), ac.zt(6174), MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return;
            }
            txtDebug.Text = string.Empty;
            if (!_serCom.IsReady())
            {
                ShowSerialResponse(ac.zt(6076));
                return;
            }
            // The progress bar is reset and the status text repainted, and DoEvents lets them show
            // before the sequence data is sent from offset 0.
            progressSend.Value = 0;
            progressSend.Invalidate();
            ShowSerialResponse(ac.zt(6300));
            txtDebug.Refresh();
            Application.DoEvents();
            _serCom.SendSequenceUpdate(_controller.GetSeqData(), 0, progressSend);
        }

        private void tvControllers_MouseDown(object sender, MouseEventArgs e)
        {
            tabMain.SelectedTab = tpController;
        }

        /// <summary>
        /// Stops and releases the player; does nothing when there is none.
        /// </summary>
        public void StopSeq()
        {
            if (_player == null)
            {
                return;
            }
            _player.Stop();
            _player.Release();
        }
    }
}
