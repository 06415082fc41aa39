namespace ZenvaTia
{
	partial class frmMain
	{
		private System.ComponentModel.IContainer components = null;

		private ZenvaTiaController _controller;
		private SequencePlayerMain _player;
		private SerialCom _serCom;
		private System.Threading.SynchronizationContext _syncContext;
		private bool[] _recordKeysDown;
		private bool[] liveOutputChannelStates;
		private System.Drawing.Image imgLiveOutput;

		private System.Windows.Forms.MenuStrip menuMain;
		private System.Windows.Forms.ToolStripMenuItem mnuFile;
		private System.Windows.Forms.ToolStripMenuItem mnuNew;
		private System.Windows.Forms.ToolStripMenuItem mnuCopyCurrent;
		private System.Windows.Forms.ToolStripMenuItem mnuSave;
		private System.Windows.Forms.ToolStripSeparator mnuSep1;
		private System.Windows.Forms.ToolStripMenuItem mnuControllers;
		private System.Windows.Forms.ToolStripMenuItem mnuRefreshControllers;
		private System.Windows.Forms.ToolStripMenuItem mnuOpenFolder;
		private System.Windows.Forms.ToolStripMenuItem mnuReadme;
		private System.Windows.Forms.ToolStripSeparator mnuSep2;
		private System.Windows.Forms.ToolStripMenuItem mnuExit;
		private System.Windows.Forms.ToolStripMenuItem mnuBoard;
		private System.Windows.Forms.ToolStripMenuItem mnuFirmware;
		private System.Windows.Forms.ToolStripMenuItem mnuHelp;
		private System.Windows.Forms.ToolStripMenuItem mnuDocuments;
		private System.Windows.Forms.ToolStripMenuItem mnuWeb;
		private System.Windows.Forms.ToolStripMenuItem mnuAbout;

		private System.Windows.Forms.ToolStrip tsBoard;
		private System.Windows.Forms.ToolStripComboBox cmbComPorts;
		private System.Windows.Forms.ToolStripButton tsbRefreshPorts;
		private System.Windows.Forms.ToolStripButton tsbConnect;
		private System.Windows.Forms.ToolStripButton tsbSendProperties;
		private System.Windows.Forms.ToolStripButton tsbSendSequence;
		private System.Windows.Forms.ToolStripButton tsbTestTrigger;
		private System.Windows.Forms.ToolStripButton tsbPing;
		private System.Windows.Forms.ToolStripButton tsbRecord;
		private System.Windows.Forms.ToolStripButton tsbDisconnect;
		private System.Windows.Forms.ToolStripLabel lblComStatus;

		private System.Windows.Forms.StatusStrip statusMain;
		private System.Windows.Forms.ToolStripStatusLabel lblStatus;
		private System.Windows.Forms.ToolStripProgressBar progressSend;

		private System.Windows.Forms.SplitContainer splitMain;
		private System.Windows.Forms.SplitContainer splitTop;
		private System.Windows.Forms.TreeView tvControllers;
		private System.Windows.Forms.ContextMenuStrip ctxAdd4Channels;
		private System.Windows.Forms.ToolStripMenuItem mnuAdd4;
		private System.Windows.Forms.TabControl tabMain;
		private System.Windows.Forms.TabPage tpController;
		private System.Windows.Forms.TabPage tpBoard;
		private System.Windows.Forms.PropertyGrid ncProperties;
		private System.Windows.Forms.DataGridView dgvChannel;
		private System.Windows.Forms.DataGridViewTextBoxColumn colPin;
		private System.Windows.Forms.DataGridViewTextBoxColumn colName;
		private System.Windows.Forms.DataGridViewCheckBoxColumn colOn;
		private System.Windows.Forms.DataGridViewImageColumn colColor;
		private System.Windows.Forms.DataGridViewTextBoxColumn colComment;
		private ZenvaTia.Controls.MediaControl mcMedia;
		private System.Windows.Forms.TextBox txtDebug;
		private System.Windows.Forms.Button btnClearDebug;

		private System.Windows.Forms.FlowLayoutPanel pnlPlayer;
		private System.Windows.Forms.ToolStrip tsPlayer;
		private System.Windows.Forms.ToolStripButton btnPlay;
		private System.Windows.Forms.ToolStripButton btnStop;
		private System.Windows.Forms.ToolStripButton btnLiveOutput;
		private System.Windows.Forms.Label lblVolume;
		private System.Windows.Forms.TrackBar tbVolume;
		private System.Windows.Forms.Label lblBalance;
		private System.Windows.Forms.TrackBar tbBalance;
		private System.Windows.Forms.Label lblMsg;
		private System.Windows.Forms.Label lblAudioFile;
		private ZenvaTia.TracksControl tcTimeline;

		private System.Windows.Forms.ImageList imlMediaControl;
		private System.Windows.Forms.ImageList imlControllerFile;
		private System.Windows.Forms.BindingSource bsChannels;
		private System.Windows.Forms.BindingSource bsController;
		private System.Windows.Forms.BindingSource bsSequence;
		private System.Windows.Forms.Timer statusTimer;

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmMain));
			this.menuMain = new System.Windows.Forms.MenuStrip();
			this.mnuFile = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuNew = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuCopyCurrent = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuSave = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuSep1 = new System.Windows.Forms.ToolStripSeparator();
			this.mnuControllers = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuRefreshControllers = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuOpenFolder = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuReadme = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuSep2 = new System.Windows.Forms.ToolStripSeparator();
			this.mnuExit = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuBoard = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuFirmware = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuHelp = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuDocuments = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuWeb = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuAbout = new System.Windows.Forms.ToolStripMenuItem();
			this.tsBoard = new System.Windows.Forms.ToolStrip();
			this.cmbComPorts = new System.Windows.Forms.ToolStripComboBox();
			this.tsbRefreshPorts = new System.Windows.Forms.ToolStripButton();
			this.tsbConnect = new System.Windows.Forms.ToolStripButton();
			this.tsbSendProperties = new System.Windows.Forms.ToolStripButton();
			this.tsbSendSequence = new System.Windows.Forms.ToolStripButton();
			this.tsbTestTrigger = new System.Windows.Forms.ToolStripButton();
			this.tsbPing = new System.Windows.Forms.ToolStripButton();
			this.tsbRecord = new System.Windows.Forms.ToolStripButton();
			this.tsbDisconnect = new System.Windows.Forms.ToolStripButton();
			this.lblComStatus = new System.Windows.Forms.ToolStripLabel();
			this.statusMain = new System.Windows.Forms.StatusStrip();
			this.lblStatus = new System.Windows.Forms.ToolStripStatusLabel();
			this.progressSend = new System.Windows.Forms.ToolStripProgressBar();
			this.splitMain = new System.Windows.Forms.SplitContainer();
			this.splitTop = new System.Windows.Forms.SplitContainer();
			this.tvControllers = new System.Windows.Forms.TreeView();
			this.ctxAdd4Channels = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.mnuAdd4 = new System.Windows.Forms.ToolStripMenuItem();
			this.tabMain = new System.Windows.Forms.TabControl();
			this.tpController = new System.Windows.Forms.TabPage();
			this.tpBoard = new System.Windows.Forms.TabPage();
			this.ncProperties = new System.Windows.Forms.PropertyGrid();
			this.dgvChannel = new System.Windows.Forms.DataGridView();
			this.colPin = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.colName = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.colOn = new System.Windows.Forms.DataGridViewCheckBoxColumn();
			this.colColor = new System.Windows.Forms.DataGridViewImageColumn();
			this.colComment = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.mcMedia = new ZenvaTia.Controls.MediaControl();
			this.txtDebug = new System.Windows.Forms.TextBox();
			this.btnClearDebug = new System.Windows.Forms.Button();
			this.pnlPlayer = new System.Windows.Forms.FlowLayoutPanel();
			this.tsPlayer = new System.Windows.Forms.ToolStrip();
			this.btnPlay = new System.Windows.Forms.ToolStripButton();
			this.btnStop = new System.Windows.Forms.ToolStripButton();
			this.btnLiveOutput = new System.Windows.Forms.ToolStripButton();
			this.lblVolume = new System.Windows.Forms.Label();
			this.tbVolume = new System.Windows.Forms.TrackBar();
			this.lblBalance = new System.Windows.Forms.Label();
			this.tbBalance = new System.Windows.Forms.TrackBar();
			this.lblMsg = new System.Windows.Forms.Label();
			this.lblAudioFile = new System.Windows.Forms.Label();
			this.tcTimeline = new ZenvaTia.TracksControl();
			this.imlMediaControl = new System.Windows.Forms.ImageList(this.components);
			this.imlControllerFile = new System.Windows.Forms.ImageList(this.components);
			this.bsChannels = new System.Windows.Forms.BindingSource(this.components);
			this.bsController = new System.Windows.Forms.BindingSource(this.components);
			this.bsSequence = new System.Windows.Forms.BindingSource(this.components);
			this.statusTimer = new System.Windows.Forms.Timer(this.components);
			this.menuMain.SuspendLayout();
			this.tsBoard.SuspendLayout();
			this.statusMain.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.splitMain)).BeginInit();
			this.splitMain.Panel1.SuspendLayout();
			this.splitMain.Panel2.SuspendLayout();
			this.splitMain.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.splitTop)).BeginInit();
			this.splitTop.Panel1.SuspendLayout();
			this.splitTop.Panel2.SuspendLayout();
			this.splitTop.SuspendLayout();
			this.ctxAdd4Channels.SuspendLayout();
			this.tabMain.SuspendLayout();
			this.tpController.SuspendLayout();
			this.tpBoard.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.dgvChannel)).BeginInit();
			this.pnlPlayer.SuspendLayout();
			this.tsPlayer.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.tbVolume)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.tbBalance)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.bsChannels)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.bsController)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.bsSequence)).BeginInit();
			this.SuspendLayout();
			//
			// imgLiveOutput, imlMediaControl (0 = play, 1 = pause), imlControllerFile (controller file)
			//
			this.imgLiveOutput = ((System.Drawing.Image)(resources.GetObject("imgLiveOutput")));
			this.imlMediaControl.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
			this.imlMediaControl.ImageSize = new System.Drawing.Size(16, 16);
			this.imlMediaControl.Images.Add((System.Drawing.Image)resources.GetObject("imlMediaControl.Play"));
			this.imlMediaControl.Images.Add((System.Drawing.Image)resources.GetObject("imlMediaControl.Pause"));
			this.imlControllerFile.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
			this.imlControllerFile.ImageSize = new System.Drawing.Size(16, 16);
			this.imlControllerFile.Images.Add((System.Drawing.Image)resources.GetObject("imlControllerFile.Controller"));
			//
			// menuMain
			//
			this.menuMain.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.mnuFile,
			this.mnuBoard,
			this.mnuHelp});
			this.menuMain.Location = new System.Drawing.Point(0, 0);
			this.menuMain.Name = "menuMain";
			this.menuMain.TabIndex = 0;
			//
			// mnuFile
			//
			this.mnuFile.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.mnuNew,
			this.mnuCopyCurrent,
			this.mnuSave,
			this.mnuSep1,
			this.mnuControllers,
			this.mnuRefreshControllers,
			this.mnuOpenFolder,
			this.mnuReadme,
			this.mnuSep2,
			this.mnuExit});
			this.mnuFile.Name = "mnuFile";
			this.mnuFile.Text = "&File";
			this.mnuNew.Name = "mnuNew";
			this.mnuNew.Text = "&New controller...";
			this.mnuNew.Click += new System.EventHandler(this.mnuNew_Click);
			this.mnuCopyCurrent.Name = "mnuCopyCurrent";
			this.mnuCopyCurrent.Text = "&Copy current controller...";
			this.mnuCopyCurrent.Click += new System.EventHandler(this.mnuCopyCurrent_Click);
			this.mnuSave.Name = "mnuSave";
			this.mnuSave.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.S)));
			this.mnuSave.Text = "&Save";
			this.mnuSave.Click += new System.EventHandler(this.mnuSave_Click);
			this.mnuSep1.Name = "mnuSep1";
			this.mnuControllers.Name = "mnuControllers";
			this.mnuControllers.Text = "C&ontrollers";
			this.mnuRefreshControllers.Name = "mnuRefreshControllers";
			this.mnuRefreshControllers.Text = "&Refresh controllers list";
			this.mnuRefreshControllers.Click += new System.EventHandler(this.mnuRefreshControllers_Click);
			this.mnuOpenFolder.Name = "mnuOpenFolder";
			this.mnuOpenFolder.Text = "Open controllers &folder";
			this.mnuOpenFolder.Click += new System.EventHandler(this.mnuOpenFolder_Click);
			this.mnuReadme.Name = "mnuReadme";
			this.mnuReadme.Text = "Write &readme";
			this.mnuReadme.Click += new System.EventHandler(this.mnuReadme_Click);
			this.mnuSep2.Name = "mnuSep2";
			this.mnuExit.Name = "mnuExit";
			this.mnuExit.Text = "E&xit";
			this.mnuExit.Click += new System.EventHandler(this.OnExitClick);
			//
			// mnuBoard
			//
			this.mnuBoard.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.mnuFirmware});
			this.mnuBoard.Name = "mnuBoard";
			this.mnuBoard.Text = "&Board";
			this.mnuFirmware.Name = "mnuFirmware";
			this.mnuFirmware.Text = "&Firmware upload...";
			this.mnuFirmware.Click += new System.EventHandler(this.mnuFirmware_Click);
			//
			// mnuHelp
			//
			this.mnuHelp.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.mnuDocuments,
			this.mnuWeb,
			this.mnuAbout});
			this.mnuHelp.Name = "mnuHelp";
			this.mnuHelp.Text = "&Help";
			this.mnuDocuments.Name = "mnuDocuments";
			this.mnuDocuments.Text = "&Documents";
			this.mnuWeb.Name = "mnuWeb";
			this.mnuWeb.Text = "&Web site";
			this.mnuWeb.Click += new System.EventHandler(this.mnuWeb_Click);
			this.mnuAbout.Name = "mnuAbout";
			this.mnuAbout.Text = "&About...";
			this.mnuAbout.Click += new System.EventHandler(this.mnuAbout_Click);
			//
			// tsBoard
			//
			this.tsBoard.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.cmbComPorts,
			this.tsbRefreshPorts,
			this.tsbConnect,
			this.tsbSendProperties,
			this.tsbSendSequence,
			this.tsbTestTrigger,
			this.tsbPing,
			this.tsbRecord,
			this.tsbDisconnect,
			this.lblComStatus});
			this.tsBoard.Name = "tsBoard";
			this.tsBoard.TabIndex = 1;
			this.cmbComPorts.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbComPorts.Name = "cmbComPorts";
			this.tsbRefreshPorts.Name = "tsbRefreshPorts";
			this.tsbRefreshPorts.Text = "Refresh ports";
			this.tsbRefreshPorts.Click += new System.EventHandler(this.tsbRefreshPorts_Click);
			this.tsbConnect.Name = "tsbConnect";
			this.tsbConnect.Text = "Connect";
			this.tsbConnect.Click += new System.EventHandler(this.tsbConnect_Click);
			this.tsbSendProperties.Name = "tsbSendProperties";
			this.tsbSendProperties.Text = "Send properties";
			this.tsbSendProperties.Click += new System.EventHandler(this.tsbSendProperties_Click);
			this.tsbSendSequence.Enabled = false;
			this.tsbSendSequence.Name = "tsbSendSequence";
			this.tsbSendSequence.Text = "Send sequence";
			this.tsbSendSequence.Click += new System.EventHandler(this.tsbSendSequence_Click);
			this.tsbTestTrigger.Name = "tsbTestTrigger";
			this.tsbTestTrigger.Text = "Test trigger";
			this.tsbTestTrigger.Click += new System.EventHandler(this.tsbTestTrigger_Click);
			this.tsbPing.Name = "tsbPing";
			this.tsbPing.Text = "Ping";
			this.tsbPing.Click += new System.EventHandler(this.tsbPing_Click);
			this.tsbRecord.CheckOnClick = true;
			this.tsbRecord.Name = "tsbRecord";
			this.tsbRecord.Text = "Record";
			this.tsbDisconnect.Name = "tsbDisconnect";
			this.tsbDisconnect.Text = "Disconnect";
			this.tsbDisconnect.Click += new System.EventHandler(this.tsbDisconnect_Click);
			this.lblComStatus.Name = "lblComStatus";
			//
			// statusMain
			//
			this.statusMain.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.lblStatus,
			this.progressSend});
			this.statusMain.Name = "statusMain";
			this.statusMain.TabIndex = 3;
			this.lblStatus.Name = "lblStatus";
			this.lblStatus.Spring = true;
			this.lblStatus.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.progressSend.Name = "progressSend";
			this.progressSend.Size = new System.Drawing.Size(200, 16);
			//
			// statusTimer (status timer)
			//
			this.statusTimer.Interval = 3000;
			this.statusTimer.Tick += new System.EventHandler(this.statusTimer_Tick);
			//
			// splitMain: tree and tabs above, player and timeline below
			//
			this.splitMain.Dock = System.Windows.Forms.DockStyle.Fill;
			this.splitMain.Name = "splitMain";
			this.splitMain.Orientation = System.Windows.Forms.Orientation.Horizontal;
			this.splitMain.Panel1.Controls.Add(this.splitTop);
			this.splitMain.Panel2.Controls.Add(this.tcTimeline);
			this.splitMain.Panel2.Controls.Add(this.pnlPlayer);
			this.splitMain.Size = new System.Drawing.Size(1200, 700);
			this.splitMain.SplitterDistance = 330;
			this.splitMain.TabIndex = 2;
			this.splitMain.SplitterMoved += new System.Windows.Forms.SplitterEventHandler(this.splitMain_SplitterMoved);
			//
			// splitTop
			//
			this.splitTop.Dock = System.Windows.Forms.DockStyle.Fill;
			this.splitTop.Name = "splitTop";
			this.splitTop.Panel1.Controls.Add(this.tvControllers);
			this.splitTop.Panel2.Controls.Add(this.tabMain);
			this.splitTop.Size = new System.Drawing.Size(1200, 330);
			this.splitTop.SplitterDistance = 260;
			this.splitTop.TabIndex = 0;
			//
			// tvControllers
			//
			this.tvControllers.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tvControllers.HideSelection = false;
			this.tvControllers.Name = "tvControllers";
			this.tvControllers.ShowNodeToolTips = true;
			this.tvControllers.TabIndex = 0;
			this.tvControllers.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.tvControllers_AfterSelect);
			this.tvControllers.NodeMouseDoubleClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.tvControllers_NodeMouseDoubleClick);
			this.tvControllers.MouseDown += new System.Windows.Forms.MouseEventHandler(this.tvControllers_MouseDown);
			//
			// ctxAdd4Channels
			//
			this.ctxAdd4Channels.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.mnuAdd4});
			this.ctxAdd4Channels.Name = "ctxAdd4Channels";
			this.mnuAdd4.Name = "mnuAdd4";
			this.mnuAdd4.Text = "Add 4 channels";
			this.mnuAdd4.Click += new System.EventHandler(this.mnuAdd4_Click);
			//
			// tabMain
			//
			this.tabMain.Controls.Add(this.tpController);
			this.tabMain.Controls.Add(this.tpBoard);
			this.tabMain.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tabMain.Name = "tabMain";
			this.tabMain.SelectedIndex = 0;
			this.tabMain.TabIndex = 0;
			//
			// tpController: the panels ShowModePanel switches
			//
			this.tpController.Controls.Add(this.ncProperties);
			this.tpController.Controls.Add(this.dgvChannel);
			this.tpController.Controls.Add(this.mcMedia);
			this.tpController.Name = "tpController";
			this.tpController.Text = "Controller";
			this.tpController.UseVisualStyleBackColor = true;
			//
			// ncProperties
			//
			this.ncProperties.Dock = System.Windows.Forms.DockStyle.Fill;
			this.ncProperties.Name = "ncProperties";
			this.ncProperties.TabIndex = 0;
			this.ncProperties.PropertyValueChanged += new System.Windows.Forms.PropertyValueChangedEventHandler(this.ncProperties_PropertyValueChanged);
			//
			// dgvChannel
			//
			this.dgvChannel.AllowUserToAddRows = false;
			this.dgvChannel.AllowUserToDeleteRows = false;
			this.dgvChannel.AutoGenerateColumns = false;
			this.dgvChannel.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
			this.colPin,
			this.colName,
			this.colOn,
			this.colColor,
			this.colComment});
			this.dgvChannel.DataSource = this.bsChannels;
			this.dgvChannel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.dgvChannel.Name = "dgvChannel";
			this.dgvChannel.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
			this.dgvChannel.TabIndex = 1;
			this.dgvChannel.Visible = false;
			this.dgvChannel.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvChannel_CellContentClick);
			this.colPin.DataPropertyName = "Pin";
			this.colPin.HeaderText = "Pin";
			this.colPin.Name = "colPin";
			this.colPin.ReadOnly = true;
			this.colPin.Width = 50;
			this.colName.DataPropertyName = "DisplayName";
			this.colName.HeaderText = "Name";
			this.colName.Name = "colName";
			this.colName.Width = 160;
			this.colOn.DataPropertyName = "HiOut";
			this.colOn.HeaderText = "On";
			this.colOn.Name = "colOn";
			this.colOn.Width = 50;
			this.colColor.DataPropertyName = "Sample";
			this.colColor.HeaderText = "Color";
			this.colColor.Name = "colColor";
			this.colColor.ReadOnly = true;
			this.colColor.Width = 60;
			this.colComment.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
			this.colComment.DataPropertyName = "Comment";
			this.colComment.HeaderText = "Comment";
			this.colComment.Name = "colComment";
			//
			// mcMedia
			//
			this.mcMedia.Dock = System.Windows.Forms.DockStyle.Fill;
			this.mcMedia.Name = "mcMedia";
			this.mcMedia.TabIndex = 2;
			this.mcMedia.Visible = false;
			//
			// tpBoard
			//
			this.tpBoard.Controls.Add(this.txtDebug);
			this.tpBoard.Controls.Add(this.btnClearDebug);
			this.tpBoard.Name = "tpBoard";
			this.tpBoard.Text = "Board";
			this.tpBoard.UseVisualStyleBackColor = true;
			this.txtDebug.Dock = System.Windows.Forms.DockStyle.Fill;
			this.txtDebug.Multiline = true;
			this.txtDebug.Name = "txtDebug";
			this.txtDebug.ReadOnly = true;
			this.txtDebug.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.txtDebug.TabIndex = 0;
			this.btnClearDebug.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.btnClearDebug.Name = "btnClearDebug";
			this.btnClearDebug.TabIndex = 1;
			this.btnClearDebug.Text = "Clear";
			this.btnClearDebug.Click += new System.EventHandler(this.btnClearDebug_Click);
			//
			// pnlPlayer
			//
			this.pnlPlayer.Controls.Add(this.tsPlayer);
			this.pnlPlayer.Controls.Add(this.lblVolume);
			this.pnlPlayer.Controls.Add(this.tbVolume);
			this.pnlPlayer.Controls.Add(this.lblBalance);
			this.pnlPlayer.Controls.Add(this.tbBalance);
			this.pnlPlayer.Controls.Add(this.lblMsg);
			this.pnlPlayer.Controls.Add(this.lblAudioFile);
			this.pnlPlayer.Dock = System.Windows.Forms.DockStyle.Top;
			this.pnlPlayer.Name = "pnlPlayer";
			this.pnlPlayer.Size = new System.Drawing.Size(1200, 48);
			this.pnlPlayer.TabIndex = 0;
			this.pnlPlayer.WrapContents = false;
			//
			// tsPlayer
			//
			this.tsPlayer.Dock = System.Windows.Forms.DockStyle.None;
			this.tsPlayer.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
			this.tsPlayer.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.btnPlay,
			this.btnStop,
			this.btnLiveOutput});
			this.tsPlayer.Margin = new System.Windows.Forms.Padding(3, 10, 3, 3);
			this.tsPlayer.Name = "tsPlayer";
			this.btnPlay.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.ImageAndText;
			this.btnPlay.Image = this.imlMediaControl.Images[0];
			this.btnPlay.Name = "btnPlay";
			this.btnPlay.Text = "Play / Pause";
			this.btnPlay.Click += new System.EventHandler(this.btnPlayPause_Click);
			this.btnStop.Name = "btnStop";
			this.btnStop.Text = "Stop";
			this.btnStop.Click += new System.EventHandler(this.btnStop_Click);
			this.btnLiveOutput.Name = "btnLiveOutput";
			this.btnLiveOutput.Text = "Live output";
			this.btnLiveOutput.Click += new System.EventHandler(this.btnLiveOutput_Click);
			//
			// volume and balance
			//
			this.lblVolume.AutoSize = true;
			this.lblVolume.Margin = new System.Windows.Forms.Padding(12, 16, 0, 0);
			this.lblVolume.Name = "lblVolume";
			this.lblVolume.Text = "Volume";
			this.tbVolume.Maximum = 100;
			this.tbVolume.Name = "tbVolume";
			this.tbVolume.Size = new System.Drawing.Size(140, 45);
			this.tbVolume.TabIndex = 1;
			this.tbVolume.TickFrequency = 10;
			this.tbVolume.Value = 100;
			this.tbVolume.Scroll += new System.EventHandler(this.tbVolume_Scroll);
			this.lblBalance.AutoSize = true;
			this.lblBalance.Margin = new System.Windows.Forms.Padding(12, 16, 0, 0);
			this.lblBalance.Name = "lblBalance";
			this.lblBalance.Text = "Balance";
			this.tbBalance.Maximum = 100;
			this.tbBalance.Minimum = -100;
			this.tbBalance.Name = "tbBalance";
			this.tbBalance.Size = new System.Drawing.Size(140, 45);
			this.tbBalance.TabIndex = 2;
			this.tbBalance.TickFrequency = 20;
			this.tbBalance.Scroll += new System.EventHandler(this.tbBalance_Scroll);
			this.lblMsg.AutoSize = true;
			this.lblMsg.Margin = new System.Windows.Forms.Padding(12, 16, 0, 0);
			this.lblMsg.Name = "lblMsg";
			this.lblAudioFile.AutoSize = true;
			this.lblAudioFile.Margin = new System.Windows.Forms.Padding(12, 16, 0, 0);
			this.lblAudioFile.Name = "lblAudioFile";
			//
			// tcTimeline
			//
			this.tcTimeline.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tcTimeline.Name = "tcTimeline";
			this.tcTimeline.TabIndex = 1;
			//
			// bsSequence (the sequence)
			//
			this.bsSequence.CurrentItemChanged += new System.EventHandler(this.bsSequence_CurrentItemChanged);
			//
			// bsChannels (the channels)
			//
			this.bsChannels.CurrentItemChanged += new System.EventHandler(this.bsChannels_CurrentItemChanged);
			//
			// frmMain
			//
			this.ClientSize = new System.Drawing.Size(1200, 800);
			this.Controls.Add(this.splitMain);
			this.Controls.Add(this.statusMain);
			this.Controls.Add(this.tsBoard);
			this.Controls.Add(this.menuMain);
			this.KeyPreview = true;
			this.MainMenuStrip = this.menuMain;
			this.Name = "frmMain";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "ZenvaTia";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.OnFormClosing);
			this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.OnFormClosed);
			this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OnFormKeyDown);
			this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.OnFormKeyUp);
			this.menuMain.ResumeLayout(false);
			this.menuMain.PerformLayout();
			this.tsBoard.ResumeLayout(false);
			this.tsBoard.PerformLayout();
			this.statusMain.ResumeLayout(false);
			this.statusMain.PerformLayout();
			this.splitMain.Panel1.ResumeLayout(false);
			this.splitMain.Panel2.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.splitMain)).EndInit();
			this.splitMain.ResumeLayout(false);
			this.splitTop.Panel1.ResumeLayout(false);
			this.splitTop.Panel2.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.splitTop)).EndInit();
			this.splitTop.ResumeLayout(false);
			this.ctxAdd4Channels.ResumeLayout(false);
			this.tabMain.ResumeLayout(false);
			this.tpController.ResumeLayout(false);
			this.tpBoard.ResumeLayout(false);
			this.tpBoard.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.dgvChannel)).EndInit();
			this.tsPlayer.ResumeLayout(false);
			this.tsPlayer.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.tbVolume)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.tbBalance)).EndInit();
			this.pnlPlayer.ResumeLayout(false);
			this.pnlPlayer.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.bsChannels)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.bsController)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.bsSequence)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
