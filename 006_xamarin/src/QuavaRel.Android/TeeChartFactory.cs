/*
 * Configures TeeChart linear gauges and line charts, mapping real values onto a fixed internal
 * gauge scale. SetLinearGauge stores the item's real range on the TChartChild and sets the gauge
 * to run from _fakeMin to _fakeMax. ConvertToFakeCoord and GetChartValue convert real readings
 * into that scale. Left_GetAxisDrawLabel turns each scale label back into a real value when the
 * axis is drawn. AfterLinChartDraw writes the current value, name and unit taken from the chart's
 * Tag. SetCaldazaChartStyle and GetAxisDrawLabelChart do the equivalent styling and label
 * formatting for ordinary line charts.
 */
using Steema.TeeChart;
using Steema.TeeChart.Tools;
using Steema.TeeChart.Styles;
using Steema.TeeChart.Drawing;
using System;
using QuavaRel.DiagnosticApp.Core.OperationItems;
using QuavaRel.DiagnosticApp.Android;
using System.Xml.Linq;
using System.Linq;
using System.Drawing;
using System.Text;
using System.Globalization;

namespace QuavaRel.DiagnosticApp.iOS.SharedView
{
    public static class TeeChartFactory
    {
        /// <summary>
        /// Five labels means four intervals, so the axis increment is a quarter of the gauge span.
        /// </summary>
        private static int _linearGaugeLabelsCount = 5;
        private static int _circularGaugeLabelsCount = 5;


        /// <summary>
        /// The gauge always runs from 10,000,000 to 50,000,000. With four steps of 10,000,000, each
        /// label's first digit (1 to 5) identifies its position on the axis.
        /// </summary>
        private static double _fakeMin = 10000000;
        private static double _fakeMax = 50000000;


        private static int _linearGaugePoints = 5;


        /// <summary>
        /// The chart must be a TChartChild, or the cast throws. item.MaxValue and item.MinValue
        /// must both have values.
        /// </summary>
        public static TChart SetLinearGauge(TChart chart, LinearGauge bar1, ControlItem item)
        {
            chart.AutoRepaint = false;
            SetCaldazaLinearGaugeStyle(bar1);
            TChartChild childChart = (TChartChild)chart;
            childChart.RealMax = item.MaxValue.Value;
            childChart.RealMin = item.MinValue.Value;
            bar1.Minimum = _fakeMin;
            bar1.Maximum = _fakeMax;
            // Removing the handler before adding it keeps repeated calls from attaching it twice.
            chart.AfterDraw -= AfterLinChartDraw;
            chart.AfterDraw += AfterLinChartDraw;
            if (item.RedZone.HasValue)
            {
                double redValue = ConvertToFakeCoord(childChart, (double)item.RedZone);
                // For this label, the green line is reused as a red-to-yellow gradient band. It
                // runs from the negated maximum to the negated red-zone coordinate, which mirrors
                // the red zone onto the negative side.
                if (item.Label == "Reactive Power" && item.TypeOfControl == ControlItem.ControlType.LinearGauge)
                {
                    bar1.GreenLine.Visible = true;
                    bar1.GreenLine.Gradient.Visible = true;
                    bar1.GreenLine.Gradient.StartColor = Constant.RedColor.ToSystemDrawing();
                    bar1.GreenLine.Gradient.EndColor = Constant.ScadaYellow.ToSystemDrawing();
                    bar1.GreenLineStartValue = -bar1.Maximum;
                    bar1.GreenLineEndValue = -GetSafeDouble(redValue);
                    bar1.GreenLine.Pen.Visible = false;
                }
                else
                {
                    bar1.GreenLine.Visible = false;
                }

                // The red band only appears when the red-zone coordinate falls below the gauge
                // maximum. It starts at the gauge minimum when the coordinate lies below it.
                // Example: range 0 to 100 with red zone 80 maps to 42,000,000, so the band covers
                // 42,000,000 to 50,000,000.
                if (item.RedZone.HasValue && redValue < bar1.Maximum)
                {
                    bar1.RedLine.Visible = true;
                    bar1.RedLineStartValue = bar1.Minimum > redValue ? bar1.Minimum : GetSafeDouble(redValue);
                    bar1.RedLineEndValue = bar1.Maximum;
                }
                else
                {
                    bar1.RedLine.Visible = false;
                }
            }
            else
            {
                bar1.GreenLine.Visible = false;
                bar1.RedLine.Visible = false;
            }
            // (50,000,000 - 10,000,000) / 4 = 10,000,000, which produces the five labels that
            // Left_GetAxisDrawLabel decodes by their leading digit.
            bar1.Axis.Increment = (bar1.Maximum - bar1.Minimum) / (double)(_linearGaugeLabelsCount - 1);
            chart.Zoom.Style = ZoomStyles.None;
            return chart;
        }

