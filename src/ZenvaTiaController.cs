/*
 * Holds one show controller's settings, channel list, media settings and event sequence, and turns
 * them into the byte blocks, tree view nodes and readme text the application uses. Load and Save
 * move the whole object through ObjectXMLSerializer in binary form, then call Init, which hands
 * this controller to every channel, the sequence and the media settings and ends with the object
 * clean. Property setters mark the object dirty through the Dirt base, so any step that calls Init
 * after a change must call SetDirty again to keep that change unsaved. Every millisecond figure
 * here is derived from the fixed 50 ms frame.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.ComponentModel;
using System.Windows.Forms;
using System.Reflection;
using ZenvaTia.Data;
using System.Text;

namespace ZenvaTia
{
    /// <summary>
    /// Marks the class and its fields for the binary serialization that Load and Save use.
    /// </summary>
    [Serializable()]
    public class ZenvaTiaController : Dirt
    {
        #region MEM

        public const int MEM_SLOTS = 9;
        /// <summary>
        /// 20 frames of 50 ms give 1000 ms; the two constants stay consistent only while their
        /// product is 1000.
        /// </summary>
        public const int FPS = 20; //don't touch
        public const int MILLIS_PER_FRAME = 50;//must be whole int
        /// <summary>
        /// One row per PinMapping value, selected by casting the enum to int; GetRecap reads
        /// columns 8, 9 and 10 of a row as the trigger input, analog output and video capture pins.
        /// </summary>
        public static UInt16[,] PIN_MAPS = new UInt16[,] { { 2, 3, 4, 5, 6, 7, 8, 9, 11, 10, 12 }, { 7, 6, 5, 4, 8, 9, 10, 11, 16, 17, 18 }, { 1, 2, 3, 4, 5, 6, 7, 8, 0, 0, 0 } };


        /// <summary>
        /// VersionMatch accepts a version string only when its first three dot-separated parts
        /// equal these bytes, in order.
        /// </summary>
        byte[] _stamp_buff = new byte[] { 8, 2, 0 };//hardcode this too adjust

        string _displayname = "Untitled";
        string _filepath = String.Empty;
        PinMapping _pinMapping;
        TriggerAmbientLevel _triggerAmbientLevel;
        TimingOffsetType _timingOffsetType;
        
        

        string _comment = String.Empty;

        List<Channel> _baseChannels = new List<Channel>();


        /// <summary>
        /// Defaults to 15 seconds; GetProperties writes it at index 4 and the readme reports it.
        /// </summary>
        byte _delayEndSecs = 15;
        byte _bootDelaySecs;


        string _lastError = String.Empty;

        Media _mediaProps = new Media();

        Sequence _sequence = new Sequence();

        #endregion

        #region CONSTRUCTOR

        #endregion


        #region PROPS

        [Browsable(false)]
        public String FilePath
        {
            get { return _filepath; }
            set { _filepath = value; }
        }


        [Browsable(false)]
        public virtual int BaseChannels
        {
            // Reports the number of channels, not the list itself, which is exposed through
            // Channels.
            get { return _baseChannels.Count; }
        }

        public static String Extension()
        {
            return ".altd";
        }


        /// <summary>
        /// represents friendly name for the file
        /// </summary>

        public String DisplayName
        {
            get { return _displayname; }
            set
            {
                _displayname = value;
                SetDirty();
            }
        }
        
        /// <summary>
        /// use to assign output TTL pin numbers, as well as trigger pin and media out pins
        /// </summary>
        [Description("Use to assign output TTL pin numbers, as well as trigger pin and media out pins")]
        public PinMapping PinMapping
        {
            get { return _pinMapping; }
            set
            {
                _pinMapping = value;
                SetDirty();
            }
        }


        /// <summary>
        /// Set low if using a PIR.  Set hi if not using a pull down resistor.  See documentation for more info.
        /// </summary>
        [Description("Set low if using a PIR. Set Hi if not using a pull-down resistor. See documentation for more info.")]
        public TriggerAmbientLevel TriggerAmbientLevel
        {
            get { return _triggerAmbientLevel; }
            set
            {
                _triggerAmbientLevel = value;
                SetDirty();
            }
        }

        [Description("Choose Default to add a -.405 ms per frame timing offset. This compensates for out of spec timing on Chinese Arduino clones. Choose None for true 50ms with zero offset.")]
        [DisplayName("Timing Offset Type")]
        public TimingOffsetType TimingOffsetType
        {
            get { return _timingOffsetType; }
            set
            {
                _timingOffsetType = value;
                SetDirty();
            }
        }

        [DisplayName("End Sequence Delay Seconds")]
        [Description("The delay in seconds (after playing a sequence) before controller is triggerable again")]
        [Category("Timing")]
        public byte EndSeqDelaySecs
        {
            get { return _delayEndSecs; }
            set
            {
                _delayEndSecs = value;
                SetDirty();
            }
        }

        [Description("The delay in seconds to pause after the controller boots up befor it becomes triggerable")]
        [Category("Timing")]
        [DisplayName("Boot Delay Seconds")]
        public byte BootDelaySecs
        {
            get { return _bootDelaySecs; }
            set
            {
                _bootDelaySecs = value;
                SetDirty();
            }
        }


        [Editor("System.ComponentModel.Design.MultilineStringEditor, System.Design, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a", "System.Drawing.Design.UITypeEditor, System.Drawing, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        public string Comments
        {
            get { return _comment; }
            set
            {
                _comment = value;
                SetDirty();
            }
        }

        [Browsable(false)]
        public Media Media
        {
            get { return _mediaProps; }
        }

        [Browsable(false)]
        public Sequence Sequence
        {
            get { return _sequence; }
            set { _sequence = value; }
        }

        [Browsable(false)]
        public List<Channel> Channels
        {
            get { return _baseChannels; }
            set { _baseChannels = value; }
        }

        [Browsable(false)]
        public int MaxFrames
        {
            // The frame count is the length of the sequence's BaseChannelData; a null sequence
            // gives 0.
            get { return (this.Sequence == null ? 0 : this.Sequence.BaseChannelData.Length); }
        }
        [Browsable(false)]
        public int MaxMS
        {
            // Example: 120 frames times 50 ms gives 6000 ms.
            get { return (this.Sequence == null ? 0 : this.Sequence.BaseChannelData.Length * MILLIS_PER_FRAME); }
        }

        public int SelectedChannel()
        {
            // Returns the index of the first channel flagged isSelected, or -1 when none is, which
            // includes an empty list.
            for (int i = 0; i < _baseChannels.Count; i++)
            {
                if (!_baseChannels[i].isSelected) continue;
                return i;
            }
            return -1;
        }

        [Browsable(false)]
        public int MS_PER_EVENT
        {
            get { return ZenvaTiaController.MILLIS_PER_FRAME; }
        }

        #endregion


        #region METHODS

        public virtual bool VersionMatch(String sTest)
        {
            int matches = 0;
            if (string.IsNullOrEmpty(sTest)) return false;
            var t = sTest.Split('.');
            if (t == null) return false;
            if (t.Length < _stamp_buff.Length) return false;
            for (int i = 0; i < _stamp_buff.Length; i++)
            {
                if (t[i] == _stamp_buff[i].ToString()) matches++;
                else break;
            }
            return matches == _stamp_buff.Length;
        }




        public void InitNew(int chCount)
        {
           
            // Starts from an empty channel list and resets Util's standard colour cycle before
            // taking one colour per channel, so colouring starts from the same point on every new
            // controller.
            _baseChannels.Clear();
            Util.ResetStandardColor();
            for (int i = 0; i < chCount; i++)
            {
                _baseChannels.Add(new Channel("Channel " + (i + 1)));
                _baseChannels[i].DrawColor = Util.StandardScrollingColor();
            }
            // Init runs before the sequence's InitNew so channels and media are already bound to
            // this controller, and it leaves the new object clean.
            Init();
            _sequence.InitNew(this);
        }

        public void Add4Channels()
        {
            // Growth only goes from four to eight channels: an eight-channel controller returns at
            // once, and indexes 4 to 7 below match the new channels only when exactly four exist,
            // which is when RebuildTreeView attaches cmAdd4.
            if (_baseChannels.Count == 8) return;
            // Positions the colour cycle at 4, the first new index, so the added channels follow
            // on from the first four.
            Util.ResetStandardColorTo(4);
            for (int i = 4; i < 8; i++)
            {
                _baseChannels.Add(new Channel("Channel " + (i + 1)));
                _baseChannels[i].DrawColor = Util.StandardScrollingColor();
            }
            // Init leaves the object clean, so SetDirty has to come after it to record the added
            // channels as an unsaved change.
            Init();
            SetDirty();
        }


        public void Init()
        {
            // Hands this controller to each channel, the sequence and the media settings; SetClean
            // then clears the dirty flag and repeats those same Init calls.
            foreach (Channel ch in _baseChannels)
            {
                ch.Init(this);
            }
            _sequence.Init(this);
            _mediaProps.Init(this);
            SetClean();
        }


        public override void SetDirty()
        {
            // _isDirty comes from the Dirt base; returning early means base.SetDirty runs only on
            // the change from clean to dirty, not on every property set.
            if (_isDirty) return;
            base.SetDirty();
        }

        public override void SetClean()
        {
            base.SetClean();
            // After the flag is cleared the children are bound to this controller again, so Init,
            // Load and Save all leave them pointing at it.
            foreach (Channel ch in _baseChannels)
            {
                ch.Init(this);
            }
            _sequence.Init(this);
            _mediaProps.Init(this);
        }

        public bool ImportAudioFile(FileInfo fi)
        {
            try
            {
                // A missing source file returns false without any message.
                if (!fi.Exists) return false;
                // The controller's own path decides the destination folder; an empty _filepath
                // makes this FileInfo constructor throw, which the catch turns into a message and
                // false.
                FileInfo controllerFile = new FileInfo(_filepath);
                // Folder names are compared in lower case, so a file already inside the controller
                // folder counts as imported and nothing is copied.
                if (fi.Directory.FullName.ToLower() == controllerFile.Directory.FullName.ToLower()) return true;//get out, don't make seomthing sysmetric

                FileInfo targetFile = new FileInfo(controllerFile.Directory.FullName + @"\" + fi.Name);
                if (!targetFile.Exists) fi.CopyTo(targetFile.FullName, true);
                else
                {
                    // When the file is already there the user chooses: No keeps the existing copy,
                    // Yes overwrites it, and either way the result is true.
                    if (MessageBox.Show("This file has already been added to the controller:\r\n" + targetFile.FullName, "Transfer Audio?", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.No) return true;
                    fi.CopyTo(targetFile.FullName, true);
                    return true;
                }
                return true;

            }
            catch (System.Exception caught)
            {
                // Any copy or path failure is shown to the user, and the method falls through to
                // return false.
                MessageBox.Show(caught.Message, "Error copying file");
            }
            return false;
        }

        public void WipeSeqData()
        {
            _sequence.WipeChannelData();
        }




        public void RebuildTreeView(ref TreeView tv, ContextMenuStrip cmAdd4)
        {
            tv.Nodes.Clear();
            // Builds a single root tagged with this controller, holding the channel list node, the
            // Media node and one node per mp3 file; each node's Tag carries the object or path it
            // stands for.
            TreeNode t = new TreeNode(_displayname, 0, 0);
            t.Tag = this;
            TreeNode tMaster = new TreeNode("Master " + BaseChannels + " ch output", 1, 1);
            tMaster.Tag = _baseChannels;
            // The add-four menu is attached only to a four-channel master node, the one case
            // Add4Channels can grow.
            if (_baseChannels.Count == 4) tMaster.ContextMenuStrip = cmAdd4;
            t.Nodes.Add(tMaster);

            TreeNode tSettings = new TreeNode("Media", 13, 13);
            tSettings.Tag = this.Media;
            t.Nodes.Add(tSettings);
            
            FileInfo fi = new FileInfo(_filepath);
            // Only mp3 files directly in the controller's folder are listed, each tagged with its
            // full path.
            if (fi.Directory.Exists)
            {
                FileInfo[] mp3Files = fi.Directory.GetFiles("*.mp3");
                TreeNode tMedia;

                foreach (FileInfo mp3File in mp3Files)
                {
                    tMedia = new TreeNode(mp3File.Name, 10, 10);
                    tMedia.Tag = mp3File.FullName;
                    tMedia.ToolTipText = "Double click to test audio via media player";
                    t.Nodes.Add(tMedia);
                }
            }

            tv.Nodes.Add(t);
            t.Expand();
        }

        public void SyncNode(ref TreeNode tn)
        {
            tn.Text = _displayname;
        }

        public void SyncTreeView(ref TreeView tv)
        {
            // Expects the root built by RebuildTreeView at Nodes[0]; an empty tree is left
            // untouched.
            if (tv.Nodes.Count < 1) return;
            tv.Nodes[0].Text = _displayname;
            tv.Refresh();
        }

        public byte[] GetProperties()
        {
            // Packs nine bytes in fixed order: pin mapping, HiOut bit mask, serial media type,
            // media delay, end delay, boot delay, volume, trigger level and timing offset.
            List<byte> props = new List<byte>();
            // Convert.ToByte on an enum takes its numeric value and throws OverflowException when
            // that value lies outside 0 to 255.
            props.Add(Convert.ToByte(_pinMapping));
            byte hiOutBits = 0;
            // Each channel's HiOut is folded into a single byte through Util.SetBit, with the
            // channel index as the bit position, so one byte covers up to eight channels.
            for (int j = 0; j < BaseChannels; j++)
            {
                hiOutBits = Util.SetBit(hiOutBits, j, _baseChannels[j].HiOut);
            }
            props.Add(hiOutBits);

            props.Add(Convert.ToByte(this.Media.SerialMediaType));
            props.Add(this.Media.MediaDelay);
            props.Add(_delayEndSecs);
            props.Add(_bootDelaySecs);
            props.Add(this.Media.Volume);
            props.Add(Convert.ToByte(_triggerAmbientLevel));
            props.Add(Convert.ToByte(_timingOffsetType));
            return props.ToArray();
        }

        public byte[] GetSeqData()
        {
            return _sequence.GetEventData();
        }

        public string ControllerDir()
        {
            // Returns an empty string instead of throwing when there is no path or the file is not
            // on disk; SaveReadme checks for that empty result.
            if (string.IsNullOrEmpty(_filepath)) return String.Empty;
            if (!File.Exists(_filepath)) return String.Empty;
            FileInfo fi = new FileInfo(_filepath);
            return fi.Directory.FullName;
        }

        public static ZenvaTiaController Load(string spath)
        {

            // A fresh controller is created first so that a failed load still returns a usable
            // object rather than null.
            ZenvaTiaController rv = new ZenvaTiaController();
            try
            {
                // rv is replaced only if deserialization succeeds; Init then binds the children
                // and marks the object clean, and FilePath is set afterwards because its setter
                // does not mark the object dirty.
                rv = ObjectXMLSerializer<ZenvaTiaController>.Load(spath, SerializedFormat.Binary);
                rv.Init();
                rv.FilePath = spath;
            }
            catch (System.Exception)
            {
                // On failure the default controller gets a fixed DisplayName, and that setter
                // marks it dirty.
                rv.DisplayName = "OctoBango";
            }
            return rv;
        }

        public static bool Save(ZenvaTiaController c)
        {
            bool rv = true;
            try
            {
                // Writes to the path the controller already carries; Init afterwards binds the
                // children again and clears the dirty flag.
                ObjectXMLSerializer<ZenvaTiaController>.Save(c, c.FilePath, SerializedFormat.Binary);
                c.Init();
            }
            catch (Exception caught)
            {
                MessageBox.Show(caught.Message);
                rv = false;
            }
            return rv;
        }

        public void CheckChannels(bool hi)
        {
            // Sets HiOut on every channel without calling SetDirty.
            foreach (Channel c in _baseChannels)
            {
                c.HiOut = hi;
            }
        }

        public string GetRecap()
        {
            StringBuilder sb = new StringBuilder();

            // Builds a plain-text report: a timestamp and header, the pin settings, the Media
            // section, one line per channel, the sequence totals and the program version.
            sb.AppendLine(DateTime.Now.ToString());
            sb.AppendLine();
            sb.AppendLine("".PadRight(100, '*'));
            sb.AppendLine("Name: " + _displayname);
            sb.AppendLine("File: " + _filepath);
            sb.AppendLine("Comments: " + _comment);
            sb.AppendLine();
            sb.AppendLine("".PadRight(100, '*'));
            sb.AppendLine("Pin Mapping: " + _pinMapping.ToString());
            // Append leaves the line open so that the Low or Hi suffix below finishes it.
            sb.Append("Trigger Ambient Level: " + _triggerAmbientLevel.ToString());
            if(TriggerAmbientLevel == TriggerAmbientLevel.Low)
            {
                sb.AppendLine(" - motion sensor trigger with a low signal");
            }
            else
            {
                sb.AppendLine(" - motion sensor trigger with a Hi signal");
            }
            // The row is chosen by the PinMapping enum's numeric value, and columns 8 to 10 give
            // the trigger, analog output and video capture pins.
            sb.AppendLine("Trigger input pin " + PIN_MAPS[(int)_pinMapping, 8].ToString() + ".");
            sb.AppendLine("Analog output pin " + PIN_MAPS[(int)_pinMapping, 9].ToString() + ".");
            sb.AppendLine("Video capture pin " + PIN_MAPS[(int)_pinMapping, 10].ToString() + ".");
            // Media writes its own section into the same builder, passed by reference.
            Media.GetRecap(ref sb);
            sb.AppendLine();
            sb.AppendLine("MEMORY ADDRESSABLE ".PadRight(100, '*'));
            sb.AppendLine();
            sb.AppendLine("Channel Address (binary, decimal, hex):");
            sb.AppendLine();
            foreach (Channel ch in Channels)
            {
                sb.AppendLine("Channel Address (binary, decimal, hex): " + ch.ReportDisplay());
            }
            sb.AppendLine();
            sb.AppendLine("SEQUENCE/EVENTS ".PadRight(100, '*'));
            sb.AppendLine();
            sb.AppendLine("Total Sequence Length - " + _sequence.SequenceLength);
            sb.AppendLine("Total events: " + _sequence.GetEventFrameCount());
            sb.AppendLine("Delay for controller waiting to be triggered (seconds) - " + _delayEndSecs.ToString());
            sb.AppendLine();
            sb.AppendLine();
            sb.AppendLine();
            sb.AppendLine();
            System.Version ver = Assembly.GetExecutingAssembly().GetName().Version;
            // The version line combines the assembly's major and minor numbers with
            // globals.All._loc_version.
            sb.AppendLine("*      " + ver.Major + "." + ver.Minor + "." + Data.globals.All._loc_version + ".");
            sb.AppendLine();
            sb.AppendLine("Notes:");
            sb.AppendLine("----------");
            sb.AppendLine("----------");
            sb.AppendLine("----------");
            return sb.ToString();
        }

        public bool SaveReadme()
        {
            try
            {
                // Without the controller's file there is no folder to write into.
                if (ControllerDir() == String.Empty) return false;
                // The readme is always written beside the controller file, as readme.txt.
                String spath = ControllerDir() + @"\readme.txt";
                if (File.Exists(spath))
                {
                    // Declining the overwrite returns false and keeps the old file; accepting
                    // deletes it before the new text is written.
                    if (MessageBox.Show("Overwrite old readme.txt?", "Save Readme?", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.No) return false;
                    File.Delete(spath);
                }
                Util.SaveFileText(spath, GetRecap());
                return true;
            }
            catch (System.Exception caught)
            {
                // Any failure while writing is shown to the user, and the method then returns
                // false.
                MessageBox.Show(caught.Message);
            }
            return false;
        }
        #endregion
    }

}
