using System;
using System.Collections;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;
using Ionic.Zip;
using System.Drawing;

namespace ZenvaTia
{
	/// <summary>
	/// Dialog that wipes the chosen removable drive's root files and writes the show's audio there
	/// as numbered files.
	/// </summary>
	public class frmAudio : Form
	{
		private ZenvaTiaController _controller;
		private Media _media;
		private global::System.ComponentModel.IContainer components;
		private SplitContainer splitContainer1;
		private GroupBox groupBox1;
		private DataGridView gvAudio;
		private Button btnSave;
		private ComboBox cmbUsbDrives;
		private ListBox lstCurrentProject;
		private Label labelCurr;
		private Button btnExit;
		private DataGridViewTextBoxColumn xsDataGridViewTextBoxColumn;
		private DataGridViewImageColumn xsDataGridViewImageColumn;
		private PictureBox pictureBox1;
		private DataGridViewTextBoxColumn xsDataGridViewTextBoxColumn1;
		private CheckBox checkBox1;
		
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
					// Reading the label can throw, for example on a drive with no media. The item
					// then keeps only the root text.
					try
					{
						str = str + " - " + drive.VolumeLabel;
					}
					catch (Exception)
					{
					}
					this.cmbUsbDrives.Items.Add(str);
				}
			}
			// Row order sets the file numbers. Ambient comes first when present, so scare becomes
			// 002. Otherwise scare is 001.
			if (this._media.SerialMediaType == SerialMediaType.Mp3_Ambient_Scare)
			{
				int index1 = this.gvAudio.Rows.Add("Ambient Audio", Resource1.audiotemp1, this._media.AmbientAudioFullPath());
				if (this._media.AmbientAudioFileExists())
				{
					((DataGridViewBand) this.gvAudio.Rows[index1]).DefaultCellStyle.ForeColor = Color.Black;
					((DataGridViewBand) this.gvAudio.Rows[index1]).DefaultCellStyle.SelectionForeColor = Color.White;
					// A blank path cell here makes ValidateSave refuse the save.
					if (string.IsNullOrEmpty(this._media.AmbientAudioFullPath()))
					{
						this.gvAudio.Rows[index1].Cells[1].Value = Resource1.audiotemp2;
						this.gvAudio.Rows[index1].Cells[2].Value = string.Empty;
					}
				}
				else
				{
					((DataGridViewBand) this.gvAudio.Rows[index1]).DefaultCellStyle.ForeColor = Color.Red;
					((DataGridViewBand) this.gvAudio.Rows[index1]).DefaultCellStyle.SelectionForeColor = Color.Red;
					this.gvAudio.Rows[index1].Cells[1].Value = Resource1.audiotemp3;
				}
			}
			int index2 = this.gvAudio.Rows.Add("Scare Audio", Resource1.audiotemp1, this._media.GetAudioFullPath());
			if (this._media.ScareAudioFileExists())
			{
				((DataGridViewBand) this.gvAudio.Rows[index2]).DefaultCellStyle.ForeColor = Color.Black;
				((DataGridViewBand) this.gvAudio.Rows[index2]).DefaultCellStyle.SelectionForeColor = Color.White;
			}
			else
			{
				((DataGridViewBand) this.gvAudio.Rows[index2]).DefaultCellStyle.ForeColor = Color.Red;
				((DataGridViewBand) this.gvAudio.Rows[index2]).DefaultCellStyle.SelectionForeColor = Color.Red;
				this.gvAudio.Rows[index2].Cells[1].Value = Resource1.audiotemp3;
			}
			// With no removable drive listed, Save stays disabled.
			if (cmbUsbDrives.Items.Count == 0)
				{
					labelCurr.Text="No Audio Device Found";
					labelCurr.ForeColor=Color.Red;
					btnSave.Enabled = false;
				}
		}


		private void button1_Click(object sender, EventArgs e)
		{
			int num1;
			int num2;
			FileInfo fileInfo;
			string text;
			string text2;
			
			if (!ValidateSave())
				return;
			try
			{
				// Combo items start with the root directory, so the first three characters give
				// the drive root, such as "E:\".
				string text1 = this.cmbUsbDrives.Text.Substring(0, 3);
				text = "";
				num1 = 0;
				foreach (DataGridViewRow dataGridViewRow in (IEnumerable) this.gvAudio.Rows)
				{
					num2 = num1 + 1;
					// The row position gives a three-digit name that keeps its extension. The
					// second row with an .mp3 file becomes "E:\002.mp3".
					text = num2.ToString().PadLeft(3, '0');
					text2 = dataGridViewRow.Cells[2].Value.ToString();
					fileInfo = new FileInfo(text2);
					text += fileInfo.Extension;
					// CopyTo does not overwrite, so this relies on ValidateSave having cleared the
					// root first.
					fileInfo.CopyTo(text1 + text);
					++num1;
				}
				if(checkBox1.Checked==true)
				{
					FileInfo fileInfo1 = new FileInfo(_controller.FilePath);
					using (ZipFile zipFile = new ZipFile())
					{
						zipFile.AddDirectory(fileInfo1.DirectoryName);
						// The zip is named after the project's folder. A project under
						// "...\Haunt\" becomes "E:\Haunt.zip".
						zipFile.Save(text1 + fileInfo1.Directory.Name + ".zip");
					}
				}
				this.LoadDriveFiles();
				int num_1 = (int) MessageBox.Show("Save Success!!\nPlease do not forget to copy the missing audio file to your USB drive.");
			}
			catch (Exception ex)
			{
				int num_1 = (int) MessageBox.Show(ex.Message, "Save Error");
			}
		}

		/// <summary>
		/// Deletes files only after every path check passes and the user agrees. A refusal or error
		/// leaves the drive untouched. Only root-level files are removed; folders stay.
		/// </summary>
		private bool ValidateSave()
		{
			if (this.gvAudio.Rows.Count == 0)
			{
				int num = (int) MessageBox.Show("No audio file specified");
				return false;
			}
			if (this.cmbUsbDrives.SelectedIndex < 0)
			{
				int num = (int) MessageBox.Show("No USB Drive Selected");
				return false;
			}
			foreach (DataGridViewRow dataGridViewRow in (IEnumerable) this.gvAudio.Rows)
			{
				string str = dataGridViewRow.Cells[2].Value.ToString();
				if (string.IsNullOrEmpty(str))
				{
					int num = (int) MessageBox.Show("File Path can not be blank!", "Validation");
					return false;
				}
				else if (!File.Exists(str))
				{
					int num = (int) MessageBox.Show("File Path does not exist!", "Validation");
					return false;
				}
			}
			// The prompt appears only when the drive root already lists files.
			if (this.lstCurrentProject.Items.Count > 0 && MessageBox.Show("This will replace the existing audio file and project file. Are you sure to continue?", "Replace Audio", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
				return false;
			try
			{
				DirectoryInfo directoryInfo = new DirectoryInfo(this.cmbUsbDrives.Text.Substring(0, 3));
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
				int num = (int) MessageBox.Show(ex.Message, "Save Error");
				return false;
			}
			return true;
		}

		private void cmbUsbDrives_SelectedIndexChanged(object sender, EventArgs e)
		{
			LoadDriveFiles();
		}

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
				int num = (int) MessageBox.Show(ex.Message, "Reading Error");
			}
		}

		private void btnExit_Click(object sender, EventArgs e)
		{
			this.Close();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && this.components != null)
				this.components.Dispose();
			base.Dispose(disposing);
		}
		
		private void InitializeComponent()
		{
			ComponentResourceManager componentResourceManager = new ComponentResourceManager(typeof (frmAudio));
			DataGridViewCellStyle gridViewCellStyle = new DataGridViewCellStyle();
			this.splitContainer1 = new SplitContainer();
			this.groupBox1 = new GroupBox();
			this.gvAudio = new DataGridView();
			this.xsDataGridViewTextBoxColumn = new DataGridViewTextBoxColumn();
			this.xsDataGridViewImageColumn = new DataGridViewImageColumn();
			this.xsDataGridViewTextBoxColumn1 = new DataGridViewTextBoxColumn();
			this.btnExit = new Button();
			this.lstCurrentProject = new ListBox();
			this.labelCurr = new Label();
			this.btnSave = new Button();
			this.cmbUsbDrives = new ComboBox();
			this.checkBox1 = new CheckBox();
			this.pictureBox1 = new PictureBox();
			this.splitContainer1.Panel1.SuspendLayout();
			this.splitContainer1.Panel2.SuspendLayout();
			this.splitContainer1.SuspendLayout();
			this.groupBox1.SuspendLayout();
			((ISupportInitialize) this.gvAudio).BeginInit();
			((ISupportInitialize) this.pictureBox1).BeginInit();
			this.SuspendLayout();
			this.splitContainer1.Dock = DockStyle.Fill;
			this.splitContainer1.Location = new Point(0, 0);
			this.splitContainer1.Name = "splitContainer1";
			this.splitContainer1.Orientation = Orientation.Horizontal;
			this.splitContainer1.Panel1.Controls.Add((Control) this.groupBox1);
			this.splitContainer1.Panel2.BackColor = Color.White;
			this.splitContainer1.Panel2.Controls.Add((Control) this.pictureBox1);
			this.splitContainer1.Panel2.Controls.Add((Control) this.checkBox1);
			this.splitContainer1.Panel2.Controls.Add((Control) this.btnExit);
			this.splitContainer1.Panel2.Controls.Add((Control) this.lstCurrentProject);
			this.splitContainer1.Panel2.Controls.Add((Control) this.labelCurr);
			this.splitContainer1.Panel2.Controls.Add((Control) this.btnSave);
			this.splitContainer1.Panel2.Controls.Add((Control) this.cmbUsbDrives);
			this.splitContainer1.Size = new Size(760, 451);
			this.splitContainer1.SplitterDistance = 236;
			this.splitContainer1.TabIndex = 0;
			this.groupBox1.Controls.Add((Control) this.gvAudio);
			this.groupBox1.Dock = DockStyle.Fill;
			this.groupBox1.Location = new Point(0, 0);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new Size(760, 236);
			this.groupBox1.TabIndex = 0;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Audio File(s) [PLEASE MAKE SURE THAT YOU ARE WORKING ON THE CORRECT PROJECT!]";
			this.gvAudio.AllowUserToAddRows = false;
			this.gvAudio.AllowUserToDeleteRows = false;
			this.gvAudio.AllowUserToResizeRows = false;
			gridViewCellStyle.BackColor = Color.MintCream;
			this.gvAudio.AlternatingRowsDefaultCellStyle = gridViewCellStyle;
			this.gvAudio.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.gvAudio.Columns.AddRange((DataGridViewColumn) this.xsDataGridViewTextBoxColumn, (DataGridViewColumn) this.xsDataGridViewImageColumn, (DataGridViewColumn) this.xsDataGridViewTextBoxColumn1);
			this.gvAudio.Dock = DockStyle.Fill;
			this.gvAudio.Location = new Point(3, 16);
			this.gvAudio.MultiSelect = false;
			this.gvAudio.Name = "gvAudio";
			this.gvAudio.ReadOnly = true;
			this.gvAudio.RowHeadersVisible = false;
			this.gvAudio.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
			this.gvAudio.Size = new Size(754, 217);
			this.gvAudio.TabIndex = 0;
			this.xsDataGridViewTextBoxColumn.HeaderText = "Audio Type";
			this.xsDataGridViewTextBoxColumn.Name = "Audio";
			this.xsDataGridViewTextBoxColumn.ReadOnly = true;
			this.xsDataGridViewImageColumn.HeaderText = "";
			this.xsDataGridViewImageColumn.Name = "Status";
			this.xsDataGridViewImageColumn.ReadOnly = true;
			this.xsDataGridViewImageColumn.Width = 18;
			this.xsDataGridViewTextBoxColumn1.HeaderText = "File Name";
			this.xsDataGridViewTextBoxColumn1.Name = "Description";
			this.xsDataGridViewTextBoxColumn1.ReadOnly = true;
			this.xsDataGridViewTextBoxColumn1.Width = 1000;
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
			this.btnSave.Click += new EventHandler(this.button1_Click);
			this.cmbUsbDrives.DropDownStyle = ComboBoxStyle.DropDownList;
			this.cmbUsbDrives.FormattingEnabled = true;
			this.cmbUsbDrives.Location = new Point(12, 27);
			this.cmbUsbDrives.Name = "cmbUsbDrives";
			this.cmbUsbDrives.Size = new Size(257, 21);
			this.cmbUsbDrives.TabIndex = 0;
			this.cmbUsbDrives.SelectedIndexChanged += new EventHandler(this.cmbUsbDrives_SelectedIndexChanged);
			this.checkBox1.AutoSize = true;
			this.checkBox1.Checked = true;
			this.checkBox1.CheckState = CheckState.Checked;
			this.checkBox1.Location = new Point(293, 29);
			this.checkBox1.Name = "checkBox1";
			this.checkBox1.Size = new Size(138, 17);
			this.checkBox1.TabIndex = 6;
			this.checkBox1.Text = "Copy project folder (zip)";
			this.checkBox1.UseVisualStyleBackColor = true;
			this.pictureBox1.BackgroundImage = (Image) componentResourceManager.GetObject("checkBox1.BackgroundImage");
			this.pictureBox1.BackgroundImageLayout = ImageLayout.None;
			this.pictureBox1.Location = new Point(433, 22);
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.Size = new Size(36, 36);
			this.pictureBox1.TabIndex = 7;
			this.pictureBox1.TabStop = false;
			this.AutoScaleDimensions = new SizeF(6f, 13f);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.ClientSize = new Size(760, 451);
			this.Controls.Add((Control) this.splitContainer1);
			this.Icon = (Icon) componentResourceManager.GetObject("$this.Icon");
			this.Name = "frmAudio";
			this.StartPosition = FormStartPosition.CenterScreen;
			this.Text = "Audio File(s) on USB Drive - Make sure all file(s) are the right file!";
			this.splitContainer1.Panel1.ResumeLayout(false);
			this.splitContainer1.Panel2.ResumeLayout(false);
			this.splitContainer1.Panel2.PerformLayout();
			this.splitContainer1.ResumeLayout(false);
			this.groupBox1.ResumeLayout(false);
			((ISupportInitialize) this.gvAudio).EndInit();
			((ISupportInitialize) this.pictureBox1).EndInit();
			this.ResumeLayout(false);
		}
	}
}
