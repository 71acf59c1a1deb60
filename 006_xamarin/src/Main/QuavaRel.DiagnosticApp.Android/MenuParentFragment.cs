/*
 * Hosts the menu tab's content inside a vertical container supplied by the activity: a header
 * fragment in a vertical layout above one or two data-panel fragments side by side in a horizontal
 * layout. The tab listener calls SetChildFragmentsAndViews when the tab is selected, which finds
 * or builds the layouts and child fragments, registers the activity as connection listener and
 * shows or hides the second panel; RemoveFragmentsAndViews undoes this when the tab is left.
 * Expand and CloseSecond change the requested dual mode, which survives fragment recreation
 * through the saved-state bundle. The requested dual mode only takes effect when the screen is not
 * small, and the connection holder is told whether one or two connections are in use.
 */
using System;
using Android.App;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using QuavaRel.DiagnosticApp.Core.Services.Menu;
using static QuavaRel.MenuProtocol.BL.Model.DataModel;

namespace QuavaRel.DiagnosticApp.Android
{
    public class MenuParentFragment : Fragment, IParentTabFragment, IMenuParentFragment
    {
        /// <summary>
        /// Tags under which the header and the two panel fragments are registered with the
        /// FragmentManager, so an existing instance is found again after recreation instead of
        /// being added a second time.
        /// </summary>
        private static String _tagFragHeader = "m_header";
        private static string _tagFragMenu1 = "m_first";
        private static string _tagFragMenu2 = "m_second";
        /// <summary>
        /// Indexes into _fragMenuDataPanel; the same values are passed to each
        /// MenuDataPanelFragment constructor.
        /// </summary>
        private static int _firstId = 0;
        private static int _secondId = 1;
        /// <summary>
        /// Effective dual-panel state: the requested _dualPanelExpected, forced to false on a small
        /// screen. For example, a request of true on a 400 dp portrait screen still gives false
        /// here.
        /// </summary>
        private bool _dualPanelMode
        {
            get
            {
                if (SmallScreen)
                {
                    return false;
                }
                else
                {
                    return _dualPanelExpected;
                }
            }
        }

        /// <summary>
        /// Bundle key under which _dualPanelExpected is saved and restored.
        /// </summary>
        private string _keyDual = "dualKey";

        /// <summary>
        /// Fixed view ids given to the layouts and the separator created in code; FindViewById with
        /// these ids is how existing views are found again before new ones are built.
        /// </summary>
        private int _horizLayoutId = 123456;
        private int _vertLayoutId = 123457;
        private int _separatorId = 123501;

        /// <summary>
        /// Requested dual mode: set by Expand, cleared by CloseSecond, restored in OnCreate, false
        /// for a fresh instance.
        /// </summary>
        private bool _dualPanelExpected;

        /// <summary>
        /// The small-screen answer is computed on first use and then reused for the life of this
        /// instance, so a later rotation without recreation keeps the first answer.
        /// </summary>
        private bool _smallScreenCached = false;
        private bool _cachedSmallScreenValue = false;

        private bool SmallScreen
        {
            get
            {
                if (_smallScreenCached)
                {
                    return _cachedSmallScreenValue;
                }

                _smallScreenCached = true;

                // Small means portrait and narrower than 620 dp: 411 dp in portrait is small, 800
                // dp in portrait is not, and landscape is never small whatever the width.
                int width = AppContext.GetWidthDp();

                if (!AppContext.IsLandscape && width < 620)
                {
                    _cachedSmallScreenValue = true;
                }
                else
                {
                    _cachedSmallScreenValue = false;
                }

                return _cachedSmallScreenValue;
            }

        }

        private MenuHeaderFragment _fragHeader;
        /// <summary>
        /// Slot 0 holds the first panel and slot 1 the second; slot 1 is null while the second
        /// panel is hidden.
        /// </summary>
        private MenuDataPanelFragment[] _fragMenuDataPanel = new MenuDataPanelFragment[2];

        private View _separator;


