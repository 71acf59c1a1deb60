/*
 * Process-wide coordinator between the login objects and the current screen. It owns one menu
 * login object and one action login object, chooses one per tab type, and receives their state
 * changes through IStateChanged. Each change is posted to the registered activity's UI thread,
 * where it shows or hides the login and progress dialogs and tells the listener whether it is
 * connected. A screen calls SetConnectionListener to attach, which also starts a login or a state
 * refresh, and RemoveConnectionListener when it goes away; while no activity is attached, state
 * changes are dropped.
 */
using System;
using System.Threading;
using Android.App;
using Android.Util;

namespace QuavaRel.DiagnosticApp.Android {
    public class CurrentConnectionObjectHolder: IStateChanged {
        /// <summary>
        /// These fragment tags are used both to add the dialogs and to find them again in an
        /// activity's FragmentManager, so adding and finding must use the same tags for
        /// reattachment to work.
        /// </summary>
        public const string LoginFragmentDialogTag = "LoginFrag123";
        public const string ProgressFragmentDialogTag = "SpinnerFrag123";

        /// <summary>
        /// The volatile field plus the lock in Instance give double-checked lazy creation of one
        /// shared holder.
        /// </summary>
        private static volatile CurrentConnectionObjectHolder instance;
        private static readonly Object syncRoot;

        private MenuLoginObject _menuLoginObject;
        private ActionLoginObject _actionLoginObejct;

        private Activity _activity;
        private IConnectionListener _connectionListener;

        /// <summary>
        /// Last state applied on the UI thread; Refresh replays it.
        /// </summary>
        private LoginObjectState _lastState;

        private LoginFragmentDialog _loginDialog;
        private ProgressDialogFragment _progressDialog;

        /// <summary>
        /// Static, unlike the per-listener fields, so the tab type and the connection count survive
        /// RemoveCurrentConnectionListener and CheckConnectionListenerIfHasDialogs can reuse them.
        /// </summary>
        private static DiagnosticTabType _tabType;
        private static int _lastConnectionsNumber;

        private static bool _dismissable;

        static CurrentConnectionObjectHolder()
        {
            syncRoot = new Object();
            _lastConnectionsNumber = 0;

        }

        /// <summary>
        /// Both login objects are created once here and kept for the holder's lifetime; switching
        /// tabs only changes which one LoginObject points to.
        /// </summary>
        private CurrentConnectionObjectHolder()
        {
            _menuLoginObject = new MenuLoginObject(this);
            _actionLoginObejct = new ActionLoginObject(this);
        }

        public static CurrentConnectionObjectHolder Instance
        {
            get
            {
                if (instance == null)
                {
                    lock (syncRoot)
                    {
                        if (instance == null)
                            instance = new CurrentConnectionObjectHolder();
                    }
                }

                return instance;
            }
        }

        public ILoginObject LoginObject { get; private set; }

        /// <summary>
        /// The listener must be an Activity, because it is cast to one, and a null listener throws.
        /// Registering the same listener again with the same count and tab type does nothing, so no
        /// second login starts. Any other registration first drops the previous listener and its
        /// dialog references.
        /// </summary>
        public void SetConnectionListener(int connectionsNumber, DiagnosticTabType tabType, IConnectionListener listener, bool dismissable = false)
        {
            if (listener == null)
                throw new NullReferenceException();

            if (_connectionListener != null)
            {
                if (_connectionListener == listener && _lastConnectionsNumber == connectionsNumber && tabType == _tabType)
                    return;

                RemoveCurrentConnectionListener();
            }

            _lastConnectionsNumber = connectionsNumber;
            _dismissable = dismissable;

            _connectionListener = listener;
            _activity = (Activity)listener;

            // Tab types not listed leave LoginObject as it was, which is null after
            // RemoveCurrentConnectionListener.
            switch (tabType)
            {
                case DiagnosticTabType.MenuPanel:
                    LoginObject = _menuLoginObject;
                    break;
                case DiagnosticTabType.OperationPanel:
                case DiagnosticTabType.TrendView:
                    LoginObject = _actionLoginObejct;
                    break;
            }

            // Adopts a login or progress dialog that is already in the activity under its tag and
            // is not being removed, so a dialog that survived activity recreation is updated
            // rather than duplicated. The progress dialog is only looked for when no login dialog
            // is found.
            LoginFragmentDialog loginFragmentDialog = _activity.FragmentManager.FindFragmentByTag<LoginFragmentDialog>(LoginFragmentDialogTag);
            if (loginFragmentDialog != null && !loginFragmentDialog.IsRemoving)
                _loginDialog = loginFragmentDialog;
            else
            {
                ProgressDialogFragment progressDialogFragment = _activity.FragmentManager.FindFragmentByTag<ProgressDialogFragment>(ProgressFragmentDialogTag);
                if (progressDialogFragment != null && !progressDialogFragment.IsRemoving)
                    _progressDialog = progressDialogFragment;
            }

            _tabType = tabType;
            LoginObject.TabType = tabType;

            if (_tabType == DiagnosticTabType.MenuPanel)
                _menuLoginObject.SetConnectionsNumber(connectionsNumber, false);

            // In profile mode a login is tried at once. In non-profile mode only the current state
            // is pushed through StateChanged; with the action login object, a Disconnected state
            // then opens the login dialog.
            if (!Core.ProfileManagers.ProfileManager.Instance.NonProfileMode)
                LoginObject.Login(false);
            else
            {
                LoginObject.UpdateState(true);
            }
        }

