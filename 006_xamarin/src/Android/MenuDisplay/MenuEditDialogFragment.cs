/*
 * Shows one menu line of a panel in a dialog, lets the user type a new value for it and sends that
 * value through MenuService. OnCreateDialog resolves the panel's DataModel by panel id and
 * subscribes to its RefreshModel event. It then fills the views from the line at _lineNumber
 * through SetDataFromItem and builds an AlertDialog whose buttons depend on whether the line is
 * read-only. While the dialog is open, RefreshHandler keeps the shown current value in step with
 * model events and closes the dialog when the connection is lost. Panel id, line number and label
 * text survive recreation through the saved-instance Bundle, and the event subscription is removed
 * in OnDismiss and OnDestroy.
 */
using System;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Widget;
using QuavaRel.DiagnosticApp.Core.Services.Menu;
using QuavaRel.MenuProtocol.BL.Model;
using QuavaRel.MenuProtocol.BL.Protocol;
using QuavaRel.MenuProtocol.EventArgs;

namespace QuavaRel.DiagnosticApp.Android
{
    class MenuEditDialogFragment : DialogFragment
    {
        /// <summary>
        /// Label of the line this dialog was opened for; it is shown as the dialog's title text and
        /// compared against refreshed line text in SetDataFromItem.
        /// </summary>
        private string _text;
        private DataModel _model;

        /// <summary>
        /// Bundle keys written in OnSaveInstanceState and read back in OnCreateDialog; both sides
        /// must use the same constants.
        /// </summary>
        private const string _keyInitialText = "keyInText";
        private const string _keyPanelId = "keyInPID";
        private const string _keyLineNumber = "keyInLineNumber";

        private TextView _txtValueCurrent;
        private TextView _txtText;
        private EditText _txtValueNew;
        private TextView _txtUnitCurrent;
        private TextView _txtUnitNew;
        private LinearLayout _editableArea;

        /// <summary>
        /// -1 means not set: the parameterless constructor leaves both at -1, and OnCreateDialog
        /// calls Dismiss when no panel id was supplied or restored.
        /// </summary>
        private int _panelId = -1;
        private int _lineNumber = -1;

        /// <summary>
        /// Android recreates fragments through the parameterless constructor; the values then come
        /// from the saved Bundle instead of the constructor below.
        /// </summary>
        public MenuEditDialogFragment() { }

        public MenuEditDialogFragment(string initialText, int panelId, int lineNumber)
        {
            this._text = initialText;
            this._panelId = panelId;
            this._lineNumber = lineNumber;
        }

        /// <summary>
        /// Applies a model line to the views. It checks the label, sets the unit and current value,
        /// and then either hides the edit area for read-only lines or picks a keyboard input type
        /// from the controller value type.
        /// </summary>
        private void SetDataFromItem(MenuLineData lineData)
        {
            // If the line at this index now carries different text than the dialog was opened for,
            // Dismiss is called so a different item is not edited under the old label.
            if (lineData.Text != _text)
            {
                Dismiss();
            }
            _txtUnitNew.Text = lineData.Unit;
            _txtUnitCurrent.Text = lineData.Unit;
            UpdateValue(lineData.Value);
            if (lineData.ReadOnly == true)
            {
                _editableArea.Visibility = global::Android.Views.ViewStates.Gone;
            }
            else
            {
                _editableArea.Visibility = global::Android.Views.ViewStates.Visible;
                // Input type per value type: signed integers and floats allow a sign and a decimal
                // point; unsigned integers and Sangle allow only digits and a decimal point;
                // characters, strings and dates get a text keyboard.
                switch (lineData.RawValue.TypeOfControllerValue)
                {
                    case ControllerValueType.SInt8:
                    case ControllerValueType.SInt16:
                    case ControllerValueType.SInt32:
                    case ControllerValueType.SInt64:
                        _txtValueNew.InputType = global::Android.Text.InputTypes.ClassNumber | global::Android.Text.InputTypes.NumberFlagSigned | global::Android.Text.InputTypes.NumberFlagDecimal;
                        break;
                    case ControllerValueType.UInt8:
                    case ControllerValueType.UInt16:
                    case ControllerValueType.UInt32:
                    case ControllerValueType.UInt64:
                        _txtValueNew.InputType = global::Android.Text.InputTypes.ClassNumber | global::Android.Text.InputTypes.NumberFlagDecimal;
                        break;
                    case ControllerValueType.Unichar:
                    case ControllerValueType.Unistring:
                    case ControllerValueType.Date:
                        _txtValueNew.InputType = global::Android.Text.InputTypes.ClassText;
                        break;
                    case ControllerValueType.Float32:
                    case ControllerValueType.Double64:
                        _txtValueNew.InputType = global::Android.Text.InputTypes.ClassNumber | global::Android.Text.InputTypes.NumberFlagSigned | global::Android.Text.InputTypes.NumberFlagDecimal;
                        break;
                    case ControllerValueType.Sangle:
                        _txtValueNew.InputType = global::Android.Text.InputTypes.ClassNumber | global::Android.Text.InputTypes.NumberFlagDecimal;
                        break;
                    // Geocoord only logs an error; the input type keeps whatever value it had
                    // before.
                    case ControllerValueType.Geocoord: Singleton.Loger.WriteError("!!!!!!!!!!!!!!!Geocoord value. Not supported"); break;
                }

                // Suggestions are switched off for every editable type by OR-ing the flag onto the
                // type chosen above.
                _txtValueNew.InputType = _txtValueNew.InputType | global::Android.Text.InputTypes.TextFlagNoSuggestions;
            }
        }