        private LinearLayout _vertLayout;
        private LinearLayout _horizLayout;
        public MenuParentFragment() : base()
        {

        }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            // Only a restored instance has a saved value; a new one keeps the single-panel
            // default.
            if (savedInstanceState != null)
            {
                _dualPanelExpected = savedInstanceState.GetBoolean(_keyDual, false);
            }
        }

        public override void OnSaveInstanceState(Bundle outState)
        {
            base.OnSaveInstanceState(outState);
            outState.PutBoolean(_keyDual, _dualPanelExpected);
        }

        public override void OnStart()
        {
            base.OnStart();

            // The connection holder is refreshed every time the fragment starts.
            CurrentConnectionObjectHolder.Instance.Refresh();

            // In dual mode the separator is rebuilt on each start; AddSeparator removes any
            // existing one first, so it is not duplicated.
            if (_dualPanelMode)
            {
                AddSeparator();
            }


        }

        public override void OnDestroy()
        {
            base.OnDestroy();
        }

        /// <summary>
        /// Forwards the back press to the panel last set by SetActivePanel; returns true only if
        /// that panel exists and handled the press, leaving the caller to handle it otherwise.
        /// </summary>
        public bool BackButtonPressed()
        {
            if (_fragMenuDataPanel[_activePanel] != null && _fragMenuDataPanel[_activePanel].BackButtonPressed())
            {
                return true;
            }

            return false;
        }

        public void Connected()
        {

        }

        /// <summary>
        /// Called while the tab is being selected, with the tab's transaction. Layouts are set up
        /// first because the header is added into _vertLayoutId and the first panel into
        /// _horizLayoutId.
        /// </summary>
        public void SetChildFragmentsAndViews(FragmentTransaction transaction, Activity activity, int containerIdVert)
        {
            SetLayouts(activity, containerIdVert);

            FragmentManager fManager = activity.FragmentManager;

            if (_fragHeader == null)
            {
                // A header already registered under its tag is reused, so selecting the tab again
                // after recreation does not add a second header.
                Fragment frag = fManager.FindFragmentByTag(_tagFragHeader);

                if (frag == null)
                {
                    _fragHeader = new MenuHeaderFragment();
                    transaction.Add(_vertLayoutId, _fragHeader, _tagFragHeader);
                }
                else
                {
                    _fragHeader = (MenuHeaderFragment)frag;
                }
            }

            if (_fragMenuDataPanel[_firstId] == null)
            {
                // Same find-then-create rule for the first panel; the second panel is handled by
                // ShowSecondPanel.
                _fragMenuDataPanel[_firstId] = fManager.FindFragmentByTag<MenuDataPanelFragment>(_tagFragMenu1);

                if (_fragMenuDataPanel[_firstId] == null)
                {
                    _fragMenuDataPanel[_firstId] = new MenuDataPanelFragment(_firstId);

                    transaction.Add(_horizLayoutId, _fragMenuDataPanel[_firstId], _tagFragMenu1);
                }

            }

            // Registers the activity for two connections in dual mode or one otherwise; the cast
            // uses as, so a non-listener activity is passed as null.
            CurrentConnectionObjectHolder.Instance.SetConnectionListener(_dualPanelMode ? 2 : 1, DiagnosticTabType.MenuPanel, activity as IConnectionListener);

            // ShowSecondPanel and HideSecondPanel commit their own transactions, separate from the
            // one passed in here.
            if (_dualPanelMode)
                ShowSecondPanel();
            else
                HideSecondPanel();

            // Runs even when ShowSecondPanel or HideSecondPanel returned early because this
            // fragment has no Activity yet, so the header is still told the current mode.
            UpdateDualHeader();
        }


