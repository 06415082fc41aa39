/*
 * Holds the audio settings for a controller: an ambient file and a scare file (both stored as
 * names relative to the controller's directory), a trigger delay, a volume and the serial media
 * type. Init must attach the owning controller before the file checks or path helpers can work.
 * Every setter goes through Update, which marks that controller dirty. Changing the scare file
 * deletes the old file from the controller directory and reloads its waveform peaks. The audio
 * length derived from those peaks then caps the controller sequence's end time.
 */
using System;
using System.IO;
using System.ComponentModel;
namespace ZenvaTia
{
    [Serializable]
    public class Media
    {
        /// <summary>
        /// The controller link is not serialized, so Init has to be called again after
        /// deserialization; until then the file checks return false.
        /// </summary>
        [NonSerialized]
        private ZenvaTiaController _controller = null;
        public void Init(ZenvaTiaController parent)
        {
            _controller = parent;
        }

        /// <summary>
        /// Each setter routes through here so the owning controller is flagged as changed; with no
        /// controller attached, the change is only held in memory.
        /// </summary>
        private void Update()
        {
            if (_controller != null)
            {
                _controller.SetDirty();
            }
        }

        public bool AmbientAudioFileExists()
        {
            if (_controller == null) return false;

            // The path is the controller directory joined with the stored name, so names are
            // always treated as relative to that directory.
            string fpath = _controller.ControllerDir() + "\\" + _ambientFileName;
            if (string.IsNullOrEmpty(fpath)) return false;
            return System.IO.File.Exists(fpath);
        }

        public bool ScareAudioFileExists()
        {
            if (string.IsNullOrEmpty(_audioFileName)) return false;
            if (_controller == null) return false;

            string fpath = _controller.ControllerDir() + "\\" + _audioFileName;
            if (string.IsNullOrEmpty(fpath)) return false;
            return System.IO.File.Exists(fpath);
        }
        private string _ambientFileName = string.Empty;
        private byte _mediaDelay;
        private byte _volume = 30;
        private SerialMediaType _serialMediaType = SerialMediaType.Mp3_ScareOnly;
        private string _audioFileName = string.Empty;
        /// <summary>
        /// Holds one peak array per entry; AudioMS reads only the first.
        /// </summary>
        private byte[][] audiodata;
        public Media()
        {
        }

        [CategoryAttribute("Media"),
        DescriptionAttribute("The audio file to be used as ambient audio. This file will be copied to SD card as 001.mp3")]
        public string AmbientAudioFileName
        {
            get { return _ambientFileName; }
        }

        /// <summary>
        /// Replacing the ambient file deletes the previous one from the controller directory if it
        /// is present, and delete failures are ignored. It then picks the media type: an empty name
        /// gives scare-only, and any other name gives ambient plus scare. Passing the current name
        /// does nothing.
        /// </summary>
        public void SetAmbientAudioFile(string newpath)
        {
            if (_ambientFileName != newpath) {
                if (AmbientAudioFileExists()) {
                    try {
                        File.Delete(AmbientAudioFullPath());
                    } catch (Exception) {}
                }
                _ambientFileName = newpath;
                if (string.IsNullOrEmpty(_ambientFileName)) {
                    _serialMediaType = SerialMediaType.Mp3_ScareOnly;
                } else _serialMediaType = SerialMediaType.Mp3_Ambient_Scare;
                Update();
            }
        }

        /// <summary>
        /// Delay period, in hundredths of a second, after triggering media device (compensates for start lag).  Example: 50 would be half a second.
        /// </summary>
        [CategoryAttribute("Media"),
        DescriptionAttribute("Delay period, in hundredths of a second, after triggering media device (compensates for start lag).  Example: 50 would be half a second.")]
        public byte MediaDelay
        {
            get { return this._mediaDelay; }
            set { this._mediaDelay = value; this.Update(); }
        }

        [CategoryAttribute("Audio Type"),
        DescriptionAttribute("Media device type to be notified upon trigger.  You may also choose if you want just a scare track, or both scare and ambient tracks."),
        DisplayName("Serial Media Type")]
        public SerialMediaType SerialMediaType
        {
            get { return _serialMediaType; }
            set { _serialMediaType = value; Update(); }
        }


        [CategoryAttribute("Audio Type")]
        [DisplayName("Type Description")]
        public string SerialMediaTypeDesc
        {
            get
            {
                switch (_serialMediaType)
                {
                    case SerialMediaType.Mp3_ScareOnly: return "Serial triggers only the scare audio track @29200";
                    case SerialMediaType.Mp3_Ambient_Scare: return "Serial triggers ONLY the ambient audio track at 29500";
                    case SerialMediaType.Video: return "Serial triggers the video start at 29500. To use the Video type, you must load a Video file.";
                    default: return "Serial triggers BOTH the scare track and ambient track(from SD card), and cache the video.";
                }
            }
        }

