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
            this.fAPropertyGrid = new System.Windows.Forms.PropertyGrid();
            this.fAButton = new System.Windows.Forms.Button();
            this.fVButton = new System.Windows.Forms.Button();
            this.fAudioFile_lbl = new System.Windows.Forms.Label();
            this.fAudioFile_txt = new System.Windows.Forms.Label();
            this.fMedBindingSour = new System.Windows.Forms.BindingSource(this.components);
            this.fPicture_VideoButton = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.fMedBindingSour)).BeginInit();
            this.SuspendLayout();
            // 
            // fAPropertyGrid
            // 
            this.fAPropertyGrid.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.fAPropertyGrid.Location = new System.Drawing.Point(5, 5);
            this.fAPropertyGrid.Name = "propertyGrid1";
            this.fAPropertyGrid.Size = new System.Drawing.Size(496, 175);
            this.fAPropertyGrid.TabIndex = 0;
            this.fAPropertyGrid.ToolbarVisible = false;
            // 
            // fAButton
            // 
            this.fAButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.fAButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.fAButton.Location = new System.Drawing.Point(7, 184);
            this.fAButton.Name = "btn_AUDIO_import";
            this.fAButton.Size = new System.Drawing.Size(106, 26);
            this.fAButton.TabIndex = 16;
            this.fAButton.Text = "IMPORT AUDIO";
            this.fAButton.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.fAButton.UseVisualStyleBackColor = true;
            this.fAButton.Click += new System.EventHandler(this.Button_AUDIOimport_Click);
            // 
            // fVButton
            // 
            this.fVButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.fVButton.Image = ((System.Drawing.Image)(resources.GetObject("btn_VID_import.Image")));
            this.fVButton.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.fVButton.Location = new System.Drawing.Point(7, 215);
            this.fVButton.Name = "btn_VID_import";
            this.fVButton.Size = new System.Drawing.Size(106, 31);
            this.fVButton.TabIndex = 17;
            this.fVButton.Text = "IMPORT TRACK";
            this.fVButton.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.fVButton.UseVisualStyleBackColor = true;
            this.fVButton.Click += new System.EventHandler(this.Button_VIDLoad_Click);
            // 
            // fAudioFile_lbl
            // 
            this.fAudioFile_lbl.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.fAudioFile_lbl.BackColor = System.Drawing.Color.Black;
            this.fAudioFile_lbl.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.fAudioFile_lbl.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.fMedBindingSour, "AmbientAudioFileName", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.fAudioFile_lbl.ForeColor = System.Drawing.Color.Lime;
            this.fAudioFile_lbl.Location = new System.Drawing.Point(119, 189);
            this.fAudioFile_lbl.Name = "lblAudio";
            this.fAudioFile_lbl.Size = new System.Drawing.Size(318, 18);
            this.fAudioFile_lbl.TabIndex = 14;
            // 
            // fAudioFile_txt
            // 
            this.fAudioFile_txt.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.fAudioFile_txt.BackColor = System.Drawing.Color.Black;
            this.fAudioFile_txt.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.fAudioFile_txt.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.fMedBindingSour, "AudioFileName", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.fAudioFile_txt.ForeColor = System.Drawing.Color.LightPink;
            this.fAudioFile_txt.Location = new System.Drawing.Point(119, 221);
            this.fAudioFile_txt.Name = "lblMedia";
            this.fAudioFile_txt.Size = new System.Drawing.Size(318, 18);
            this.fAudioFile_txt.TabIndex = 15;
            // 
            // fMedBindingSour
            // 
            this.fMedBindingSour.DataSource = typeof(ZenvaTia.Media);
            // 
            // fPicture_VideoButton
            // 
            this.fPicture_VideoButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.fPicture_VideoButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btn_MEDview.BackgroundImage")));
            this.fPicture_VideoButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.fPicture_VideoButton.Location = new System.Drawing.Point(445, 189);
            this.fPicture_VideoButton.Name = "btn_MEDview";
            this.fPicture_VideoButton.Size = new System.Drawing.Size(56, 50);
            this.fPicture_VideoButton.TabIndex = 18;
            this.fPicture_VideoButton.UseVisualStyleBackColor = true;
            this.fPicture_VideoButton.Click += new System.EventHandler(this.fPicture_VideoButton_Click);
            // 
            // MediaControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.Controls.Add(this.fPicture_VideoButton);
            this.Controls.Add(this.fAudioFile_txt);
            this.Controls.Add(this.fAudioFile_lbl);
            this.Controls.Add(this.fVButton);
            this.Controls.Add(this.fAButton);
            this.Controls.Add(this.fAPropertyGrid);
            this.Name = "MediaControl";
            this.Size = new System.Drawing.Size(506, 249);
            ((System.ComponentModel.ISupportInitialize)(this.fMedBindingSour)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private PropertyGrid fAPropertyGrid;
        private Button fAButton;
        private Button fVButton;
        private Label fAudioFile_lbl;
        private Label fAudioFile_txt;
        private BindingSource fMedBindingSour;
        private Button fPicture_VideoButton;

    }
}
