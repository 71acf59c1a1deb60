using System;
using System.Linq;

using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;

using QuavaRel.DiagnosticApp.Core;
using QuavaRel.DiagnosticApp.Core.Interface;
using QuavaRel.DiagnosticApp.Core.OperationItems;
using QuavaRel.DiagnosticApp.Core.Services.Action;
using QuavaRel.DiagnosticApp.iOS.SharedView;

using Steema.TeeChart;
using Steema.TeeChart.Drawing;
using Steema.TeeChart.Styles;

using QuavaRel.ActionProtocol.BL.ResultItems;
using Math = System.Math;
using QuavaRel.MenuDisplay.iOS.Services.Action;

namespace QuavaRel.DiagnosticApp.Android
{
    /// <summary>
    /// Gauge control whose value and optional start, end and red-zone limits come from vardb
    /// requests registered with ActionService.
    /// </summary>
    public class LinearGaugeControl : IOperationControl, IObjectiveDisposable, IUpdaterFromAction
    {
        #region Fields

        private double? _startValueDesired = null; // null means use configured item value
        private double? _endValueDesired = null; // null means use configured item value
        private double? _redZoneValueDesired = null; // null means use configured item value

        /// <summary>
        /// These callback instances are kept so the same objects can be passed to
        /// RemoveOperationPanelVardbRequest later.
        /// </summary>
        private VdbReadValueCallback _minVdbReadValueCallback;
        private VdbReadValueCallback _maxVdbReadValueCallback;
        private VdbReadValueCallback _redZoneVdbReadValueCallback;

        private Context _context = null;

        private bool _header = false;
        private LinearGauge _bar1;

        private object _disposeLock = new object();

        private bool _active = true;

        #endregion

        public LinearGaugeControl()
        {
        }

        /// <summary>
        /// This part initiate the control (LinearGauge here.
        /// To get actual values from the car, API call should be made)
        /// </summary>
        /// <param name="item">Values from settings page</param>
        /// <param name="context">Activity context of the parent activity</param>
        public void SetNewItemAndStartRequesting(ControlItem item, Context context)
        {
            _context = context;

            Item = item;

            var chart = new TChartChild(context);
            _bar1 = new CustomLinearGauge();
            chart.Series.Add(_bar1);
            TeeChartFactory.SetLinearGauge(chart, _bar1, item);
            // ControlView must stay a TChartChild, because UpdateMinMaxRedFromDesired and Update
            // cast it back.
            ControlView = chart;

            // If epm value is specified, it tries to update the bar with it. 
            // Not necessary. If no epm vardb set, gauge uses static max value
            ActionService.Instance.GetOperationPanelVardbRequest(Item.Vardb, this);

            // Use specified epm values to create max, min values, if it is not static
            if (!string.IsNullOrWhiteSpace(Item.MinValueVardb))
            {
                _minVdbReadValueCallback = new VdbReadValueCallback
                {
                    ValueReceived = MinValueReceived
                };

                ActionService.Instance.GetOperationPanelVardbRequest(Item.MinValueVardb, _minVdbReadValueCallback);
            }

            if (!string.IsNullOrWhiteSpace(Item.MaxValueVardb))
            {
                _maxVdbReadValueCallback = new VdbReadValueCallback
                {
                    ValueReceived = MaxValueReceived
                };

                ActionService.Instance.GetOperationPanelVardbRequest(Item.MaxValueVardb, _maxVdbReadValueCallback);
            }

            if (!string.IsNullOrWhiteSpace(Item.RedZoneVardb))
            {
                _redZoneVdbReadValueCallback = new VdbReadValueCallback
                {
                    ValueReceived = RedZoneValueReceived
                };

                ActionService.Instance.GetOperationPanelVardbRequest(Item.RedZoneVardb, _redZoneVdbReadValueCallback);
            }

            // Starts at full alpha; Update switches to inactive on the first invalid result.
            SetActive();
        }

        /// <summary>
        /// Values from the API call
        /// </summary>
        /// <param name="args">ResultItem is the result of api call and include connection to car</param>
        /// <param name="counter">UpdateCounter is used to cancel retrieving values if view is destroyed</param>
        /// <param name="propertySetter">Stores the received value</param>
        public void SetVardValue(ResultItem args, UpdateCounter counter, Action<double> propertySetter)
        {
            // If view is destroyed, we don't update it.
            try
            {
                Context context;
                // The context is read under the lock, so a null here means the control was
                // disposed and nothing is posted.
                lock (_disposeLock)
                {
                    context = _context;
                    if (context == null)
                    {
                        // Every path must call counter.Consumed, including the early exits.
                        counter.Consumed();
                        return;
                    }
                }

                ((Activity)context).RunOnUiThread(() =>
                {
                    // Checked again on the UI thread, because the control may have been disposed
                    // between posting and running.
                    if (ControlView == null)
                    {
                        counter.Consumed();
                        return;
                    }

                    bool IsValid;
                    var dValue = ActionProtocolDataParser.GetNumericDoubleFromResultItem(args, out IsValid, true);
                    if (IsValid)
                    {
                        propertySetter(dValue);
                        // Limits are only reapplied after a valid value; an invalid result leaves
                        // the previous limits in place.
                        UpdateMinMaxRedFromDesired();

                    }
                    counter.Consumed();
                    return;
                });
            }
            catch (Exception)
            {
                // Repeater bug, ignore
            }

        }