        public void SetConnectionsNumber(int number)
        {
            switch (_tabType)
            {
                case DiagnosticTabType.MenuPanel:
                    _menuLoginObject.SetConnectionsNumber(number, true);
                    break;
            }
        }

        /// <summary>
        /// Registers the listener again with the last count, tab type and dismissable flag when
        /// either tagged dialog exists in its activity, for example after the activity was
        /// recreated with a dialog open.
        /// </summary>
        public void CheckConnectionListenerIfHasDialogs(IConnectionListener listener)
        {
            var activity = (Activity)listener;
            var hasDialogs = activity.FragmentManager.FindFragmentByTag<LoginFragmentDialog>(LoginFragmentDialogTag) != null || activity.FragmentManager.FindFragmentByTag<ProgressDialogFragment>(ProgressFragmentDialogTag) != null;

            if (hasDialogs)
                SetConnectionListener(_lastConnectionsNumber, _tabType, listener, _dismissable);
        }

        public void RemoveConnectionListener(IConnectionListener listener)
        {
            if (_connectionListener == listener)
                RemoveCurrentConnectionListener();
        }

        private void RemoveCurrentConnectionListener()
        {
            _activity = null;
            _connectionListener = null;

            LoginObject = null;

            _loginDialog = null;
            _progressDialog = null;
        }

        /// <summary>
        /// Replays the last state with an empty message. A Disconnected state is replayed as a
        /// reconnect request, so it calls Login(true) instead of showing the login dialog.
        /// </summary>
        public void Refresh()
        {
            StateChanged(_lastState, _lastState == LoginObjectState.Disconnected, string.Empty);
        }

        public void ResendCallback()
        {
            LoginObject.UpdateState(true);
        }

        /// <summary>
        /// Called from login-object callbacks. The update is posted to the UI thread and is lost if
        /// no activity is attached at that moment.
        /// </summary>
        public void StateChanged(LoginObjectState newState, bool reconnect, string message)
        {
            Thread.MemoryBarrier();

            if (_activity != null)
			    _activity.RunOnUiThread(
				    () => {
                        _lastState = newState;
                		Thread.MemoryBarrier();

                        // A reconnect request skips all dialog handling; any further notification
                        // comes from the login object's own Login.
                        if (reconnect && LoginObject != null) {
                            LoginObject.Login(true);
                		    return;
                        }

                        switch (newState) {
                            case LoginObjectState.Disconnected:
                                HideProgressDialog();
                                ShowLoginDialog(message);

                                if (_connectionListener != null)
                                    _connectionListener.NotConnected();
                                break;
                            case LoginObjectState.Connecting:
                                HideLoginDialog();
                                ShowProgressDialog();
                                break;
                            case LoginObjectState.LoggedIn:
                                HideLoginDialog();
                                HideProgressDialog();
                                if (_connectionListener != null)
                                    _connectionListener.Connected();
                                break;
						}
				    });
        }

        /// <summary>
        /// Does nothing when a login dialog is already referenced, so a later failure message does
        /// not replace the one on screen. CommitAllowingStateLoss lets the transaction run even
        /// after the activity has saved its state.
        /// </summary>
        private void ShowLoginDialog(string message)
        {
            if (_loginDialog != null)
                return;

            if (_activity == null)
                return;

            _loginDialog = new LoginFragmentDialog(_dismissable, message);

            var ft = _activity.FragmentManager.BeginTransaction();

            ft.Add(_loginDialog, LoginFragmentDialogTag);
            ft.CommitAllowingStateLoss();
        }

        /// <summary>
        /// A referenced progress dialog that is no longer visible is dropped and replaced by a new
        /// one; a visible one is kept.
        /// </summary>
        private void ShowProgressDialog()
        {
            if (_progressDialog != null && !_progressDialog.IsVisible)
            {
                HideProgressDialog();
                _progressDialog = null;
            }

            if (_progressDialog != null)
                return;

            if (_activity == null)
                return;

            _progressDialog = new ProgressDialogFragment(LoginObject, _activity);

            var ft = _activity.FragmentManager.BeginTransaction();

            ft.Add(_progressDialog, ProgressFragmentDialogTag);
            ft.CommitAllowingStateLoss();
        }

        /// <summary>
        /// The reference is cleared even when Dismiss throws, so the next Show call creates a fresh
        /// dialog.
        /// </summary>
        private void HideLoginDialog()
        {
            if (_loginDialog == null)
                return;

            try
            {
                _loginDialog.Dismiss();
            }
            catch
            {
                //pass, this can be thrown when application is paused
            }

            _loginDialog = null;
        }

        private void HideProgressDialog()
        {
            if (_progressDialog == null)
                return;

            try
            {
                _progressDialog.Dismiss();
            }
            catch
            {
                //pass, this can be thrown when application is paused
            }

            _progressDialog = null;
        }

        private void HideAllDialogs()
        {
            HideLoginDialog();
            HideProgressDialog();
        }

        /// <summary>
        /// Reached from the login dialog's OnDetach when no dialog button was pressed. The listener
        /// is released only when that dialog is the current one, no progress dialog is pending, and
        /// the listener registered as dismissable.
        /// </summary>
        public void LoginDialogDismissed(LoginFragmentDialog dialog)
        {
            if (dialog == _loginDialog && _progressDialog == null && _dismissable)
                RemoveCurrentConnectionListener();
        }
    }
}