        private void UpdateValue(string value)
        {
            _txtValueCurrent.Text = value;
        }

        /// <summary>
        /// Model events may arrive off the UI thread, so handling is posted with RunOnUiThread.
        /// When the fragment is detached and Activity is null, the event is ignored.
        /// </summary>
        private void RefreshHandler(object ob, AppDataEventArgs args)
        {
            var activity = Activity;
            if (activity != null)
            {
                activity.RunOnUiThread(
                    () =>
                    {
                        switch (args.EventType)
                        {
                            case ModelEventType.ConnectionLost:
                                Dismiss();
                                break;
                            case ModelEventType.RefreshAllLines:
                                // A full refresh reapplies the whole line, including the label
                                // check that may dismiss the dialog.
                                SetDataFromItem(args.Lines[_lineNumber]);
                                break;
                            case ModelEventType.RefreshOneLine:
                                // A single-line refresh touches only the current-value view, and
                                // only for this dialog's line; whatever the user has typed in the
                                // edit box stays.
                                if (args.LineToUpdateIndex == _lineNumber)
                                {
                                    UpdateValue(args.Message);
                                }
                                break;
                        }
                    }
                    );
            }
        }

        /// <summary>
        /// Positive-button handler: passes the edit box text exactly as typed, with the panel id
        /// and line number, to MenuService; no parsing happens here.
        /// </summary>
        private void UpdateSend(object ob, EventArgs args)
        {
            MenuService.Instance.OnMenuLineUpdateClick(_panelId, this._lineNumber, _txtValueNew.Text);
        }

