using System;
using System.IO;
using System.Drawing;
using System.Media;
using System.Threading;
using System.Timers;
using System.Xml.Serialization;
using System.Windows.Forms;

using ZenvaTia.Controls;
using ZenvaTia.Data;

namespace ZenvaTia
{
	public partial class frmMain : Form
	{
		public frmMain()
		{
			this.InitializeComponent();
			this._syncContext = SynchronizationContext.Current;
			this._recordKeysDown = new bool[8];
			this._player = new SequencePlayerMain();
			this._player.SequenceTicked += this.OnPlayerTick;
			this._player.SequenceStopped += p_sender => this._syncContext.Post(p_state => this.sequencePlayer_Stopped(p_sender), null);
			this.tcTimeline.OnMouseDownTimeLine += this.GoToPosition;
			this.InitComPorts();
			this.tsbRefreshPorts_Click(this, EventArgs.Empty);
			this.RefreshDocumentsMenu();
			this.RefreshControllerMenu(true);
		}

		private void ShowModePanel(Control p_mode)
		{
			foreach (Control control in this.tpController.Controls)
			{
				control.Dock = DockStyle.Fill;
				control.Visible = false;
			}
			p_mode.Visible = true;
			p_mode.BringToFront();
		}

		private bool ShowControllerDialog(bool p_copyCurrent)
		{
			frmNewController frmNewController = new frmNewController();
			if (p_copyCurrent)
			{
				frmNewController.SetClone(this._controller);
			}
			if (frmNewController.ShowDialog() != DialogResult.OK)
			{
				return false;
			}
			this.RefreshControllerMenu(true);
			this.LoadControllerFile(frmNewController.GetNewController().FilePath);
			return true;
		}

		private void RefreshDocumentsMenu()
		{
			this.mnuDocuments.DropDownItems.Clear();
			try
			{
				DirectoryInfo directoryInfo = new DirectoryInfo(ac.zt(5696));
				FileSystemInfo[] fileSystemInfos = directoryInfo.GetFiles(ac.zt(5703));
				for (int i = 0; i < fileSystemInfos.Length; i++)
				{
					FileInfo fileInfo2 = (FileInfo)fileSystemInfos[i];
					ToolStripMenuItem toolStripMenuItem = new ToolStripMenuItem(fileInfo2.Name);
					toolStripMenuItem.Tag = fileInfo2.FullName;
					toolStripMenuItem.Image = this.mnuDocuments.Image;
					toolStripMenuItem.Click += this.OnDocumentMenuItemClick;
					this.mnuDocuments.DropDownItems.Add(toolStripMenuItem);
				}
			}
			catch (Exception)
			{
			}
			this.mnuDocuments.Visible = (this.mnuDocuments.DropDownItems.Count > 0);
		}

		private void OnDocumentMenuItemClick(object p_sender, EventArgs p_e)
		{
			ToolStripMenuItem toolStripMenuItem = (ToolStripMenuItem)p_sender;
			Util.OpenFile((string)toolStripMenuItem.Tag);
		}

		private void RefreshControllerMenu(bool p_load)
		{
			this.mnuControllers.DropDownItems.Clear();
			try
			{
				FileInfo fileInfo = null;
				DirectoryInfo directoryInfo = new DirectoryInfo(ac.zt(5709));
				bool flag = !directoryInfo.Exists;
				if (flag)
				{
					directoryInfo.Create();
				}
				DateTime now = new DateTime(1900, 1, 1);
				string[] files = Directory.GetFiles(directoryInfo.FullName, ac.zt(5723) + ZenvaTiaController.Extension(), SearchOption.AllDirectories);
				for (int i = 0; i < files.Length; i++)
				{
					string text = files[i];
					FileInfo fileInfo2 = new FileInfo(text);
					bool flag2 = fileInfo2.LastWriteTime > now;
					if (flag2)
					{
						now = fileInfo2.LastWriteTime;
						fileInfo = fileInfo2;
					}
				}
				int j = 0;
				while (j < files.Length)
				{
					string path = files[j];
					FileInfo fileInfo3 = new FileInfo(path);
					ToolStripMenuItem toolStripMenuItem = new ToolStripMenuItem(fileInfo3.Name, this.imlControllerFile.Images[0]);
					toolStripMenuItem.ToolTipText = fileInfo3.FullName;
					toolStripMenuItem.Tag = fileInfo3.FullName;
					toolStripMenuItem.Click += this.OnControllerMenuItemClick;
					this.mnuControllers.DropDownItems.Add(toolStripMenuItem);
					j++;
				}
				bool flag3 = fileInfo != null;
				if (flag3)
				{
					bool flag4 = p_load;
					if (flag4)
					{
						this.LoadControllerFile(fileInfo.FullName);
					}
				}
			}
			catch (Exception)
			{
			}
		}