        /// <summary>
        /// Clamps the input to ±1e307, which keeps the band limits finite when the real range is
        /// very large.
        /// </summary>
        public static double GetSafeDouble(double input)
        {
            if (input > 1e307)
            {
                return 1e307;
            }
            if (input < -1e307)
            {
                return -1e307;
            }
            return input;
        }


   

        public static void SetCaldazaLinearGaugeStyle(LinearGauge gauge)
        {

            gauge.Chart.Aspect.View3D = false;
            gauge.Hand.Transparency = 0;
            gauge.FaceBrush.Gradient.Visible = false;
            gauge.Axis.AxisPen.Visible = true;
            gauge.Axis.AxisPen.Color = Constant.ScadaGray1.ToSystemDrawing();
            gauge.FaceBrush.Visible = false;
            gauge.Chart.Title.Visible = false;
            gauge.MaxValueIndicator.Visible = false;
            gauge.GreenLine.Visible = false;
            gauge.Ticks.Visible = false;
            gauge.MinorTicks.Visible = false;
            gauge.Axis.Title.Visible = false;
            gauge.Axis.Title.AutoPosition = false;
            gauge.Chart.Panel.Gradient.Visible = false;
            // SetLinearGauge calls this before setting Minimum and Maximum, then replaces this
            // increment with its own.
            gauge.Axis.Increment = (gauge.Maximum - gauge.Minimum) / (double)_linearGaugePoints;
            gauge.Hand.Color = Constant.ScadaGray3.ToSystemDrawing();
            gauge.RedLine.Gradient.EndColor = Constant.ScadaYellow.ToSystemDrawing();
            gauge.RedLine.Gradient.StartColor = Constant.RedColor.ToSystemDrawing();
            gauge.Chart.Panel.Color = Constant.ScadaGray2.ToSystemDrawing();
            gauge.Axis.Ticks.Color = Constant.WhiteColor.ToSystemDrawing();
            gauge.Axis.MinorTicks.Color = Constant.WhiteColor.ToSystemDrawing();
            gauge.Frame.Visible = false;
            gauge.Frame.OuterBand.Visible = false;
            gauge.Frame.MiddleBand.Visible = false;
            gauge.Frame.InnerBand.Color = Constant.ScadaYellow.ToSystemDrawing();

            gauge.Chart.Title.Font.Color = Constant.WhiteColor.ToSystemDrawing();
            gauge.Axis.Labels.Font.Color = Constant.WhiteColor.ToSystemDrawing();
            gauge.Axis.Title.Font.Color = Constant.WhiteColor.ToSystemDrawing();
            gauge.Axis.Labels.Font.SetCalibri(1);
            gauge.Axis.Title.Font.SetCalibri(2);
            gauge.RedLine.Pen.Visible = false;
            gauge.MinorTicks.VertSize = 4.ToPx();
            gauge.Ticks.VertSize = 18.ToPx();
            gauge.Axis.GetAxisDrawLabel -= Left_GetAxisDrawLabel;
            gauge.Axis.GetAxisDrawLabel += Left_GetAxisDrawLabel;
        }


        /// <summary>
        /// Rewrites each internal scale label as the real value at that position. The leading
        /// digit, skipping a minus sign, gives the 1-based label index. int.Parse throws if that
        /// character is not a digit.
        /// </summary>
        private static void Left_GetAxisDrawLabel(object sender, GetAxisDrawLabelEventArgs e)
        {
            int num=0;
            if(e.Text[0] == '-')
            {
                num= 1;
            }

            int axisLabelNumber = int.Parse(e.Text[num].ToString())-1;
            // A leading 0 gives index -1, so the label keeps its original text.
            if (axisLabelNumber < 0)
            {
                return;
            }

            TChartChild childChart = (TChartChild)((Axis)sender).Chart.Parent;
            // Labels are hidden until the chart has a Tag.
            if (childChart.Tag == null)
            {
                e.DrawLabel = false;
                return;
            }

            double realMaxScaled = childChart.RealMax  / 10.0;
            double realMinScaled = childChart.RealMin / 10.0;
            // Works out to (RealMax - RealMin) / 4. Dividing each bound by 10 first keeps the
            // subtraction from overflowing near double's limits. Example: range 0 to 100 gives a
            // step of 25. The label "30000000" is index 2, so it reads 50.
            double labelStepforCircular = (realMaxScaled - (realMinScaled)) / (_circularGaugeLabelsCount - 1) * 10;
            double num2 = childChart.RealMin;
            num2 = Math.Round(num2, 3);
            for (int i = 0; i < axisLabelNumber; i++)
            {
                num2 += labelStepforCircular;
            }
            string val = GetAxisLabel(num2, childChart.RealMin, childChart.RealMax, 10);
            int num3 = val.Length;
            // Labels of nine characters or fewer are padded with leading spaces to nine
            // characters, so they line up on the right.
            int num4 = 9 - num3;
            if (10 - num3 > 0)
            {
                StringBuilder stringBuilder = new StringBuilder();
                for (int j = 0; j < num4; j++)
                {
                    stringBuilder.Append(" ");
                }


                val = val.Insert(0, stringBuilder.ToString());
            }

            e.Text = val;
        }


