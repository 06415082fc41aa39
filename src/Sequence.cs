namespace ZenvaTia {
	using System;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.Drawing;
	
	/// <summary>
	/// Each byte in the channel data is one frame, and Util.GetBit tests one channel within it.
	/// </summary>
	[Serializable()]
	public class Sequence : ZenvaTia.Data.Dirt {
		
		public const int FRAMES_MAX = 500;
		public const int FRAMES_WARN = 450;
		[NonSerialized()]
		private ZenvaTiaController _controller;
		
		private int _endMS;
		
		private bool[] _lockedChannels = new bool[8];
		
		private byte[] _baseChannelData = new byte[6000];
		
		[NonSerialized()]
		private System.Drawing.Color _drawColor = Color.Black;
		
		public Sequence() {
		}
		
		[Browsable(false)]
		public byte[] BaseChannelData {
			get {
				return this._baseChannelData;
			}
			set {
				this._baseChannelData = value;
			}
		}
		
		[Browsable(false)]
		public bool[] LockedChannels {
			get {
				return this._lockedChannels;
			}
			set {
				this._lockedChannels = value;
			}
		}

		[Description("Change by right-clicking the timeline")]
		public string SequenceLength {
			get {
				System.TimeSpan ts = new System.TimeSpan(0, 0, 0, 0, this.EndMS);
				// The milliseconds are cut to two digits, so 1250 ms shows as "00:01.25".
				return string.Format("{0:00}:{1:00}.{2:00}", ts.Minutes, ts.Seconds, ts.Milliseconds.ToString().PadLeft(3, '0').Substring(0, 2));
			}
		}
		
		[Browsable(false)]
		public int EndMS {
			get {
				return _endMS;
			}
			set {
				_endMS = value;
				this.SetDirty("EndMS");
			}
		}
		
		/// <summary>
		/// The controller is set before SetClean, and SetDirty only reaches the controller after
		/// Init or InitNew.
		/// </summary>
		public void Init(ZenvaTiaController c) {
			this._controller = c;
			SetClean();
		}
		
		public override void SetDirty() {
			base.SetDirty();
			if (!((_controller == null))) {
				_controller.SetDirty();
			}
		}
		
		public override void SetDirty(string prop) {
			base.SetDirty(prop);
			if (!((_controller == null))) {
				_controller.SetDirty();
			}
		}
		
		public void InitNew(ZenvaTiaController c) {
			this._controller = c;
			this.WipeChannelData();
			SetClean();
		}
		
		public void WipeChannelData() {
			// Needs a controller, so call Init or InitNew first.
			this._baseChannelData = new byte[this._controller.MaxFrames];
		}

		[Browsable(false)]
		public int MaxMS {
			get {
				return this._baseChannelData.Length * _controller.MS_PER_EVENT;
			}
		}
		
		public int BytesPerEvent() {
			return 1;
		}
		
		/// <summary>
		/// This finds runs of frames where the channel bit is set, from start to end inclusive. X
		/// starts at 0 for the start frame, and each frame is pixper wide. For example, bits
		/// 0,1,1,0 at pixper 2 give one rectangle at x 2 with width 4.
		/// </summary>
		public RectangleF[] CalcTangles(int channelDex, int start, int end, float pixper, int top, int height) {
			bool drawn = false;
			var tangles = new List<RectangleF>();
			RectangleF r = new RectangleF();
			var a = 0f;
			var frameOn = start;
			while (true) {
				while (end >= frameOn && frameOn < this._baseChannelData.Length) {
					if (Util.GetBit(this._baseChannelData[frameOn], channelDex)) {
						if (drawn) {
							r.Width += pixper;
						} else {
							r = new RectangleF(a, top, pixper, height);
							drawn = true;
						}
						
					} else {
						if (drawn) {
							tangles.Add(r);
							drawn = false;
						}
					}
					
					a += pixper;
					frameOn++;
				}
				
				if (drawn) {
					tangles.Add(r);
				}
				
				break;
			}
			return tangles.ToArray();
		}

		public byte GetEventAsByte(int slot) {
			return this._baseChannelData[slot];
		}
		
		public System.Drawing.Color DrawColor() {
			// Black means no colour has been picked yet.
			// A loaded sequence holds Empty instead, since the colour is not saved.
			if (this._drawColor == Color.Black || this._drawColor.IsEmpty) {
				this._drawColor = Util.StandardScrollingColor();
			}
			return this._drawColor;
		}
		
		/// <summary>
		/// The output is the first value, then count and value pairs, then a final value and 0. A
		/// frame is 50 ms, and runs split at 255. For example, frames 3,3,5 with EndMS 150 give
		/// 3,2,5,1, then the value at frame 3, then 0. When EndMS reaches the end of the data, the
		/// final value is that of the last frame.
		/// </summary>
		public byte[] GetEventData() {
			List<byte> buf = new List<byte>();

			byte last = this._baseChannelData[0];

			int length = this._baseChannelData.Length;

			buf.Add(this._baseChannelData[0]);

			int i = 0;
			byte cur;

			byte count = 0;

			while (true) {
				while (i < length && i < this._endMS / ZenvaTiaController.MILLIS_PER_FRAME) {
					cur = this._baseChannelData[i];

					if (cur != last || count == byte.MaxValue) {
						buf.Add(count);

						// a new value was encountered, add it to buffer
						buf.Add(cur);

						// save it
						last = cur;

						// reset the amount counted

						count = 0;
					}

					count += 1;
					i += 1;
				}

				// add anything that is left over
				buf.Add(count);
				break;
			}
			buf.Add(this._baseChannelData[Math.Min(this._endMS / ZenvaTiaController.MILLIS_PER_FRAME, length - 1)]);
			buf.Add(0);
			return buf.ToArray();
		}
		
		/// <summary>
		/// This matches the number of count and value pairs that GetEventData writes. The +2 covers
		/// the first run and the closing pair.
		/// </summary>
		public int GetEventFrameCount() {
			int length = this._baseChannelData.Length;
			int i = 0;
			byte cur;

			int retVal = 0;
			byte last = this._baseChannelData[0];

			byte count = 0;

			while (true) {
				while (i < length && i < this._endMS / ZenvaTiaController.MILLIS_PER_FRAME) {
					cur = this._baseChannelData[i];
					if (cur != last) {
						retVal += 1;
						last = cur;
						count = 0;
					}

					if (count == byte.MaxValue) {
						retVal += 1;
						count = 0;
					}

					count += 1;

					i += 1;
				}

				break;
			}
			
			retVal += 2;

			return retVal;
		}
	}
}