        public override Dialog OnCreateDialog(Bundle savedInstanceState)
        {
            // firstInit stays true only when there is no saved state, which means the dialog is
            // being created for the first time.
            bool firstInit = true;
            if (savedInstanceState != null)
            {
                _panelId = savedInstanceState.GetInt(_keyPanelId);
                _lineNumber = savedInstanceState.GetInt(_keyLineNumber);
                _text = savedInstanceState.GetString(_keyInitialText);
                firstInit = false;
            }

            if (_panelId == -1)
            {
                Dismiss();
            }

            // The model must be resolved before the subscription and the MenuLines lookup below.
            _model = MenuService.Instance.GetModel(_panelId);
            if (_model.State != DataModel.PanelState.LoggedIn)
            {
                Dismiss();
            }

            _model.RefreshModel += RefreshHandler;

            var view = Activity.LayoutInflater.Inflate(Resource.Layout.EditingDialog, null, false);
            _txtValueCurrent = view.FindViewById<TextView>(Resource.Id.txtValue);
            _txtText = view.FindViewById<TextView>(Resource.Id.txtText);
            _txtValueNew = view.FindViewById<EditText>(Resource.Id.txtUpdValue);
            _txtUnitCurrent = view.FindViewById<TextView>(Resource.Id.txtUnit);
            _txtUnitNew = view.FindViewById<TextView>(Resource.Id.txtUpdUnit);
            _editableArea = view.FindViewById<LinearLayout>(Resource.Id.editableArea);
            _txtValueCurrent.SetTypeface(Singleton.Instance.Calibri, global::Android.Graphics.TypefaceStyle.Normal);
            _txtText.SetTypeface(Singleton.Instance.Calibri, global::Android.Graphics.TypefaceStyle.Normal);
            _txtValueNew.SetTypeface(Singleton.Instance.Calibri, global::Android.Graphics.TypefaceStyle.Normal);
            _txtUnitCurrent.SetTypeface(Singleton.Instance.Calibri, global::Android.Graphics.TypefaceStyle.Normal);
            _txtUnitNew.SetTypeface(Singleton.Instance.Calibri, global::Android.Graphics.TypefaceStyle.Normal);

            // The line is read directly from the model's MenuLines at _lineNumber, so the index
            // must lie within that array.
            MenuLineData line = _model.MenuLines[_lineNumber];

            SetDataFromItem(line);
            // The separate text view is hidden, and the label appears in txtLayout instead.
            _txtText.Visibility = global::Android.Views.ViewStates.Gone;

            view.FindViewById<TextView>(Resource.Id.txtLayout).Text = _text;
            view.FindViewById<TextView>(Resource.Id.txtLayout).SetTypeface(Singleton.Instance.Calibri, global::Android.Graphics.TypefaceStyle.Normal);

            // The edit box is seeded with the current value only on first creation, so a recreated
            // dialog does not overwrite it with the model value.
            if (firstInit == true)
            {
                _txtValueNew.Text = line.Value;
            }

            AlertDialog.Builder alert = new AlertDialog.Builder(Activity);
            // Editable lines get Send (UpdateSend) and Cancel, while read-only lines get a single
            // OK. The empty lambdas rely on the dialog closing itself when a button is pressed.
            if (line.ReadOnly == false)
            {
                alert.SetPositiveButton(Resource.String.menu_editing_send.GetResourceString(), UpdateSend);
                alert.SetNegativeButton(
                    Resource.String.menu_editing_cancel.GetResourceString(),
                    (object ob, DialogClickEventArgs args) => { return; }
                );
            }
            else
            {
                alert.SetNegativeButton(
                    Resource.String.app_ok.GetResourceString(),
                    (object ob, DialogClickEventArgs args) => { return; }
                );
            }

            alert.SetView(view);

            Dialog dialog = alert.Create();
            // Touching outside closes only read-only dialogs, so a stray tap cannot discard a
            // value being typed.
            if (line.ReadOnly == false)
            {
                dialog.SetCanceledOnTouchOutside(false);    
            }
            else
            {
                dialog.SetCanceledOnTouchOutside(true);
            }
            return dialog;
        }

        public override void OnSaveInstanceState(Bundle outState)
        {
            base.OnSaveInstanceState(outState);
            outState.PutInt(_keyPanelId, _panelId);
            outState.PutInt(_keyLineNumber, _lineNumber);
            outState.PutString(_keyInitialText, _text);
        }

        public override void OnDismiss(IDialogInterface dialog)
        {
            base.OnDismiss(dialog);
            // Unsubscribing here stops RefreshHandler from running for a dialog that is no longer
            // shown.
            _model.RefreshModel -= RefreshHandler;
        }

        public override void OnDestroy()
        {
            // Removes the subscription again and drops the view references, so this fragment no
            // longer holds the released views.
            base.OnDestroy();
            _model.RefreshModel -= RefreshHandler;
            _txtValueCurrent = null;
            _txtText = null;
            _txtValueNew = null;
            _txtUnitCurrent = null;
            _txtUnitNew = null;
            _editableArea = null;
        }
    }
}
