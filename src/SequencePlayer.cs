using System;

namespace ZenvaTia
{
    public enum PlayerState
    {
        Stopped,
        Playing,
        Paused
    }

    /// <summary>
    /// Base of the players: their state and the tick and stopped events.
    /// </summary>
    public abstract class SequencePlayer
    {
        public delegate void StoppedEventHandler(object sender);

        public class TickArgs : EventArgs
        {
            public int CurrentMS;

            public TickArgs(int ms)
            {
                CurrentMS = ms;
            }
        }

        public event EventHandler<TickArgs> SequenceTicked;

        public event StoppedEventHandler SequenceStopped;

        public PlayerState State { get; protected set; }

        public abstract void Start();

        public abstract void Stop();

        public abstract void Pause();

        public abstract void Load();

        public abstract void Unload();

        protected void OnSequenceTicked(TickArgs e)
        {
            SequenceTicked?.Invoke(this, e);
        }

        protected void OnSequenceStopped(EventArgs e)
        {
            SequenceStopped?.Invoke(this);
        }
    }
}
