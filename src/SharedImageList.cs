using System;

namespace NationalInstruments.SignalExpress.Shared
{
	/// <summary>
	/// Maps the known type GUIDs to the index of their image.
	/// </summary>
	public static class SharedImageList
	{
		static Guid[] s_Types = new Guid[] { Helpers.g_LVDoubleType, Helpers.g_LVEnumType, Helpers.g_LVU32Type, Helpers.g_LVBooleanType };

		/// <summary>
		/// Returns 0 to 3 for the double, enum, U32 and boolean types, and -1 (no image) for any
		/// other type.
		/// </summary>
		public static int ImageIndexByType(Guid type)
		{
			return Array.IndexOf(s_Types, type);
		}
	}
}
