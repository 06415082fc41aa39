/*
 * Design-time file picker for a property that limits the open dialog to .wav files and restores
 * the starting folder afterwards.
 */
#nullable enable
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace ZenvaTia
{
	public class AudioFileNameEditor : FileNameEditor
	{
		// initialize the editor with the needed settings
		protected override void InitializeDialog(OpenFileDialog openFileDialog)
		{
			base.InitializeDialog(openFileDialog);

			openFileDialog.Filter = "*.wav|*.wav";
			openFileDialog.Title = "Select Wav File";
			openFileDialog.RestoreDirectory = true;
		}

	}
}
