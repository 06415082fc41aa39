/*
 * Runs a dialog that builds a new controller and saves it to disk. The constructor creates a
 * controller with `InitNew(8)` and binds its `Media` and `Channels` to the type combo and the
 * channel grid. `SetClone` can replace that controller with a deep copy of an existing one. The
 * browse, color and on/off handlers then edit the bound controller or record the chosen audio
 * files in `iAmbientMedia` and `iMedia`. Save creates a folder, writes the controller, imports the
 * chosen audio and writes it again, and only then sets `DialogResult.OK`, after which the caller
 * reads the result through `GetNewController`.
 */
using System;
using ZenvaTia.Data;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.IO;

namespace ZenvaTia
{
    public class frmNewController : Form
    {
        /// <summary>
        /// Holds the two binding sources, so they are disposed along with the form in `Dispose`.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label lblFolderName;
        private System.Windows.Forms.TextBox txtFolderName;
        private System.Windows.Forms.TextBox txtComments;
        private System.Windows.Forms.Label lblComments;
        private System.Windows.Forms.Label lblAmbientAudio;
        private System.Windows.Forms.Label lblAudioFile;
        private System.Windows.Forms.BindingSource channelBindingSource;
        private System.Windows.Forms.DataGridView grdChannels;
        private System.Windows.Forms.Label lblChannels;
        private System.Windows.Forms.Button btnAmbientBrowse;
        private System.Windows.Forms.Button btnBrowse;
        private System.Windows.Forms.Button btnAddFolder;
        private System.Windows.Forms.Button btnExit;
        private System.Windows.Forms.Button btnStandardColors;
        private System.Windows.Forms.Button btnSelectColor;
        private System.Windows.Forms.Button btnOffAll;
        private System.Windows.Forms.Button btnOnAll;
        private System.Windows.Forms.GroupBox grpColors;
        private System.Windows.Forms.DataGridViewTextBoxColumn colName;
        private System.Windows.Forms.DataGridViewCheckBoxColumn colEnabled;
        private System.Windows.Forms.DataGridViewImageColumn colColor;
        private System.Windows.Forms.DataGridViewTextBoxColumn colDescription;
        private System.Windows.Forms.GroupBox grpOnOff;
        private System.Windows.Forms.Label lblType;
        private System.Windows.Forms.ComboBox cboType;
        private System.Windows.Forms.BindingSource mediaBindingSource;
        private System.Windows.Forms.Label lblMediaInfo;
        /// <summary>
        /// Ambient audio file picked by the user; null when none was picked or the dialog was
        /// cancelled, in which case Save imports nothing for it.
        /// </summary>
        private FileInfo iAmbientMedia;
        private FileInfo iMedia;

        /// <summary>
        /// Controller being edited; `SetClone` replaces it, and every replacement must be followed
        /// by rebinding both binding sources or the controls keep showing the old object.
        /// </summary>
        private ZenvaTiaController oController = new ZenvaTiaController();
        /// <summary>
        /// Set during Save to the full path of the sequence directory that the new folder is
        /// created in.
        /// </summary>
        private String ControllersFolder = String.Empty;

