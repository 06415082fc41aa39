namespace ZenvaTia.Controls
{
    using System;
    using System.IO;
    using System.Windows.Forms;

    public partial class MediaControl : UserControl
    {


        private ZenvaTiaController fhandler;

        private Label flabel;

        private frmMain fmain;

        public MediaControl()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Must run before any button is used, because every handler reads Media through fhandler.
        /// </summary>
        public void InitControl(ZenvaTiaController cont, Label display_label, frmMain mainref)
        {
            this.fhandler = cont;
            this.flabel = display_label;
            this.fmain = mainref;
            // Swaps the design-time Media type for the live instance. ResetBindings(false)
            // refreshes values only, as the schema is unchanged.
            this.fMedBindingSour.DataSource = this.fhandler.Media;
            this.fMedBindingSour.ResetBindings(false);
            // This external label is not bound, so it is set by hand here and after each track
            // import.
            this.flabel.Text = this.fhandler.Media.AudioFileName;
            this.fAPropertyGrid.SelectedObject = this.fhandler.Media;
        }

        private void Button_AUDIOimport_Click(object sender, EventArgs e)
        {
            OpenFileDialog dialog = new OpenFileDialog();
            dialog.Filter = "AUDIO Files (*.aac, *.wav)|*.aac;*.wav";
            dialog.Title = "SELECT AMBIENT AUDIO";
            dialog.RestoreDirectory = true;
            if (dialog.ShowDialog() != DialogResult.OK)
            {
                this.fhandler.Media.AmbientAudioFileExists();
            }
            else
            {
                FileInfo finfo = new FileInfo(dialog.FileName);
                // Only the file name, without its directory, is stored, and only when the import
                // succeeds.
                if (this.fhandler.ImportAudioFile(finfo))
                {
                    this.fhandler.Media.SetAmbientAudioFile(finfo.Name);
                }
            }
            this.fMedBindingSour.ResetBindings(false);
        }

        private void Button_VIDLoad_Click(object sender, EventArgs e)
        {
            FileInfo finfo = null;
            OpenFileDialog dialog = new OpenFileDialog();
            dialog.Filter = "AUDIO Files (*.aac, *.wav)|*.aac;*.wav";
            dialog.Title = "SELECT VIDEO";
            dialog.RestoreDirectory = true;
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                finfo = new FileInfo(dialog.FileName);
                if (this.fhandler.ImportAudioFile(finfo))
                {
                    // The sequence is stopped before the track name changes and reinitialised only
                    // after the grid shows the new name.
                    this.fmain.StopSeq();
                    this.fhandler.Media.SetAudioFileName(finfo.Name);
                    this.flabel.Text = this.fhandler.Media.AudioFileName;
                    this.fAPropertyGrid.SelectedObject = this.fhandler.Media;
                    this.fAPropertyGrid.Refresh();
                    this.fmain.InitCurrentSequence();
                }
            }
            // Runs on cancel or failed import too, so the labels always match Media.
            this.fMedBindingSour.ResetBindings(false);
        }

        private void fPicture_VideoButton_Click(object sender, EventArgs e)
        {
            SerialMediaType serialMediaType = this.fhandler.Media.SerialMediaType;
            // Picture and Video types never open the audio preview.
            if (serialMediaType == SerialMediaType.Picture || serialMediaType == SerialMediaType.Video)
            {
                MessageBox.Show("PROPS TYPE NOT SET YET: " + this.fhandler.Media.SerialMediaType.ToString(), "ERROR");
            }
            else
            {
                try
                {
                    frmAudio audioForm = new frmAudio(this.fhandler);
                    audioForm.ShowDialog();
                    audioForm.Dispose();
                }
                catch (Exception exception)
                {
                    MessageBox.Show(exception.Message, "PROPS ERROR");
                }
            }
        }
    }
}
