/*
 * Plays a loaded sequence alongside an audio track: fplayer plays the audio, and a multimedia
 * timer runs timer_Tick, which works out elapsed milliseconds from wall-clock ticks and raises
 * tick and stopped events. Two fields hold the shared clock state. startTime is the DateTime tick
 * value at which position zero would have started, and currentTime is the last computed position
 * in milliseconds. A startTime of 0 means the next tick rebuilds it from currentTime, which is how
 * a resume keeps its place. timer_Tick and SetPosition both read sequence, so LoadContent has to
 * run before playback starts.
 */
using System;
using System.IO;

namespace ZenvaTia
{
    public class SequencePlayerMain : SequencePlayer
    {
        Sequence sequence = null;
        long startTime = 0;
        long currentTime = 0;

        fplayer fplay = new fplayer();
        MMTimer.Timer timer = new MMTimer.Timer();
        public SequencePlayerMain()
        {
            timer.Tick += new EventHandler(timer_Tick);
        }

        /// <summary>
        /// DateTime ticks are 100 ns, so there are 10,000 per millisecond. For example, 25,000,000
        /// elapsed ticks gives 2,500 ms.
        /// </summary>
        long ticksPerMS = 10 * 1000;


        public int CurrentMS
        {
            get
            {
                return (int)currentTime;
            }
        }

        

        public int Volume
        {
            get
            {
                return fplay.MasterVolume;
            }
            set
            {
                fplay.MasterVolume = value;
            }
        }
        public int Balance
        {
            get { return fplay.MasterBalance; }
            set { fplay.MasterBalance = value; }
        }


        /// <summary>
        /// If startTime is 0, it is rebuilt so that currentTime is kept. With currentTime at 1,200,
        /// startTime becomes now minus 12,000,000. While paused, the position does not advance, so
        /// ticks repeat the same value.
        /// </summary>
        void timer_Tick(object o, EventArgs a)
        {
            if (startTime == 0)
            {
                startTime = DateTime.Now.Ticks - currentTime * ticksPerMS;
            }

            if (State == PlayerState.Playing)
            {
                currentTime = (DateTime.Now.Ticks - startTime) / ticksPerMS;
            }

            // At or past EndMS, the position is clamped to EndMS and one last tick is raised with
            // that value. Stop then resets currentTime to 0 before the stopped event is raised.
            if (currentTime >= sequence.EndMS)
            {
                currentTime = sequence.EndMS;
                OnSequenceTicked(new TickArgs((int)currentTime));
                Stop();
                OnSequenceStopped(new EventArgs());
                return;
            }

            OnSequenceTicked(new TickArgs((int)currentTime));
        }
        public void Destroy()
        {
            Stop();
        }

        public void Release()
        {
            Stop();

            fplay.Stop();
            fplay.Release();
        }

        /// <summary>
        /// Playback stops before the sequence is replaced. With no usable audio file, Release stops
        /// the audio player and releases it. The timer period is set to the frame interval.
        /// </summary>
        public void LoadContent(Sequence s, string audioFile)
        {
            Stop();
            sequence = s;

            fplay.Stop();
            if (!string.IsNullOrEmpty(audioFile) && File.Exists(audioFile))
            {            
                fplay.LoadSong(audioFile);
            }
            else
            {
                Release();
            }
            timer.Period = ZenvaTiaController.MILLIS_PER_FRAME;
            timer.Resolution = 10;      
        }

        /// <summary>
        /// Starting from Stopped rewinds both the clock and the audio to 0. Starting from Paused
        /// clears startTime so the next tick carries on from the kept currentTime.
        /// </summary>
        public override void Start()
        {
            if (State == PlayerState.Playing)
            {
                return;
            }

            if (State == PlayerState.Stopped)
            {
                startTime = DateTime.Now.Ticks;
                currentTime = 0;
                SetPosition(0);
                fplay.Play();
            }
            else
            {
                startTime = 0;
                fplay.Resume();
            }
           
            State = PlayerState.Playing;

            timer.Start();
        }
        /// <summary>
        /// If ms is negative or beyond MaxMS, SetPosition ignores it and playback continues from
        /// the current position.
        /// </summary>
        public void StartFrom(int ms)
        {           
            if (State == PlayerState.Playing)
            {
                return;
            }
            startTime = 0;

            fplay.Play();
            SetPosition(ms);
            fplay.Resume();
            this.State = PlayerState.Playing;
            timer.Start();
        }
        
        public override void Stop()
        {
            State = PlayerState.Stopped;
            timer.Stop();
            startTime = 0;
            currentTime = 0;
            fplay.Stop();
        }

        /// <summary>
        /// The timer keeps running while paused, so tick events keep firing with the same position.
        /// </summary>
        public override void Pause()
        {
            State = PlayerState.Paused;
            startTime = 0;
            fplay.Pause();
        }

        /// <summary>
        /// This is also true while paused, because only Playing counts as not stopped.
        /// </summary>
        public bool IsStopped
        {
            get
            {
                return this.State != PlayerState.Playing;
            }
        }
        public bool IsPaused
        {
            get
            {
                return this.State == PlayerState.Paused;
            }
        }
        public bool IsPlaying
        {
            get
            {
                return this.State == PlayerState.Playing;
            }
        }
        public bool IsLoaded
        {
            get
            {
                return sequence != null;
            }
        }

        /// <summary>
        /// A value outside 0 to MaxMS is dropped without any change. Otherwise the clock and the
        /// audio position move together.
        /// </summary>
        public void SetPosition(int whenMS)
        {
            
            if (whenMS < 0)
            {
                return;
            }
            if (whenMS > sequence.MaxMS)
            {
                return;
            }
            currentTime = whenMS;
            startTime = DateTime.Now.Ticks - currentTime * ticksPerMS;        
            fplay.SetPos(whenMS);
        }

        public override void Unload()
        {
            Stop();
        }


        public override void Load()
        {
        }
    }
}
