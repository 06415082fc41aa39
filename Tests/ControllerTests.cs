/*
 * Covers saving, loading and byte encoding of controllers, and the new-controller dialog that
 * creates them. Each test gets its own temporary folder. Wav and Saved build input files and saved
 * controllers. Dialog and PressSave reach the dialog's private fields and its Save handler through
 * reflection. Results are checked by reloading files with ZenvaTiaController.Load and comparing
 * properties or the encoded bytes from GetProperties and GetSeqData.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;
using ZenvaTia;
using ZenvaTia.Data;

public class ControllerTests : IDisposable
{
    /// <summary>
    /// Lets reflection reach the dialog's non-public instance fields and its click handler.
    /// </summary>
    const BindingFlags Private = BindingFlags.NonPublic | BindingFlags.Instance;
    /// <summary>
    /// xUnit builds a new class instance for every test, so each test gets a fresh, uniquely named
    /// folder.
    /// </summary>
    readonly string dir = Path.Combine(Path.GetTempPath(), "controllertests-" + Guid.NewGuid().ToString("N"));

    public ControllerTests()
    {
        Directory.CreateDirectory(dir);
        // Set before any test body runs, so the controller folder the program uses lies inside
        // this test's temporary folder and is removed with it.
        globals.All._controllerDir = Path.Combine(dir, "controllers");
    }

    public void Dispose()
    {
        // Recursive delete also removes copied audio and every folder the dialog created.
        Directory.Delete(dir, true);
    }

    // An 8-bit mono PCM WAV of ms milliseconds.
    FileInfo Wav(string name, int ms)
    {
        string path = Path.Combine(dir, name);
        // At 8000 Hz with one 8-bit channel, each millisecond is 8 bytes. For example, 500 ms
        // gives 4000 data bytes, and the RIFF size field becomes 36 + 4000.
        int size = 8000 * ms / 1000;
        using (BinaryWriter w = new BinaryWriter(File.Create(path)))
        {
            w.Write("RIFF".ToCharArray()); w.Write(36 + size); w.Write("WAVEfmt ".ToCharArray());
            // fmt chunk of 16 bytes: PCM format 1, one channel, 8000 samples per second, byte rate
            // 8000, block align 1, 8 bits per sample.
            w.Write(16); w.Write((short)1); w.Write((short)1); w.Write(8000); w.Write(8000); w.Write((short)1); w.Write((short)8);
            w.Write("data".ToCharArray()); w.Write(size);
            // Samples alternate 200 and 56, which is ±72 around the unsigned 8-bit midpoint of
            // 128, so the track is not silent.
            for (int i = 0; i < size; i++) w.Write((byte)(i % 2 == 0 ? 200 : 56));
        }
        return new FileInfo(path);
    }

    // A saved controller in its own folder, as the new-controller dialog leaves it.
    ZenvaTiaController Saved(string name, int channels)
    {
        ZenvaTiaController c = new ZenvaTiaController();
        // InitNew sets up the channel list before the name and path are filled in; Save must then
        // succeed for the test to go on.
        c.InitNew(channels);
        c.DisplayName = name;
        Directory.CreateDirectory(Path.Combine(dir, name));
        // The file is named after the controller and sits in a folder of the same name, for
        // example dir/Src/Src plus the extension.
        c.FilePath = Path.Combine(dir, name, name + ZenvaTiaController.Extension());
        Assert.True(ZenvaTiaController.Save(c));
        return c;
    }

    static frmNewController Dialog(string name, FileInfo ambient = null, FileInfo scare = null)
    {
        frmNewController f = new frmNewController();
        // A null name leaves the text box as the dialog built it; "" or blanks are written as
        // given.
        if (name != null) ((TextBox)typeof(frmNewController).GetField("txtFolderName", Private).GetValue(f)).Text = name;
        // Sets the chosen ambient and scare files directly, with no file picker; null leaves that
        // track unset.
        typeof(frmNewController).GetField("iAmbientMedia", Private).SetValue(f, ambient);
        typeof(frmNewController).GetField("iMedia", Private).SetValue(f, scare);
        return f;
    }

    // Presses the dialog's Save; returns the text of the message box it showed (closed at once), or null.
    static string PressSave(frmNewController f)
    {
        // The handler runs synchronously. If it shows a modal message box, that box's message loop
        // keeps pumping, so this WinForms timer ticks inside it and can read and close the box. If
        // no box appears, the timer is disposed without ticking and null is returned.
        string shown = null;
        Timer t = new Timer { Interval = 50 };
        t.Tick += (s, e) =>
        {
            // OpenForms is copied with ToArray first, because closing a form changes the
            // collection during the loop.
            foreach (Form m in Application.OpenForms.Cast<Form>().ToArray())
                if (m.GetType().Name.Contains("MessageBox"))
                {
                    // The box's text is read from its private msgbox_text field before the box is
                    // closed.
                    shown = (string)m.GetType().GetField("msgbox_text", Private).GetValue(m);
                    m.Close();
                }
        };
        t.Start();
        typeof(frmNewController).GetMethod("btnAddFolder_Click", Private).Invoke(f, new object[] { f, EventArgs.Empty });
        t.Dispose();
        return shown;
    }

    [Fact]
    public void NewController_FolderWithHyphens_FileAsTyped_AudioCopied()
    {
        using (frmNewController f = Dialog("My Show", Wav("amb.wav", 500), Wav("scare.wav", 1000)))
        {
            // Null means no message box was shown, so the save went through and the dialog closed
            // with OK.
            Assert.Null(PressSave(f));
            Assert.Equal(DialogResult.OK, f.DialogResult);
            // The space in the typed name becomes a hyphen in the folder name, but the controller
            // file keeps the name exactly as typed.
            string folder = Path.Combine(globals.All.SequencePath(), "My-Show");
            Assert.Equal(Path.Combine(folder, "My Show.altd"), f.GetNewController().FilePath);
            Assert.True(File.Exists(Path.Combine(folder, "amb.wav")));
            Assert.True(File.Exists(Path.Combine(folder, "scare.wav")));

            ZenvaTiaController c = ZenvaTiaController.Load(Path.Combine(folder, "My Show.altd"));
            Assert.Equal("My Show", c.DisplayName);
            // The dialog creates 8 channels.
            Assert.Equal(8, c.Channels.Count);
            Assert.Equal("amb.wav", c.Media.AmbientAudioFileName);
            Assert.Equal("scare.wav", c.Media.AudioFileName);
            // With both an ambient and a scare track chosen, the media type is Mp3_Ambient_Scare.
            Assert.Equal(SerialMediaType.Mp3_Ambient_Scare, c.Media.SerialMediaType);
            // The scare track's length sets the sequence end.
            Assert.Equal(1000, c.Sequence.EndMS);
        }
    }

    [Fact]
    public void NewControllerDialog_GridAndMediaLabel_ShowTheControllersValues()
    {
        using (frmNewController f = Dialog("Grid"))
        {
            // The form is shown so the grid builds its rows before they are read.
            f.Show();
            DataGridView grid = (DataGridView)typeof(frmNewController).GetField("grdChannels", Private).GetValue(f);
            ZenvaTiaController c = f.GetNewController();
            // The channel is edited after the dialog exists. After Refresh the grid shows the new
            // values, so the grid reads from the controller's own channel objects.
            c.Channels[1].HiOut = true;
            c.Channels[1].Comment = "bat";
            grid.Refresh();
            Assert.Equal(8, grid.Rows.Count);
            // Row 1 is the second channel: column 0 is its label, column 1 HiOut, column 3 the
            // comment. Column 2 holds a Bitmap instead of text.
            Assert.Equal(new object[] { "Channel 2", true, "bat" }, new[] { grid.Rows[1].Cells[0].Value, grid.Rows[1].Cells[1].Value, grid.Rows[1].Cells[3].Value });
            Assert.IsType<System.Drawing.Bitmap>(grid.Rows[1].Cells[2].Value);
            Label info = (Label)typeof(frmNewController).GetField("lblMediaInfo", Private).GetValue(f);
            Assert.Equal(c.Media.SerialMediaTypeDesc, info.Text);
        }
    }

    [Fact]
    public void NewController_EmptyNameOrExistingFolder_RefusedAndDialogStaysOpen()
    {
        // An empty name and an all-blank name both get the same refusal. DialogResult stays None,
        // so the dialog does not close.
        foreach (string name in new[] { "", "   " })
            using (frmNewController f = Dialog(name))
            {
                Assert.Equal("Please enter a folder name", PressSave(f));
                Assert.Equal(DialogResult.None, f.DialogResult);
            }
        // No folder was created for either refused name.
        Assert.Empty(Directory.GetDirectories(globals.All.SequencePath()));

        string taken = Path.Combine(globals.All.SequencePath(), "Taken-Show");
        // "Taken Show" maps to the folder "Taken-Show", which is made first so that the name is
        // already in use.
        Directory.CreateDirectory(taken);
        using (frmNewController f = Dialog("Taken Show"))
        {
            Assert.Contains("already exists", PressSave(f));
            Assert.Equal(DialogResult.None, f.DialogResult);
        }
        // The refused save wrote nothing into the existing folder.
        Assert.Empty(Directory.GetFiles(taken));
    }

    [Fact]
    public void CopyCurrent_SavesACloneAndLeavesTheSourceAlone()
    {
        ZenvaTiaController src = Saved("Src", 8);
        // The audio is imported into Src's folder first; the Set calls then point the media at the
        // copied file names.
        Assert.True(src.ImportAudioFile(Wav("amb.wav", 500)));
        src.Media.SetAmbientAudioFile("amb.wav");
        Assert.True(src.ImportAudioFile(Wav("scare.wav", 1000)));
        src.Media.SetAudioFileName("scare.wav");
        src.Channels[2].DisplayName = "Skull";
        // A sequence byte set here is looked for again in the copy.
        src.Sequence.BaseChannelData[7] = 0x21;
        ZenvaTiaController.Save(src);

        using (frmNewController f = new frmNewController())
        {
            // With no name set, the dialog proposes "Src copy", giving folder Src-copy and file
            // "Src copy" plus the extension.
            f.SetClone(src);
            Assert.Null(PressSave(f));
            Assert.Equal(DialogResult.OK, f.DialogResult);
            // Renaming a channel on the dialog's controller leaves the source's channel unchanged,
            // so the clone does not share channel objects with it.
            f.GetNewController().Channels[2].DisplayName = "Changed";
        }
        Assert.Equal("Skull", src.Channels[2].DisplayName);
        // The source keeps both of its audio files after the copy is saved.
        Assert.True(File.Exists(Path.Combine(dir, "Src", "amb.wav")));
        Assert.True(File.Exists(Path.Combine(dir, "Src", "scare.wav")));

        ZenvaTiaController copy = ZenvaTiaController.Load(Path.Combine(globals.All.SequencePath(), "Src-copy", "Src copy.altd"));
        Assert.Equal("Src copy", copy.DisplayName);
        Assert.Equal("Skull", copy.Channels[2].DisplayName);
        // Channel names and sequence bytes carry over to the copy.
        Assert.Equal(0x21, copy.Sequence.BaseChannelData[7]);
        // The copy starts without the source's audio.
        Assert.Equal("", copy.Media.AmbientAudioFileName);
        Assert.Equal("", copy.Media.AudioFileName);
    }

    [Fact]
    public void SaveAndLoad_KeepChannelsSequenceMediaAndProperties()
    {
        ZenvaTiaController c = Saved("Round", 8);
        // One value per kind of setting: controller enums, delays, a channel's fields and colour,
        // sequence data, end, lock, and media values.
        c.PinMapping = PinMapping.Alternate;
        c.TriggerAmbientLevel = TriggerAmbientLevel.Hi;
        c.TimingOffsetType = TimingOffsetType.None;
        c.EndSeqDelaySecs = 9;
        c.BootDelaySecs = 4;
        c.Comments = "porch";
        c.Channels[1].DisplayName = "Bat";
        c.Channels[1].HiOut = true;
        c.Channels[1].Comment = "left";
        c.Channels[1].DrawColor = System.Drawing.Color.Teal;
        c.Sequence.BaseChannelData[3] = 0x82;
        c.Sequence.EndMS = 400;
        c.Sequence.LockedChannels[5] = true;
        c.Media.Volume = 12;
        c.Media.MediaDelay = 50;
        Assert.True(ZenvaTiaController.Save(c));

        ZenvaTiaController back = ZenvaTiaController.Load(c.FilePath);
        // A freshly loaded controller starts clean.
        Assert.False(back.IsDirty());
        Assert.Equal(c.FilePath, back.FilePath);
        Assert.Equal("porch", back.Comments);
        Assert.Equal(new[] { "Bat", "left" }, new[] { back.Channels[1].DisplayName, back.Channels[1].Comment });
        // Colours are compared as ARGB, because Color equality also compares whether a colour is a
        // named colour, and Teal is a named colour.
        Assert.Equal(System.Drawing.Color.Teal.ToArgb(), back.Channels[1].DrawColor.ToArgb());
        Assert.True(back.Sequence.LockedChannels[5]);
        // Comparing the encoded bytes checks every property and every sequence frame at once.
        Assert.Equal(c.GetProperties(), back.GetProperties());
        Assert.Equal(c.GetSeqData(), back.GetSeqData());
        // Loaded channels know their controller again: pins follow the mapping.
        Assert.Equal(ZenvaTiaController.PIN_MAPS[1, 1], back.Channels[1].Pin);

        // Content that is not a controller makes Load return a controller named "OctoBango"
        // instead of throwing.
        File.WriteAllText(c.FilePath, "not a controller");
        Assert.Equal("OctoBango", ZenvaTiaController.Load(c.FilePath).DisplayName);
    }

    [Fact]
    public void Edits_MarkTheControllerDirty_SaveCleans()
    {
        ZenvaTiaController saved = Saved("Dirty", 8);
        // Each edit touches a different part of the model: controller, channel, sequence or media.
        Action<ZenvaTiaController>[] edits = {
            c => c.PinMapping = PinMapping.Sequential,
            c => c.Comments = "x",
            c => c.Channels[0].DisplayName = "Ghost",
            c => c.Channels[3].HiOut = true,
            c => c.Sequence.EndMS = 250,
            c => c.Media.Volume = 5,
        };
        foreach (Action<ZenvaTiaController> edit in edits)
        {
            // Each edit starts from a fresh load of the file, which by then holds the saves of the
            // previous edits.
            ZenvaTiaController c = ZenvaTiaController.Load(saved.FilePath);
            Assert.False(c.IsDirty());
            edit(c);
            Assert.True(c.IsDirty());
            Assert.True(ZenvaTiaController.Save(c));
            Assert.False(c.IsDirty());
        }
        // EndMS is the only sequence property these edits change, and a reload reports it as the
        // sequence's LastProperty.
        Assert.Equal("EndMS", ZenvaTiaController.Load(saved.FilePath).Sequence.LastProperty);
    }

    [Fact]
    public void Readme_WritesTheRecapIntoTheFolder_AsReadmeFile()
    {
        ZenvaTiaController c = Saved("Readme", 4);
        c.Channels[0].DisplayName = "Coffin";
        Assert.True(c.SaveReadme());
        string text = File.ReadAllText(c.ControllerDir() + ControllerConfig.ReadmeFile);
        Assert.Contains("Name: Readme", text);
        Assert.Contains("Coffin", text);
        Assert.Equal(Path.Combine(dir, "Readme", "readme.txt"), new FileInfo(c.ControllerDir() + ControllerConfig.ReadmeFile).FullName);
    }

    [Fact]
    public void Properties_OneByteEach_HiOutAsChannelBits()
    {
        ZenvaTiaController c = new ZenvaTiaController();
        // Four channels are used, so HiOut fits in the low bits of one byte.
        c.InitNew(4);
        c.PinMapping = PinMapping.Sequential;
        c.Channels[0].HiOut = true;
        c.Channels[2].HiOut = true;
        c.Media.SerialMediaType = SerialMediaType.Video;
        c.Media.MediaDelay = 7;
        c.EndSeqDelaySecs = 15;
        c.BootDelaySecs = 3;
        c.Media.Volume = 20;
        c.TriggerAmbientLevel = TriggerAmbientLevel.Hi;
        c.TimingOffsetType = TimingOffsetType.None;
        // The delays and the volume appear as their own numbers (7, 15, 3, 20). HiOut on channels
        // 0 and 2 sets bits 0 and 2, giving 0x05. Each remaining setting takes one byte.
        Assert.Equal(new byte[] { 2, 0x05, 2, 7, 15, 3, 20, 1, 1 }, c.GetProperties());
    }

    [Fact]
    public void SequenceData_RunsOfFramesUpToTheEnd_SplitAt255()
    {
        ZenvaTiaController c = new ZenvaTiaController();
        c.InitNew(8);
        byte[] d = c.Sequence.BaseChannelData;
        // Frames are 50 ms each. EndMS 150 makes frame 3 the end frame.
        d[0] = 3; d[1] = 3; d[2] = 5; d[3] = 9;
        c.Sequence.EndMS = 150;
        // The bytes are value–count pairs. 3 runs for 2 frames and 5 for 1 frame. The end frame
        // contributes its value 9 with a count of 0.
        Assert.Equal(new byte[] { 3, 2, 5, 1, 9, 0 }, c.GetSeqData());
        // Three pairs give three event frames.
        Assert.Equal(3, c.Sequence.GetEventFrameCount());

        c.Sequence.WipeChannelData();
        // 300 frames of value 1 end at 15000 ms, at frame 300, which still holds 0.
        for (int i = 0; i < 300; i++) c.Sequence.BaseChannelData[i] = 1;
        c.Sequence.EndMS = 300 * 50;
        // A run can count at most 255 frames, so 300 frames become 255 + 45. The end pair is value
        // 0 with count 0.
        Assert.Equal(new byte[] { 1, 255, 1, 45, 0, 0 }, c.GetSeqData());
        Assert.Equal(3, c.Sequence.GetEventFrameCount());
    }

    [Fact]
    public void SequenceData_EndAtTheEndOfTheData_FinalValueIsTheLastFrame()
    {
        ZenvaTiaController c = new ZenvaTiaController();
        c.InitNew(8);
        // Only the last frame in the data is set; every earlier frame is 0.
        c.Sequence.BaseChannelData[c.MaxFrames - 1] = 6;
        // As a right-click on the ruler past the last frame sets it.
        c.Sequence.EndMS = c.MaxMS;
        byte[] data = c.GetSeqData();
        // MaxMS points one frame past the data. The last frame counts as a run of 1, and the end
        // pair takes its value from that last frame: 6, 1, 6, 0.
        Assert.Equal(new byte[] { 6, 1, 6, 0 }, data.Skip(data.Length - 4));
    }

    [Fact]
    public void LoadedSequence_DrawColourIsPicked()
    {
        ZenvaTiaController back = ZenvaTiaController.Load(Saved("Colour", 8).FilePath);
        // Alpha 255 means the sequence's colour after a load is fully opaque.
        Assert.Equal(255, back.Sequence.DrawColor().A);
    }
}
