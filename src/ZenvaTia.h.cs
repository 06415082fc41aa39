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
        private void lg(object sender, DataGridViewCellEventArgs e)
        {
            // Column 3 opens a colour picker seeded with the channel's current colour. Cancelling
            // changes nothing.
            if (e.ColumnIndex == 3)
            {
                Channel channel = (Channel)jm.Current;
                ColorDialog colorDialog = new ColorDialog();
                colorDialog.Color = channel.DrawColor;
                if (colorDialog.ShowDialog() == DialogResult.OK)
                {
                    channel.DrawColor = colorDialog.Color;
                    // false means only the values changed, not the list's structure.
                    jm.ResetBindings(false);
                    ie.DrawAll();
                }
            }
            if (e.ColumnIndex == 2)
            {
                // Column 2 commits its edit at once rather than waiting for the cell to lose
                // focus.
                kd.EndEdit();
            }
        }

        private void lt(object sender, EventArgs e)
        {
            ie.RefreshAllRenderObjects();
            iq.Refresh();
        }

        /// <summary>
        /// Returns false when there is no connection, or when the board's version does not match. A
        /// mismatch also reports the version the board gave.
        /// </summary>
        private bool agv()
        {
            if (lc == null)
            {
                return false;
            }
            string text = lc.GetBoardVersion();
            if (la.VersionMatch(text))
            {
                return true;
            }
            lh(ac.zt(6115) + text);
            return false;
        }

        /// <summary>
        /// Cancel keeps the form open. Yes saves first, and a failed save is swallowed so the
        /// window still closes. No closes without saving.
        /// </summary>
        private void lg(object sender, FormClosingEventArgs e)
        {
            if (la != null && la.IsDirty())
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
                        lk(this, EventArgs.Empty);
                    }
                    catch (Exception)
                    {
                    }
                }
            }
            // The serial link is stopped, unsubscribed, disposed and nulled so that later null
            // checks on lc treat the board as disconnected.
            if (lc != null)
            {
                lc.Stop();
                lc.NewMessage -= new SerialCom.NewMessageEventHandler(lg);
                lc.Dispose();
                lc = null;
            }
        }

        private void lu(object sender, EventArgs e)
        {
            if (lb != null)
            {
                lb.Volume = ih.Value;
            }
        }

        private void lv(object sender, EventArgs e)
        {
            if (lb != null)
            {
                lb.Balance = kf.Value;
            }
        }

        private void lw(object sender, EventArgs e)
        {
        }

        private void lx(object sender, EventArgs e)
        {
            // The checked state is toggled here, and the background image is shown only while it
            // is checked.
            kq.Checked = !kq.Checked;
            if (kq.Checked)
            {
                kq.BackgroundImage = ld;
                return;
            }
            kq.BackgroundImage = null;
        }

        private void ly(object sender, EventArgs e)
        {
        }

        private void lz(object sender, EventArgs e)
        {
        }

        private void ma(object sender, EventArgs e)
        {
            ie.DrawAll();
            // The view is always redrawn, and extra refreshes depend on which property changed
            // last.
            if (la.Sequence.LastProperty == ac.zt(6130))
            {
                it.Refresh();
            }
            if (la.Sequence.LastProperty == ac.zt(3579))
            {
                la.SyncTreeView(ref ii);
            }
        }

        private void mb(object sender, EventArgs e)
        {
            ie.DrawAll();
        }

        private void mc(object sender, EventArgs e)
        {
            iv.Text = string.Empty;
            iz.Text = ac.zt(3788);
            iz.ForeColor = Color.Red;
            // The open connection is fully released before the firmware upload starts, because a
            // serial port can be held by only one handle at a time.
            if (lc != null)
            {
                lc.Stop();
                lc.NewMessage -= new SerialCom.NewMessageEventHandler(lg);
                lc.Dispose();
                lc = null;
            }
            new SerialUploader().Upload();
        }

        private void md(object sender, EventArgs e)
        {
            new frmAbout().ShowDialog();
        }

        private void me(object sender, EventArgs e)
        {
            // Nothing is played without loaded data and a sequence. Playback errors are shown to
            // the user.
            if (la == null)
            {
                return;
            }
            lb.Stop();
            if (la.Sequence == null)
            {
                return;
            }
            try
            {
                lg(true);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        private void mf(object sender, EventArgs e)
        {
            string text = string.Empty;
            // Failures to launch are ignored.
            string text2 = string.Concat(text, ac.zt(2847), ac.zt(2789), ac.zt(2910), ac.zt(2840), ac.zt(2915), ac.zt(2808), ac.zt(2927), ac.zt(2843), ac.zt(2943));
            try
            {
                Process.Start(text2);
            }
            catch (Exception)
            {
            }
        }

        private void mg(object sender, EventArgs e)
        {
            agw(false);
        }

        private void mh(object sender, EventArgs e)
        {
            DirectoryInfo directoryInfo = new DirectoryInfo(ac.zt(5709));
            // The folder is created on demand so that opening it cannot fail for lack of it.
            if (!directoryInfo.Exists)
            {
                directoryInfo.Create();
            }
            Util.OpenFile(directoryInfo.FullName);
        }

        private void lg(object sender, TreeNodeMouseClickEventArgs e)
        {
            TreeNode node = e.Node;
            // Only nodes tagged with a string are opened, using the tag as the path.
            if (node != null && node.Tag.GetType() == typeof(string))
            {
                Util.OpenFile(e.Node.Tag.ToString());
            }
        }

        private void mi(object sender, EventArgs e)
        {
            iv.Text = string.Empty;
        }

        private void mj(object sender, EventArgs e)
        {
            if (la == null)
            {
                return;
            }
            la.SyncTreeView(ref ii);
            ie.DrawAll();
            if (la.IsDirty())
            {
                kr.Text = ac.zt(6141);
            }
        }

        private void mk(object sender, EventArgs e)
        {
            // The port list is not rebuilt while a connection is open.
            if (lc != null)
            {
                MessageBox.Show(ac.zt(6152));
                return;
            }
            ix.Items.Clear();
            string[] portNames = SerialPort.GetPortNames();
            for (int num = 0; num < portNames.Length; num++)
            {
                string text = portNames[num];
                ix.Items.Add(text);
            }
            // This selects the last listed port. With no ports the index becomes -1, meaning
            // nothing is selected.
            ix.SelectedIndex = ix.Items.Count - 1;
        }

        private void ml(object sender, EventArgs e)
        {
            if (lc == null)
            {
                MessageBox.Show(ac.zt(6055), ac.zt(6174), MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return;
            }
            if (la == null)
            {
                MessageBox.Show(ac.zt(6196));
                return;
            }
            int eventFrameCount = la.Sequence.GetEventFrameCount();
            // The limit is exclusive, so 499 event frames are sent and 500 are refused.
            if (eventFrameCount >= 500)
            {
                int maxFrames = 500;
                MessageBox.Show(ac.zt(6273) + eventFrameCount.ToString() + ac.zt(6289) + maxFrames.ToString(), ac.zt(6174), MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return;
            }
            iv.Text = string.Empty;
            // The board must report ready before any status text or progress changes, so a refused
            // send leaves the progress bar untouched.
            if (!lc.IsReady())
            {
                lh(ac.zt(6076));
                return;
            }
            // Progress is reset and the status label repainted, and DoEvents lets the UI show this
            // before the send begins.
            jt.Value = 0;
            jt.Invalidate();
            lh(ac.zt(6300));
            iv.Refresh();
            Application.DoEvents();
            List<byte> list = new List<byte>(la.GetSeqData());
            lc.SendSequenceUpdate(list.ToArray(), 0, jt);
        }

        private void lg(object sender, MouseEventArgs e)
        {
            iq.SelectedTab = ir;
        }

        public void StopSeq()
        {
            // Does nothing when there is no player. The player is stopped before it is released.
            if (lb == null)
            {
                return;
            }
            lb.Stop();
            lb.Release();
        }
    }
}
