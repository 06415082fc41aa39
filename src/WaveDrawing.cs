/*
 * Walks the RIFF chunks of a PCM WAV file and takes channel count, sample rate and sample width
 * from the fmt chunk. It then passes the reader, positioned at the data chunk, to ReadPeaks, which
 * keeps the largest level per 10 ms window. The fmt chunk must come before data, or channels is
 * still 0 and the file is rejected.
 */
using System;
using System.IO;

namespace RenderWaveFile
{
    /// <summary>
    /// Row index of AudioData: one row of peaks per channel of the track.
    /// </summary>
    public enum AudioChannel
    {
        Left = 0,
        Right = 1
    }

    /// <summary>
    /// Reads the peaks of a PCM WAV file for the waveform strip.
    /// </summary>
    public class WaveDrawing
    {
        public const int MS_PER_PEAK = 10;

        /// <summary>
        /// One row per AudioChannel, one peak (0-255) per 10 ms. A mono file gives the same row twice.
        /// </summary>
        public static byte[][] GetPeaks(string path)
        {
            using (BinaryReader br = new BinaryReader(File.OpenRead(path)))
            {
                if (new string(br.ReadChars(4)) != "RIFF")
                    throw new InvalidDataException("Not a RIFF file: " + path);
                // Skips the RIFF size field.
                br.ReadInt32();
                if (new string(br.ReadChars(4)) != "WAVE")
                    throw new InvalidDataException("Not a WAVE file: " + path);
                int channels = 0, rate = 0, bits = 0;
                // The loop ends only at the data chunk, or with an end-of-stream exception if
                // there is none.
                while (true)
                {
                    string id = new string(br.ReadChars(4));
                    int size = br.ReadInt32();
                    if (id == "fmt ")
                    {
                        if (br.ReadInt16() != 1)
                            throw new InvalidDataException("Only PCM WAV files are read: " + path);
                        channels = br.ReadInt16();
                        rate = br.ReadInt32();
                        // Skips byte rate (4 bytes) and block align (2 bytes).
                        br.ReadBytes(6);
                        bits = br.ReadInt16();
                        // Skips any extra fmt bytes, plus the pad byte that follows an odd-sized
                        // chunk.
                        br.ReadBytes(size - 16 + (size & 1));
                    }
                    else if (id == "data")
                    {
                        if (channels == 0 || (bits != 8 && bits != 16))
                            throw new InvalidDataException("Unsupported WAV format: " + path);
                        return ReadPeaks(br, size, channels, rate, bits / 8);
                    }
                    else
                    {
                        br.ReadBytes(size + (size & 1));
                    }
                }
            }
        }

        static byte[][] ReadPeaks(BinaryReader br, int size, int channels, int rate, int bytesPerSample)
        {
            int frameBytes = channels * bytesPerSample;
            int frames = size / frameBytes;
            long framesPer1000Peaks = (long)rate * MS_PER_PEAK;
            // Rounds up so a partial last window still gets a peak. For example, at 44100 Hz a
            // window is 441 frames, so 1000 frames give 3 peaks.
            int count = (int)((frames * 1000L + framesPer1000Peaks - 1) / framesPer1000Peaks);
            byte[][] peaks = { new byte[count], new byte[count] };
            for (int f = 0; f < frames; f++)
            {
                int index = (int)(f * 1000L / framesPer1000Peaks);
                for (int c = 0; c < channels; c++)
                {
                    // 8-bit samples are unsigned around 128 and 16-bit samples are signed, so both
                    // scale to 0-256; 256 is then capped to 255.
                    int level = bytesPerSample == 1 ? Math.Abs(br.ReadByte() - 128) * 2 : Math.Abs((int)br.ReadInt16()) / 128;
                    // Any channel after the second is folded into the Right row.
                    int row = Math.Min(c, 1);
                    byte peak = (byte)Math.Min(255, level);
                    if (peak > peaks[row][index])
                        peaks[row][index] = peak;
                }
            }
            if (channels == 1)
                peaks[1] = peaks[0];
            return peaks;
        }
    }
}
