using System;
using System.Diagnostics;

namespace NationalInstruments.SignalExpress.Shared
{
	/// <summary>
	/// Reports the library's diagnostic messages through System.Diagnostics.Trace; one instance
	/// is handed out through Sink.
	/// </summary>
	public class MessageSink
	{
		static MessageSink s_Sink;
		public static MessageSink Sink
		{
			get
			{
				if (s_Sink == null)
				{
					s_Sink = new MessageSink();
				}
				return s_Sink;
			}
		}
		internal MessageSink()
		{
		}
		/// <summary>
		/// Does nothing when condition is true; otherwise writes the message, with the sender as
		/// its category, and returns without stopping or throwing.
		/// </summary>
		public void DebugAssert(bool condition, object sender, string message)
		{
			if (!condition)
			{
				Trace.WriteLine(message, Convert.ToString(sender));
			}
		}
	}
}