        public frmNewController()
        {
            InitializeComponent();
            oController.InitNew(8);
            // The items are the enum names, so the drop-down list can match the bound
            // `SerialMediaType` text to one of them.
            cboType.Items.AddRange(Enum.GetNames(typeof(SerialMediaType)));
            mediaBindingSource.DataSource = oController.Media;
            // `ResetBindings(false)` refreshes the bound controls after the data source is
            // swapped; false means the property list itself is unchanged.
            mediaBindingSource.ResetBindings(false);
            channelBindingSource.DataSource = oController.Channels;
            channelBindingSource.ResetBindings(false);
            txtComments.Text = "Setup-" + DateTime.Now.ToString();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmNewController));
            this.lblFolderName = new System.Windows.Forms.Label();
            this.txtFolderName = new System.Windows.Forms.TextBox();
            this.txtComments = new System.Windows.Forms.TextBox();
            this.lblComments = new System.Windows.Forms.Label();
            this.lblAmbientAudio = new System.Windows.Forms.Label();
            this.lblAudioFile = new System.Windows.Forms.Label();
            this.grdChannels = new System.Windows.Forms.DataGridView();
            this.colName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colEnabled = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.colColor = new System.Windows.Forms.DataGridViewImageColumn();
            this.colDescription = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.channelBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.lblChannels = new System.Windows.Forms.Label();
            this.btnAmbientBrowse = new System.Windows.Forms.Button();
            this.btnBrowse = new System.Windows.Forms.Button();
            this.btnAddFolder = new System.Windows.Forms.Button();
            this.btnExit = new System.Windows.Forms.Button();
            this.grpColors = new System.Windows.Forms.GroupBox();
            this.btnStandardColors = new System.Windows.Forms.Button();
            this.btnSelectColor = new System.Windows.Forms.Button();
            this.grpOnOff = new System.Windows.Forms.GroupBox();
            this.btnOnAll = new System.Windows.Forms.Button();
            this.btnOffAll = new System.Windows.Forms.Button();
            this.lblType = new System.Windows.Forms.Label();
            this.cboType = new System.Windows.Forms.ComboBox();
            this.mediaBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.lblMediaInfo = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.grdChannels)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.channelBindingSource)).BeginInit();
            this.grpColors.SuspendLayout();
            this.grpOnOff.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.mediaBindingSource)).BeginInit();
            this.SuspendLayout();
            // 
            // lblFolderName
            // 
            this.lblFolderName.AutoSize = true;
            this.lblFolderName.Location = new System.Drawing.Point(6, 13);
            this.lblFolderName.Name = "lblFolderName";
            this.lblFolderName.Size = new System.Drawing.Size(85, 13);
            this.lblFolderName.TabIndex = 0;
            this.lblFolderName.Text = "Folder Name:";
            // 
            // txtFolderName
            // 
            this.txtFolderName.Location = new System.Drawing.Point(97, 11);
            this.txtFolderName.MaxLength = 100;
            this.txtFolderName.Name = "txtFolderName";
            this.txtFolderName.Size = new System.Drawing.Size(539, 20);
            this.txtFolderName.TabIndex = 1;
            // 
            // txtComments
            // 
            this.txtComments.Location = new System.Drawing.Point(97, 132);
            this.txtComments.Multiline = true;
            this.txtComments.Name = "txtComments";
            this.txtComments.Size = new System.Drawing.Size(648, 22);
            this.txtComments.TabIndex = 2;
            // 
            // lblComments
            // 
            this.lblComments.AutoSize = true;
            this.lblComments.Location = new System.Drawing.Point(32, 137);
            this.lblComments.Name = "lblComments";
            this.lblComments.Size = new System.Drawing.Size(59, 13);
            this.lblComments.TabIndex = 3;
            this.lblComments.Text = "Comments:";
            // 
            // lblAmbientAudio
            // 
            this.lblAmbientAudio.BackColor = System.Drawing.Color.Black;
            this.lblAmbientAudio.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblAmbientAudio.ForeColor = System.Drawing.Color.Lime;
            this.lblAmbientAudio.Location = new System.Drawing.Point(99, 69);
            this.lblAmbientAudio.Name = "lblAmbientAudio";
            this.lblAmbientAudio.Size = new System.Drawing.Size(537, 18);
            this.lblAmbientAudio.TabIndex = 4;
            // 
            // lblAudioFile
            // 
            this.lblAudioFile.BackColor = System.Drawing.Color.Black;
            this.lblAudioFile.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblAudioFile.ForeColor = System.Drawing.Color.LightPink;
            this.lblAudioFile.Location = new System.Drawing.Point(99, 99);
            this.lblAudioFile.Name = "lblAudioFile";
            this.lblAudioFile.Size = new System.Drawing.Size(537, 18);
            this.lblAudioFile.TabIndex = 5;
            // 
            // grdChannels
            // 
            this.grdChannels.AllowUserToAddRows = false;
            this.grdChannels.AllowUserToDeleteRows = false;
            this.grdChannels.AllowUserToResizeRows = false;
            this.grdChannels.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.grdChannels.AutoGenerateColumns = false;
            this.grdChannels.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.grdChannels.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colName,
            this.colEnabled,
            this.colColor,
            this.colDescription});
            this.grdChannels.DataSource = this.channelBindingSource;
            this.grdChannels.Location = new System.Drawing.Point(99, 166);
            this.grdChannels.MultiSelect = false;
            this.grdChannels.Name = "grdChannels";
            this.grdChannels.RowHeadersVisible = false;
            this.grdChannels.RowTemplate.Height = 26;
            this.grdChannels.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.grdChannels.Size = new System.Drawing.Size(648, 256);
            this.grdChannels.TabIndex = 6;
            this.grdChannels.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.grdChannels_CellContentClick);
            // 
            // colName
            // 
            this.colName.DataPropertyName = "DisplayName";
            this.colName.HeaderText = "Name";
            this.colName.Name = "Name";
            this.colName.Width = 150;
            // 
            // colEnabled
            // 
            this.colEnabled.DataPropertyName = "HiOut";
            this.colEnabled.HeaderText = "On";
            this.colEnabled.Name = "colEnabled";
            this.colEnabled.Width = 40;
            // 
            // colColor
            // 
            this.colColor.DataPropertyName = "Sample";
            this.colColor.HeaderText = "Color";
            this.colColor.Name = "colColor";
            this.colColor.ReadOnly = true;
            // 
            // colDescription
            // 
            this.colDescription.DataPropertyName = "Comment";
            this.colDescription.HeaderText = "Description";
            this.colDescription.Name = "Description";
            this.colDescription.Width = 350;
            // 
            // channelBindingSource
            // 
            this.channelBindingSource.DataSource = typeof(Channel);
            // 
            // lblChannels
            // 
            this.lblChannels.AutoSize = true;
            this.lblChannels.Location = new System.Drawing.Point(37, 166);
            this.lblChannels.Name = "lblChannels";
            this.lblChannels.Size = new System.Drawing.Size(54, 13);
            this.lblChannels.TabIndex = 7;
            this.lblChannels.Text = "Channels:";
            // 
            // btnAmbientBrowse
            // 
            this.btnAmbientBrowse.Location = new System.Drawing.Point(9, 63);
            this.btnAmbientBrowse.Name = "btnAmbientBrowse";
            this.btnAmbientBrowse.Size = new System.Drawing.Size(81, 27);
            this.btnAmbientBrowse.TabIndex = 8;
            this.btnAmbientBrowse.Text = "Ambient...";
            this.btnAmbientBrowse.UseVisualStyleBackColor = true;
            this.btnAmbientBrowse.Click += new System.EventHandler(this.btnAmbientBrowse_Click);
            // 
            // btnBrowse
            // 
            this.btnBrowse.Location = new System.Drawing.Point(9, 97);
            this.btnBrowse.Name = "btnBrowse";
            this.btnBrowse.Size = new System.Drawing.Size(81, 27);
            this.btnBrowse.TabIndex = 9;
            this.btnBrowse.Text = "Audio...";
            this.btnBrowse.UseVisualStyleBackColor = true;
            this.btnBrowse.Click += new System.EventHandler(this.btnBrowse_Click);
            // 
            // btnAddFolder
            // 
            this.btnAddFolder.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.btnAddFolder.Image = ((System.Drawing.Image)(resources.GetObject("btnAddFolder.Image")));
            this.btnAddFolder.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnAddFolder.Location = new System.Drawing.Point(664, 12);
            this.btnAddFolder.Name = "btnAddFolder";
            this.btnAddFolder.Size = new System.Drawing.Size(81, 36);
            this.btnAddFolder.TabIndex = 10;
            this.btnAddFolder.Text = "Save";
            this.btnAddFolder.UseVisualStyleBackColor = false;
            this.btnAddFolder.Click += new System.EventHandler(this.btnAddFolder_Click);
            // 
            // btnExit
            // 
            this.btnExit.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(192)))), ((int)(((byte)(192)))));
            this.btnExit.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnExit.Location = new System.Drawing.Point(664, 55);
            this.btnExit.Name = "btnExit";
            this.btnExit.Size = new System.Drawing.Size(81, 35);
            this.btnExit.TabIndex = 11;
            this.btnExit.Text = "Cancel";
            this.btnExit.UseVisualStyleBackColor = false;
            this.btnExit.Click += new System.EventHandler(this.btnExit_Click);
            // 
            // grpColors
            // 
            this.grpColors.Controls.Add(this.btnStandardColors);
            this.grpColors.Controls.Add(this.btnSelectColor);
            this.grpColors.Location = new System.Drawing.Point(6, 199);
            this.grpColors.Name = "grpColors";
            this.grpColors.Size = new System.Drawing.Size(83, 68);
            this.grpColors.TabIndex = 24;
            this.grpColors.TabStop = false;
            this.grpColors.Text = "Colors";
            // 
            // btnStandardColors
            // 
            this.btnStandardColors.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.btnStandardColors.Image = ((System.Drawing.Image)(resources.GetObject("btnStandardColors.Image")));
            this.btnStandardColors.Location = new System.Drawing.Point(12, 25);
            this.btnStandardColors.Name = "btnStandardColors";
            this.btnStandardColors.Size = new System.Drawing.Size(30, 30);
            this.btnStandardColors.TabIndex = 12;
            this.btnStandardColors.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnStandardColors.UseVisualStyleBackColor = true;
            this.btnStandardColors.Click += new System.EventHandler(this.btnStandardColors_Click);
            // 
            // btnSelectColor
            // 
            this.btnSelectColor.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.btnSelectColor.Image = ((System.Drawing.Image)(resources.GetObject("btnSelectColor.Image")));
            this.btnSelectColor.Location = new System.Drawing.Point(46, 25);
            this.btnSelectColor.Name = "btnSelectColor";
            this.btnSelectColor.Size = new System.Drawing.Size(30, 30);
            this.btnSelectColor.TabIndex = 13;
            this.btnSelectColor.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnSelectColor.UseVisualStyleBackColor = true;
            this.btnSelectColor.Click += new System.EventHandler(this.btnSelectColor_Click);
            // 
            // grpOnOff
            // 
            this.grpOnOff.Controls.Add(this.btnOnAll);
            this.grpOnOff.Controls.Add(this.btnOffAll);
            this.grpOnOff.Location = new System.Drawing.Point(7, 276);
            this.grpOnOff.Name = "grpOnOff";
            this.grpOnOff.Size = new System.Drawing.Size(81, 66);
            this.grpOnOff.TabIndex = 25;
            this.grpOnOff.TabStop = false;
            this.grpOnOff.Text = "On/Off";
            // 
            // btnOnAll
            // 
            this.btnOnAll.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.btnOnAll.Image = ((System.Drawing.Image)(resources.GetObject("btnOnAll.Image")));
            this.btnOnAll.Location = new System.Drawing.Point(9, 26);
            this.btnOnAll.Name = "btnOnAll";
            this.btnOnAll.Size = new System.Drawing.Size(30, 30);
            this.btnOnAll.TabIndex = 22;
            this.btnOnAll.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnOnAll.UseVisualStyleBackColor = true;
            this.btnOnAll.Click += new System.EventHandler(this.btnOnAll_Click);
            // 
            // btnOffAll
            // 
            this.btnOffAll.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.btnOffAll.Image = ((System.Drawing.Image)(resources.GetObject("btnOffAll.Image")));
            this.btnOffAll.Location = new System.Drawing.Point(45, 26);
            this.btnOffAll.Name = "btnOffAll";
            this.btnOffAll.Size = new System.Drawing.Size(30, 30);
            this.btnOffAll.TabIndex = 23;
            this.btnOffAll.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnOffAll.UseVisualStyleBackColor = true;
            this.btnOffAll.Click += new System.EventHandler(this.btnOffAll_Click);
            // 
            // lblType
            // 
            this.lblType.AutoSize = true;
            this.lblType.Location = new System.Drawing.Point(24, 39);
            this.lblType.Name = "lblType";
            this.lblType.Size = new System.Drawing.Size(66, 13);
            this.lblType.TabIndex = 26;
            this.lblType.Text = "Media Type:";
            // 
            // cboType
            // 
            this.cboType.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.mediaBindingSource, "SerialMediaType", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.cboType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboType.FormattingEnabled = true;
            this.cboType.Location = new System.Drawing.Point(97, 37);
            this.cboType.Name = "cboType";
            this.cboType.Size = new System.Drawing.Size(188, 21);
            this.cboType.TabIndex = 27;
            // 
            // mediaBindingSource
            // 
            this.mediaBindingSource.DataSource = typeof(Media);
            // 
            // lblMediaInfo
            // 
            this.lblMediaInfo.AutoSize = true;
            this.lblMediaInfo.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.mediaBindingSource, "SerialMediaTypeDesc", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.lblMediaInfo.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(192)))));
            this.lblMediaInfo.Location = new System.Drawing.Point(295, 41);
            this.lblMediaInfo.Name = "lblMediaInfo";
            this.lblMediaInfo.Size = new System.Drawing.Size(57, 13);
            this.lblMediaInfo.TabIndex = 28;
            this.lblMediaInfo.Text = "Media info";
            // 
            // frmNewController
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(759, 434);
            this.Controls.Add(this.lblMediaInfo);
            this.Controls.Add(this.cboType);
            this.Controls.Add(this.lblType);
            this.Controls.Add(this.grpOnOff);
            this.Controls.Add(this.grpColors);
            this.Controls.Add(this.btnExit);
            this.Controls.Add(this.btnAddFolder);
            this.Controls.Add(this.btnBrowse);
            this.Controls.Add(this.btnAmbientBrowse);
            this.Controls.Add(this.lblChannels);
            this.Controls.Add(this.grdChannels);
            this.Controls.Add(this.lblAudioFile);
            this.Controls.Add(this.lblAmbientAudio);
            this.Controls.Add(this.lblComments);
            this.Controls.Add(this.txtComments);
            this.Controls.Add(this.txtFolderName);
            this.Controls.Add(this.lblFolderName);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmNewController";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "New Controller";
            ((System.ComponentModel.ISupportInitialize)(this.grdChannels)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.channelBindingSource)).EndInit();
            this.grpColors.ResumeLayout(false);
            this.grpOnOff.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.mediaBindingSource)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// Rebinds the form to a deep copy of `clone`, so edits never touch the original. The
        /// labels still show the original's audio paths, but the copy's audio names are cleared.
        /// Unless the user browses again, Save stores no audio for the copy.
        /// </summary>
        public void SetClone(ZenvaTiaController clone)
        {
            // For example, a clone named "Show" proposes the folder name "Show copy".
            txtFolderName.Text = clone.DisplayName + " copy";            
            lblAudioFile.Text = clone.Media.GetAudioFullPath();
            lblAmbientAudio.Text = clone.Media.AmbientAudioFullPath();
            oController = Util.DeepClone<ZenvaTiaController>(clone);
            oController.Media.SetAmbientAudioFile(string.Empty);
            oController.Media.SetAudioFileName(string.Empty);
            mediaBindingSource.DataSource = oController.Media;
            mediaBindingSource.ResetBindings(false);
            channelBindingSource.DataSource = oController.Channels;
            channelBindingSource.ResetBindings(false);
        }

        private void grdChannels_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            // Column 2 is the color column (Name, On, Color, Description). `Current` is the
            // clicked row because the grid selects one full row at a time.
            if (e.ColumnIndex == 2) {
                Channel ch = (Channel)channelBindingSource.Current;
                ColorDialog dlg = new ColorDialog();
                dlg.Color = ch.DrawColor;

                if (dlg.ShowDialog() == DialogResult.OK) {
                    ch.DrawColor = dlg.Color;                    
                    channelBindingSource.ResetBindings(false);                    
                }
                dlg.Dispose();
            }
            // Column 1 is the On checkbox; `EndEdit` commits its value to `HiOut` at once instead
            // of when the cell loses focus.
            if (e.ColumnIndex == 1) {
                this.grdChannels.EndEdit();
            }

        }

        private void btnAddFolder_Click(object sender, EventArgs e)
        {
            try {
                DirectoryInfo di = new DirectoryInfo(ZenvaTia.Data.globals.All.SequencePath());
                if (!di.Exists) {
                    di.Create();
                }
                ControllersFolder = di.FullName;

                if (String.IsNullOrEmpty(txtFolderName.Text))
                    throw new Exception("Please enter a folder name");

                // With a safe name of "My Show", the folder becomes "My-Show", while the file
                // keeps "My Show" plus `Extension()`. A name of only spaces passes the first check
                // and is rejected here only if `safeVal` comes back empty.
                String safeVal = ZenvaTia.Data.globals.All.GetFileSafeName(txtFolderName.Text.Trim());
                String folderName = safeVal.Replace(" ", "-");
                if (String.IsNullOrEmpty(safeVal))
                    throw new Exception("Please enter a folder name");

                DirectoryInfo newSeqFolder = new DirectoryInfo(ControllersFolder + Path.DirectorySeparatorChar + folderName);

                // An existing folder stops the save, so an earlier controller is never
                // overwritten.
                if (newSeqFolder.Exists)
                    throw new Exception("The folder " + folderName + " already exists");

                // Create the folder.
                newSeqFolder.Create();

                // A pick in the type list raises no TextChanged under Mono, so the binding is
                // written here.
                cboType.DataBindings["Text"].WriteValue();
                oController.DisplayName = txtFolderName.Text;
                oController.Comments = txtComments.Text;
                oController.FilePath = newSeqFolder.FullName + Path.DirectorySeparatorChar + safeVal
                    + ZenvaTia.ZenvaTiaController.Extension();
                // This first save is made before `Init` and the imports. The second save below
                // writes the audio names set when an import returns true. A failed import leaves
                // that name unchanged.
                ZenvaTia.ZenvaTiaController.Save(oController);
                oController.Init();
                if (iAmbientMedia != null && oController.ImportAudioFile(iAmbientMedia)) {
                    oController.Media.SetAmbientAudioFile(iAmbientMedia.Name);
                }
                if (iMedia != null && oController.ImportAudioFile(iMedia)) {
                    oController.Media.SetAudioFileName(iMedia.Name);
                }
                ZenvaTia.ZenvaTiaController.Save(oController);
            } catch (Exception ex) {
                MessageBox.Show(ex.Message, "ZenvaTia");
                return;
            }

            // Reached only when every step succeeded, so OK tells the caller that
            // `GetNewController` holds a saved controller.
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        /// <summary>
        /// Returns the same instance the form edited, whether or not Save succeeded.
        /// </summary>
        public ZenvaTiaController GetNewController()
        {
            return oController;
        }

        private void btnBrowse_Click(object sender, EventArgs e)
        {
            // Browse for an audio file.
            OpenFileDialog dlog = new OpenFileDialog();
            // Clearing the label and `iMedia` before the dialog means a cancelled dialog leaves no
            // audio file chosen.
            lblAudioFile.Text = ""; 
            dlog.Title = "Import a valid sequence file";
            dlog.Filter = "Support Audio Files: " + ZenvaTia.Data.globals.AudioFileFilter();
				dlog.RestoreDirectory = true;
            iMedia = null;

            if (dlog.ShowDialog() == DialogResult.OK)
            {
                iMedia = new FileInfo(dlog.FileName);
                lblAudioFile.Text = iMedia.Name;
            }
            dlog.Dispose();

        }

        private void btnExit_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void btnAmbientBrowse_Click(object sender, EventArgs e)
        {
            // Browse for an audio file.
            OpenFileDialog dlog = new OpenFileDialog();
            // Same clearing as for the main audio file: cancelling leaves no ambient file chosen.
            lblAmbientAudio.Text = ""; 
            dlog.Title = "Import or create a sequence audio file";
            dlog.Filter = "Support Audio Files: " + ZenvaTia.Data.globals.AudioFileFilter();
				dlog.RestoreDirectory = true;
            iAmbientMedia = null;

            if (dlog.ShowDialog() == DialogResult.OK)
            {
                iAmbientMedia = new FileInfo(dlog.FileName);
                lblAmbientAudio.Text = iAmbientMedia.Name;
            }
            dlog.Dispose();
        }

        private void btnSelectColor_Click(object sender, EventArgs e)
        {
            ColorDialog cDlg = new ColorDialog();
            // The dialog opens on orange; on OK the one chosen color is given to every channel.
            cDlg.Color = Color.Orange;
            if (cDlg.ShowDialog() == DialogResult.OK) {
                foreach (Channel chan in oController.Channels) {
                    chan.DrawColor = cDlg.Color;
                }
                channelBindingSource.ResetBindings(false);            
            }
            cDlg.Dispose();
        }

        private void btnStandardColors_Click(object sender, EventArgs e)
        {
            // The standard color sequence is reset first, and each channel then takes the value
            // from its own call, so repeated clicks give the same result.
            Util.ResetStandardColor();
            foreach (Channel chan in oController.Channels) {
                chan.DrawColor = Util.StandardScrollingColor();
            }
            channelBindingSource.ResetBindings(false);
        }

        private void btnOnAll_Click(object sender, EventArgs e)
        {
            // Sets every channel's on state through the controller, then refreshes the grid so the
            // On column shows it.
            oController.CheckChannels(true);
            channelBindingSource.ResetBindings(false);
        }

        private void btnOffAll_Click(object sender, EventArgs e)
        {
            // Same as the On button, but turns every channel off.
            oController.CheckChannels(false);
            channelBindingSource.ResetBindings(false);
        }

    }
}
