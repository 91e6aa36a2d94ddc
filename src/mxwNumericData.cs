/*
 * Data item read as double; NumericValue throws if Value is null or a boxed type other than
 * double.
 */
namespace NationalInstruments.SignalExpress.Shared
{
    public class mxwNumericData : mxwData
    {
        public mxwNumericData(mxwTask task)
            : base(task)
        {
        }

        public double NumericValue
        {
            get
            {
                return (double)Value;
            }
        }


    }
}