        /// <summary>
        /// Counterpart of SetChildFragmentsAndViews for leaving the tab: queues removal of every
        /// child fragment in the given transaction and clears the references, so the next selection
        /// finds or creates them again.
        /// </summary>
        public void RemoveFragmentsAndViews(FragmentTransaction transaction, Activity activity, int containerIdVert)
        {
            if (_fragHeader != null)
            {
                transaction.Remove(_fragHeader);
                _fragHeader = null;
            }


            if (_fragMenuDataPanel[_firstId] != null)
            {
                transaction.Remove(_fragMenuDataPanel[_firstId]);
                _fragMenuDataPanel[_firstId] = null;
            }

            if (_fragMenuDataPanel[_secondId] != null)
            {
                transaction.Remove(_fragMenuDataPanel[_secondId]);
                _fragMenuDataPanel[_secondId] = null;
            }


            // The separator is removed from the container looked up by containerIdVert, before the
            // layouts themselves are detached from it.
            if (_separator != null)
            {
                LinearLayout lay = activity.FindViewById<LinearLayout>(containerIdVert);
                lay.RemoveView(_separator);
                _separator = null;
            }

            RemoveLayouts(activity, containerIdVert);
        }

        /// <summary>
        /// A panel's data is cleared only when the menu service reports its model as not logged in;
        /// indexes 0 and 1 are both checked, and a null slot such as a hidden second panel is
        /// skipped.
        /// </summary>
        public void ClearData()
        {
            if (_fragMenuDataPanel == null)
            {
                return;
            }

            for (int index = 0; index < 2; index++)
            {
                if (MenuService.Instance.GetModel(index).State != PanelState.LoggedIn)
                {
                    MenuDataPanelFragment fragment = _fragMenuDataPanel[index];

                    if (fragment != null)
                    {
                        fragment.ClearData();
                    }
                }
            }


        }

        /// <summary>
        /// Each layout is reused if the field is set or a view with its id already exists in the
        /// activity, and is only otherwise created and appended to the container. The vertical
        /// layout is appended first, so it sits above the horizontal one.
        /// </summary>
        private void SetLayouts(Activity activity, int containerIdVertParent)
        {
            if (_vertLayout == null)
            {
                _vertLayout = activity.FindViewById<LinearLayout>(_vertLayoutId);

                if (_vertLayout == null)
                {
                    _vertLayout = new LinearLayout(activity);
                    _vertLayout.Orientation = Orientation.Vertical;
                    LinearLayout.LayoutParams par = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent);
                    _vertLayout.LayoutParameters = par;
                    _vertLayout.Id = _vertLayoutId;

                    LinearLayout layCont = activity.FindViewById<LinearLayout>(containerIdVertParent);
                    layCont.AddView(_vertLayout);
                }
            }

