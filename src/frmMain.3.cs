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
        private void updateControllersToolStripButton_Click(object sender, EventArgs e)
        {
            if (lc == null)
            {
                MessageBox.Show(Settings.ErrorPortsDidNotoad);
                return;
            }

            if (la == null)
            {
                MessageBox.Show(Settings.ErrorConfigIsCorupt);
                return;
            }
            iv.Text = string.Empty;

            List<byte> properties = new List<byte>(la.GetProperties());

            // Warn user there are no controllers connected
            if (!lc.IsReady())
            {
                lh(Settings.WarningConnectToSerial);
                return;
            }
            lh(Settings.ReconfiguringControllers);

            iv.Refresh();
            jt.Value = 0;
            jt.Invalidate();
            // Lets the cleared status text and the reset progress bar paint before the send
            // starts.
            Application.DoEvents();
            jt.Value = 0;
            lc.SendControllerUpdate(properties.ToArray(), 0, jt);
            kl.Enabled = true;
        }

        // Ask the controller to fire a test trigger
        private void testTriggerToolStripButton_Click(object sender, EventArgs e)
        {
            iv.Text = string.Empty;
            lg(PropCommand.TestTrigger);
        }

        // Close the serial port object from this form
        private void disconnectToolStripButton_Click(object sender, EventArgs e)
        {
            // kl is enabled again only after a controller update is sent.
            kl.Enabled = false;
            ll();
            if (lc == null)
                return;

            lc.Stop();
            // Detach the handler before disposing so this form gets no further messages from the
            // disposed port object.
            lc.NewMessage -= new SerialCom.NewMessageEventHandler(lg);
            lc.Dispose();
            lc = null;
        }

        // Enable the controller buttons once a controller is available
        private void EnableControllerButtons()
        {
            // Returns early once kc is enabled, so repeated calls do nothing.
            if (kc.Enabled)
                return;

            kc.Enabled = true;
            kj.Enabled = true;
            kk.Enabled = true;
            kc.BackColor = Color.Green;
            kj.BackColor = Color.Green;
            kk.BackColor = Color.Green;
        }

        private void saveCurrentSongToolStripButton_Click(object sender, EventArgs e)
        {
            ZenvaTiaController config = la;
            if (config == null) { return; }

            // true then we saved properly
            bool saveComplete = config.SaveReadme();
            // On a failed save the tree and the file are left untouched.
            if (!saveComplete)
                return;

            // update the tree after writing the file
            la.RebuildTreeView(ref ii, ks);
            Util.OpenFile(la.ControllerDir() + ControllerConfig.SongFile);
        }

        // Show a message in the status label until the status timer clears it
        private void ShowStatusMessage(string text)
        {
            kr.Text = text;
            kp.Enabled = true;
        }

        // Clear the status label
        private void statusTimer_Tick(object sender, EventArgs e)
        {
            kp.Enabled = false;
            kr.Text = string.Empty;
        }

        // Add four channels for the 4 new controllers
        private void add4ChannelToolStripButton_Click(object sender, System.EventArgs e)
        {
            la.Add4Channels();
            li();
        }

        // Playback stopped: update the pause state and start again if the button is checked
        private void sequencePlayer_Stopped(object sender)
        {
            ie.Paused = true;
            ip.Text = Settings.Paused;
            il.Image = jc.Images[(lb.IsPlaying ? 1 : 0)];
            // The same io check that enables recording in TickHandler decides whether lo runs
            // after a stop.
            if (io.Checked)
                lo(this, EventArgs.Empty);
        }
        #endregion

        // Handles a playback tick: moves the timeline, records channels and drives the outputs live
        private sealed class TickHandler
        {
            public frmMain Owner;
            public SequencePlayer.TickArgs Args;

            public void Run(object state)
            {
                int miliseconds = Args.onms;

                // Reaching or passing EndPosition inside a range pauses the player and rewinds
                // both player and timeline to StartPosition; without a range the timeline just
                // follows the tick position.
                if (Owner.ie.HasRange && Args.onms >= Owner.ie.EndPosition)
                {
                    Owner.lb.Pause();
                    Owner.ie.Paused = true;
                    Owner.lb.SetPosition(Owner.ie.StartPosition);
                    Owner.ie.CurPos = Owner.ie.StartPosition;
                }
                else
                {
                    Owner.ie.CurPos = miliseconds;
                }

                // Without a loaded sequence the timeline still moves, but nothing is recorded or
                // sent.
                if (!Owner.lb.IsLoaded)
                    return;

                Owner.lg(miliseconds);

                // Integer division truncates, e.g. with MS_PER_EVENT of 50, 1230 ms maps to event
                // 24.
                int timelinePosition = miliseconds / Owner.la.MS_PER_EVENT;
                if (Owner.io.Checked)
                {
                    // Recording only sets bits for channels that are on and unlocked; off channels
                    // leave the stored bits unchanged, so recording never clears an event.
                    for (int i = 0; i < 8; i++)
                    {
                        bool state2 = Owner.le[i];
                        if (state2 && !Owner.la.Sequence.LockedChannels[i])
                        {
                            Owner.la.Sequence.BaseChannelData[timelinePosition] = Util.SetBit(Owner.la.Sequence.BaseChannelData[timelinePosition], i, true);
                        }
                    }
                }

                if (Owner.kq.Checked)
                {
                    if (Owner.lc != null)
                    {
                        // Live output is skipped for positions past the end of the channel data.
                        if (timelinePosition < Owner.la.Sequence.BaseChannelData.Length)
                        {
                            Owner.lc.SendManualStateByte(Owner.la.Sequence.GetEventAsByte(timelinePosition));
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
                Owner.lb.SetPosition(Position);
                Owner.ie.CurPos = Position;
            }
        }
    }
}
