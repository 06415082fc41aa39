/*
 * Main window that loads controller files, shows their channels and sequence, and drives a
 * sequence player with playback and key recording. Player events can arrive off the UI thread, so
 * ticks, stops, state refreshes and seeks are posted through the synchronization context captured
 * at construction. Loading a controller always stops and releases the player first, then rebuilds
 * the view and then the sequence. The document and controller menus are rebuilt from disk files
 * each time they are refreshed.
 */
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
			// Captured here on the UI thread so that player callbacks can later be posted back to
			// it.
			this._syncContext = SynchronizationContext.Current;
			// One flag per recording key 1 to 8, set on key down and cleared on key up while
			// recording.
			this._recordKeysDown = new bool[8];
			this._player = new SequencePlayerMain();
			this._player.SequenceTicked += this.OnPlayerTick;
			// The stop event is marshalled to the UI thread before the stopped handler touches
			// controls.
			this._player.SequenceStopped += p_sender => this._syncContext.Post(p_state => this.sequencePlayer_Stopped(p_sender), null);
			this.tcTimeline.OnMouseDownTimeLine += this.GoToPosition;
			this.InitComPorts();
			this.tsbRefreshPorts_Click(this, EventArgs.Empty);
			this.RefreshDocumentsMenu();
			// Passing true loads the most recently written controller file at startup.
			this.RefreshControllerMenu(true);
		}

		private void ShowModePanel(Control p_mode)
		{
			// Every child is docked to fill the page and hidden, so exactly one mode panel ends up
			// visible.
			foreach (Control control in this.tpController.Controls)
			{
				control.Dock = DockStyle.Fill;
				control.Visible = false;
			}
			p_mode.Visible = true;
			// All panels share the same filled area, so the shown one is also raised to the top of
			// the z-order.
			p_mode.BringToFront();
		}

		private bool ShowControllerDialog(bool p_copyCurrent)
		{
			frmNewController dialog = new frmNewController();
			if (p_copyCurrent)
			{
				dialog.SetClone(this._controller);
			}
			// On cancel, nothing is refreshed or loaded and the caller gets false.
			if (dialog.ShowDialog() != DialogResult.OK)
			{
				return false;
			}
			// This refresh also loads the newest file, but the next line then loads the dialog's
			// controller, so that one ends up current.
			this.RefreshControllerMenu(true);
			this.LoadControllerFile(dialog.GetNewController().FilePath);
			return true;
		}

		private void RefreshDocumentsMenu()
		{
			this.mnuDocuments.DropDownItems.Clear();
			// Any exception leaves the items added so far and falls through to the visibility
			// check.
			try
			{
				DirectoryInfo directoryInfo = new DirectoryInfo(ac.zt(5696));
				FileInfo[] documentFiles = directoryInfo.GetFiles(ac.zt(5703));
				for (int i = 0; i < documentFiles.Length; i++)
				{
					FileInfo file = documentFiles[i];
					ToolStripMenuItem toolStripMenuItem = new ToolStripMenuItem(file.Name);
					toolStripMenuItem.Tag = file.FullName;
					toolStripMenuItem.Image = this.mnuDocuments.Image;
					toolStripMenuItem.Click += this.OnDocumentMenuItemClick;
					this.mnuDocuments.DropDownItems.Add(toolStripMenuItem);
				}
			}
			catch (Exception)
			{
			}
			// The menu is hidden when no matching document files were found.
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
				FileInfo newestFile = null;
				DirectoryInfo directoryInfo = new DirectoryInfo(ac.zt(5709));
				if (!directoryInfo.Exists)
				{
					directoryInfo.Create();
				}
				// Every real file is newer than this start value, so the first file always becomes
				// the candidate.
				DateTime newestTime = new DateTime(1900, 1, 1);
				string[] files = Directory.GetFiles(directoryInfo.FullName, ac.zt(5723) + ZenvaTiaController.Extension(), SearchOption.AllDirectories);
				for (int i = 0; i < files.Length; i++)
				{
					FileInfo file = new FileInfo(files[i]);
					// The comparison is strict, so on equal write times the file found first wins;
					// with A at 10:00 and B at 11:00, B is the one loaded.
					if (file.LastWriteTime > newestTime)
					{
						newestTime = file.LastWriteTime;
						newestFile = file;
					}
				}
				int j = 0;
				// Every matching file gets a menu item, whether or not it is the newest.
				while (j < files.Length)
				{
					FileInfo file = new FileInfo(files[j]);
					ToolStripMenuItem toolStripMenuItem = new ToolStripMenuItem(file.Name, this.imlControllerFile.Images[0]);
					toolStripMenuItem.ToolTipText = file.FullName;
					toolStripMenuItem.Tag = file.FullName;
					toolStripMenuItem.Click += this.OnControllerMenuItemClick;
					this.mnuControllers.DropDownItems.Add(toolStripMenuItem);
					j++;
				}
				if (newestFile != null)
				{
					if (p_load)
					{
						this.LoadControllerFile(newestFile.FullName);
					}
				}
			}
			catch (Exception)
			{
			}
		}

		private void OnPlayerTick(object p_sender, SequencePlayer.TickArgs e)
		{
			// Each tick's arguments are put into their own handler object, so a posted callback
			// keeps its own tick and not a later one.
			TickHandler handler = new TickHandler();
			handler.Args = e;
			handler.Owner = this;
			this._syncContext.Post(new SendOrPostCallback(handler.Run), null);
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
			// Image 1 is shown while playing and image 0 otherwise.
			this.btnPlay.Image = this.imlMediaControl.Images[this._player.IsPlaying ? 1 : 0];
		}

		private void OnFormClosed(object p_sender, FormClosedEventArgs e)
		{
			try
			{
				if (this._serCom != null)
				{
					this._serCom.Stop();
					// The message handler is detached before disposal so that no message reaches
					// the form during teardown.
					this._serCom.NewMessage -= this.SerialCom_NewMessage;
					this._serCom.Dispose();
					this._serCom = null;
				}
				if (this._player != null)
				{
					this._player.Stop();
					this._player.Destroy();
				}
			}
			catch (Exception)
			{
			}
			// The exit is reached even if the cleanup above threw.
			Application.Exit();
		}

		private void OnExitClick(object p_sender, EventArgs e)
		{
			this.Close();
		}

		private void RefreshControllerView()
		{
			this.lblMsg.Text = string.Empty;
			if (this._player != null)
			{
				// Playback is stopped before the bindings are swapped to the new controller.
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
			// Assumes the tree's first root has the sequence node as its first child.
			this.tvControllers.Nodes[0].Nodes[0].Text = this._controller.Sequence.ToString();
		}

		public void InitCurrentSequence()
		{
			if (this._controller.Sequence != null)
			{
				this._player.Stop();
				// The previous content is released before new sequence and audio content are
				// loaded.
				this._player.Release();
				this._player.LoadContent(this._controller.Sequence, this._controller.Media.GetAudioFullPath());
				this.OnPlayerUpdate(this, EventArgs.Empty);
				// Stopped again after loading so the player sits idle while the timeline cursor is
				// reset to 0 below.
				this._player.Stop();
				this._player.Volume = this.tbVolume.Value;
				this.tcTimeline.InitShowTracks(this._controller, this._controller.Sequence);
				this.tcTimeline.CurPos = 0;
				this.bsSequence.DataSource = this._controller.Sequence;
				this.tcTimeline.Invalidate();
			}
			else
			{
				// With no sequence, the timeline is still reset, so it shows no tracks from an
				// earlier controller.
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
			// When the display name equals this fixed text, a message is shown, the sequence is
			// cleared and the view is not rebuilt.
			if (this._controller.DisplayName == ac.zt(1141))
			{
				MessageBox.Show(ac.zt(5725));
				this._controller.Sequence = null;
				return;
			}
			this._controller.Sequence = this._controller.Sequence;
			this._controller.FilePath = p_fileName;
			this.RefreshControllerView();
			// The order matters: the view and bindings are set up first, then the player and
			// timeline are loaded from the sequence.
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
			// Keys are ignored while the property grid or channel grid has focus, or while the
			// timeline does not accept keys.
			if (this.ncProperties.ContainsFocus || this.dgvChannel.ContainsFocus || !this.tcTimeline.CanQueryKeys())
			{
				return;
			}
			if (this.tsbRecord.Checked)
			{
				// In record mode keys D1 to D8 set flags 0 to 7, so D3 sets index 2.
				if (e.KeyCode == Keys.D1)
				{
					this._recordKeysDown[0] = true;
				}
				if (e.KeyCode == Keys.D2)
				{
					this._recordKeysDown[1] = true;
				}
				if (e.KeyCode == Keys.D3)
				{
					this._recordKeysDown[2] = true;
				}
				if (e.KeyCode == Keys.D4)
				{
					this._recordKeysDown[3] = true;
				}
				if (e.KeyCode == Keys.D5)
				{
					this._recordKeysDown[4] = true;
				}
				if (e.KeyCode == Keys.D6)
				{
					this._recordKeysDown[5] = true;
				}
				if (e.KeyCode == Keys.D7)
				{
					this._recordKeysDown[6] = true;
				}
				if (e.KeyCode == Keys.D8)
				{
					this._recordKeysDown[7] = true;
				}
				if (e.KeyCode == Keys.Space)
				{
					this.btnPlayPause_Click(this, EventArgs.Empty);
				}
				// Pending window messages are processed before the key press is suppressed, so the
				// digit is not typed into any control.
				Application.DoEvents();
				e.SuppressKeyPress = true;
				return;
			}
			if (e.KeyCode == Keys.Space)
			{
				this.btnPlayPause_Click(this, EventArgs.Empty);
			}
			if (e.KeyCode == Keys.R)
			{
				this.RestartPlayback(this, EventArgs.Empty);
			}
		}

		private void OnFormKeyUp(object p_sender, KeyEventArgs e)
		{
			// Outside record mode key-up events are left alone and are not suppressed.
			if (!this.tsbRecord.Checked)
			{
				return;
			}
			if (e.KeyCode == Keys.D1)
			{
				this._recordKeysDown[0] = false;
			}
			if (e.KeyCode == Keys.D2)
			{
				this._recordKeysDown[1] = false;
			}
			if (e.KeyCode == Keys.D3)
			{
				this._recordKeysDown[2] = false;
			}
			if (e.KeyCode == Keys.D4)
			{
				this._recordKeysDown[3] = false;
			}
			if (e.KeyCode == Keys.D5)
			{
				this._recordKeysDown[4] = false;
			}
			if (e.KeyCode == Keys.D6)
			{
				this._recordKeysDown[5] = false;
			}
			if (e.KeyCode == Keys.D7)
			{
				this._recordKeysDown[6] = false;
			}
			if (e.KeyCode == Keys.D8)
			{
				this._recordKeysDown[7] = false;
			}
			e.SuppressKeyPress = true;
		}

		// Stop and rewind, then play again from the start
		private void RestartPlayback(object p_sender, EventArgs e)
		{
			this.btnStop_Click(p_sender, e);
			// Stop runs first, so play always starts from the rewound position.
			this.btnPlayPause_Click(p_sender, e);
		}

		private void OnSelectionChanged(object p_sender, EventArgs e)
		{
		}

		private void GoToPosition(int p_pos, bool p_pause)
		{
			SeekHandler handler = new SeekHandler();
			handler.Owner = this;
			handler.Position = p_pos;
			// The pause happens even when the position is negative and no seek follows.
			if (p_pause)
			{
				this._player.Pause();
			}
			// Only non-negative positions are posted to the UI thread as a seek.
			if (handler.Position >= 0)
			{
				this._syncContext.Post(new SendOrPostCallback(handler.Run), null);
			}
		}
	}
}
