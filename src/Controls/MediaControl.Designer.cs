namespace ZenvaTia.Controls
{
    using System;
    using System.Windows.Forms;

    partial class MediaControl
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MediaControl));
            this.fMediaPropertyGrid = new System.Windows.Forms.PropertyGrid();
            this.fAmbientButton = new System.Windows.Forms.Button();
            this.fTrackButton = new System.Windows.Forms.Button();
            this.fAmbientFile_lbl = new System.Windows.Forms.Label();
            this.fTrackFile_lbl = new System.Windows.Forms.Label();
            this.fMediaBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.fUsbAudioButton = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.fMediaBindingSource)).BeginInit();
            this.SuspendLayout();
            // 
            // fMediaPropertyGrid
            // 
            this.fMediaPropertyGrid.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.fMediaPropertyGrid.Location = new System.Drawing.Point(5, 5);
            this.fMediaPropertyGrid.Name = "propertyGrid1";
            this.fMediaPropertyGrid.Size = new System.Drawing.Size(496, 175);
            this.fMediaPropertyGrid.TabIndex = 0;
            this.fMediaPropertyGrid.ToolbarVisible = false;
            // 
            // fAmbientButton
            // 
            this.fAmbientButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.fAmbientButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.fAmbientButton.Location = new System.Drawing.Point(7, 184);
            this.fAmbientButton.Name = "btn_AUDIO_import";
            this.fAmbientButton.Size = new System.Drawing.Size(106, 26);
            this.fAmbientButton.TabIndex = 16;
            this.fAmbientButton.Text = "IMPORT AUDIO";
            this.fAmbientButton.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.fAmbientButton.UseVisualStyleBackColor = true;
            this.fAmbientButton.Click += new System.EventHandler(this.Button_AmbientImport_Click);
            // 
            // fTrackButton
            // 
            this.fTrackButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.fTrackButton.Image = ((System.Drawing.Image)(resources.GetObject("btn_VID_import.Image")));
            this.fTrackButton.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.fTrackButton.Location = new System.Drawing.Point(7, 215);
            this.fTrackButton.Name = "btn_VID_import";
            this.fTrackButton.Size = new System.Drawing.Size(106, 31);
            this.fTrackButton.TabIndex = 17;
            this.fTrackButton.Text = "IMPORT TRACK";
            this.fTrackButton.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.fTrackButton.UseVisualStyleBackColor = true;
            this.fTrackButton.Click += new System.EventHandler(this.Button_TrackImport_Click);
            // 
            // fAmbientFile_lbl
            // 
            this.fAmbientFile_lbl.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.fAmbientFile_lbl.BackColor = System.Drawing.Color.Black;
            this.fAmbientFile_lbl.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.fAmbientFile_lbl.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.fMediaBindingSource, "AmbientAudioFileName", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.fAmbientFile_lbl.ForeColor = System.Drawing.Color.Lime;
            this.fAmbientFile_lbl.Location = new System.Drawing.Point(119, 189);
            this.fAmbientFile_lbl.Name = "lblAudio";
            this.fAmbientFile_lbl.Size = new System.Drawing.Size(318, 18);
            this.fAmbientFile_lbl.TabIndex = 14;
            // 
            // fTrackFile_lbl
            // 
            this.fTrackFile_lbl.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.fTrackFile_lbl.BackColor = System.Drawing.Color.Black;
            this.fTrackFile_lbl.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.fTrackFile_lbl.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.fMediaBindingSource, "AudioFileName", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.fTrackFile_lbl.ForeColor = System.Drawing.Color.LightPink;
            this.fTrackFile_lbl.Location = new System.Drawing.Point(119, 221);
            this.fTrackFile_lbl.Name = "lblMedia";
            this.fTrackFile_lbl.Size = new System.Drawing.Size(318, 18);
            this.fTrackFile_lbl.TabIndex = 15;
            // 
            // fMediaBindingSource
            // 
            this.fMediaBindingSource.DataSource = typeof(ZenvaTia.Media);
            // 
            // fUsbAudioButton
            // 
            this.fUsbAudioButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.fUsbAudioButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btn_MEDview.BackgroundImage")));
            this.fUsbAudioButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.fUsbAudioButton.Location = new System.Drawing.Point(445, 189);
            this.fUsbAudioButton.Name = "btn_MEDview";
            this.fUsbAudioButton.Size = new System.Drawing.Size(56, 50);
            this.fUsbAudioButton.TabIndex = 18;
            this.fUsbAudioButton.UseVisualStyleBackColor = true;
            this.fUsbAudioButton.Click += new System.EventHandler(this.fUsbAudioButton_Click);
            // 
            // MediaControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.Controls.Add(this.fUsbAudioButton);
            this.Controls.Add(this.fTrackFile_lbl);
            this.Controls.Add(this.fAmbientFile_lbl);
            this.Controls.Add(this.fTrackButton);
            this.Controls.Add(this.fAmbientButton);
            this.Controls.Add(this.fMediaPropertyGrid);
            this.Name = "MediaControl";
            this.Size = new System.Drawing.Size(506, 249);
            ((System.ComponentModel.ISupportInitialize)(this.fMediaBindingSource)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private PropertyGrid fMediaPropertyGrid;
        private Button fAmbientButton;
        private Button fTrackButton;
        private Label fAmbientFile_lbl;
        private Label fTrackFile_lbl;
        private BindingSource fMediaBindingSource;
        private Button fUsbAudioButton;

    }
}
