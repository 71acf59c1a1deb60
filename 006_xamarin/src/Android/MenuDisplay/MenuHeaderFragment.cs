/*
 * Header fragment for a menu panel: it shows the panel status text and a close and an expand icon,
 * and forwards the model's enabled user buttons to the hosting activity. OnCreate fetches the
 * DataModel for _panelId. OnCreateView reads its Status and wires the icon clicks to the parent
 * fragment's CloseSecond and Expand. OnResume and OnPause add and remove the RefreshModel handler,
 * which reacts to RefreshButtons and RefreshStatus events on the UI thread. SetDual may be called
 * before the view exists; its arguments are then cached and applied in OnResume.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.OS;
using Android.Views;
using Android.Widget;
using QuavaRel.DiagnosticApp.Core.Services.Menu;
using QuavaRel.MenuProtocol.BL.Model;
using QuavaRel.MenuProtocol.EventArgs;

namespace QuavaRel.DiagnosticApp.Android
{
    public class MenuHeaderFragment : Fragment, IMenuHeader, IButtonClickCallback
    {
        private TextView _txtView;
        private ImageView _btnExpand;
        private ImageView _btnClose;
        private int _panelId;
        private DataModel _model;
        /// <summary>
        /// Set by ButtonClicked when the button at index 2 is pressed, passed once to
        /// UpdateButtons, then reset.
        /// </summary>
        private bool _buttonClicked;
        /// <summary>
        /// Cache for a SetDual call that arrived before the views were created.
        /// </summary>
        private bool _dualWasCached;
        private bool _dual;
        private bool _smallScreen;

        public MenuHeaderFragment() : base() { }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            _model = MenuService.Instance.GetModel(_panelId);
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            View view = inflater.Inflate(Resource.Layout.MenuNavigationHeader, container, false);
            _txtView = view.FindViewById<TextView>(Resource.Id.txtHeaderTitle);
            _txtView.SetTypeface(Singleton.Instance.Calibri, global::Android.Graphics.TypefaceStyle.Normal);

            // Status can be null before any status event arrives; the layout's own text is kept in
            // that case.
            if (_model.Status != null)
            {
                _txtView.Text = _model.Status;
            }

            _btnClose = view.FindViewById<ImageView>(Resource.Id.btnClose);
            _btnExpand = view.FindViewById<ImageView>(Resource.Id.btnExpand);
            _btnClose.Click += CloseClick;
            _btnExpand.Click += ExpandClick;

            return view;
        }

        public override void OnPause()
        {
            base.OnPause();
            this._model.RefreshModel -= RefreshHandler;
        }

        public override void OnResume()
        {
            base.OnResume();
            if (this._dualWasCached)
            {
                this.SetDual(this._smallScreen, this._dual);
            }

            // Removing before adding keeps a single subscription even if OnResume runs again
            // without OnPause in between.
            _model.RefreshModel -= RefreshHandler;
            _model.RefreshModel += RefreshHandler;
            // Buttons are rebuilt on resume because button events are not received while paused.
            RefreshButtons();
        }

        public override void OnDestroy()
        {
            base.OnDestroy();
            _btnClose.Click -= CloseClick;
            _btnExpand.Click -= ExpandClick;

            _txtView = null;
            _btnExpand = null;
            _btnClose = null;
            _model = null;
        }

        private void RefreshHandler(object ob, AppDataEventArgs args)
        {
            if (Activity != null)
            {
                Activity.RunOnUiThread(() =>
                    {
                        // Checked again inside the posted action because the fragment may have
                        // been detached between posting and running.
                        if (this.Activity == null)
                        {
                            return;
                        }

                        if (args.EventType == ModelEventType.RefreshButtons)
                        {
                            RefreshButtons();
                        }
                        if (args.EventType == ModelEventType.RefreshStatus && _txtView != null)
                        {
                            _txtView.Text = args.Message;
                        }
                    }
                );
            }
        }

        /// <summary>
        /// Builds the activity's button list from the model. It keeps only enabled buttons whose
        /// text is neither "Edit" nor "Logout", and tags each with its index in UserButtons so
        /// ButtonClicked reports the original position. Example: buttons [A, Edit, B disabled, C]
        /// give A with tag 0 and C with tag 3.
        /// </summary>
        private void RefreshButtons()
        {
            if (this._model.UserButtons == null)
            {
                return;
            }
            var btns = new List<ButtonItem>();

            for (int i = 0; i < this._model.UserButtons.Length; i++)
            {
                if (this._model.UserButtons[i].Enabled == true &&
                    this._model.UserButtons[i].Text != "Edit" &&
                    this._model.UserButtons[i].Text != "Logout")
                {
                    btns.Add(new ButtonItem
                    {
                        Callback = this,
                        Tag = i,
                        Name = this._model.UserButtons[i].Text,
                        ShowIfRoom = false
                    });
                }
            }
            ((ITabActivity)this.Activity).UpdateButtons(btns.ToArray(), this._buttonClicked);
            // Reset after use, so the flag affects only one update.
            _buttonClicked = false;
        }

        private void ExpandClick(object ob, EventArgs args)
        {
            ((IMenuParentFragment)((ITabActivity)this.Activity).ParentFragment).Expand();
        }

        private void CloseClick(object ob, EventArgs args)
        {
            ((IMenuParentFragment)((ITabActivity)Activity).ParentFragment).CloseSecond();
        }

        /// <summary>
        /// On a small screen both icons are hidden. Otherwise dual shows only Close and single
        /// shows only Expand. Before OnCreateView runs (_btnClose null), the call is stored and
        /// replayed from OnResume.
        /// </summary>
        public void SetDual(bool smallscreen, bool dual)
        {
            if (_btnClose == null)
            {
                _dualWasCached = true;
                _dual = dual;
                _smallScreen = smallscreen;
                return;
            }
            _dualWasCached = false;

            if (smallscreen)
            {
                this._btnClose.Visibility = ViewStates.Gone;
                this._btnExpand.Visibility = ViewStates.Gone;
            }
            else
            {
                if (!smallscreen)
                {
                    if (dual)
                    {
                        _btnClose.Visibility = ViewStates.Visible;
                        _btnExpand.Visibility = ViewStates.Gone;
                    }
                    else
                    {
                        _btnClose.Visibility = ViewStates.Gone;
                        _btnExpand.Visibility = ViewStates.Visible;
                    }
                }
                else
                {
                    _btnClose.Visibility = ViewStates.Gone;
                    _btnExpand.Visibility = ViewStates.Gone;
                }
            }
        }

        /// <summary>
        /// tag is the UserButtons index set in RefreshButtons and is unboxed to int, so it must
        /// hold an int.
        /// </summary>
        public void ButtonClicked(string callback, object tag)
        {
            MenuService.Instance.OnButtonClick(0, (int)tag, ButtonData.ButtonType.User);
            this._buttonClicked = ((int)tag == 2);
        }
    }
}