		private void OnPlayerTick(object p_sender, SequencePlayer.TickArgs e)
		{
			frmMain.TickHandler k = new frmMain.TickHandler();
			k.Args = e;
			k.Owner = this;
			this._syncContext.Post(new SendOrPostCallback(k.Run), null);
		}

		private void OnPositionChanged(int p_pos)
		{
		}

		private void OnPlayerUpdate(object p_sender, EventArgs e)
		{
			this._syncContext.Post(new SendOrPostCallback(this.ShowPlayerState), null);
		}

		private void ShowPlayerState(object p_state)
		{
			this.btnPlay.Image = this.imlMediaControl.Images[this._player.IsPlaying ? 1 : 0];
		}

		private void OnFormClosed(object p_sender, FormClosedEventArgs e)
		{
			try
			{
				bool flag = this._serCom != null;
				if (flag)
				{
					this._serCom.Stop();
					this._serCom.NewMessage -= this.SerialCom_NewMessage;
					this._serCom.Dispose();
					this._serCom = null;
				}
				bool flag2 = this._player != null;
				if (flag2)
				{
					this._player.Stop();
					this._player.Destroy();
				}
			}
			catch (Exception)
			{
			}
			Application.Exit();
		}

		private void OnExitClick(object p_sender, EventArgs e)
		{
			this.Close();
		}

		private void RefreshControllerView()
		{
			string text = string.Empty;
			this.lblMsg.Text = text;
			bool flag = this._player != null;
			if (flag)
			{
				this._player.Stop();
			}
			this._controller.RebuildTreeView(ref this.tvControllers, this.ctxAdd4Channels);
			this.ncProperties.SelectedObject = this._controller;
			this.bsChannels.DataSource = this._controller.Channels;
			this.bsChannels.ResetBindings(false);
			this.bsController.DataSource = this._controller;
			this.bsController.ResetBindings(false);
			this.mcMedia.InitControl(this._controller, this.lblAudioFile, this);
		}

		private void UpdateSequenceNodeText()
		{
			this.tvControllers.Nodes[0].Nodes[0].Text = this._controller.Sequence.ToString();
		}

		public void InitCurrentSequence()
		{
			Sequence sequence = this._controller.Sequence;
			bool flag = sequence != null;
			if (flag)
			{
				this._player.Stop();
				this._player.Release();
				this._player.LoadContent(this._controller.Sequence, this._controller.Media.GetAudioFullPath());
				this.OnPlayerUpdate(this, EventArgs.Empty);
				this._player.Stop();
				this._player.Volume = this.tbVolume.Value;
				this.tcTimeline.InitShowTracks(this._controller, this._controller.Sequence);
				this.tcTimeline.CurPos = 0;
				this.bsSequence.DataSource = this._controller.Sequence;
				this.tcTimeline.Invalidate();
			}
			else
			{
				this.tcTimeline.InitShowTracks(this._controller, null);
			}
		}

		private void LoadControllerFile(string p_fileName)
		{
			if (string.IsNullOrEmpty(p_fileName))
			{
				return;
			}
			if (this._player != null)
			{
				this._player.Stop();
				this._player.Release();
			}
			this._controller = ZenvaTiaController.Load(p_fileName);
			bool flag = this._controller.DisplayName == ac.zt(1141);
			if (flag)
			{
				MessageBox.Show(ac.zt(5725));
				this._controller.Sequence = null;
				return;
			}
			this._controller.Sequence = this._controller.Sequence;
			this._controller.FilePath = p_fileName;
			this.RefreshControllerView();
			this.InitCurrentSequence();
			this.ShowStatusMessage(ac.zt(5747) + this._controller.DisplayName);
		}

