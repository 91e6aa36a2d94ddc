/*
 * Data item read as bool; BooleanValue throws if Value is null or not a bool.
 */
namespace NationalInstruments.SignalExpress.Shared
{
    public class mxwBooleanData : mxwData
    {
        public mxwBooleanData(mxwTask task)
            : base(task)
        {
        }

        public bool BooleanValue
        {
            get
            {
                return (bool)Value;
            }
        }
    }
}
