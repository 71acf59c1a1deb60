using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Views;
using Android.Widget;
using QuavaRel.DiagnosticApp.Core.Services.Action;
using QuavaRel.DiagnosticApp.Core.Services.Ftp;
using Singleton = QuavaRel.DiagnosticApp.Android.Singleton;
using QuavaRel.DiagnosticApp.CoreShared.Singletons;
using QuavaRel.DiagnosticApp.Core.Singletons;
namespace QuavaRel.DiagnosticApp.Android
{
    internal class ChartTableDialogFragment : DialogFragment, IChartListUpdateCallback
    {
        private const string ChartDialogFtpErrorTag = "ChartDialogFtpErrorTag";

        private ListView _listView;
        private TextView _txtState;
        private bool _fragmentIsVisible;
        private ChartListAdapter _adapter;
        private bool _afterEditing;

        private ChartSessionInfo _sessionInfo;

        public void UpdateList(List<VarDbItem> ftpItems, List<VarDbItem> userItems, List<FtpChartHeaderData> headerData, List<VarDbItem> flatList, bool loading, bool justFinishedLoading, bool thesame, string exception)
        {
            if (Activity == null)
                return;
            if (_txtState == null)
                return;

            _txtState.Visibility = ViewStates.Gone;

            if (!justFinishedLoading || !thesame)
            {
                _adapter.SetListAndUpdate(ftpItems, userItems, headerData);
            }

            if (justFinishedLoading && !thesame)
                ClearAll(null, EventArgs.Empty);

            if (loading)
            {
                if(ftpItems != null)
                {
                    Toast.MakeText(Activity, Resource.String.UpdatingToLastVersion.GetResourceString(), ToastLength.Short).Show();
                    _txtState.Visibility = ViewStates.Gone;
                }
                else
                {
                    _txtState.Text = Application.Context.Resources.GetString(Resource.String.Loading);
                    _txtState.Visibility = ViewStates.Visible;
                    Toast.MakeText(Activity, Resource.String.Loading.GetResourceString(), ToastLength.Short).Show();
                }
                return;
            }

            if (justFinishedLoading)
            {
                if (exception != null)
                {
                    ShowErrorDialog(exception);
                    return;
                }
                if (thesame)
                {
                    Toast.MakeText(Activity, Resource.String.LoadedTheSameAsLast.GetResourceString(), ToastLength.Short).Show();
                }
                else
                {
                    Toast.MakeText(Activity, Resource.String.Loaded.GetResourceString(), ToastLength.Short).Show();
                }
            }
        }

        public override void OnDetach()
        {
            base.OnDetach();
            _sessionInfo.StateChanged -=SessionInfoOnStateChanged;
        }

        private void ShowErrorDialog(string message)
        {
            if (!_fragmentIsVisible)
                return;
            MessageDialogFragmentFtpError fg = Activity.FragmentManager.FindFragmentByTag<MessageDialogFragmentFtpError>(ChartDialogFtpErrorTag);
            if (fg == null)
            {
                fg = new MessageDialogFragmentFtpError(Resource.String.ErrorLoading.GetResourceString(), message, Resource.String.Cancel.GetResourceString());
                FragmentTransaction ft = Activity.FragmentManager.BeginTransaction();
                ft.Add(fg, ChartDialogFtpErrorTag);
                ft.CommitAllowingStateLoss();
            }
        }

        public ChartTableDialogFragment()
            : this(false)
        {
        }

        public ChartTableDialogFragment(bool afterEditing)
            : base()
        {
            _afterEditing = afterEditing;
            _sessionInfo = global::QuavaRel.DiagnosticApp.CoreShared.Singletons.SessionHodler.SessionInstance.ChartInfo;
        }