        /// <summary>
        /// Uses the current culture's default format. Text longer than 11 characters switches to
        /// invariant one-decimal scientific notation, such as "1.2E+010".
        /// </summary>
        private static string GetAxisLabel(double value, double minValue, double maxValue, int space)
        {
            int maxlen = 11;
            string text = value.ToString();
            if (text.Length > maxlen)
            {
                return value.ToString("E1", CultureInfo.InvariantCulture);
            }
            return text;
        }

        /// <summary>
        /// Draws two lines of text after each repaint. The chart Tag's value goes inside the axis
        /// rectangle, vertically centred from the font size. The name, with ", unit" when a unit
        /// exists, goes just below. Series[0] must be a CustomLinearGauge.
        /// </summary>
        private static void AfterLinChartDraw(object sender, Graphics3D g)
        {
            g.Font.Name = "SANS_SERIF";
            CustomLinearGauge custChart = (CustomLinearGauge)((TChart)sender).Series[0];
            Point point = custChart.AxisRectangle.Location;
            g.Font.Color = Constant.WhiteColor.ToSystemDrawing();
            g.Font.Size = 12.ToPx();
            SizeF fStringRect = g.MeasureString(g.Font, "100");
            g.Font.Color = Constant.WhiteColor.ToSystemDrawing();
            ControlValueItem cItem = (ControlValueItem)((TChart)sender).Tag;
            // Without a ControlValueItem in the Tag, nothing is drawn.
            if (cItem == null)
            {
                return;
            }
            string value = cItem.Value;
            g.TextOut(point.X + 5.ToPx(), point.Y - (int)fStringRect.Height + custChart.AxisRectangle.Height-(custChart.AxisRectangle.Height- g.Font.Size)/2+2, value);
            g.Font.Size = 10.ToPx();
            fStringRect = g.MeasureString(g.Font, "100");
            g.TextOut(point.X + 2.ToPx(), (point.Y-(int)fStringRect.Height) + custChart.AxisRectangle.Height + g.Font.Size + 6.ToPx(), cItem.Name + ((string.IsNullOrEmpty(cItem.Unit)) ? string.Empty : " , " + cItem.Unit));
        }


        public static void SetCaldazaChartBarStyle(Steema.TeeChart.Styles.Line bar)
        {

            
            bar.Color = Constant.ScadaYellow.ToSystemDrawing();
            bar.LinePen.Width = 3.ToPx();
        }

        /// <summary>
        /// Turns off automatic left-axis limits, so callers must set the minimum and maximum
        /// themselves. Re-attaches the label handler without duplicating it.
        /// </summary>
        public static void SetCaldazaChartStyle(TChart chart)
        {
            chart.AutoRepaint = true;
            chart.Aspect.View3D = false;
            chart.Zoom.Style = ZoomStyles.None;
            chart.Chart.Header.Font.SetCalibri(3);
            chart.Axes.Left.AutomaticMinimum = false;
            chart.Axes.Left.AutomaticMaximum = false;
            chart.Header.Font.Color = Constant.WhiteColor.ToSystemDrawing();
            chart.Axes.Left.Title.Color = Constant.WhiteColor.ToSystemDrawing();
            chart.Axes.Left.Labels.Font.Color = Constant.WhiteColor.ToSystemDrawing();
            chart.Axes.Left.Grid.Color = Constant.ScadaGray25.ToSystemDrawing();
            chart.Axes.Left.Grid.DrawEvery = 3;
            chart.Axes.Left.Title.Font.Color = Constant.WhiteColor.ToSystemDrawing();
            chart.Axes.Left.Title.Font.SetCalibri(1);
            chart.Axes.Bottom.Title.Font.SetCalibri(1);
            chart.Legend.Visible = false;
            chart.Axes.Bottom.Grid.Color = Constant.MainBackgroundColor.ToSystemDrawing();
            chart.Axes.Bottom.Labels.Font.Color = Constant.WhiteColor.ToSystemDrawing();
            chart.Axes.Left.Labels.Font.SetCalibri(1);
            chart.Axes.Bottom.Labels.Font.SetCalibri(1);
            chart.Panel.Gradient.Visible = false;
            chart.Panel.Color = Constant.ScadaGray3.ToSystemDrawing();
            chart.Walls.Back.Gradient.Visible = false;
            chart.Walls.Back.Visible = true;
            chart.Walls.Back.Color = Constant.ScadaGray2.ToSystemDrawing();
            chart.Walls.Left.Color = Constant.WhiteColor.ToSystemDrawing();


            chart.Axes.Left.Labels.CustomSize = 50.ToPx();
            chart.Axes.Left.GetAxisDrawLabel -= GetAxisDrawLabelChart;
            chart.Axes.Left.GetAxisDrawLabel += GetAxisDrawLabelChart;
        }

