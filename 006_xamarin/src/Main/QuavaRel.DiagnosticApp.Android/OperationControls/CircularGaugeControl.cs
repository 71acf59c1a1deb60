/*
 * Shows one vardb value as a circular gauge kept current through ActionService.
 * SetNewItemAndStartRequesting builds the GaugeView from the item's label, unit and limits,
 * subscribes this object for the main value and, when the item names them, single-use callbacks
 * for the minimum, maximum and red-zone values. Every arriving value passes through
 * SetVdbValueToGauge, which applies it on the UI thread and marks the UpdateCounter consumed.
 * DisposeObjectiveC unsubscribes and clears the context under a lock, so a value arriving later is
 * consumed without being drawn.
 */
using System;
using Android.Views;
using Android.Widget;
using GaugeLib;
using QuavaRel.ActionProtocol.BL.ResultItems;
using QuavaRel.DiagnosticApp.Core.Interface;
using QuavaRel.DiagnosticApp.Core.OperationItems;
using QuavaRel.DiagnosticApp.Core.Services.Action;
using QuavaRel.MenuDisplay.iOS.Services.Action;

namespace QuavaRel.DiagnosticApp.Android
{
    public class CircularGaugeControl : IOperationControl, IObjectiveDisposable, IUpdaterFromAction
    {
        private GaugeView _gauge;
        public ControlItem Item { get; private set; }
        private bool _primary;
        private const int _margin = 4;

        private global::Android.Content.Context _context;
        private VdbReadValueCallback _minVdbReadValueCallback;
        private VdbReadValueCallback _maxVdbReadValueCallback;
        /// <summary>
        /// Kept in fields so the same callback instances can be passed to
        /// RemoveOperationPanelVardbRequest when unsubscribing.
        /// </summary>
        private VdbReadValueCallback _redZoneVdbReadValueCallback;

        /// <summary>
        /// Guards _context between DisposeObjectiveC and the callbacks that read it.
        /// </summary>
        private object _disposeLock = new object();

        public CircularGaugeControl()
        {
        }

        public void SetNewItemAndStartRequesting(ControlItem item, global::Android.Content.Context context)
        {
            _context = context;
            Item = item;
            // MinValue and MaxValue must hold values, since .Value is read on both. Without a red
            // zone, the red zone starts at the maximum: a range of 0 to 8000 with no red zone
            // gives a red zone of 8000.
            _gauge = new GaugeView(context,

                                            item.Label,
                                            item.Unit,
                                            item.MinValue.Value,
                                            item.MaxValue.Value,
                                            item.RedZone.HasValue ? item.RedZone.Value : item.MaxValue.Value);

            ControlView = _gauge;

            SetActive();

            // The main value is subscribed with this object as receiver, so each result reaches
            // Update.
            ActionService.Instance.GetOperationPanelVardbRequest(Item.Vardb, this);

            _minVdbReadValueCallback = new VdbReadValueCallback() { ValueReceived = MinValueReceived };

            // Each limit vardb is requested only when it is non-blank; otherwise the limit taken
            // from the item stays.
            if (!string.IsNullOrWhiteSpace(Item.MinValueVardb))
            {
                ActionService.Instance.GetOperationPanelVardbRequest(Item.MinValueVardb, _minVdbReadValueCallback);
            }

            _maxVdbReadValueCallback = new VdbReadValueCallback() { ValueReceived = MaxValueReceived };

            if (!string.IsNullOrWhiteSpace(Item.MaxValueVardb))
            {
                ActionService.Instance.GetOperationPanelVardbRequest(Item.MaxValueVardb, _maxVdbReadValueCallback);
            }

            _redZoneVdbReadValueCallback = new VdbReadValueCallback() { ValueReceived = RedZoneValueReceived };

            if (!string.IsNullOrWhiteSpace(Item.RedZoneVardb))
            {
                ActionService.Instance.GetOperationPanelVardbRequest(Item.RedZoneVardb, _redZoneVdbReadValueCallback);
            }
        }

        /// <summary>
        /// Takes the context under the lock; if disposal has already cleared it, the counter is
        /// consumed and nothing is drawn. Otherwise the work runs on the UI thread: a Done result
        /// is parsed to a double and passed with its display string to setAction, and a failed
        /// parse changes nothing. A result that is not Done dims the gauge and drops the main
        /// subscription only when disableOnFail is true, which only Update passes.
        /// </summary>
        private void SetVdbValueToGauge(ResultItem args, UpdateCounter counter, Action<double, string> setAction, bool disableOnFail)
        {
            global::Android.Content.Context context;

            lock (_disposeLock)
            {
                context = _context;

                if (context == null)
                {
                    counter.Consumed();
                    return;
                }
            }

            ((global::Android.App.Activity)context).RunOnUiThread(

                () =>
                {
                    try
                    {
                        if (args.ResultType == ResultType.Done)
                        {
                            bool success;
                            double double_value = ActionProtocolDataParser.GetNumericDoubleFromResultItem(args, out success);

                            if (success)
                            {
                                // ControlView is checked again on the UI thread because disposal
                                // can run between posting and running.
                                if (ControlView == null)
                                {
                                    counter.Consumed();
                                    return;
                                }

                                setAction(double_value, ActionProtocolDataParser.GetNumericStringFromResultItem(args));
                            }
                        }
                        else
                        {
                            if (disableOnFail)
                            {
                                SetInactive();
                                RemoveVardb(Item.Vardb);
                            }
                        }
                    }
                    catch (Exception)
                    {
                    }
                    finally
                    {
                        // Any exception raised above is swallowed, and the counter is still marked
                        // consumed here.
                        counter.Consumed();
                    }
                }

                );
        }

