/*
 * Covers the audio side of the program: peak extraction from WAV files, importing scare and
 * ambient tracks into a controller's folder, the media panel, the sequence player's timing events,
 * release of the FMOD player's resources, and the MMTimer timer. WriteWav makes synthetic PCM
 * files whose peaks can be worked out in advance. NewController makes a controller whose file sits
 * alone in a folder, which gives imported tracks a folder to be copied into. The player tests
 * collect tick events from timers that may run on other threads, so they use locks, waits and time
 * ranges.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using RenderWaveFile;
using Xunit;
using ZenvaTia;
using ZenvaTia.Controls;

public class PlayerTests : IDisposable
{
    /// <summary>
    /// A new folder per test instance, removed recursively in Dispose.
    /// </summary>
    readonly string dir = Path.Combine(Path.GetTempPath(), "playertests-" + Guid.NewGuid().ToString("N"));

    public PlayerTests()
    {
        Directory.CreateDirectory(dir);
    }

    public void Dispose()
    {
        Directory.Delete(dir, true);
    }

    // A PCM WAV of square waves, one amplitude (0..32767) per channel.
    string WriteWav(string name, int rate, int bits, int ms, params int[] amps)
    {
        string path = Path.Combine(dir, name);
        // Example: 44100 Hz, 16-bit, 250 ms, two channels gives 11025 frames of 2×2 bytes, 44100
        // data bytes.
        int frames = rate * ms / 1000, bytes = bits / 8, size = frames * amps.Length * bytes;
        using (BinaryWriter w = new BinaryWriter(File.Create(path)))
        {
            w.Write("RIFF".ToCharArray()); w.Write(36 + size); w.Write("WAVEfmt ".ToCharArray());
            w.Write(16); w.Write((short)1); w.Write((short)amps.Length); w.Write(rate);
            // Byte rate is rate × channels × bytes per sample, and block align is the bytes in one
            // frame.
            w.Write(rate * amps.Length * bytes); w.Write((short)(amps.Length * bytes)); w.Write((short)bits);
            w.Write("data".ToCharArray()); w.Write(size);
            for (int f = 0; f < frames; f++)
                foreach (int a in amps)
                {
                    // The sign flips each frame, giving a square wave whose peak level is the
                    // amplitude.
                    int s = f % 2 == 0 ? a : -a;
                    // An 8-bit sample is unsigned around 128 with the amplitude divided by 256.
                    // For example, 32767 gives 255 and -32767 gives 1.
                    if (bits == 8) w.Write((byte)(128 + s / 256)); else w.Write((short)s);
                }
        }
        return path;
    }

    // A controller whose file is in its own folder, as the new-controller dialog leaves it.
    ZenvaTiaController NewController()
    {
        string cdir = Path.Combine(dir, "ctrl");
        Directory.CreateDirectory(cdir);
        ZenvaTiaController c = new ZenvaTiaController();
        c.FilePath = Path.Combine(cdir, "show.altd");
        // An empty file is created at the controller's path, so its folder holds a real file
        // before Init runs.
        File.WriteAllText(c.FilePath, "");
        c.Init();
        return c;
    }

    [Fact]
    public void Peaks_OnePer10msAtTheSamplesLevel()
    {
        // 250 ms gives 25 peaks, one every 10 ms. Half of the 16-bit range (16384) gives a peak of
        // 128, and the silent right channel gives 0.
        byte[][] stereo = WaveDrawing.GetPeaks(WriteWav("s.wav", 44100, 16, 250, 16384, 0));
        Assert.Equal(25, stereo[(int)AudioChannel.Left].Length);
        Assert.All(stereo[(int)AudioChannel.Left], p => Assert.Equal(128, p));
        Assert.All(stereo[(int)AudioChannel.Right], p => Assert.Equal(0, p));

        // 22050 Hz is 220.5 frames a peak: a second still gives 100 peaks; 8-bit full scale is 255.
        byte[][] mono = WaveDrawing.GetPeaks(WriteWav("m.wav", 22050, 8, 1000, 32767));
        Assert.Equal(100, mono[0].Length);
        // A mono file gives both channel arrays the same peaks.
        Assert.Equal(mono[0], mono[1]);
        Assert.All(mono[0], p => Assert.InRange(p, 252, 255));
    }

    [Fact]
    public void Peaks_RefuseWhatIsNotAPcmWav()
    {
        string path = Path.Combine(dir, "x.wav");
        // Text starting "ID3" is not a RIFF PCM file, and GetPeaks throws InvalidDataException for
        // it.
        File.WriteAllText(path, "ID3 not a wave file");
        Assert.Throws<InvalidDataException>(() => WaveDrawing.GetPeaks(path));
    }

    [Fact]
    public void ImportScareTrack_CopiesItLoadsPeaksAndSetsEndMS()
    {
        ZenvaTiaController c = NewController();
        FileInfo track = new FileInfo(WriteWav("track.wav", 8000, 16, 1200, 8000));
        Assert.True(c.ImportAudioFile(track));
        c.Media.SetAudioFileName(track.Name);

        Assert.True(File.Exists(Path.Combine(c.ControllerDir(), "track.wav")));
        Assert.True(c.Media.ScareAudioFileExists());
        // 1200 ms at one peak per 10 ms gives 120 peaks, and the track length becomes the sequence
        // end.
        Assert.Equal(120, c.Media.AudioData[0].Length);
        Assert.Equal(1200, c.Sequence.EndMS);

        // A track longer than the sequence can hold ends the sequence at its maximum.
        c.Sequence.BaseChannelData = new byte[10];
        FileInfo longer = new FileInfo(WriteWav("long.wav", 8000, 16, 900, 8000));
        Assert.True(c.ImportAudioFile(longer));
        c.Media.SetAudioFileName(longer.Name);
        // AudioMS keeps the full 900 ms while EndMS stops at 500.
        Assert.Equal(900, c.Media.AudioMS);
        Assert.Equal(500, c.Sequence.EndMS);
    }

    [Fact]
    public void ScareTrack_ReplacingRemovesTheOldCopyAndSettingTheSameNameKeepsIt()
    {
        ZenvaTiaController c = NewController();
        FileInfo a = new FileInfo(WriteWav("a.wav", 8000, 16, 300, 100));
        FileInfo b = new FileInfo(WriteWav("b.wav", 8000, 16, 300, 100));
        c.ImportAudioFile(a);
        c.Media.SetAudioFileName(a.Name);
        // Setting the same name a second time must not delete the file it names.
        c.Media.SetAudioFileName(a.Name);
        Assert.True(c.Media.ScareAudioFileExists());

        c.ImportAudioFile(b);
        c.Media.SetAudioFileName(b.Name);
        // Switching to b removes a's copy from the controller folder.
        Assert.False(File.Exists(Path.Combine(c.ControllerDir(), "a.wav")));
        Assert.True(c.Media.ScareAudioFileExists());
    }

    [Fact]
    public void ImportAmbient_CopiesItAndTheMediaTypeFollows()
    {
        ZenvaTiaController c = NewController();
        FileInfo amb = new FileInfo(WriteWav("amb.wav", 8000, 16, 100, 100));
        Assert.True(c.ImportAudioFile(amb));
        c.Media.SetAmbientAudioFile(amb.Name);
        Assert.True(c.Media.AmbientAudioFileExists());
        Assert.Equal("amb.wav", c.Media.AmbientAudioFileName);
        Assert.Equal(SerialMediaType.Mp3_Ambient_Scare, c.Media.SerialMediaType);

        // Clearing the ambient track deletes its copy and returns the media type to Mp3_ScareOnly.
        c.Media.SetAmbientAudioFile(string.Empty);
        Assert.False(File.Exists(Path.Combine(c.ControllerDir(), "amb.wav")));
        Assert.Equal(SerialMediaType.Mp3_ScareOnly, c.Media.SerialMediaType);
    }

    [Fact]
    public void MediaPanel_ShowsTheControllersTracks()
    {
        ZenvaTiaController c = NewController();
        FileInfo amb = new FileInfo(WriteWav("amb.wav", 8000, 16, 100, 100));
        FileInfo track = new FileInfo(WriteWav("track.wav", 8000, 16, 100, 100));
        c.ImportAudioFile(amb);
        c.Media.SetAmbientAudioFile(amb.Name);
        c.ImportAudioFile(track);
        c.Media.SetAudioFileName(track.Name);

        using (Form f = new Form())
        {
            MediaControl mc = new MediaControl();
            Label shown = new Label();
            f.Controls.Add(mc);
            f.Show();
            // The label passed as the second argument receives the scare track's name.
            mc.InitControl(c, shown, null);
            Application.DoEvents();
            Assert.Equal("track.wav", shown.Text);
            // The panel's own labels show the ambient and scare file names.
            Assert.Equal("amb.wav", mc.Controls["lblAudio"].Text);
            Assert.Equal("track.wav", mc.Controls["lblMedia"].Text);
        }
    }

    // Plays until the stopped event and returns the ticks seen, checking the stop came after the last tick.
    static List<int> PlayToEnd(SequencePlayerMain p, Action start)
    {
        // ticks also serves as the lock, because the events can arrive off the test thread.
        List<int> ticks = new List<int>();
        int ticksAtStop = -1;
        ManualResetEvent stopped = new ManualResetEvent(false);
        p.SequenceTicked += (s, e) => { lock (ticks) ticks.Add(e.CurrentMS); };
        p.SequenceStopped += s => { lock (ticks) ticksAtStop = ticks.Count; stopped.Set(); };
        start();
        // Waits up to 3 s for the stop, then another 150 ms so that any late tick would show up in
        // the count check.
        Assert.True(stopped.WaitOne(3000), "no stopped event");
        Thread.Sleep(150);
        lock (ticks)
        {
            // Equal counts mean no tick arrived after the stopped event.
            Assert.Equal(ticks.Count, ticksAtStop);
            return ticks;
        }
    }

    [Fact]
    public void Player_WithoutAudio_TicksRiseAndItStopsAtEndMS()
    {
        ZenvaTiaController c = NewController();
        c.Sequence.EndMS = 300;
        SequencePlayerMain p = new SequencePlayerMain();
        // The controller has no audio, so the player runs on its timer alone.
        p.LoadContent(c.Sequence, c.Media.GetAudioFullPath());

        List<int> ticks = PlayToEnd(p, p.Start);

        Assert.True(ticks.Count >= 3, "ticks: " + ticks.Count);
        for (int i = 1; i < ticks.Count; i++)
            Assert.True(ticks[i] >= ticks[i - 1], string.Join(",", ticks));
        // The last tick is exactly EndMS, 300, whatever the timer steps were.
        Assert.Equal(300, ticks[ticks.Count - 1]);
        Assert.False(p.IsPlaying);
        // After a natural stop, playing is off and the time is back at 0.
        Assert.Equal(0, p.CurrentMS);
    }

    [Fact]
    public void Player_StartFromPlaysTheTrackFromThereWithVolumeAndBalance()
    {
        ZenvaTiaController c = NewController();
        FileInfo track = new FileInfo(WriteWav("track.wav", 8000, 16, 1000, 100));
        c.ImportAudioFile(track);
        c.Media.SetAudioFileName(track.Name);
        c.Sequence.EndMS = 450;
        SequencePlayerMain p = new SequencePlayerMain();
        p.LoadContent(c.Sequence, c.Media.GetAudioFullPath());
        // Volume and balance only need to be accepted while the track plays from 250 ms.
        p.Volume = 40;
        p.Balance = -50;

        List<int> ticks = PlayToEnd(p, () => p.StartFrom(250));

        // The first tick lies within 100 ms after the start point.
        Assert.InRange(ticks[0], 250, 350);
        Assert.Equal(450, ticks[ticks.Count - 1]);
    }

    [Fact]
    public void Player_PauseHoldsTheTimeAndStartResumesFromIt()
    {
        ZenvaTiaController c = NewController();
        c.Sequence.EndMS = 5000;
        SequencePlayerMain p = new SequencePlayerMain();
        // A null audio path plays with no track.
        p.LoadContent(c.Sequence, null);
        int last = -1;
        p.SequenceTicked += (s, e) => last = e.CurrentMS;

        p.Start();
        Thread.Sleep(200);
        p.Pause();
        Thread.Sleep(100);
        int held = p.CurrentMS;
        // After about 200 ms of playing, the held time should lie between 100 and 400 ms.
        Assert.InRange(held, 100, 400);
        Thread.Sleep(150);
        Assert.True(p.IsPaused);
        Assert.Equal(held, p.CurrentMS);
        // While paused, neither the time nor the last tick moves.
        Assert.Equal(held, last);

        p.Start();
        Thread.Sleep(200);
        // Start after Pause resumes from the held time instead of 0; Stop then resets to 0.
        Assert.InRange(p.CurrentMS, held + 100, held + 400);
        p.Stop();
        Assert.Equal(0, p.CurrentMS);
        Assert.False(p.IsPlaying);
    }

    [Fact]
    public void Player_SetPositionIgnoresPositionsOutsideTheSequence()
    {
        ZenvaTiaController c = NewController();
        // Ten 50 ms frames make a 500 ms sequence.
        c.Sequence.BaseChannelData = new byte[10];
        SequencePlayerMain p = new SequencePlayerMain();
        p.LoadContent(c.Sequence, null);
        p.SetPosition(200);
        p.SetPosition(-1);
        // -1 and 501 lie outside 0..500 and leave the position at 200.
        p.SetPosition(501);
        Assert.Equal(200, p.CurrentMS);
        // 500 itself is accepted, so the end is inclusive.
        p.SetPosition(500);
        Assert.Equal(500, p.CurrentMS);
    }

    [Fact]
    public void Fplayer_LoadingAgainStopsAndReleasesTheOldSong_AndReleasedFieldsAreCleared()
    {
        // Reads the player's private FMOD handles by name.
        Func<fplayer, string, object> field = (p, name) =>
            typeof(fplayer).GetField(name, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(p);
        fplayer f = new fplayer();
        f.LoadSong(WriteWav("a.wav", 8000, 16, 500, 100));
        f.Play();
        FMOD.Channel playing = (FMOD.Channel)field(f, "channel");
        FMOD.Sound first = (FMOD.Sound)field(f, "sound");

        f.LoadSong(WriteWav("b.wav", 8000, 16, 300, 100));
        // SongLen reports the new 300 ms file.
        Assert.Equal(300u, f.SongLen);
        // The channel of the first song no longer accepts calls, so loading again stopped it.
        Assert.NotEqual(FMOD.RESULT.OK, playing.setPaused(false));
        FMOD.Channel again = null;
        // Playing the first sound again fails, so it was released.
        Assert.NotEqual(FMOD.RESULT.OK, new FMOD.System().playSound(FMOD.CHANNELINDEX.FREE, first, true, ref again));

        // Nothing is left for the finalizer or a second Release to release again.
        f.Release();
        Assert.Null(field(f, "sound"));
        // Release nulls its handles, so nothing is released twice.
        Assert.Null(field(f, "system"));
    }

    [Fact]
    public void Timer_RefusesANonPositivePeriodAndTicksUntilStopped()
    {
        MMTimer.Timer t = new MMTimer.Timer { Period = 0 };
        // A period of 0 is refused when Start is called.
        Assert.Throws<MMTimer.TimerStartException>(() => t.Start());

        int count = 0;
        t.Period = 20;
        // Counted with Interlocked because the handler may run on another thread.
        t.Tick += (s, e) => Interlocked.Increment(ref count);
        t.Start();
        Thread.Sleep(200);
        t.Stop();
        int atStop = count;
        Thread.Sleep(100);
        // 200 ms at 20 ms per tick is about 10 ticks; the wide range allows for timer jitter.
        Assert.InRange(atStop, 3, 12);
        // No ticks arrive in the 100 ms after Stop.
        Assert.Equal(atStop, count);
    }
}