        /// <summary>
        /// Text that does not parse as a number, using the current culture, is left unchanged. A
        /// chart without a Tag shows blank labels. All other labels are reformatted by
        /// GetAxisLabelChart.
        /// </summary>
        private static void GetAxisDrawLabelChart(object sender, GetAxisDrawLabelEventArgs e)
        {
            double d;
            try
            {
                d = double.Parse(e.Text);
            }
            catch
            {
                return;
            }
            TChartChild childChart = (TChartChild)((Axis)sender).Chart.Parent;
            if (childChart.Tag == null)
            {
                e.Text = string.Empty;
                return;
            }
            e.Text = GetAxisLabelChart(d, 10);
        }
        /// <summary>
        /// Divides by 10 until the magnitude is at most 1, and counts one more than the number of
        /// divisions. Example: 100 gives 3, and 5 gives 2.
        /// </summary>
        private static int GetNumberLength(double d)
        {
            double num = d;
            int num2;
            for (num2 = 1; num > 1.0 || num < -1.0; num /= 10.0, num2++)
            {
            }
            return num2;
        }
        private static string GetAxisLabelChart(double value, int space)
        {
            int numberLength = GetNumberLength(value);
            int maxlen = 11;
            // Invariant formatting is used, with scientific notation past 11 characters, matching
            // GetAxisLabel's limit.
            string text = value.ToString(CultureInfo.InvariantCulture);
            if (text.Length > maxlen)
            {
                return value.ToString("E1", CultureInfo.InvariantCulture);
            }
            return text;
        }


        /// <summary>
        /// Values outside the real range are pinned to just beyond it by overflowPercent of the
        /// span. This places an overflowing reading slightly past the gauge end rather than far
        /// away. Example: range 0 to 100 and input 500 give 110, which maps to 54,000,000.
        /// </summary>
        public static double GetChartValue(TChartChild child, double valueIn, double overflowPercent=10)
        {
            double value;
            if (child.RealMax < valueIn)
            {
                double difference;
                // When either bound exceeds 1e150 in magnitude, the span is fixed at 1e150 so that
                // RealMax - RealMin cannot overflow.
                if (child.RealMax > 1e150 || child.RealMin < -1e150)
                {
                    difference = 1e150;
                }
                else
                {
                    difference = child.RealMax - child.RealMin;
                }
                value = child.RealMax + (difference * overflowPercent) / 100;
            }
            else if (child.RealMin > valueIn)
            {
                double difference;
                if (child.RealMax > 1e150 || child.RealMin < -1e150)
                {
                    difference = 1e150;
                }
                else
                {
                    difference = child.RealMax - child.RealMin;
                }
                value = child.RealMin - (difference * overflowPercent) / 100;
            }
            else
            {
                value = valueIn;
            }
            return ConvertToFakeCoord(child, value);
        }



        /// <summary>
        /// Linearly maps a real value into the 10,000,000 to 50,000,000 scale. Example: range 0 to
        /// 100 and value 25 give a relative position of 0.25, which becomes 20,000,000. Equal
        /// RealMin and RealMax make the denominator zero, so the result is infinite or NaN.
        /// </summary>
        public static double ConvertToFakeCoord(TChartChild child, double value)
        {
            double fakeDifference = _fakeMax - _fakeMin;
            double realMaxScaled = child.RealMax /10.0;
            double realMinScaled = child.RealMin /10.0;
            double relativeValue = ((value / 10.0) - realMinScaled) / (realMaxScaled - realMinScaled);
            return _fakeMin + (relativeValue*fakeDifference);
        }

    }
}
