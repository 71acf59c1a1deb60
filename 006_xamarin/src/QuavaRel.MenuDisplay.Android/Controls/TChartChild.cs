using Android.Content;
using Steema.TeeChart;

namespace QuavaRel.DiagnosticApp.Android
{
    /// <summary>
    /// Chart of a linear gauge that keeps the real range of its values (the gauge itself works on a fake range)
    /// </summary>
    public class TChartChild : TChart
    {
        public TChartChild(Context context) : base(context)
        {
        }

        public double RealMax { get; set; }

        public double RealMin { get; set; }
    }
}