        public override Dialog OnCreateDialog(Bundle savedInstanceState)
        {
            AlertDialog.Builder builder = new AlertDialog.Builder(Activity);

            View view = Activity.LayoutInflater.Inflate(Resource.Layout.ChartTableListAll, null, false);
            _listView = view.FindViewById<ListView>(Resource.Id.ChartTableAllList);
            _adapter = new ChartListAdapter(Activity);
            _listView.Adapter = _adapter;
            _listView.ItemClick += ListClick;
            _listView.ItemLongClick += LongListClick;

            _txtState = view.FindViewById<TextView>(Resource.Id.ChartTableErrorText);

            builder.SetView(view);

            //set font    
            TextView userInfo = view.FindViewById<TextView>(Resource.Id.ChartTableList);
            userInfo.Text = Resource.String.ChooseVariables.GetResourceString();
            userInfo.SetTypeface(Singleton.Instance.Calibri, TypefaceStyle.Normal);

            builder.SetPositiveButton(Resource.String.Back.GetResourceString(), CancelClick);
            builder.SetNeutralButton(Resource.String.ClearAll.GetResourceString(), ClearAll);
            builder.SetNegativeButton(Resource.String.Add.GetResourceString(), AddClick);
            _sessionInfo.StateChanged += SessionInfoOnStateChanged;
            _sessionInfo.GetData(Core.ProfileManagers.ProfileManager.Instance.ActiveProfile, AppContext.CurrentCultureInfo);
            AlertDialog dialog = builder.Create();
            dialog.SetOnShowListener(new global::QuavaRel.DiagnosticApp.Android.ProfileManagerDialog.ShowListener(CancelClick, ClearAll, AddClick));
            return dialog;
        }

        private void SessionInfoOnStateChanged(object sender, CoreShared.Singletons.SessionStateChangedEventArgs sessionStateChangedEventArgs)
        {
            var result = (ChartSessionInfo)sessionStateChangedEventArgs.SessionInfo;
            var fullResult = result.CurrentResult;
            UpdateList(fullResult?.Items, result.UserItems, fullResult?.HeaderDataList, result.FlatList, result.IsLoading, sessionStateChangedEventArgs.JustLoaded, fullResult != null && fullResult.TheSame, result.ErrorMessage);
        }


        public override void OnStart()
        {
            base.OnStart();
            _fragmentIsVisible = true;
            if (_afterEditing)
            {
                if (_sessionInfo.LastActiveItem != -1)
                    _listView.SetSelection(_sessionInfo.LastActiveItem);
                else
                {
                    _listView.SetSelection(_sessionInfo.FlatList.Count);
                }
            }
            
            _afterEditing = false;
            _sessionInfo.LastActiveItem = -1;
        }

        public override void OnStop()
        {
            base.OnStop();

            _fragmentIsVisible = false;
        }

        public override void OnDestroy()
        {
            base.OnDestroy();
            _adapter.DisposeObjectiveC();
            _adapter = null;
            _listView.ItemClick -= ListClick;
            _listView.Adapter = null;
            _listView = null;
            _txtState = null;
        }

        private void ListClick(object ob, AdapterView.ItemClickEventArgs args)
        {
            bool userCreated = false;
            var index = GetVardbPosition(args.Position, ref userCreated);
            if (index == -1)
                return;
            ItemChanged(userCreated, index);
        }

        private void LongListClick(object ob, AdapterView.ItemLongClickEventArgs args)
        {
            MoveToEditDialog(false, args.Position);
        }

        private void AddClick(object ob, EventArgs args)
        {
            MoveToEditDialog(true, 0);
        }

        private void CancelClick(object ob, EventArgs args)
        {
            Dismiss();
        }

        private void ClearAll(object ob, EventArgs args)
        {
            _sessionInfo.DisableAll();
            _sessionInfo.ActiveStateChanged();
            _adapter.NotifyDataSetChanged();
        }


        private VarDbItem GetVardb(int position)
        {
            if (_adapter == null)
                return null;
            return _adapter.GetVardbItem(position);
        }

        private int GetVardbPosition(int position, ref bool userCreated)
        {
            VarDbItem item = GetVardb(position);
            if (item == null)
                return -1;
            if (!item.UserCreated)
            {
                userCreated = false;
                for (int i = 0; i < _sessionInfo.CurrentResult.Items.Count; i++)
                {
                    if (_sessionInfo.CurrentResult.Items[i] == item)
                        return i;
                }
            }
            else
            {
                userCreated = true;
                for (int i = 0; i < _sessionInfo.UserItems.Count; i++)
                {
                    if (_sessionInfo.UserItems[i] == item)
                        return i;
                }
            }
            return -1;
        }



        private void MoveToEditDialog(bool addMode, int position)
        {
            VarDbItem item = addMode ? null : GetVardb(position);

            if (item == null && !addMode)
                return;

            if (!addMode && item.UserCreated)
            {
                item.Active = false;
                _sessionInfo.ActiveStateChanged();
            }

            ((IChartParentFragment)((ITabActivity)Activity).ParentFragment).ShowEditVardbDialog(addMode, addMode || item.UserCreated, addMode ? null : item.Title, addMode ? null : item.VarDb);
            _sessionInfo.LastActiveItem = position;
            if (addMode)
                _sessionInfo.LastActiveItem = -1;

            if (Activity == null)
                return;
            Activity.FragmentManager.BeginTransaction().Remove(this).CommitAllowingStateLoss();
        }