		// The channels changed: rebuild the tree, the bindings and the tracks
		private void ReloadControllerView()
		{
			this.RefreshControllerView();
			this.InitCurrentSequence();
		}

		private void UpdateState()
		{
		}

		private void OnFormKeyDown(object p_sender, KeyEventArgs e)
		{
			bool flag = this.ncProperties.ContainsFocus || this.dgvChannel.ContainsFocus || !this.tcTimeline.CanQueryKeys();
			if (flag)
			{
				return;
			}
			if (this.tsbRecord.Checked)
			{
				bool flag2 = e.KeyCode == Keys.D1;
				if (flag2)
				{
					this._recordKeysDown[0] = true;
				}
				bool flag3 = e.KeyCode == Keys.D2;
				if (flag3)
				{
					this._recordKeysDown[1] = true;
				}
				bool flag4 = e.KeyCode == Keys.D3;
				if (flag4)
				{
					this._recordKeysDown[2] = true;
				}
				bool flag5 = e.KeyCode == Keys.D4;
				if (flag5)
				{
					this._recordKeysDown[3] = true;
				}
				bool flag6 = e.KeyCode == Keys.D5;
				if (flag6)
				{
					this._recordKeysDown[4] = true;
				}
				bool flag7 = e.KeyCode == Keys.D6;
				if (flag7)
				{
					this._recordKeysDown[5] = true;
				}
				bool flag8 = e.KeyCode == Keys.D7;
				if (flag8)
				{
					this._recordKeysDown[6] = true;
				}
				bool flag9 = e.KeyCode == Keys.D8;
				if (flag9)
				{
					this._recordKeysDown[7] = true;
				}
				bool flag10 = e.KeyCode == Keys.Space;
				if (flag10)
				{
					this.btnPlayPause_Click(this, EventArgs.Empty);
				}
				Application.DoEvents();
				e.SuppressKeyPress = true;
				return;
			}
			bool flag11 = e.KeyCode == Keys.Space;
			if (flag11)
			{
				this.btnPlayPause_Click(this, EventArgs.Empty);
			}
			bool flag12 = e.KeyCode == Keys.R;
			if (flag12)
			{
				this.RestartPlayback(this, EventArgs.Empty);
			}
		}

		private void OnFormKeyUp(object p_sender, KeyEventArgs e)
		{
			if (!this.tsbRecord.Checked)
			{
				return;
			}
			bool flag = e.KeyCode == Keys.D1;
			if (flag)
			{
				this._recordKeysDown[0] = false;
			}
			bool flag2 = e.KeyCode == Keys.D2;
			if (flag2)
			{
				this._recordKeysDown[1] = false;
			}
			bool flag3 = e.KeyCode == Keys.D3;
			if (flag3)
			{
				this._recordKeysDown[2] = false;
			}
			bool flag4 = e.KeyCode == Keys.D4;
			if (flag4)
			{
				this._recordKeysDown[3] = false;
			}
			bool flag5 = e.KeyCode == Keys.D5;
			if (flag5)
			{
				this._recordKeysDown[4] = false;
			}
			bool flag6 = e.KeyCode == Keys.D6;
			if (flag6)
			{
				this._recordKeysDown[5] = false;
			}
			bool flag7 = e.KeyCode == Keys.D7;
			if (flag7)
			{
				this._recordKeysDown[6] = false;
			}
			bool flag8 = e.KeyCode == Keys.D8;
			if (flag8)
			{
				this._recordKeysDown[7] = false;
			}
			e.SuppressKeyPress = true;
		}

		// Stop and rewind, then play again from the start
		private void RestartPlayback(object p_sender, EventArgs e)
		{
			this.btnStop_Click(p_sender, e);
			this.btnPlayPause_Click(p_sender, e);
		}

		private void OnSelectionChanged(object p_sender, EventArgs e)
		{
		}

		private void GoToPosition(int p_pos, bool p_pause)
		{
			frmMain.SeekHandler l = new frmMain.SeekHandler();
			l.Owner = this;
			l.Position = p_pos;
			bool flag = p_pause;
			if (flag)
			{
				this._player.Pause();
			}
			bool flag2 = l.Position < 0;
			if (!flag2)
			{
				this._syncContext.Post(new SendOrPostCallback(l.Run), null);
			}
		}
	}
}
