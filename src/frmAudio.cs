/*
 * Copies the project's audio files onto a removable drive from a Windows Forms dialog. The
 * constructor lists the removable drives and fills a grid with one row per audio file, colouring
 * missing files red. The grid has an ambient row only for the Mp3_Ambient_Scare media type,
 * followed by a scare row. Saving validates the rows, deletes the files at the drive root, copies
 * each row's file under a numbered name, can zip the project folder, and then refreshes the drive
 * listing. Every drive path is the first three characters of the combo box text.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;
using Ionic.Zip;
using System.Drawing;

namespace ZenvaTia
{
	public class frmAudio : Form
	{
		private ZenvaTiaController _controller;
		private Media _media;
		private global::System.ComponentModel.IContainer components;
		private SplitContainer splitAudioDrive;
		private GroupBox grpAudioFiles;
		private DataGridView gvAudio;
		private Button btnSave;
		private ComboBox cmbUsbDrives;
		private ListBox lstCurrentProject;
		private Label labelCurr;
		private Button btnExit;
		private DataGridViewTextBoxColumn colAudioType;
		private DataGridViewImageColumn colStatus;
		private PictureBox picZipIcon;
		private DataGridViewTextBoxColumn colFileName;
		private CheckBox chkCopyProjectZip;
		
		public frmAudio(ZenvaTiaController controller)
		{
			this.InitializeComponent();
			this._controller = controller;
			this._media = controller.Media;
			DriveInfo[] driveInfo = DriveInfo.GetDrives();
			for (int i = 0; i < driveInfo.Length; i++)
			{
				DriveInfo drive = driveInfo[i];
				if (drive.DriveType == DriveType.Removable)
				{
					string str = drive.RootDirectory.ToString();
					try
					{
						// VolumeLabel can throw, for example on a drive that is not ready; the
						// empty catch keeps the entry as the root alone.
						str = str + " - " + drive.VolumeLabel;
					}
					catch (Exception)
					{
					}
					this.cmbUsbDrives.Items.Add(str);
				}
			}
			if (this._media.SerialMediaType == SerialMediaType.Mp3_Ambient_Scare)
			{
				// Cells are type, status image and full path; save and validation read the path
				// back from cell index 2.
				int ambientRow = this.gvAudio.Rows.Add("Ambient Audio", Resource1.audiotemp1, this._media.AmbientAudioFullPath());
				if (this._media.AmbientAudioFileExists())
				{
					this.gvAudio.Rows[ambientRow].DefaultCellStyle.ForeColor = Color.Black;
					this.gvAudio.Rows[ambientRow].DefaultCellStyle.SelectionForeColor = Color.White;
					if (string.IsNullOrEmpty(this._media.AmbientAudioFullPath()))
					{
						this.gvAudio.Rows[ambientRow].Cells[1].Value = Resource1.audiotemp2;
						this.gvAudio.Rows[ambientRow].Cells[2].Value = string.Empty;
					}
				}
				else
				{
					this.gvAudio.Rows[ambientRow].DefaultCellStyle.ForeColor = Color.Red;
					this.gvAudio.Rows[ambientRow].DefaultCellStyle.SelectionForeColor = Color.Red;
					this.gvAudio.Rows[ambientRow].Cells[1].Value = Resource1.audiotemp3;
				}
			}
			int scareRow = this.gvAudio.Rows.Add("Scare Audio", Resource1.audiotemp1, this._media.GetAudioFullPath());
			if (this._media.ScareAudioFileExists())
			{
				this.gvAudio.Rows[scareRow].DefaultCellStyle.ForeColor = Color.Black;
				this.gvAudio.Rows[scareRow].DefaultCellStyle.SelectionForeColor = Color.White;
			}
			else
			{
				this.gvAudio.Rows[scareRow].DefaultCellStyle.ForeColor = Color.Red;
				this.gvAudio.Rows[scareRow].DefaultCellStyle.SelectionForeColor = Color.Red;
				this.gvAudio.Rows[scareRow].Cells[1].Value = Resource1.audiotemp3;
			}
			// With no removable drive listed, the label shows the problem and Save stays disabled.
			if (cmbUsbDrives.Items.Count == 0)
				{
					labelCurr.Text="No Audio Device Found";
					labelCurr.ForeColor=Color.Red;
					btnSave.Enabled = false;
				}
		}


		private void btnSave_Click(object sender, EventArgs e)
		{
			int rowIndex;
			int fileNumber;
			FileInfo fileInfo;
			string targetName;
			string sourcePath;
			
			if (!ValidateSave())
				return;
			try
			{
				// Gives "E:\" from an entry like "E:\ - MUSIC", which relies on the entry format
				// built in the constructor.
				string driveRoot = this.cmbUsbDrives.Text.Substring(0, 3);
				targetName = "";
				rowIndex = 0;
				foreach (DataGridViewRow dataGridViewRow in this.gvAudio.Rows)
				{
					// Names follow grid order. With an ambient row, ambient.mp3 becomes 001.mp3
					// and the scare file becomes 002 plus its own extension; without one, the
					// scare file is 001.
					fileNumber = rowIndex + 1;
					targetName = fileNumber.ToString().PadLeft(3, '0');
					sourcePath = dataGridViewRow.Cells[2].Value.ToString();
					fileInfo = new FileInfo(sourcePath);
					targetName += fileInfo.Extension;
					// CopyTo without overwrite throws if the target exists, so this depends on
					// ValidateSave having emptied the drive root first.
					fileInfo.CopyTo(driveRoot + targetName);
					++rowIndex;
				}
				if(chkCopyProjectZip.Checked)
				{
					FileInfo projectFile = new FileInfo(_controller.FilePath);
					using (ZipFile zipFile = new ZipFile())
					{
						zipFile.AddDirectory(projectFile.DirectoryName);
						// The archive holds the folder that contains the project file and is named
						// after that folder, e.g. MyProject.zip at the drive root.
						zipFile.Save(driveRoot + projectFile.Directory.Name + ".zip");
					}
				}
				this.LoadDriveFiles();
				MessageBox.Show("Save Success!!\nPlease do not forget to copy the missing audio file to your USB drive.");
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message, "Save Error");
			}
		}

		/// <summary>
		/// Returns false at the first failed check. The replace confirmation is only asked when the
		/// drive listing already has entries. On success it has already deleted the files at the
		/// drive root, so a later save failure leaves the drive partly written.
		/// </summary>
		private bool ValidateSave()
		{
			if (this.gvAudio.Rows.Count == 0)
			{
				MessageBox.Show("No audio file specified");
				return false;
			}
			if (this.cmbUsbDrives.SelectedIndex < 0)
			{
				MessageBox.Show("No USB Drive Selected");
				return false;
			}
			foreach (DataGridViewRow dataGridViewRow in this.gvAudio.Rows)
			{
				string str = dataGridViewRow.Cells[2].Value.ToString();
				if (string.IsNullOrEmpty(str))
				{
					MessageBox.Show("File Path can not be blank!", "Validation");
					return false;
				}
				else if (!File.Exists(str))
				{
					MessageBox.Show("File Path does not exist!", "Validation");
					return false;
				}
			}
			if (this.lstCurrentProject.Items.Count > 0 && MessageBox.Show("This will replace the existing audio file and project file. Are you sure to continue?", "Replace Audio", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
				return false;
			try
			{
				DirectoryInfo directoryInfo = new DirectoryInfo(this.cmbUsbDrives.Text.Substring(0, 3));
				// Only top-level files are matched; subfolders and their contents are left on the
				// drive.
				FileInfo[] files = directoryInfo.GetFiles("*.*");
				int index = 0;
				while (index < files.Length)
				{
					FileInfo fileInfo = files[index];
					fileInfo.Delete();
					++index;
				}
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message, "Save Error");
				return false;
			}
			return true;
		}

		private void cmbUsbDrives_SelectedIndexChanged(object sender, EventArgs e)
		{
			LoadDriveFiles();
		}

		/// <summary>
		/// Binds the list box to the root file paths; runs on drive selection and after a save, and
		/// does nothing until a drive is chosen.
		/// </summary>
		private void LoadDriveFiles()
		{
			if (this.cmbUsbDrives.SelectedIndex < 0)
				return;
			try
			{
				this.lstCurrentProject.DataSource = Directory.GetFiles(this.cmbUsbDrives.Text.Substring(0, 3));
				this.lstCurrentProject.Refresh();
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message, "Reading Error");
			}
		}

		private void btnExit_Click(object sender, EventArgs e)
		{
			this.Close();
		}

		/// <summary>
		/// Releases the designer components before the base form cleanup.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && this.components != null)
				this.components.Dispose();
			base.Dispose(disposing);
		}
		
		/// <summary>
		/// Designer layout. The column order Audio, Status, Description must match the cell indices
		/// the code uses. The zip checkbox starts checked, so zipping is on by default.
		/// </summary>
		private void InitializeComponent()
		{
			ComponentResourceManager componentResourceManager = new ComponentResourceManager(typeof (frmAudio));
			DataGridViewCellStyle gridViewCellStyle = new DataGridViewCellStyle();
			this.splitAudioDrive = new SplitContainer();
			this.grpAudioFiles = new GroupBox();
			this.gvAudio = new DataGridView();
			this.colAudioType = new DataGridViewTextBoxColumn();
			this.colStatus = new DataGridViewImageColumn();
			this.colFileName = new DataGridViewTextBoxColumn();
			this.btnExit = new Button();
			this.lstCurrentProject = new ListBox();
			this.labelCurr = new Label();
			this.btnSave = new Button();
			this.cmbUsbDrives = new ComboBox();
			this.chkCopyProjectZip = new CheckBox();
			this.picZipIcon = new PictureBox();
			this.splitAudioDrive.Panel1.SuspendLayout();
			this.splitAudioDrive.Panel2.SuspendLayout();
			this.splitAudioDrive.SuspendLayout();
			this.grpAudioFiles.SuspendLayout();
			((ISupportInitialize) this.gvAudio).BeginInit();
			((ISupportInitialize) this.picZipIcon).BeginInit();
			this.SuspendLayout();
			this.splitAudioDrive.Dock = DockStyle.Fill;
			this.splitAudioDrive.Location = new Point(0, 0);
			this.splitAudioDrive.Name = "splitAudioDrive";
			this.splitAudioDrive.Orientation = Orientation.Horizontal;
			this.splitAudioDrive.Panel1.Controls.Add(this.grpAudioFiles);
			this.splitAudioDrive.Panel2.BackColor = Color.White;
			this.splitAudioDrive.Panel2.Controls.Add(this.picZipIcon);
			this.splitAudioDrive.Panel2.Controls.Add(this.chkCopyProjectZip);
			this.splitAudioDrive.Panel2.Controls.Add(this.btnExit);
			this.splitAudioDrive.Panel2.Controls.Add(this.lstCurrentProject);
			this.splitAudioDrive.Panel2.Controls.Add(this.labelCurr);
			this.splitAudioDrive.Panel2.Controls.Add(this.btnSave);
			this.splitAudioDrive.Panel2.Controls.Add(this.cmbUsbDrives);
			this.splitAudioDrive.Size = new Size(760, 451);
			this.splitAudioDrive.SplitterDistance = 236;
			this.splitAudioDrive.TabIndex = 0;
			this.grpAudioFiles.Controls.Add(this.gvAudio);
			this.grpAudioFiles.Dock = DockStyle.Fill;
			this.grpAudioFiles.Location = new Point(0, 0);
			this.grpAudioFiles.Name = "grpAudioFiles";
			this.grpAudioFiles.Size = new Size(760, 236);
			this.grpAudioFiles.TabIndex = 0;
			this.grpAudioFiles.TabStop = false;
			this.grpAudioFiles.Text = "Audio File(s) [PLEASE MAKE SURE THAT YOU ARE WORKING ON THE CORRECT PROJECT!]";
			this.gvAudio.AllowUserToAddRows = false;
			this.gvAudio.AllowUserToDeleteRows = false;
			this.gvAudio.AllowUserToResizeRows = false;
			gridViewCellStyle.BackColor = Color.MintCream;
			this.gvAudio.AlternatingRowsDefaultCellStyle = gridViewCellStyle;
			this.gvAudio.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.gvAudio.Columns.AddRange(this.colAudioType, this.colStatus, this.colFileName);
			this.gvAudio.Dock = DockStyle.Fill;
			this.gvAudio.Location = new Point(3, 16);
			this.gvAudio.MultiSelect = false;
			this.gvAudio.Name = "gvAudio";
			this.gvAudio.ReadOnly = true;
			this.gvAudio.RowHeadersVisible = false;
			this.gvAudio.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
			this.gvAudio.Size = new Size(754, 217);
			this.gvAudio.TabIndex = 0;
			this.colAudioType.HeaderText = "Audio Type";
			this.colAudioType.Name = "Audio";
			this.colAudioType.ReadOnly = true;
			this.colStatus.HeaderText = "";
			this.colStatus.Name = "Status";
			this.colStatus.ReadOnly = true;
			this.colStatus.Width = 18;
			this.colFileName.HeaderText = "File Name";
			this.colFileName.Name = "Description";
			this.colFileName.ReadOnly = true;
			this.colFileName.Width = 1000;
			this.btnExit.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this.btnExit.Location = new Point(673, 178);
			this.btnExit.Name = "btnExit";
			this.btnExit.Size = new Size(75, 25);
			this.btnExit.TabIndex = 5;
			this.btnExit.Text = "Exit";
			this.btnExit.UseVisualStyleBackColor = true;
			this.btnExit.Click += new EventHandler(this.btnExit_Click);
			this.lstCurrentProject.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left;
			this.lstCurrentProject.BackColor = Color.Black;
			this.lstCurrentProject.ForeColor = Color.Lime;
			this.lstCurrentProject.FormattingEnabled = true;
			this.lstCurrentProject.Location = new Point(13, 56);
			this.lstCurrentProject.Name = "lstCurrentProject";
			this.lstCurrentProject.Size = new Size(256, 147);
			this.lstCurrentProject.TabIndex = 3;
			this.labelCurr.AutoSize = true;
			this.labelCurr.Location = new Point(10, 6);
			this.labelCurr.Name = "label2";
			this.labelCurr.Size = new Size(91, 13);
			this.labelCurr.TabIndex = 2;
			this.labelCurr.Text = "Current Project File(s):";
			this.btnSave.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this.btnSave.Location = new Point(673, 147);
			this.btnSave.Name = "btnSave";
			this.btnSave.Size = new Size(75, 25);
			this.btnSave.TabIndex = 1;
			this.btnSave.Text = "Save";
			this.btnSave.UseVisualStyleBackColor = true;
			this.btnSave.Click += new EventHandler(this.btnSave_Click);
			this.cmbUsbDrives.DropDownStyle = ComboBoxStyle.DropDownList;
			this.cmbUsbDrives.FormattingEnabled = true;
			this.cmbUsbDrives.Location = new Point(12, 27);
			this.cmbUsbDrives.Name = "cmbUsbDrives";
			this.cmbUsbDrives.Size = new Size(257, 21);
			this.cmbUsbDrives.TabIndex = 0;
			this.cmbUsbDrives.SelectedIndexChanged += new EventHandler(this.cmbUsbDrives_SelectedIndexChanged);
			this.chkCopyProjectZip.AutoSize = true;
			this.chkCopyProjectZip.Checked = true;
			this.chkCopyProjectZip.CheckState = CheckState.Checked;
			this.chkCopyProjectZip.Location = new Point(293, 29);
			this.chkCopyProjectZip.Name = "chkCopyProjectZip";
			this.chkCopyProjectZip.Size = new Size(138, 17);
			this.chkCopyProjectZip.TabIndex = 6;
			this.chkCopyProjectZip.Text = "Copy project folder (zip)";
			this.chkCopyProjectZip.UseVisualStyleBackColor = true;
			this.picZipIcon.BackgroundImage = (Image) componentResourceManager.GetObject("checkBox1.BackgroundImage");
			this.picZipIcon.BackgroundImageLayout = ImageLayout.None;
			this.picZipIcon.Location = new Point(433, 22);
			this.picZipIcon.Name = "picZipIcon";
			this.picZipIcon.Size = new Size(36, 36);
			this.picZipIcon.TabIndex = 7;
			this.picZipIcon.TabStop = false;
			this.AutoScaleDimensions = new SizeF(6f, 13f);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.ClientSize = new Size(760, 451);
			this.Controls.Add(this.splitAudioDrive);
			this.Icon = (Icon) componentResourceManager.GetObject("$this.Icon");
			this.Name = "frmAudio";
			this.StartPosition = FormStartPosition.CenterScreen;
			this.Text = "Audio File(s) on USB Drive - Make sure all file(s) are the right file!";
			this.splitAudioDrive.Panel1.ResumeLayout(false);
			this.splitAudioDrive.Panel2.ResumeLayout(false);
			this.splitAudioDrive.Panel2.PerformLayout();
			this.splitAudioDrive.ResumeLayout(false);
			this.grpAudioFiles.ResumeLayout(false);
			((ISupportInitialize) this.gvAudio).EndInit();
			((ISupportInitialize) this.picZipIcon).EndInit();
			this.ResumeLayout(false);
		}
	}
}
