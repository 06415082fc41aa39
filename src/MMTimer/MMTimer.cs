#nullable enable
using System;
using System.Runtime.InteropServices;

namespace MMTimer
{
	/// <summary>
	/// The timer capability structure on Windows32.
	/// </summary>
	[StructLayout(LayoutKind.Sequential)]
	public struct TimerCaps
	{
		/// <summary>
		/// Sequential layout keeps the fields in the order the native timer-caps call fills them.
		/// </summary>
		public int periodMin;
		public int periodMax;
	}

	#region TimerStartException class
	/// <summary>
	/// String type exception for the MMTimer class.
	/// </summary>
	[Serializable]
	public class TimerStartException : ApplicationException
	{
		public TimerStartException(string message) : base(message) 
		{}

	}
	#endregion TimerStarException class


	/// <summary>
	/// Periodic timer: raises Tick every Period milliseconds on a thread-pool thread until Stop.
	/// Resolution is kept for callers; the pool timer decides the real accuracy.
	/// </summary>
	public class Timer
	{
		System.Threading.Timer? timer;

		public int Period { get; set; } = 10;

		public int Resolution { get; set; } = 1;

		public event EventHandler? Tick;

		public void Start()
		{
			if (timer != null)
				return;
			if (Period <= 0)
				throw new TimerStartException("Unable to start timer: the period must be positive.");
			// A callback already queued when Stop runs raises nothing.
			timer = new System.Threading.Timer(state => { if (timer != null) Tick?.Invoke(this, EventArgs.Empty); }, null, Period, Period);
		}

		public void Stop()
		{
			System.Threading.Timer? t = timer;
			timer = null;
			t?.Dispose();
		}
	}
}
