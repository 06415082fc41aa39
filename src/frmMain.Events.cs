/*
 * Event handlers connect the main form's menus, media buttons, tree view and serial link to the
 * sequence controller, the player and the timeline control. Saving, creating or opening a sequence
 * goes through mnuSave_Click, and an unsaved controller can stop a replacement when its save
 * fails. The playback handlers keep _player, the timeline position and pause state, and the play
 * button image in step. The serial connection is a toggle held in _serCom, and messages from it
 * are passed to the UI thread with Invoke. A STOP reply stops playback, and an error reply drops
 * the connection.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;

using System.IO;
using System.Diagnostics;
using System.IO.Ports;

namespace ZenvaTia
{
	public partial class frmMain : Form
	{
		///////////////////////////////////////////////
		// Events
		///////////////////////////////////////////////
		private void mnuSave_Click(object sender, EventArgs e)
		{
			// Saving needs a loaded player, which is stopped first so the sequence is not playing
			// while it is written.
			if(_player == null) return;
			_player.Stop();

			if(_controller == null) return;
			if(_controller.Sequence == null) return;

			try
			{
				// The dialog appears only when the controller has no path or its file is missing.
				// Otherwise the existing file at FilePath is overwritten without a prompt.
				if(string.IsNullOrEmpty(_controller.FilePath) || (File.Exists(_controller.FilePath) == false))
				{
					SaveFileDialog diag = new SaveFileDialog();
					diag.Title = "Save music";
					diag.Filter = "Sequence file|*." + ZenvaTiaController.Extension();
					diag.RestoreDirectory = true;
					if(Directory.Exists(Environment.CurrentDirectory + @"\Music") == false)
						diag.InitialDirectory = Environment.CurrentDirectory + @"\Music";
					else
						diag.InitialDirectory = new DirectoryInfo(Environment.CurrentDirectory + @"\Music").FullName;

					// Cancelling leaves FilePath unchanged and skips the save.
					if(diag.ShowDialog() != DialogResult.OK) return;
					_controller.FilePath = diag.FileName;
				}

				// Save reports failure by returning false, which gives a status message.
				// Exceptions go to a message box instead.
				if(ZenvaTiaController.Save(_controller))
				{
					ShowStatusMessage("Sequenced saved");
				}
				else
				{
					ShowStatusMessage("Saving error");
				}
			}
			catch(Exception ex)
			{
				MessageBox.Show(ex.Message);
			}
		}

		private void OnControllerMenuItemClick(object sender, EventArgs e)
		{
			if(_controller != null)
			{
				if(_controller.IsDirty())
				{
					// A save that fails or is cancelled keeps this controller and opens nothing.
					if(MessageBox.Show("Would you like to store sequence file first?", "Warning", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
					{
						mnuSave_Click(this, EventArgs.Empty);
						if(_controller.IsDirty()) return;
					}
				}
			}

			// The clicked item's Tag holds the path of the controller file to load.
			ToolStripMenuItem mnu = (ToolStripMenuItem)sender;
			LoadControllerFile((string)mnu.Tag);
		}

		private void btnStop_Click(object sender, EventArgs e)
		{
			if(_player == null || _controller == null) return;

			// Stopping rewinds the timeline to position 0, clears its range and redraws the tracks
			// for the current sequence.
			_player.Stop();
            tcTimeline.Paused = true;
            tcTimeline.ClearRange();
			tcTimeline.CurPos = 0;

            tcTimeline.InitShowTracks(_controller, _controller.Sequence);

            // Image index 0 is the one shown while not playing, the same index btnPlayPause_Click
            // picks when IsPlaying is false.
            btnPlay.Image = imlMediaControl.Images[0];
            lblMsg.Text = string.Empty;
		}

		private void btnPlayPause_Click(object sender, EventArgs e)
		{
			if(_player.IsLoaded == false) return;

            _player.Balance = tbBalance.Value;
            _player.Volume = tbVolume.Value;

            // Each play or pause press with live output on resets the live channel states to nine
            // false entries.
            if (btnLiveOutput.Checked)
                liveOutputChannelStates = new bool[9];

            if(_player.IsPlaying == false)
            {
                // A position at the sequence end restarts from the beginning. A position inside
                // the sequence resumes there, and position 0 starts fresh.
                if (_player.CurrentMS != _controller.Sequence.EndMS)
                {
                    if (_player.CurrentMS > 0)
                        _player.StartFrom(_player.CurrentMS);
                    else
                        _player.Start();
                }
                else
                {
                    _player.Start();
                }
            }
            else
                _player.Pause();

			// For example, playing with live output checked shows "Muted ", while a paused player
			// shows "Paused" whatever the live output setting.
			lblMsg.Text = _player.IsPaused?"Paused" : btnLiveOutput.Checked?"Muted " : "Playing";
			btnPlay.Image = imlMediaControl.Images[_player.IsPlaying?1:0];

			tcTimeline.CurPos = _player.CurrentMS;
			tcTimeline.Paused = _player.IsPaused;
		}


		private void btnLiveOutput_Click(object sender, EventArgs e)
		{
			btnLiveOutput.Checked = !btnLiveOutput.Checked;
			btnLiveOutput.BackgroundImage = (btnLiveOutput.Checked?imgLiveOutput:null);
		}

		private void InitComPorts()
		{
			lblComStatus.Text = "Disconnected";
			lblComStatus.ForeColor = Color.Red;

			tsbSendProperties.Enabled = false;
            tsbTestTrigger.Enabled = false;
            tsbPing.Enabled = false;

			tsbSendProperties.BackColor = Color.Yellow;
			tsbTestTrigger.BackColor = Color.Yellow;
			tsbPing.BackColor = Color.Yellow;
		}

        delegate void tsbConnect_ClickEventHandler(object sender, EventArgs e);
        /// <summary>
        /// Acts as a toggle: with a link open it only disconnects, and otherwise it opens the port
        /// chosen in cmbComPorts.
        /// </summary>
        private void tsbConnect_Click(object sender, EventArgs e)
        {
            txtDebug.Text = string.Empty;
            InitComPorts();

            if (_serCom != null)
            {
                _serCom.Stop();
                _serCom.Dispose();
                _serCom.NewMessage -= SerialCom_NewMessage;

                _serCom = null;
                return;
            }

            if (cmbComPorts.SelectedIndex < 0)
            {
                MessageBox.Show("Select port name first");
                return;
            }

            try
            {
                Cursor = Cursors.WaitCursor;

                _serCom = new SerialCom(new SerialPort(cmbComPorts.Text));

                _serCom.NewMessage += SerialCom_NewMessage;
                // The device counts as present only if the reply to Start equals the value
                // returned by ZenvaTiaController.Extension(). Any other reply undoes the setup.
                string reply = _serCom.Start();
                if (reply == ZenvaTiaController.Extension())
                {
                    Cursor = Cursors.Default;
                    lblComStatus.Text = "Connected";
                    lblComStatus.ForeColor = Color.Blue;
                    EnableControllerButtons();
                    // The board version is checked only when a controller is already loaded.
                    if (_controller != null)
                        CheckBoardVersion();
                }
                else
                {
                    _serCom.NewMessage -= SerialCom_NewMessage;

                    _serCom.Stop();
                    _serCom.Dispose();
                    _serCom = null;

                    Cursor = Cursors.Default;
                    MessageBox.Show("Device not responding");
                }
            }
            catch (Exception ex)
            {
                Cursor = Cursors.Default;
                MessageBox.Show(ex.Message);
            } 
            
        }


		delegate void btnStop_ClickEventHandler(object sender, EventArgs e);
		/// <summary>
		/// Delegates declared in this file let this handler run btnStop_Click and tsbConnect_Click
		/// on the form's thread through Invoke.
		/// </summary>
		private void SerialCom_NewMessage(SerialMessageArgs e)
		{
			string msg = e.Msg;
			ShowSerialResponse(msg);

			if(e.Msg.StartsWith("STOP"))
			{
				Invoke(new btnStop_ClickEventHandler(btnStop_Click), this, EventArgs.Empty);
			}

			// Because _serCom is still set at this point, calling tsbConnect_Click tears the
			// connection down rather than reconnecting.
			if(e.MsgType == ResponseType.Error)
				Invoke(new tsbConnect_ClickEventHandler(tsbConnect_Click), this, EventArgs.Empty);
		}

		delegate void ShowSerialResponseEventHandler(string message);
		private void ShowSerialResponse(string message)
		{
			// Calls from another thread are re-sent to the UI thread before txtDebug is touched.
			if(txtDebug.InvokeRequired)
			{
				Invoke(new ShowSerialResponseEventHandler(ShowSerialResponse), message);
				return;
			}

			// A message containing the two characters backslash and zero replaces the debug text,
			// and any other message is appended.
			if(message.Contains(@"\0"))
			{
				txtDebug.Text = message;
				return;
			}

			txtDebug.Text += message;
		}


		private void SendCommand(PropCommand command)
		{
			if(_serCom == null)
			{
				MessageBox.Show("Device not connected");
				return;
			}

			// A command sent while the link is not ready is dropped, and a retry hint is shown in
			// the debug box.
			if(_serCom.IsReady() == false)
			{
				ShowSerialResponse("Try command again...");
				return;
			}

			_serCom.SendCommand(command);
		}

		#region Event.MediaControl

		private void tvControllers_AfterSelect(object sender, TreeViewEventArgs e)
		{
			TreeNode node = e.Node;
			if(node == null) return;

			// Media and channel-list nodes only switch panels. Only a ZenvaTiaController node gets
			// past the check below and is loaded into the property grid.
			if(e.Node.Tag.GetType() == typeof(Media))
				ShowModePanel(mcMedia);

			if(e.Node.Tag.GetType() == typeof(List<Channel>))
				ShowModePanel(dgvChannel);

			if(e.Node.Tag.GetType() != typeof(ZenvaTiaController)) return;
			ncProperties.SelectedObject = e.Node.Tag;
			ShowModePanel(ncProperties);

			SetPropertyGridState(ncProperties, 180);
		}

		#endregion

		private void tsbPing_Click(object sender, EventArgs e)
		{
            txtDebug.Text = string.Empty;

			SendCommand(PropCommand.PingInfo);
		}

		private void mnuNew_Click(object sender, EventArgs e)
		{
			if(_controller != null)
			{
				if(_controller.IsDirty())
				{
					if(MessageBox.Show("Would you like to store sequence file first?", "Warning", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
					{
						mnuSave_Click(this, EventArgs.Empty);
						// As in the open handler, a failed or cancelled save keeps the current
						// controller and shows no new-controller dialog.
						if(_controller.IsDirty()) return;
					}
				}
			}

			ShowControllerDialog(false);
		}

		private void SetPropertyGridState(PropertyGrid ctrl, int state)
		{
			try
			{
				// Reflection reads the grid's private gridView field and writes its tbState field,
				// then repaints the grid. Any failure is only written to Trace, so the grid stays
				// usable.
				Control gridView = (Control)ctrl.GetType().GetField("gridView", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(ctrl);
				System.Reflection.FieldInfo stateField = gridView.GetType().GetField("tbState", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
				stateField.SetValue(gridView, state);
				gridView.Invalidate();
			}
			catch (Exception ex)
			{
				Trace.WriteLine(ex);
			}
		}

		private void timer1_Tick(object sender, EventArgs e)
		{

		}
	}
}
