namespace NationalInstruments.SignalExpress.Shared
{
	/// <summary>
	/// Observer of a task; each mxwTask creates one and registers it in its service container so
	/// that consumers can resolve it by type.
	/// </summary>
	public class DotNetObserver
	{
	}
}
