using System;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Widget;
using Android.Views;
using QuavaRel.DiagnosticApp.Core.Common;
using QuavaRel.DiagnosticApp.CoreShared.Singletons;
using QuavaRel.DiagnosticApp.Core.Singletons;
namespace QuavaRel.DiagnosticApp.Android
{
    class EditVardbDialog : DialogFragment
    {
        public enum TypeOfEditDialog
        {
            None = 0,
            Edit = 1,
            Add = 2,
        }

        public TypeOfEditDialog EditDialogType { get; set; }

        private string _keyType = "keyTypeofEditDIalog";
        private string _keyStartName = "keyStartName";
        private string _keyActive = "keyActive";

        private string _name;
        private string _vardb;
        private bool _enabled;

        private TextView _txtName;
        private TextView _txtVardb;
        private TextView _txtErr;

        public EditVardbDialog()
            :base()
        {
            EditDialogType = TypeOfEditDialog.None;
        }

        public EditVardbDialog(bool addMode, bool enabled, string name, string vardb)
            :base()
        {
            if (addMode)
                EditDialogType = TypeOfEditDialog.Add;
            else
                EditDialogType = TypeOfEditDialog.Edit;
            _name = name;
            _vardb = vardb;
            _enabled = enabled;
        }

        public override Dialog OnCreateDialog(Bundle savedInstanceState)
        {
            if(savedInstanceState != null)
            {
                EditDialogType = (TypeOfEditDialog)savedInstanceState.GetInt(_keyType, (int)TypeOfEditDialog.None);
                _name = savedInstanceState.GetString(_keyStartName);
                _enabled = savedInstanceState.GetBoolean(_keyActive);
            }

            if (EditDialogType == TypeOfEditDialog.None)
                Dismiss();

            AlertDialog.Builder builder = new AlertDialog.Builder(Activity);
            View view = Activity.LayoutInflater.Inflate(EditDialogType == TypeOfEditDialog.Edit && !_enabled?Resource.Layout.ChartTableEditInfoDialog:Resource.Layout.ChartTableEditDialog, null, false);

            _txtName = view.FindViewById<TextView>(Resource.Id.ChartTablNameEdit);
            _txtVardb = view.FindViewById<TextView>(Resource.Id.ChartTablVardbEdit);

            _txtErr = view.FindViewById<TextView>(Resource.Id.ChartTableErrText);
            _txtErr.Visibility = ViewStates.Gone;

            if (savedInstanceState == null)
            {
                if (!_enabled)
                {
                    _txtName.Enabled = false;
                    _txtVardb.Enabled = false;
                }
                _txtName.Text = _name;
                _txtVardb.Text = _vardb;
            }

            builder.SetView(view);

            //set font    
            TextView userInfo = view.FindViewById<TextView>(Resource.Id.ChartTableEditDialogTitle);
            userInfo.SetTypeface(Singleton.Instance.Calibri, TypefaceStyle.Normal);
            if (EditDialogType == TypeOfEditDialog.Edit)
            {
                if (_enabled)
                {
                    builder.SetPositiveButton(Resource.String.Done, HandlerFake);
                    builder.SetNeutralButton(Resource.String.Delete, HandlerFake);
                    userInfo.Text = Resource.String.Edit.GetResourceString();
                }
                userInfo.Text = Resource.String.Variable.GetResourceString();
            }
            else
            {
                builder.SetPositiveButton(Resource.String.Add, HandlerFake);
                builder.SetNeutralButton(Resource.String.Clear, HandlerFake);
                userInfo.Text = Resource.String.Edit.GetResourceString();
            }

            if(!_enabled)
            {
                userInfo.Text = _name;
                _txtName.Visibility = ViewStates.Gone;
                view.FindViewById<TextView>(Resource.Id.ChartTableNameInfo).Visibility = ViewStates.Gone;
            }


            builder.SetNegativeButton(Resource.String.Cancel, HandlerFake);
            AlertDialog dialog = builder.Create();
            dialog.SetOnShowListener(new global::QuavaRel.DiagnosticApp.Android.ProfileManagerDialog.ShowListener(PositiveClick, NeutralClick, NegativeClick));
            dialog.Window.SetSoftInputMode(SoftInput.StateVisible);

            return dialog;
        }

        public override void OnDismiss(IDialogInterface dialog)
        {
            base.OnDismiss(dialog);
            ((Dialog)dialog).SetOnShowListener(null);
        }

        public override void OnSaveInstanceState(Bundle outState)
        {
            base.OnSaveInstanceState(outState);
            outState.PutInt(_keyType, (int)EditDialogType);
            outState.PutString(_keyStartName, _name);
            outState.PutBoolean(_keyActive, _enabled);
        }

        public override void OnCancel(IDialogInterface dialog)
        {
            base.OnCancel(dialog);
            ((IChartParentFragment)((ITabActivity)Activity).ParentFragment).EditVardbDialogDismissed();
        }

        public override void OnDestroy()
        {
            base.OnDestroy();
            _txtName = null;
            _txtVardb = null;
            _txtErr = null;
        }

        private void HandlerFake(object ob, EventArgs args)
        {
            return;
        }


        private void PositiveClick(object ob, EventArgs args)
        {
            if (string.IsNullOrEmpty(_txtName.Text))
            {
                _txtErr.Visibility = ViewStates.Visible;
                _txtErr.Text = CommonSingleton.Instance.CommonInterface.Translate("TitleCanNotBeEmpty");
                _txtName.RequestFocus();
                return;
            }

            if (string.IsNullOrEmpty(_txtVardb.Text))
            {
                _txtErr.Visibility = ViewStates.Visible;
                _txtErr.Text = CommonSingleton.Instance.CommonInterface.Translate("VariableCanNotBeEmpty");
                _txtVardb.RequestFocus();
                return;
            }

            if (EditDialogType == TypeOfEditDialog.Add)
            {
                string res = global::QuavaRel.DiagnosticApp.CoreShared.Singletons.SessionHodler.SessionInstance.ChartInfo.AddItem(_txtName.Text, _txtVardb.Text);
                if (res == null)
                {
                    DismissAndReturn();
                }
                else
                {
                    _txtErr.Visibility = ViewStates.Visible;
                    _txtErr.Text = res;
                }
            }
            else if (EditDialogType == TypeOfEditDialog.Edit)
            {
                string res = global::QuavaRel.DiagnosticApp.CoreShared.Singletons.SessionHodler.SessionInstance.ChartInfo.EditItem(_name, _txtName.Text, _txtVardb.Text);
                if (res == null)
                {
                    DismissAndReturn();
                }
                else
                {
                    _txtErr.Visibility = ViewStates.Visible;
                    _txtErr.Text = res;
                }
            }
        }

        private void NeutralClick(object ob, EventArgs args)
        {
            if (EditDialogType == TypeOfEditDialog.Add)
            {
                _txtName.Text = string.Empty;
                _txtVardb.Text = string.Empty;
            }
            else
            {
                ChartSessionInfo chartInfo =global::QuavaRel.DiagnosticApp.CoreShared.Singletons.SessionHodler.SessionInstance.ChartInfo;
                chartInfo.RemoveItem(_name);
                DismissAndReturn();
            }
        }

        private void NegativeClick(object ob, EventArgs args)
        {
            DismissAndReturn();
        }

        private void DismissAndReturn()
        {
            if(Activity == null)
                return;
            if(_txtName != null)
                CustomUtils.HideKeyboard(_txtName.WindowToken);
            ((IChartParentFragment)((ITabActivity)Activity).ParentFragment).EditVardbDialogDismissed();
            Dismiss();
        }
    }
}