        // Values from the API call
        public void MinValueReceived(ResultItem args, UpdateCounter counter)
        {
            SetVardValue(args, counter, (d) => { _startValueDesired = d; });

            // Stop listening after values are received to save system resources
            if (!string.IsNullOrWhiteSpace(Item.MinValueVardb))
            {
                // Removed even when the result was invalid, so the configured minimum then stays
                // in use.
                ActionService.Instance.RemoveOperationPanelVardbRequest(Item.MinValueVardb, _minVdbReadValueCallback);
            }
        }
        // Values from the API call
        public void MaxValueReceived(ResultItem args, UpdateCounter counter)
        {
            SetVardValue(args, counter, (d) => { _endValueDesired = d; });

            // Stop listening after values are received to save system resources
            if (!string.IsNullOrWhiteSpace(Item.MaxValueVardb))
            {
                ActionService.Instance.RemoveOperationPanelVardbRequest(Item.MaxValueVardb, _maxVdbReadValueCallback);
            }
        }
        // Values from the API call
        public void RedZoneValueReceived(ResultItem args, UpdateCounter counter)
        {
            SetVardValue(args, counter, (d) => { _redZoneValueDesired = d; });

            // Stop listening after values are received to save system resources
            if (!string.IsNullOrWhiteSpace(Item.RedZoneVardb))
            {
                ActionService.Instance.RemoveOperationPanelVardbRequest(Item.RedZoneVardb, _redZoneVdbReadValueCallback);
            }

        }

        private void UpdateMinMaxRedFromDesired()
        {
            var chart = (TChartChild)ControlView;

            // The start is applied only below the current maximum, so the range is never inverted.
            if (_startValueDesired != null && _startValueDesired < chart.RealMax)
            {
                chart.RealMin = _startValueDesired.Value;
            }

            if (_endValueDesired != null && _endValueDesired > chart.RealMin)
            {
                // Doubles are compared with a tolerance; the recursion below ends once the maximum
                // no longer changes.
                bool same = Math.Abs(chart.RealMax - _endValueDesired.Value) < 1e-09;
                chart.RealMax = _endValueDesired.Value;
                if (!same)
                {
                    // The start may have been rejected against the old maximum, so it gets another
                    // pass. Example: range 0..100 with start 150 and end 200: the first pass skips
                    // 150, sets the max to 200, and the second pass sets the min to 150.
                    UpdateMinMaxRedFromDesired();
                    return;
                }
            }
            // Red and green lines are only touched when a static RedZone is configured; a received
            // red-zone value alone changes nothing.
            if (Item.RedZone != null)
            {
                var redZone = _redZoneValueDesired ?? Item.RedZone.Value;
                // The red zone is converted into the gauge's scale before it is compared with
                // _bar1.Minimum and Maximum.
                var transRedZone = TeeChartFactory.ConvertToFakeCoord(chart, redZone);
                if (Item.Label == "Reactive Power" && Item.TypeOfControl == ControlItem.ControlType.LinearGauge)
                {
                    _bar1.GreenLine.Visible = true;
                    _bar1.GreenLine.Gradient.Visible = true;

                    // For this label only, the green line is mirrored, running from the negated
                    // maximum to the negated red zone.
                    _bar1.GreenLineStartValue = -_bar1.Maximum;
                    _bar1.GreenLineEndValue = -TeeChartFactory.GetSafeDouble(transRedZone);

                    // Fix rendering for Android and ios
                    _bar1.GreenLine.Pen.Visible = false;
                }
                else
                {
                    _bar1.GreenLine.Visible = false;
                }

                // Shown only when the red zone lies below the gauge maximum.
                if (Item.RedZone != null && transRedZone < _bar1.Maximum)
                {
                    _bar1.RedLine.Visible = true;

                    // The start is clamped, so the red line never begins below the gauge minimum.
                    _bar1.RedLineStartValue = _bar1.Minimum > transRedZone ? _bar1.Minimum : TeeChartFactory.GetSafeDouble(transRedZone);
                    _bar1.RedLineEndValue = _bar1.Maximum;
                }
                else
                {
                    _bar1.RedLine.Visible = false;
                }
            }


            Redraw();
        }

        #region Non Vdb components

        /// <summary>
        /// If screen size change, method is triggered by the parent activity
        /// </summary>
        public void Redraw()
        {
            ControlView.Invalidate();

        }