            if (_horizLayout == null)
            {
                _horizLayout = activity.FindViewById<LinearLayout>(_horizLayoutId);

                if (_horizLayout == null)
                {
                    _horizLayout = new LinearLayout(activity);
                    _horizLayout.LayoutTransition = new global::Android.Animation.LayoutTransition();
                    _horizLayout.Orientation = Orientation.Horizontal;
                    // Height 0 with weight 1 makes the horizontal layout take the container's
                    // remaining height; the LayoutTransition set above animates panels being added
                    // or removed.
                    LinearLayout.LayoutParams par = new TableRow.LayoutParams(ViewGroup.LayoutParams.MatchParent, 0, 1);
                    _horizLayout.LayoutParameters = par;
                    _horizLayout.Id = _horizLayoutId;

                    LinearLayout layCont = activity.FindViewById<LinearLayout>(containerIdVertParent);
                    layCont.AddView(_horizLayout);
                }
            }

        }


        /// <summary>
        /// Detaches both layouts and nulls the fields, so the next SetLayouts looks them up or
        /// builds them again.
        /// </summary>
        private void RemoveLayouts(Activity activity, int containerIdVertParent)
        {
            if (_vertLayout != null)
            {
                LinearLayout layCont = activity.FindViewById<LinearLayout>(containerIdVertParent);
                layCont.RemoveView(_vertLayout);
                _vertLayout = null;
            }

            if (_horizLayout != null)
            {
                LinearLayout layCont = activity.FindViewById<LinearLayout>(containerIdVertParent);
                layCont.RemoveView(_horizLayout);
                _horizLayout = null;
            }
        }

        /// <summary>
        /// Returns without effect when the fragment is not attached. Otherwise sets two
        /// connections, adds the separator after the first panel, then reuses a second panel
        /// registered under its tag or adds a new one in a separately committed transaction.
        /// </summary>
        private void ShowSecondPanel()
        {
            if (Activity == null)
            {
                return;
            }

            CurrentConnectionObjectHolder.Instance.SetConnectionsNumber(2);
            AddSeparator();

            FragmentManager fManager = Activity.FragmentManager;
            var results = fManager.FindFragmentByTag<MenuDataPanelFragment>(_tagFragMenu2);

            if (results != null)
            {
                _fragMenuDataPanel[_secondId] = results;
            }
            else
            {
                MenuDataPanelFragment frag2 = new MenuDataPanelFragment(_secondId);
                FragmentTransaction transaction = fManager.BeginTransaction();

                transaction.Add(_horizLayoutId, frag2, _tagFragMenu2);
                transaction.Commit();

                _fragMenuDataPanel[_secondId] = frag2;
            }

            UpdateDualHeader();
        }

        /// <summary>
        /// The connection count drops to one even when the fragment is detached; removing views and
        /// fragments needs the Activity.
        /// </summary>
        private void HideSecondPanel()
        {
            CurrentConnectionObjectHolder.Instance.SetConnectionsNumber(1);

            if (Activity == null)
            {
                return;
            }

            FragmentManager fManager = Activity.FragmentManager;

            // The separator is looked up by its id in the activity rather than taken from the
            // field, so one left in the current layout is removed as well.
            _separator = Activity.FindViewById(_separatorId);

            if (_separator != null)
            {
                LinearLayout lay = Activity.FindViewById<LinearLayout>(_horizLayoutId);
                lay.RemoveView(_separator);
                _separator = null;
            }




            // Only a second panel registered under its tag is removed, and the slot is cleared
            // only in that case.
            MenuDataPanelFragment _frag = fManager.FindFragmentByTag<MenuDataPanelFragment>(_tagFragMenu2);

            if (_frag != null)
            {
                FragmentTransaction transaction = fManager.BeginTransaction();
                transaction.Remove(_frag);
                transaction.Commit();
                _fragMenuDataPanel[_secondId] = null;
            }

            UpdateDualHeader();
        }


        /// <summary>
        /// Does nothing while the header fragment is not set.
        /// </summary>
        private void UpdateDualHeader() => _fragHeader?.SetDual(SmallScreen, _dualPanelMode);


        /// <summary>
        /// Inserts a gray vertical line at child index 1 of the horizontal layout, that is, right
        /// after the first panel. With no children there is nothing to separate, so it returns. An
        /// existing separator is removed first, so repeated calls leave exactly one.
        /// </summary>
        private void AddSeparator()
        {
            if (_horizLayout.ChildCount == 0)
                return;
            _separator = _horizLayout.FindViewById(_separatorId);

            if (_separator != null)
            {
                LinearLayout lay = Activity.FindViewById<LinearLayout>(_horizLayoutId);
                lay.RemoveView(_separator);
                _separator = null;
            }

            _separator = new View(Activity);
            // The width of 3 is in raw pixels, not dp.
            LinearLayout.LayoutParams par = new LinearLayout.LayoutParams(3, ViewGroup.LayoutParams.MatchParent);
            _separator.LayoutParameters = par;

            _separator.SetBackgroundColor(Activity.Resources.GetColor(Resource.Color.gray));

            _separator.Id = _separatorId;


            LinearLayout horizLay = Activity.FindViewById<LinearLayout>(_horizLayoutId);
            horizLay.AddView(_separator, 1);

        }

        /// <summary>
        /// Records the request so it survives recreation, then shows the second panel directly.
        /// </summary>
        public void Expand()
        {
            _dualPanelExpected = true;
            ShowSecondPanel();
        }

        /// <summary>
        /// Clears the request, then hides and removes the second panel.
        /// </summary>
        public void CloseSecond()
        {
            _dualPanelExpected = false;
            HideSecondPanel();
        }

        /// <summary>
        /// Index of the panel that receives back presses; 0 until SetActivePanel is called.
        /// </summary>
        private int _activePanel;

        public void SetActivePanel(int id)
        {
            _activePanel = id;
        }


    }
}
