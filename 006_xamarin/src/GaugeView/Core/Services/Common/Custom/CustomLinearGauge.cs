using System.Drawing;
using Steema.TeeChart.Styles;
using TeeChartConvert = Steema.TeeChart.Utils;
namespace QuavaRel.DiagnosticApp.Android
{
    public class CustomLinearGauge : LinearGauge
    {
        public CustomLinearGauge()
        {

        }
        public new Rectangle AxisRectangle
        {
            get
            {
                int height, width, x, y;
                if (Horizontal)
                {
                    height = Ticks.VertSize;
                    width = TeeChartConvert.Round(INewRectangle.Width * 0.8);
                    x = INewRectangle.X + (INewRectangle.Width / 2) - width / 2;
                    y = INewRectangle.Y + (INewRectangle.Height - height) / 2;
                }
                else
                {
                    height = TeeChartConvert.Round(INewRectangle.Height * 0.8);
                    width = Ticks.VertSize;
                    x = INewRectangle.X + (INewRectangle.Width / 2) - width / 2;
                    y = INewRectangle.Y + (INewRectangle.Height - height) / 2;
                }

                return new Rectangle(x, y, width, height);
            }
        }
    }
}
