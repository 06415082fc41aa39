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

}