        [CategoryAttribute("Media"),
        DescriptionAttribute("Audio volume, from 1 (quiet) to 30 (loud)")]
        public byte Volume
        {
            // Out-of-range values are replaced with 30 rather than clamped to the nearer end, so 0
            // becomes 30, as does 45. The getter also repairs the stored field.
            get { if (_volume < 1) _volume = 30; if (_volume > 30) _volume = 30; return _volume; }
            set {
				_volume = value;
                if (_volume < 1) _volume = 30; 
				if (_volume > 30) _volume = 30;
				Update();
			}
        }

        [DisplayNameAttribute("Scare Audio File"),
        DescriptionAttribute("File name of scare audio track, will be copied to SD card as 002.mp3"),
        CategoryAttribute("Media")]
        public string AudioFileName
        {
            get { return _audioFileName; }
        }

        /// <summary>
        /// Follows the same delete-then-replace pattern as the ambient setter. It then reloads the
        /// waveform peaks and shortens the controller's sequence to the audio length.
        /// </summary>
        public void SetAudioFileName(string fname)
        {
			if (_audioFileName != fname) {
				if (ScareAudioFileExists()) {
					try {
						File.Delete(GetAudioFullPath());
					} catch (Exception) {}
				}
				_audioFileName = fname;
				// RebuildSamples computes peaks only when audiodata is null, so clearing it here
				// forces the new file to be read. An empty name is cleared inside RebuildSamples
				// instead.
				if (!string.IsNullOrEmpty(_audioFileName)) { audiodata = null; }
				RebuildSamples();
				if (_controller != null) {
					// Zero means no peaks were loaded (no file, or a failed read), and EndMS is
					// left unchanged. Otherwise EndMS takes the smaller of the audio length and
					// MaxMS.
					if (this.AudioMS > 0) {
                        _controller.Sequence.EndMS = Math.Min(this.AudioMS, _controller.MaxMS);
					}
				}
				// If the type is still the enum's default value, it is set to scare-only.
				if (_serialMediaType == default(SerialMediaType)) {
					_serialMediaType = SerialMediaType.Mp3_ScareOnly;
				}
				Update();
			}
        }

        [BrowsableAttribute(false)]
        public byte[][] AudioData
        {
            get { return this.audiodata; }
            set { this.audiodata = value; }
        }

        [BrowsableAttribute(false)]
        public int AudioMS
        {
            get
            {
                if (audiodata == null) return 0;
                // The length is the first entry's peak count times the milliseconds each peak
                // covers.
                return audiodata[0].Length * RenderWaveFile.WaveDrawing.MS_PER_PEAK;
            }
        }

        [CategoryAttribute("Media")]
        public string AudioLength
        {
            get
            {
                TimeSpan ts = new TimeSpan(0, 0, 0, 0, this.AudioMS);
                // Shows mm:ss.hh. Milliseconds are padded to three digits and cut to two, so 83075
                // ms gives 01:23.07. Only the TimeSpan minutes component is shown, not hours.
                return string.Format("{0:00}:{1:00}.{2:00}", ts.Minutes, ts.Seconds, ts.Milliseconds.ToString().PadLeft(3, '0').Substring(0, 2));
            }
        }


        public string GetAudioFullPath()
        {
			// An empty name yields an empty string rather than a bare directory path.
			if (string.IsNullOrEmpty(_audioFileName)) { return ""; }
            return this._controller.ControllerDir() + "\\" + _audioFileName;
        }

        public string AmbientAudioFullPath()
        {
            return _controller.ControllerDir() + "\\" + _ambientFileName;
        }

        /// <summary>
        /// Loads peaks only when the file exists and none are cached. Any exception during the read
        /// is swallowed and leaves audiodata as it was.
        /// </summary>
        public void RebuildSamples()
        {
            try
            {
                string fullpath;
				if (string.IsNullOrEmpty(_audioFileName)) {
                this.audiodata = null; 
                return;
				}
                fullpath = GetAudioFullPath();
                FileInfo finfo = new FileInfo(fullpath);
                if (finfo.Exists)
                {
                    if (audiodata == null)
                        audiodata = RenderWaveFile.WaveDrawing.GetPeaks(finfo.FullName);
                }
            }
            catch (Exception)
            {

            }
        }
 
        /// <summary>
        /// Appends an "Audio" header padded with asterisks to 100 characters, then the two file
        /// names, the raw stored volume and the serial mode name.
        /// </summary>
        public void GetRecap(ref System.Text.StringBuilder sb)
        {
            sb.AppendLine();
            sb.AppendLine("Audio".PadRight(100, '*'));
            sb.AppendLine("Audio File Name: " + AudioFileName);
			sb.AppendLine("Ambient Audio File Name: " + AmbientAudioFileName);
			sb.AppendLine("Volume: " + _volume.ToString());
			sb.AppendLine("Serial Mode: " + _serialMediaType.ToString());
        }
       
    }
}
