/*
 * Edits the controller's Media object. InitControl binds Media to the property grid and to both
 * file-name labels. The import buttons pass the chosen file to the controller and store its name
 * in Media only when the import succeeds. Each import handler ends by resetting the binding source
 * so the labels show the new names. Importing a track also stops the main form's sequence and
 * reinitialises it afterwards.
 */
namespace ZenvaTia.Controls
{
    using System;
    using System.IO;
    using System.Windows.Forms;

    public partial class MediaControl : UserControl
    {


        private ZenvaTiaController fcontroller;

        private Label flabel;

        private frmMain fmain;

        public MediaControl()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Must run before any button is used, because every handler reads Media through fcontroller.
        /// </summary>
        public void InitControl(ZenvaTiaController cont, Label display_label, frmMain mainref)
        {
            this.fcontroller = cont;
            this.flabel = display_label;
            this.fmain = mainref;
            // Replacing the design-time type source with the live Media instance, then resetting,
            // makes the labels show this object's AmbientAudioFileName and AudioFileName.
            this.fMediaBindingSource.DataSource = this.fcontroller.Media;
            this.fMediaBindingSource.ResetBindings(false);
            this.flabel.Text = this.fcontroller.Media.AudioFileName;
            this.fMediaPropertyGrid.SelectedObject = this.fcontroller.Media;
        }

        private void Button_AmbientImport_Click(object sender, EventArgs e)
        {
            OpenFileDialog dialog = new OpenFileDialog();
            dialog.Filter = "AUDIO Files (*.aac, *.wav)|*.aac;*.wav";
            dialog.Title = "SELECT AMBIENT AUDIO";
            dialog.RestoreDirectory = true;
            // On cancel only AmbientAudioFileExists is called; the ambient name changes only when
            // ImportAudioFile returns true.
            if (dialog.ShowDialog() != DialogResult.OK)
            {
                this.fcontroller.Media.AmbientAudioFileExists();
            }
            else
            {
                FileInfo finfo = new FileInfo(dialog.FileName);
                if (this.fcontroller.ImportAudioFile(finfo))
                {
                    this.fcontroller.Media.SetAmbientAudioFile(finfo.Name);
                }
            }
            // Runs on both the cancel and the OK path, so the bound labels always reread Media
            // after the dialog closes.
            this.fMediaBindingSource.ResetBindings(false);
        }

        private void Button_TrackImport_Click(object sender, EventArgs e)
        {
            FileInfo finfo = null;
            OpenFileDialog dialog = new OpenFileDialog();
            dialog.Filter = "AUDIO Files (*.aac, *.wav)|*.aac;*.wav";
            dialog.Title = "SELECT VIDEO";
            dialog.RestoreDirectory = true;
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                finfo = new FileInfo(dialog.FileName);
                if (this.fcontroller.ImportAudioFile(finfo))
                {
                    // The sequence is stopped before the file name changes, and
                    // InitCurrentSequence runs only after Media, the status label and the grid
                    // hold the new name.
                    this.fmain.StopSeq();
                    this.fcontroller.Media.SetAudioFileName(finfo.Name);
                    this.flabel.Text = this.fcontroller.Media.AudioFileName;
                    this.fMediaPropertyGrid.SelectedObject = this.fcontroller.Media;
                    this.fMediaPropertyGrid.Refresh();
                    this.fmain.InitCurrentSequence();
                }
            }
            this.fMediaBindingSource.ResetBindings(false);
        }

        private void fUsbAudioButton_Click(object sender, EventArgs e)
        {
            SerialMediaType serialMediaType = this.fcontroller.Media.SerialMediaType;
            // Picture and Video types are refused with a message; any other type opens the audio
            // dialog modally, and an exception raised there is shown in a message box instead of
            // propagating.
            if (serialMediaType == SerialMediaType.Picture || serialMediaType == SerialMediaType.Video)
            {
                MessageBox.Show("PROPS TYPE NOT SET YET: " + this.fcontroller.Media.SerialMediaType.ToString(), "ERROR");
            }
            else
            {
                try
                {
                    frmAudio audioForm = new frmAudio(this.fcontroller);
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
