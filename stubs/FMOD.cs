// Stand-in for the FMOD audio engine (a native library that no registry serves, and there is no
// sound device here). Only the members fplayer calls. createSound reads the length of a PCM WAV
// file from its header; a channel checks the positions it is given against that length; closing
// the system stops the channels it played. No sound.
using System;
using System.Collections.Generic;
using System.IO;

namespace FMOD
{
    public enum RESULT { OK, ERR_FILE_NOTFOUND, ERR_FORMAT, ERR_INVALID_PARAM, ERR_INVALID_HANDLE }

    public enum INITFLAG { NORMAL = 0 }

    [Flags]
    public enum MODE { _2D = 0x8, SOFTWARE = 0x40, CREATESTREAM = 0x80, OPENONLY = 0x100 }

    public enum TIMEUNIT { MS = 1 }

    public enum CHANNELINDEX { FREE = -1 }

    public static class Factory
    {
        public static RESULT System_Create(ref System system)
        {
            system = new System();
            return RESULT.OK;
        }
    }

    public class System
    {
        readonly List<Channel> channels = new List<Channel>();

        public RESULT init(int maxchannels, INITFLAG flags, IntPtr extradriverdata)
        {
            return maxchannels > 0 ? RESULT.OK : RESULT.ERR_INVALID_PARAM;
        }

        public RESULT createSound(string name, MODE mode, ref Sound sound)
        {
            if (!File.Exists(name))
                return RESULT.ERR_FILE_NOTFOUND;
            try
            {
                using (BinaryReader br = new BinaryReader(File.OpenRead(name)))
                {
                    if (br.BaseStream.Length < 12 || new string(br.ReadChars(4)) != "RIFF")
                        return RESULT.ERR_FORMAT;
                    br.ReadInt32();
                    if (new string(br.ReadChars(4)) != "WAVE")
                        return RESULT.ERR_FORMAT;
                    int byteRate = 0;
                    while (br.BaseStream.Position + 8 <= br.BaseStream.Length)
                    {
                        string id = new string(br.ReadChars(4));
                        int size = br.ReadInt32();
                        if (id == "fmt ")
                        {
                            br.ReadBytes(8);
                            byteRate = br.ReadInt32();
                            br.ReadBytes(size - 12 + (size & 1));
                        }
                        else if (id == "data" && byteRate > 0)
                        {
                            sound = new Sound((uint)(size * 1000L / byteRate));
                            return RESULT.OK;
                        }
                        else
                        {
                            br.ReadBytes(size + (size & 1));
                        }
                    }
                }
            }
            catch (Exception)
            {
                // Not a readable WAV (a chunk name that does not decode, a bad chunk size, a
                // cut-off header): the engine's answer is the format error.
            }
            return RESULT.ERR_FORMAT;
        }

        public RESULT playSound(CHANNELINDEX index, Sound sound, bool paused, ref Channel channel)
        {
            if (sound.Released)
                return RESULT.ERR_INVALID_HANDLE;
            channel = new Channel(sound.LengthMS);
            channels.Add(channel);
            return RESULT.OK;
        }

        public RESULT close()
        {
            foreach (Channel c in channels)
                c.stop();
            channels.Clear();
            return RESULT.OK;
        }

        public RESULT release()
        {
            return RESULT.OK;
        }
    }

    public class Sound
    {
        internal readonly uint LengthMS;
        internal bool Released;

        internal Sound(uint lengthMS)
        {
            LengthMS = lengthMS;
        }

        public RESULT getLength(ref uint length, TIMEUNIT unit)
        {
            length = LengthMS;
            return RESULT.OK;
        }

        public RESULT release()
        {
            Released = true;
            return RESULT.OK;
        }
    }

    /// <summary>
    /// A playing sound: it checks the position against the length and refuses calls once stopped.
    /// </summary>
    public class Channel
    {
        readonly uint lengthMS;
        bool stopped;

        internal Channel(uint lengthMS)
        {
            this.lengthMS = lengthMS;
        }

        public RESULT setPosition(uint position, TIMEUNIT unit)
        {
            if (stopped || position > lengthMS)
                return RESULT.ERR_INVALID_PARAM;
            return RESULT.OK;
        }

        public RESULT setPaused(bool paused)
        {
            return stopped ? RESULT.ERR_INVALID_PARAM : RESULT.OK;
        }

        public RESULT setVolume(float volume)
        {
            return RESULT.OK;
        }

        public RESULT setPan(float pan)
        {
            return RESULT.OK;
        }

        public RESULT stop()
        {
            stopped = true;
            return RESULT.OK;
        }
    }
}
