namespace NationalInstruments.SignalExpress.Shared
{
	/// <summary>
	/// Data whose Value is expected to hold a string.
	/// </summary>
	public class mxwStringData : mxwData
	{
		public mxwStringData( mxwTask task)
			: base( task)
		{
		}
		public string StringValue
		{
			get
			{
				// Throws if Value is not a string; a null Value yields null.
				return (string)Value;
			}
		}
	}
}
