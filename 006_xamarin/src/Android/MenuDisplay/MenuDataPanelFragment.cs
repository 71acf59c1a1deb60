using System;
using Android.App;
using Android.OS;
using Android.Views;
using Android.Widget;
using QuavaRel.DiagnosticApp.Core.Services.Menu;
using QuavaRel.MenuProtocol.BL.Model;
using QuavaRel.MenuProtocol.EventArgs;

namespace QuavaRel.DiagnosticApp.Android
{
    /// <summary>
    /// One menu panel: the menu lines of its session and the navigation buttons (Pg Up, Ln Up, Ln Dn, Pg Dn, Home)
    /// </summary>
    public class MenuDataPanelFragment : Fragment, IMenuDataPanelFragment
    {
        private const string _tagEditDialog = "menuEdit";
        private const string _keyPanelId = "panelId";

        // Indexes of the standard buttons in DataModel.Buttons
        private const int _btnPageUp = 0;
        private const int _btnLineUp = 1;
        private const int _btnLineDown = 2;
        private const int _btnPageDown = 3;
        private const int _btnHome = 4;

        private int _panelId;
        private DataModel _model;
        private ListView _list;
        private MenuListAdapter _adapter;

        public MenuDataPanelFragment() : base() { }

        public MenuDataPanelFragment(int panelId) : base()
        {
            _panelId = panelId;
        }

        public bool IsRootMenu { get; private set; } = true;

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            if (savedInstanceState != null)
                _panelId = savedInstanceState.GetInt(_keyPanelId, _panelId);
            _model = MenuService.Instance.GetModel(_panelId);
        }

        public override void OnSaveInstanceState(Bundle outState)
        {
            base.OnSaveInstanceState(outState);
            outState.PutInt(_keyPanelId, _panelId);
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            View view = inflater.Inflate(Resource.Layout.MenuPanelFragment, container, false);
            _list = view.FindViewById<ListView>(Resource.Id.menupanelfragment_list);
            _adapter = new MenuListAdapter(Activity, this);
            _list.Adapter = _adapter;
            _list.ItemClick += ItemClick;

            SetButton(view, Resource.Id.menupanelfragment_up1, _btnPageUp);
            SetButton(view, Resource.Id.menupanelfragment_up2, _btnLineUp);
            SetButton(view, Resource.Id.menupanelfragment_down1, _btnLineDown);
            SetButton(view, Resource.Id.menupanelfragment_down2, _btnPageDown);
            SetButton(view, Resource.Id.menupanelfragment_home, _btnHome);

            return view;
        }

        private void SetButton(View view, int id, int button)
        {
            view.FindViewById(id).Click += (sender, e) => ButtonClick(button);
        }

        public override void OnResume()
        {
            base.OnResume();
            _model.RefreshModel -= RefreshHandler;
            _model.RefreshModel += RefreshHandler;
            UpdateLines();
        }

        public override void OnPause()
        {
            base.OnPause();
            _model.RefreshModel -= RefreshHandler;
        }

        public override void OnDestroy()
        {
            base.OnDestroy();
            if (_adapter != null)
            {
                _adapter.DisposeObjectiveC();
                _list.ItemClick -= ItemClick;
            }
            _adapter = null;
            _list = null;
        }

        private void RefreshHandler(object ob, AppDataEventArgs args)
        {
            if (Activity == null)
                return;

            Activity.RunOnUiThread(() =>
            {
                if (Activity == null)
                    return;

                switch (args.EventType)
                {
                    case ModelEventType.RefreshAllLines:
                    case ModelEventType.RefreshOneLine:
                    case ModelEventType.LogInSucceed:
                        UpdateLines();
                        break;
                    case ModelEventType.UpdateValueException:
                        Toast.MakeText(Activity, args.Message, ToastLength.Long).Show();
                        break;
                }
            });
        }

        private void UpdateLines()
        {
            if (_adapter != null)
                _adapter.SetNewListAndUpdate(_model.MenuLines);
        }

        private void ItemClick(object sender, AdapterView.ItemClickEventArgs e)
        {
            SetActive();
            var line = _model.MenuLines[e.Position];
            if (line == null || line.IsNull)
                return;

            // A writable value is edited; the value of a writable link is edited from the value itself (MenuListAdapter)
            if (!line.IsLink && !line.IsCategory && !line.ReadOnly)
            {
                ShowEditingDialog(e.Position);
                return;
            }

            // A category opens a submenu
            if (line.IsCategory && line.IsLink)
                IsRootMenu = false;
            MenuService.Instance.OnMenuLineClick(_panelId, e.Position);
        }

        private void ButtonClick(int button)
        {
            SetActive();
            if (button == _btnHome)
                IsRootMenu = true;
            MenuService.Instance.OnButtonClick(_panelId, button, ButtonData.ButtonType.Standart);
        }

        private void SetActive()
        {
            var parent = ((ITabActivity)Activity).ParentFragment as IMenuParentFragment;
            if (parent != null)
                parent.SetActivePanel(_panelId);
        }

        public void ShowEditingDialog(int position)
        {
            var line = _model.MenuLines[position];
            var dialog = new MenuEditDialogFragment(line.Text, _panelId, position);
            Activity.FragmentManager.BeginTransaction().Add(dialog, _tagEditDialog).CommitAllowingStateLoss();
        }

        public bool BackButtonPressed()
        {
            if (IsRootMenu)
                return false;

            ButtonClick(_btnHome);
            return true;
        }

        public void ClearData()
        {
            IsRootMenu = true;
            if (_adapter != null)
                _adapter.SetNewListAndUpdate(null);
        }
    }
}