        private void RemoveVardb(string vardb)
        {
            ActionService.Instance.RemoveOperationPanelVardbRequest(vardb, this);
        }

        /// <summary>
        /// Limit values are wanted once: after the first result is handed on, the subscription is
        /// removed. The removal runs right after posting, before the UI thread has necessarily
        /// applied the value.
        /// </summary>
        public void MinValueReceived(ResultItem args, UpdateCounter counter)
        {
            try
            {
                SetVdbValueToGauge(args, counter, _gauge.SetMinValue, false);

                if (!string.IsNullOrWhiteSpace(Item.MinValueVardb))
                {
                    ActionService.Instance.RemoveOperationPanelVardbRequest(Item.MinValueVardb, _minVdbReadValueCallback);
                }

            }
            catch (Exception)
            {
            }
        }

        public void MaxValueReceived(ResultItem args, UpdateCounter counter)
        {
            try
            {

                SetVdbValueToGauge(args, counter, _gauge.SetMaxValue, false);

                if (!string.IsNullOrWhiteSpace(Item.MaxValueVardb))
                {
                    ActionService.Instance.RemoveOperationPanelVardbRequest(Item.MaxValueVardb, _maxVdbReadValueCallback);
                }


            }
            catch (Exception)
            {
            }
        }

        public void RedZoneValueReceived(ResultItem args, UpdateCounter counter)
        {
            try
            {
                SetVdbValueToGauge(args, counter, _gauge.SetRedZoneValue, false);

                if (!string.IsNullOrWhiteSpace(Item.RedZoneVardb))
                {
                    ActionService.Instance.RemoveOperationPanelVardbRequest(Item.RedZoneVardb, _redZoneVdbReadValueCallback);
                }


            }
            catch (Exception)
            {
            }

        }

        /// <summary>
        /// Sizes the control from dp values converted to pixels, with a 4 dp margin on each side,
        /// and marks it primary.
        /// </summary>
        public void SetSize(int x, int y)
        {
            LinearLayout.LayoutParams par = new LinearLayout.LayoutParams(x.ToPx(), y.ToPx());
            par.SetMargins(_margin.ToPx(), _margin.ToPx(), _margin.ToPx(), _margin.ToPx());
            ControlView.LayoutParameters = par;
            _primary = true;
        }

        /// <summary>
        /// Takes its size from GetWidth and GetHeight, which give the same square in both
        /// orientations.
        /// </summary>
        public void SetSize(bool isLandscape)
        {
            LinearLayout.LayoutParams par = new LinearLayout.LayoutParams(GetWidth(isLandscape) - _margin, GetHeight(isLandscape) - _margin);
            par.SetMargins(_margin.ToPx(), _margin.ToPx(), _margin.ToPx(), _margin.ToPx());
            ControlView.LayoutParameters = par;
        }

        public void Redraw()
        {
            ControlView.Invalidate();
        }

        public View ControlView { get; private set; }

        /// <summary>
        /// Footprint including margins: 160 dp plus 4 dp on both sides, 168 dp in all, converted to
        /// pixels.
        /// </summary>
        public int GetWidth(bool landscape)
        {
            return 160.ToPx() + 2 * _margin.ToPx();
        }

        public int GetHeight(bool landscape)
        {
            return 160.ToPx() + 2 * _margin.ToPx();
        }

        /// <summary>
        /// Under the lock, unsubscribes the main value and any limit callbacks, dims the view, then
        /// clears Item, ControlView and _context; callbacks still pending afterwards find a null
        /// context or view.
        /// </summary>
        public void DisposeObjectiveC()
        {
            lock (_disposeLock)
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
                Item = null;
                ControlView = null;
                _context = null;
            }
        }

        /// <summary>
        /// Main-value results move the gauge's target value; a failed read dims the gauge and ends
        /// its subscription.
        /// </summary>
        public void Update(ResultItem data, UpdateCounter counter)
        {
            SetVdbValueToGauge(data, counter, _gauge.SetTargetValue, true);
        }

        /// <summary>
        /// The inactive state is shown by lowering alpha to Constant.InactiveAlpha; SetActive
        /// restores full opacity.
        /// </summary>
        private void SetInactive()
        {
            ControlView.Alpha = Constant.InactiveAlpha;
        }

        private void SetActive()
        {
            ControlView.Alpha = 1;
        }
    }


}
