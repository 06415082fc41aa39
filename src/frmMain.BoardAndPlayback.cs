using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO.Ports;
using System.Windows.Forms;

namespace ZenvaTia
{
    public partial class frmMain : Form
    {
        private delegate void TextCallback(string text);
        private delegate void EventCallback(object sender, EventArgs e);
        private delegate void VoidCallback();

        #region Event Handlers

        // Send the sequence properties to the connected controller
        private void tsbSendProperties_Click(object sender, EventArgs e)
        {
            if (_serCom == null)
            {
                MessageBox.Show(Settings.ErrorPortsDidNotLoad);
                return;
            }

            if (_controller == null)
            {
                MessageBox.Show(Settings.ErrorConfigIsCorrupt);
                return;
            }
            txtDebug.Text = string.Empty;

            byte[] properties = _controller.GetProperties();

            // Warn user there are no controllers connected
            if (!_serCom.IsReady())
            {
                ShowSerialResponse(Settings.WarningConnectToSerial);
                return;
            }
            ShowSerialResponse(Settings.ReconfiguringControllers);

            txtDebug.Refresh();
            progressSend.Value = 0;
            progressSend.Invalidate();
            // Lets the cleared status text and the reset progress bar paint before the send
            // starts.
            Application.DoEvents();
            progressSend.Value = 0;
            _serCom.SendControllerUpdate(properties, 0, progressSend);
            tsbSendSequence.Enabled = true;
        }

        // Ask the controller to fire a test trigger
        private void tsbTestTrigger_Click(object sender, EventArgs e)
        {
            txtDebug.Text = string.Empty;
            SendCommand(PropCommand.TestTrigger);
        }

        // Close the serial port object from this form
        private void tsbDisconnect_Click(object sender, EventArgs e)
        {
            // tsbSendSequence is enabled again only after a controller update is sent.
            tsbSendSequence.Enabled = false;
            InitComPorts();
            if (_serCom == null)
                return;

            _serCom.Stop();
            // Detach the handler before disposing so this form gets no further messages from the
            // disposed port object.
            _serCom.NewMessage -= new SerialCom.NewMessageEventHandler(SerialCom_NewMessage);
            _serCom.Dispose();
            _serCom = null;
        }

        // Enable the controller buttons once a controller is available
        private void EnableControllerButtons()
        {
            // Returns early once tsbSendProperties is enabled, so repeated calls do nothing.
            if (tsbSendProperties.Enabled)
                return;

            tsbSendProperties.Enabled = true;
            tsbTestTrigger.Enabled = true;
            tsbPing.Enabled = true;
            tsbSendProperties.BackColor = Color.Green;
            tsbTestTrigger.BackColor = Color.Green;
            tsbPing.BackColor = Color.Green;
        }

        private void mnuReadme_Click(object sender, EventArgs e)
        {
            ZenvaTiaController config = _controller;
            if (config == null) { return; }

            // true then we saved properly
            bool saveComplete = config.SaveReadme();
            // On a failed save the tree and the file are left untouched.
            if (!saveComplete)
                return;

            // update the tree after writing the file
            _controller.RebuildTreeView(ref tvControllers, ctxAdd4Channels);
            Util.OpenFile(_controller.ControllerDir() + ControllerConfig.ReadmeFile);
        }

        // Show a message in the status label until the status timer clears it
        private void ShowStatusMessage(string text)
        {
            lblStatus.Text = text;
            statusTimer.Enabled = true;
        }

        // Clear the status label
        private void statusTimer_Tick(object sender, EventArgs e)
        {
            statusTimer.Enabled = false;
            lblStatus.Text = string.Empty;
        }

        // Add four channels for the 4 new controllers
        private void mnuAdd4_Click(object sender, System.EventArgs e)
        {
            _controller.Add4Channels();
            ReloadControllerView();
        }

        // Playback stopped: update the pause state and start again if the button is checked
        private void sequencePlayer_Stopped(object sender)
        {
            tcTimeline.Paused = true;
            lblMsg.Text = Settings.Paused;
            btnPlay.Image = imlMediaControl.Images[(_player.IsPlaying ? 1 : 0)];
            // The same tsbRecord check that enables recording in TickHandler decides whether
            // RestartPlayback runs after a stop.
            if (tsbRecord.Checked)
                RestartPlayback(this, EventArgs.Empty);
        }
        #endregion

        // Handles a playback tick: moves the timeline, records channels and drives the outputs live
        private sealed class TickHandler
        {
            public frmMain Owner;
            public SequencePlayer.TickArgs Args;

            public void Run(object state)
            {
                int miliseconds = Args.CurrentMS;

                // Reaching or passing EndPosition inside a range pauses the player and rewinds
                // both player and timeline to StartPosition; without a range the timeline just
                // follows the tick position.
                if (Owner.tcTimeline.HasRange && Args.CurrentMS >= Owner.tcTimeline.EndPosition)
                {
                    Owner._player.Pause();
                    Owner.tcTimeline.Paused = true;
                    Owner._player.SetPosition(Owner.tcTimeline.StartPosition);
                    Owner.tcTimeline.CurPos = Owner.tcTimeline.StartPosition;
                }
                else
                {
                    Owner.tcTimeline.CurPos = miliseconds;
                }

                // Without a loaded sequence the timeline still moves, but nothing is recorded or
                // sent.
                if (!Owner._player.IsLoaded)
                    return;

                Owner.OnPositionChanged(miliseconds);

                // Integer division truncates, e.g. with MS_PER_EVENT of 50, 1230 ms maps to event
                // 24.
                int timelinePosition = miliseconds / Owner._controller.MS_PER_EVENT;
                // Like live output below, positions past the end of the channel data are skipped.
                if (Owner.tsbRecord.Checked && timelinePosition < Owner._controller.Sequence.BaseChannelData.Length)
                {
                    // Recording only sets bits for channels that are on and unlocked; off channels
                    // leave the stored bits unchanged, so recording never clears an event.
                    for (int i = 0; i < 8; i++)
                    {
                        if (Owner._recordKeysDown[i] && !Owner._controller.Sequence.LockedChannels[i])
                        {
                            Owner._controller.Sequence.BaseChannelData[timelinePosition] = Util.SetBit(Owner._controller.Sequence.BaseChannelData[timelinePosition], i, true);
                        }
                    }
                }

                if (Owner.btnLiveOutput.Checked)
                {
                    if (Owner._serCom != null)
                    {
                        // Live output is skipped for positions past the end of the channel data.
                        if (timelinePosition < Owner._controller.Sequence.BaseChannelData.Length)
                        {
                            Owner._serCom.SendManualStateByte(Owner._controller.Sequence.GetEventAsByte(timelinePosition));
                        }
                    }
                }
            }
        }

        // Moves the player and the timeline to a position
        private sealed class SeekHandler
        {
            public frmMain Owner;
            public int Position;

            /// <summary>
            /// Player and timeline are set together so they show the same position.
            /// </summary>
            public void Run(object state)
            {
                Owner._player.SetPosition(Position);
                Owner.tcTimeline.CurPos = Position;
            }
        }
    }
}
