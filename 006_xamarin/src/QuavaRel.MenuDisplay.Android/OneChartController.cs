/*
 * Displays one live line chart of a numeric variable inside a LinearLayout, swapping the OxyPlot
 * view for a text message when the data source reports an end or a refusal. SetVardb registers the
 * controller with ActionService, which then calls Update with each ResultItem. Numeric results are
 * posted to the UI thread, stamped with the arrival time and added to a sliding window of
 * _pointsNumber points while the Y range is adjusted. After DisposeObjectiveC, _context is null
 * and Update only acknowledges results.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Android.App;
using Android.Graphics;
using Android.Widget;
using QuavaRel.ActionProtocol.BL.ResultItems;
using QuavaRel.ActionProtocol.Protocol.MessagePackets;
using QuavaRel.ActionProtocol.Protocol.MessagePackets.VariableObjects;
using QuavaRel.DiagnosticApp.Core.Services.Action;
using QuavaRel.MenuDisplay.iOS.Services.Action;
using OxyPlot;
using OxyPlot.Axes;
using OxyPlot.Series;
using QuavaRel.DiagnosticApp.Core.Interface;
using OxyPlot.Xamarin.Android;

namespace QuavaRel.DiagnosticApp.Android
{
	internal class OneChartController : IUpdaterFromAction, IObjectiveDisposable
	{
		private object _disposeLock = new object();

		private TextView _txtMessage;

		private PlotView _plotView;
		private PlotModel _plotModel;
		private DateTimeLinearAxis _xAxis;
		private LineSeries _lineSeries;

		private Activity _context;

		public LinearLayout View { get; private set; }

		public bool Inactive { get; set; }

		public VarDbItem VarDb { get; private set; }

		/// <summary>
		/// Window size, the most points kept in the series; read when the object is created, so
		/// createChart can use it as the first X maximum.
		/// </summary>
		private int _pointsNumber = ChartPreferncesSingleton.Instance.NumberOfPoints;
		private double _minValue;
		private double _maxValue;
		private int _unit;
		private string _title = string.Empty;

		private const double DOUBLE_TOLERANCE = 1e-9;
		private const int MIN_MAJOR_STEPS = 2;
		private const int MAX_MAJOR_STEPS = 5;
		private const int MAJOR_STEP_INTERVAL_PX = 50;
		private int _plotHeight;
		/// <summary>
		/// When the last X exceeds this, the series and label map restart at X 0, keeping counterX
		/// + 1 far from int overflow.
		/// </summary>
		private const int X_POINTS_BEFORE_CHART_CLEAR = int.MaxValue / 2;

		public OneChartController(Activity act, int index)
		{
			View = new LinearLayout(act);

			View.LayoutParameters = new LinearLayout.LayoutParams(-1, 0, 1);

			Inactive = false;
			this._context = act;

			this._txtMessage = new TextView(_context);
			_txtMessage.LayoutParameters = new LinearLayout.LayoutParams(-1, -1);
			_txtMessage.Gravity = global::Android.Views.GravityFlags.Center;

			createChart();

			// SetActive returns at once unless Inactive is true, so the flag is raised to make it
			// run and leave the plot shown with Inactive false.
			Inactive = true;
			SetActive();
		}

		public void NeedsDisplay()
		{
			_plotView.Invalidate();
		}

		public void SetVardb(VarDbItem item)
		{
			// Passing the current item does nothing; a different item first unregisters the old
			// one, then the chart is reactivated, cleared and registered anew.
			if (VarDb != null)
			{
				if (VarDb != item)
				{
					RemoveVarDb();
				}
				else
					return;
			}

			if (Inactive)
				SetActive();

			Clear();

			VarDb = item;

			_title = item.Title ?? string.Empty;
			_plotModel.Title = _title;

			ActionService.Instance.GetChartVardbRequest(item.VarDb ?? string.Empty, this);
		}

		public void SetPointsNumber(int points)
		{
			_pointsNumber = points;
			_xAxis.MapCapacity = points;
		}

		/// <summary>
		/// Empties points and labels but keeps the axis limits; the next Update sees no points and
		/// restarts the tracked range at its value.
		/// </summary>
		public void Clear()
		{
			if (_lineSeries != null)
			{
				_lineSeries.Points.Clear();
				_xAxis.ClearMap();
			}
		}

		public void RemoveVarDb() 
		{
			if (VarDb != null)
			{
				ActionService.Instance.RemoveChartVardbRequest(VarDb.VarDb ?? string.Empty, this);
				VarDb = null;
			}
		}

		/// <summary>
		/// Magnitudes above 1,000,000 use two-decimal scientific notation; others use fixed two
		/// decimals, so 12.5 shows as 12.50.
		/// </summary>
		string formatYLabels(double value)
		{
			if (Math.Abs(value) > 1000000)
				return string.Format("{0:e2}", value);
			return string.Format("{0:F2}", value);
		}

		private void createChart()
		{
			if (_plotView == null)
			{
				this._plotView = new PlotView(this._context);

				var whiteColor = Constant.WhiteColor.ToSystemDrawing();

				var px = AppContext.GetApplicationContext.Resources.DisplayMetrics.Ydpi;
				// Scales with vertical density: at 320 dpi this gives 3.88 × 2 = 7.76.
				var axisTextSize = 3.88f * (px / 160);

				_plotModel = new PlotModel();

				this._xAxis = new DateTimeLinearAxis
				{
					Position = AxisPosition.Bottom,
					Minimum = 0,
					Maximum = _pointsNumber,
					FontSize = axisTextSize,
					ClipTitle = false,
					TitleColor = OxyColor.FromArgb(whiteColor.A, whiteColor.R, whiteColor.G, whiteColor.B),
					TextColor = OxyColor.FromArgb(whiteColor.A, whiteColor.R, whiteColor.G, whiteColor.B)
				};
				this._plotModel.Axes.Add(_xAxis);

				this._plotModel.Axes.Add(new LinearAxis
				{
					Position = AxisPosition.Left,
					FontSize = axisTextSize,
					IntervalLength = 40,
					AbsoluteMaximum = Double.MaxValue,
					AbsoluteMinimum = Double.MinValue,
					AxisTitleDistance = 8,
					LabelFormatter = formatYLabels,
					ClipTitle = false,
					TitleColor = OxyColor.FromArgb(whiteColor.A, whiteColor.R, whiteColor.G, whiteColor.B),
					TextColor = OxyColor.FromArgb(whiteColor.A, whiteColor.R, whiteColor.G, whiteColor.B)
				});

				this._lineSeries = new LineSeries { MarkerType = MarkerType.None };

				var color = Constant.ScadaYellow.ToSystemDrawing();
				this._lineSeries.Color = OxyColor.FromArgb(color.A, color.R, color.G, color.B);

				color = Constant.WhiteColor.ToSystemDrawing();
				_plotModel.TitleColor = OxyColor.FromArgb(color.A, color.R, color.G, color.B);

				_plotModel.DefaultFontSize = axisTextSize;
				_plotModel.TitleFontSize = axisTextSize;
				_lineSeries.FontSize = axisTextSize;

				color = Constant.ScadaGray1.ToSystemDrawing();
				_plotModel.PlotAreaBorderColor = OxyColor.FromArgb(color.A, color.R, color.G, color.B);

				this._plotModel.Series.Add(this._lineSeries);
				this._plotView.Model = _plotModel;

				this.View.AddView(_plotView);
			}
		}

		/// <summary>
		/// Does nothing when already inactive; otherwise shows " Title : reason" in place of the
		/// plot, e.g. " Speed : Timeout". Inactive is set even when the plot is not attached.
		/// </summary>
		private void SetInactive(string nack)
		{
			if (Inactive)
				return;

			Inactive = true;

			if (_plotView == null || _plotView.Parent == null)
				return;

			if (_plotView.Parent != null)
			{
				View.RemoveView(_plotView);
				_txtMessage.Text = " " + VarDb.Title + " : " + nack;
				View.AddView(_txtMessage);
			}
		}

		private void SetActive()
		{
			if (!Inactive)
				return;

			if (_txtMessage.Parent != null)
			{
				View.RemoveView(_txtMessage);
			}

			if (_plotView != null && _plotView.Parent == null)
			{
				View.AddView(_plotView);
			}

			Inactive = false;
		}

        public void Update(ResultItem data, UpdateCounter counter)
		{
			lock (_disposeLock)
			{
				if (_context == null)
				{
					counter.Consumed();
					return;
				}
			}

			// bresult is false for non-numeric results, which the else branch checks for Done or
			// NackError.
			var value = ActionProtocolDataParser.GetNumericDoubleFromResultItem(data, out bool bresult, true);

			if (bresult)
			{
				// Taken on the calling thread, so the label reflects arrival time rather than when
				// the UI thread runs the post.
				var dt = DateTime.Now.ToString("HH:mm:ss");

				_context.RunOnUiThread(() =>
				{
					if (_context == null)
					{
						counter.Consumed();
						return;
					}

					if (Inactive)
						SetActive();

					if (_lineSeries.Points.Count > _pointsNumber)
						_lineSeries.Points.RemoveRange(0, _lineSeries.Points.Count - _pointsNumber);

					// When full, every point moves one slot left and the last slot keeps a copy
					// that is overwritten below. E.g. window 3 with X 5,6,7 becomes 6,7,7,
					// counterX is 8, and the series ends as 6,7,8.
					if (_lineSeries.Points.Count >= _pointsNumber)
					{
						for (var i = 0; i < (_lineSeries.Points.Count - 1); i++)
							_lineSeries.Points[i] = _lineSeries.Points[i + 1];
					}

					var itemVariable = (VariableObjectType1)data.Result;

					if (itemVariable.UnitType != _unit)
					{
						_unit = itemVariable.UnitType;
						var unit = ActionProtocolDataParser.GetUnit(itemVariable.UnitType);

						if (_lineSeries.YAxis.Title != unit)
							_lineSeries.YAxis.Title = unit;
					}

					var counterX = 0;

					if (_lineSeries.Points.Count == 0)
					{
						counterX = 0;
					}
					else
					{
						var last = _lineSeries.Points.Last();
						if (((int)last.X) > X_POINTS_BEFORE_CHART_CLEAR) {
							(_lineSeries.Points as List<DataPoint>)?.Clear();
							_xAxis.ClearMap();
							counterX = 0;
						} else {
							last = _lineSeries.Points.Last();
							counterX = (int)last.X + 1;

							// The X axis shows the last _pointsNumber counters: for counterX 8 and
							// window 3, Minimum 6 and Maximum 8.
							var minValue = counterX - _pointsNumber;
							if (minValue < 0)
								minValue = 0;

							var maxVal = counterX;

							_lineSeries.XAxis.Minimum = minValue + 1;
							_lineSeries.XAxis.Maximum = maxVal;
							_lineSeries.XAxis.Reset();
						};
					}

					var updateY = false;

					if (_lineSeries.Points.Count == 0)
					{
						_minValue = value;
						_maxValue = value;
						updateY = true;
					} else
					{
						// Narrows the tracked range toward the data by 10% of its width per update
						// when the data no longer fills it. E.g. range 0..100 with points 20..50:
						// the upper test 50/100 = 0.5 < 0.7 lowers the max to 90, while the lower
						// test 20/100 = 0.2 leaves the min.
						var diff = Math.Abs(_maxValue - _minValue);

						if (Math.Abs(diff) > DOUBLE_TOLERANCE)
						{
							var maxValue = _lineSeries.Points.Max(el => el.Y);
							var minValue = _lineSeries.Points.Min(el => el.Y);

							var upperRangeTest = Math.Abs(maxValue - _minValue) / diff;
							if (upperRangeTest < 0.7)
							{
								_maxValue -= diff * 0.1;
								updateY = true;
							}

							var lowerRangeTest = Math.Abs(minValue - _minValue) / diff;
							if (lowerRangeTest > 0.3)
							{
								_minValue += diff * 0.1;
								updateY = true;
							}
						}
					}

					if (value < _minValue)
					{
						_minValue = value;
						updateY = true;
					}
					if (value > _maxValue)
					{
						_maxValue = value;
						updateY = true;
					}

					// Also recomputed when the plot height changed, since the major step depends
					// on it.
					if (updateY || (_plotHeight != (int)_plotView.ClientArea.Height)) {
						_maxValue = Math.Round(_maxValue, 2);
						_minValue = Math.Round(_minValue, 2);

						var scalingMaxRef = Math.Abs(_maxValue);
						var scalingMinRef = Math.Abs(_minValue);

						// A zero limit uses reference 0.1 so padding still applies, e.g. a min of
						// 0 becomes -0.001.
						if (scalingMaxRef < DOUBLE_TOLERANCE)
							scalingMaxRef = 0.1;

						if (scalingMinRef < DOUBLE_TOLERANCE)
							scalingMinRef = 0.1;

						var upperMultiplier = getMultiplier(scalingMaxRef);
						var lowerMultiplier = getMultiplier(scalingMinRef);

						// Padding grows with magnitude: a max of 50 gives 50 + 50 × 0.01 = 50.5.
						_lineSeries.YAxis.Maximum = _maxValue + scalingMaxRef * upperMultiplier;
						_lineSeries.YAxis.Minimum = _minValue - scalingMinRef * lowerMultiplier;
						_lineSeries.YAxis.Reset();

						updateStepInterval();
					}

					var point = new DataPoint(counterX, value);
					_xAxis.AddMap(counterX, dt);

					// A full window writes the slot freed by the shift above; otherwise the point
					// is appended.
					if (_lineSeries.Points.Count >= _pointsNumber)
						_lineSeries.Points[_lineSeries.Points.Count - 1] = point;
					else
						_lineSeries.Points.Add(point);
					
					_plotModel.InvalidatePlot(false);

					counter.Consumed();
				});
			}
			else
				_context.RunOnUiThread(() =>
				{
					if (_context == null)
					{
						counter.Consumed();
						return;
					}

					// Done shows the inactivity text, NackError the packet's NackInfo; other types
					// leave the display as it is but are still acknowledged.
					if (data.ResultType == ResultType.Done)
						SetInactive(_context.Resources.GetString(Resource.String.inactivityMessage));

					if (data.ResultType == ResultType.NackError)
						SetInactive(((ClientRequestResponsePacket)data.Result).NackInfo);

					counter.Consumed();
				});
		}

		/// <summary>
		/// Below 100 gives 0.01, below 10,000 gives 0.001, below 100,000,000 gives 0.0001, else
		/// 0.00001; e.g. 5000 gets 5 of padding.
		/// </summary>
		private double getMultiplier(double rangeLimit)
		{
			if (rangeLimit < 100)
				return 0.01;
			else if (rangeLimit < 10000)
				return 0.001;
			else if (rangeLimit < 1000000)
				return 0.0001;
			else if (rangeLimit < 100000000)
				return 0.0001;

			return 0.00001;
		}

		private void updateStepInterval()
		{
			// A height of 180 px gives 3 steps, so a Y range of 0..30 gets a major step of 10; a
			// near-zero range sets NaN, OxyPlot's automatic step.
			var steps = (int)(_plotView.ClientArea.Height / MAJOR_STEP_INTERVAL_PX);

			if (steps < MIN_MAJOR_STEPS)
				steps = MIN_MAJOR_STEPS;

			if (steps > MAX_MAJOR_STEPS)
				steps = MAX_MAJOR_STEPS;

			_plotHeight = (int)_plotView.ClientArea.Height;

			var step = Math.Abs(_lineSeries.YAxis.Maximum - _lineSeries.YAxis.Minimum) / steps;

			if (step >= DOUBLE_TOLERANCE)
			{
				_lineSeries.YAxis.MajorStep = step;
			}
			else
			{
				_lineSeries.YAxis.MajorStep = double.NaN;
			}
		}

		public class DateTimeLinearAxis : LinearAxis
		{
			private readonly Dictionary<int, string> _xValues = new Dictionary<int, string>();
			private readonly object _sync = new object();

			/// <summary>
			/// With the default 0, AddMap removes each entry right after adding it, so labels show
			/// only after SetPointsNumber sets a capacity.
			/// </summary>
			public int MapCapacity { get; set; }

			public void ClearMap()
			{
				lock (_sync)
				{
					_xValues.Clear();
				}
			}

			public void AddMap(int key, string value)
			{
				lock (_sync)
				{
					if (!_xValues.ContainsKey(key))
						_xValues.Add(key, value);

					while (_xValues.Count > MapCapacity)
						_xValues.Remove(_xValues.Keys.Min());
				}
			}

			protected override string FormatValueOverride(double x)
			{
				lock (_sync)
				{
					var xn = (int)x;

					if (_xValues.ContainsKey(xn))
						return _xValues[xn];
				}

				return string.Empty;
			}
		}

		/// <summary>
		/// Unregisters from ActionService and drops the views and the activity; the null _context
		/// makes later Update calls only acknowledge their results.
		/// </summary>
		public void DisposeObjectiveC()
		{
			RemoveVarDb();
			View = null;
			_txtMessage = null;
			_plotView = null;
			_plotModel = null;
			_lineSeries = null;
			_context = null;
		}
	}
}