        /// <summary>
        /// If screen size change, method is triggered by the parent activity
        /// </summary>
        /// <param name="isLandscape">If device held in landscape mood</param>
        public void SetSize(bool isLandscape)
        {
            ControlView.LayoutParameters = new LinearLayout.LayoutParams(GetWidth(isLandscape), GetHeight(isLandscape));
            _header = true;
        }

        /// <summary>
        /// ControlView should be set in the controls and included in the interface.
        /// It is purely graphical. So no events should be connected to in the object level (in the ControlView itself),
        /// but gauges are created in the control and receive events
        /// </summary>
        public View ControlView { get; private set; }

        /// <summary>
        /// Orientation is ignored; the size is a fixed 250 by 62 before ToPx conversion.
        /// </summary>
        public int GetWidth(bool landscape)
        {
            return 250.ToPx();
        }

        public int GetHeight(bool landscape)
        {
            return 62.ToPx();
        }

        public void SetSize(int x, int y)
        {
            ControlView.LayoutParameters = new LinearLayout.LayoutParams(x.ToPx(), y.ToPx());
        }

        #endregion

        #region Dispose

        public ControlItem Item { get; private set; }


        /// <summary>
        /// Requests are removed first so no new callbacks arrive. SetInactive still needs
        /// ControlView, so it must run before the fields are cleared.
        /// </summary>
        public void DisposeObjectiveC()
        {
            ActionService.Instance.RemoveOperationPanelVardbRequest(Item.Vardb, this);
            if (!string.IsNullOrWhiteSpace(Item.RedZoneVardb))
            {
                ActionService.Instance.RemoveOperationPanelVardbRequest(Item.RedZoneVardb, _redZoneVdbReadValueCallback);
            }
            if (!string.IsNullOrWhiteSpace(Item.MinValueVardb))
            {
                ActionService.Instance.RemoveOperationPanelVardbRequest(Item.MinValueVardb, _minVdbReadValueCallback);
            }
            if (!string.IsNullOrWhiteSpace(Item.MaxValueVardb))
            {
                ActionService.Instance.RemoveOperationPanelVardbRequest(Item.MaxValueVardb, _maxVdbReadValueCallback);
            }
            SetInactive();


            // Item is cleared last because the removals above read its vardb names.
            Item = null;
            ControlView = null;
            _context = null;
        }

        #endregion

        /// <summary>
        /// Method to update the control upon actionListener return
        /// </summary>
        /// <param name="data">Returned result from ActionListener. Contains correct updated values</param>
        /// <param name="counter">Create a counter to cancel each thread</param>
        public void Update(ResultItem data, UpdateCounter counter)
        {
            Context context;
            lock (_disposeLock)
            {
                context = _context;
                if (context == null)
                {
                    // A null context means the control was disposed; the counter is still
                    // consumed.
                    counter.Consumed();
                    return;
                }
            }

            ((Activity)context).RunOnUiThread(() =>
            {
                if (ControlView == null)
                {
                    counter.Consumed();
                    return;
                }

                // Set typical controlView properties
                ((TChart)ControlView).AutoRepaint = false;

                // Repaint is suspended while the tag and the value change, then done once at the
                // end.
                bool IsValid;
                var dValue = ActionProtocolDataParser.GetNumericDoubleFromResultItem(data, out IsValid, true);
                if (IsValid)
                {
                    // Add bottom label with real value and unit
                    ControlView.Tag = new ControlValueItem(
                        ActionProtocolDataParser.GetNumericStringFromResultItem(data, true),
                        Item.Label, Item.Unit, _header);

                    // Update gauge value
                    _bar1.Value = TeeChartFactory.GetChartValue((TChartChild)_bar1.Chart.Parent, dValue, 0.5);

                    // Restore active mode
                    if (!_active)
                    {
                        SetActive();
                    }
                }
                else
                {
                    // Add bottom label with real value and unit
                    ControlView.Tag = new ControlValueItem(0.ToString(), Item.Label, Item.Unit, false);

                    // Update gauge value, if device not found, it will be in min value
                    var realValue = TeeChartFactory.GetChartValue((TChartChild)_bar1.Chart.Parent, Item.MinValue.Value, 0.5);
                    // An invalid result shows "0" and parks the gauge at Item.MinValue, which must
                    // have a value or .Value throws.
                    _bar1.Value = realValue;
                    // Set inactive mode
                    SetInactive();
                    _bar1.Chart.Invalidate();
                }
                
                // Set back
                ((TChart)ControlView).AutoRepaint = true;

                // Repaint
                ((TChart)ControlView).Chart.Invalidate();

                counter.Consumed();
                return;
            });
        }

        private void SetInactive()
        {
            _active = false;
            ControlView.Alpha = Constant.InactiveAlpha;
            _bar1.Chart.Invalidate();
        }

        private void SetActive()
        {
            _active = true;
            ControlView.Alpha = 1;
        }
    }
}
