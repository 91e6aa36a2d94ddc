using System;

namespace NationalInstruments.SignalExpress.Shared
{
	/// <summary>
	/// The type GUIDs that select the typed data subclasses, and a helper that raises events.
	/// </summary>
	public static class Helpers
	{
		public static readonly Guid g_LVDoubleType = new Guid("03B5A321-BB83-4726-8608-C3D59B025668");
		public static readonly Guid g_LVEnumType = new Guid("B28AF83F-A1D8-421B-BCA9-65B487840CF2");
		public static readonly Guid g_LVU32Type = new Guid("00764FD0-57F5-4431-9F41-9D6DFA404FEC");
		public static readonly Guid g_LVBooleanType = new Guid("1656548C-745B-4488-A89A-C19BE4F4A32B");

		/// <summary>
		/// Invokes the handler with the given sender and args; does nothing when nobody subscribed.
		/// </summary>
		public static void SendEvent(EventHandler handler, object sender, EventArgs e)
		{
			if (handler != null)
			{
				handler(sender, e);
			}
		}
	}
}