        public void ItemChanged(bool userCreated, int position)
        {
            if (_sessionInfo.SetOppositeActiveState(userCreated, position))
            {
                Toast.MakeText(Activity, Resource.String.ChartTableMaximumReached.GetResourceString(), ToastLength.Short).Show();
            }

            _sessionInfo.ActiveStateChanged();
            _adapter.NotifyDataSetChanged();
        }

        private class ChartListAdapter : BaseAdapter<IChartListResult>, Core.Interface.IObjectiveDisposable
        {
            private List<IChartListResult> _currentList;
            private Activity _context;

            private static int _typeCount = 2;
            private static int _typeData = 0;
            private static int _typeHeader = 1;

            public ChartListAdapter(Activity context)
                :base()
            {
                _context = context;
                System.Security.Cryptography.Aes.Create();
            }

            public override IChartListResult this[int index] { get { return _currentList[index]; } }

            public override int ViewTypeCount
            {
                get
                {
                    return _typeCount;
                }
            }

            public override int Count
            {
                get
                {
                    return _currentList != null ? _currentList.Count : 0;
                }
            }

            public VarDbItem GetVardbItem(int position)
            {
                VarDbItem varDbCandidate = _currentList[position] as VarDbItem;
                if (_currentList == null)
                    return null;
                return varDbCandidate;
            }

            public override long GetItemId(int position)
            {
                return position;
            }

            public override int GetItemViewType(int position)
            {
                if (_currentList == null)
                    return 0;
                if (_currentList[position] is FtpChartHeaderData)
                    return _typeHeader;
                return _typeData;
            }


            public void SetListAndUpdate(List<VarDbItem> ftpList, List<VarDbItem> userList, List<FtpChartHeaderData> headerData)
            {
                int count = ftpList == null ? 0 : ftpList.Count;
                count += userList == null ? 0 : userList.Count;
                count += headerData == null ? 0 : headerData.Count;
                _currentList = new List<IChartListResult>(count);

                bool canAddFtpHeader = headerData != null && headerData.Count > 0;

                if (ftpList != null)
                {
                    if(canAddFtpHeader)
                    {
                        for (int i = 0; i < ftpList.Count; i++)
                        {
                            foreach(var header in headerData)
                            {
                                if (header.RowBefore == i)
                                    _currentList.Add(header);
                            }
                            _currentList.Add(ftpList[i]);
                        }
                    }
                    else
                    {
                        _currentList.AddRange(ftpList);
                    }

                }

                if (userList != null && userList.Count > 0)
                    _currentList.Add(new FtpChartHeaderData() { RowBefore = -1, Text = Resource.String.UserCreated.GetResourceString() });

                if (userList != null)
                    _currentList.AddRange(userList);
                this.NotifyDataSetChanged();
            }

            public override View GetView(int position, View convertView, ViewGroup parent)
            {
                View view = convertView;

                var listItem = _currentList[position] as VarDbItem;

                if (view == null)
                {
                    if (listItem == null)
                    {
                        view = _context.LayoutInflater.Inflate(Resource.Layout.ChartTableUserInfo, null, false);
                    }
                    else
                    {
                        view = _context.LayoutInflater.Inflate(Resource.Layout.ChartTableListItemLine, null, false);
                    }
                }

                if (listItem != null)
                {
                    TextView vardbtxtView = view.FindViewById<TextView>(Resource.Id.ChartTableItemName);
                    vardbtxtView.Text = listItem.Title;
                    vardbtxtView.SetTypeface(Singleton.Instance.Calibri, TypefaceStyle.Normal);
                    CheckBox cbx = view.FindViewById<CheckBox>(Resource.Id.ChartTableItemCheckBox);
                    cbx.Visibility = ViewStates.Visible;
                    cbx.Checked = listItem.Active;
                    cbx.Tag = position;
                    return view;
                }
                var header = _currentList[position] as FtpChartHeaderData;
                if(header == null)
                    throw new Exception();
                TextView vardbtxtViewInfo = view.FindViewById<TextView>(Resource.Id.TableUserInfo);
                vardbtxtViewInfo.Text = header.Text;
                vardbtxtViewInfo.SetTypeface(Singleton.Instance.Calibri, TypefaceStyle.Normal);
                return view;
            }

            public void DisposeObjectiveC()
            {
                _context = null;
            }

        }
    }
}
