/*
 * Shows one report list in a fragment, with the layout, title, adapter and controls chosen by the
 * runtime type of the view model's current record context. OnCreateView inflates the layout and
 * binds PassedThreshold. SetAdapter then starts the context's report load, and its continuation
 * builds a type-specific adapter and calls InitializeControls, which attaches it to the list and
 * makes the root view visible. Searching, row clicks, swipe-open and the in-heat filter all go
 * back through commands or tasks on the same CurrentContext. A share-message subscription is
 * created in OnCreateView or OnResume and released in OnPause.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Support.V4.Content;
using Android.Support.V4.View;
using Android.Telephony;
using Android.Text;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using GALSAZA.Core.Helpers;
using GALSAZA.Core.Messages;
using GALSAZA.Core.Models;
using GALSAZA.Core.Settings;
using GALSAZA.Core.ViewModels.Fragments.Reports;
using HC24Android.Adapters.Reports;
using HC24Android.CustomControls.SwipeView;
using HC24Android.Views.Frags;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using MvvmCross.Plugin.Messenger;
using System;
using System.Linq;
using System.Threading.Tasks;
using AdapterView = Android.Widget.AdapterView;

namespace HC24Android
{
    /// <summary>
    /// Registered for presentation as a fragment whenever ReportViewModel is shown.
    /// </summary>
    [MvxFragmentPresentation(ViewModelType = typeof(ReportViewModel))]
    public class ReportView : BaseFragmentView
    {
        protected View _rootView;
        protected LayoutInflater _layoutInflater;
        /// <summary>
        /// Row picked by a click or a swipe-open. In OnCreateView, null means the view starts
        /// hidden and reports are reloaded, while non-null reuses the existing adapter.
        /// OnCreateView resets it to null once the adapter is set.
        /// </summary>
        protected IMobileSearchable _selectedItem;
        /// <summary>
        /// Shown only after an AI task completes without the context reporting failure.
        /// </summary>
        protected DoneToast _doneToast;

        protected ReportViewModel _viewModel;
        private ListView _listView;
        /// <summary>
        /// The same object as _listView, cast, and assigned only for swipeable report types. For
        /// group routine, heat stress group and tags-to-check it keeps any earlier value.
        /// </summary>
        private ScrSwipeListView _swipeListView;

        /// <summary>
        /// Last value pushed by the binding; OnResume reads it to restore the action bar colour.
        /// </summary>
        private bool _passedThreshold;
        private LinearLayout _lastUpdatedHeader;
        private RelativeLayout _filterLayout;
        private ImageView _imgToggle;
        private TextView _lblToggleTitle;

        private MvxSubscriptionToken _shareToken;
        private Bundle _savedState;

        public SearchAdapter Adapter { get; set; }
        /// <summary>
        /// Set per report type by SetAdapter: phone class for cow reports, number class for group
        /// reports.
        /// </summary>
        public InputTypes InputType { get; set; }
        /// <summary>
        /// Only an explicit false disables row clicks in InitializeControls; null or true wires the
        /// click handlers.
        /// </summary>
        public bool? Clickable { get; set; }
        /// <summary>
        /// Copied from the view model in OnCreateView; its runtime type picks layout, title,
        /// adapter and swipe behaviour.
        /// </summary>
        public IRecordViewModel CurrentContext { get; set; }

        /// <summary>
        /// The setter runs from the binding applied in OnCreateView, after _rootView and _viewModel
        /// are assigned. Each set refreshes the last-updated texts and paints both the action bar
        /// and the timestamp header red when true, or the normal header colour when false.
        /// </summary>
        public bool PassedThreshold
        {
            get => _passedThreshold;
            set
            {
                _passedThreshold = value;

                _lastUpdatedHeader = _rootView.FindViewById<LinearLayout>(Resource.Id.relTimestamp);
                TextView lastUpdatedLabel = _rootView.FindViewById<TextView>(Resource.Id.lblLastUpdated);
                TextView lastUpdatedTimeLabel = _rootView.FindViewById<TextView>(Resource.Id.txtLastUpdated);
                lastUpdatedLabel.Text = _viewModel.LastUpdated;
                lastUpdatedTimeLabel.Text = _viewModel.HoursAgo;

                if (_passedThreshold)
                {
                    Activity.ActionBar.SetBackgroundDrawable(new ColorDrawable(this.Resources.GetColor(Resource.Color.TopRedHeaderBackground)));
                    _lastUpdatedHeader.SetBackgroundDrawable(new ColorDrawable(this.Resources.GetColor(Resource.Color.TopRedHeaderBackground)));
                }
                else
                {
                    Activity.ActionBar.SetBackgroundDrawable(new ColorDrawable(this.Resources.GetColor(Resource.Color.HeaderBackground)));
                    _lastUpdatedHeader.SetBackgroundDrawable(new ColorDrawable(this.Resources.GetColor(Resource.Color.HeaderBackground)));
                }
            }
        }

        /// <summary>
        /// Filters through the context's search command, then replaces the adapter items with a
        /// fresh array of the filtered records. For example, a query matching nothing leaves Count
        /// at 0, so the not-found panel shows and the list is hidden.
        /// </summary>
        void searchView_QueryTextChange(object sender, SearchView.QueryTextChangeEventArgs e)
        {
            _viewModel.CurrentContext.SearchReportsByTextCommand.Execute(e.NewText);
            Adapter.Items = _viewModel.CurrentContext.Records.ToArray();
            Adapter.NotifyDataSetChanged();

            LinearLayout layoutCowNotFound = _rootView.FindViewById<LinearLayout>(Resource.Id.lytCowNotFound);

            if (_viewModel.CurrentContext.Records.Count == 0)
            {
                Activity.RunOnUiThread(() =>
                {
                    layoutCowNotFound.Visibility = ViewStates.Visible;
                    _listView.Visibility = ViewStates.Invisible;
                });
            }
            else
            {
                Activity.RunOnUiThread(() =>
                {
                    layoutCowNotFound.Visibility = ViewStates.Invisible;
                    _listView.Visibility = ViewStates.Visible;
                });
            }
        }

        void HandleViewClicked(object sender, SwipeListViewClickedEventArgs e)
        {
            OnItemSelected(e.Position);
        }

        void HandleItemSelected(object sender, AdapterView.ItemClickEventArgs e)
        {
            OnItemSelected(e.Position);
        }

        /// <summary>
        /// The position indexes Adapter.Items, so it must lie inside the current array. The list is
        /// disabled to block further taps until InitializeControls sets Enabled back to true.
        /// </summary>
        void OnItemSelected(int position)
        {
            _selectedItem = Adapter.Items[position];
            // The analytics category is the context's ToString with "ViewModel" removed, e.g.
            // "CowsInHeatRecordViewModel" becomes "CowsInHeatRecord". The same pattern is used for
            // every event in this class.
            GoogleAnalyticsTracker.NotifyEvent(CurrentContext.ToString().Replace("ViewModel", ""), "Cell Click", "Report Cell", Activity);

            _listView.Enabled = false;
            _listView.Clickable = false;
            CurrentContext.SelectRecordCommand.Execute(_selectedItem);
        }

        /// <summary>
        /// Handles the AI dialog's SetEvent. It starts the AI task for the chosen date index and
        /// continues on the UI synchronization context.
        /// </summary>
        void aiAlertDialog_SetEvent(object sender, DialogExtraDataEventArgs e)
        {
            GoogleAnalyticsTracker.NotifyEvent(CurrentContext.ToString().Replace("ViewModel", ""), "Button Click", "Set AI", Activity);
            _viewModel.CurrentContext.StartSetAITask(e.DateIndex).ContinueWith(t =>
            {
                // The toast needs both a completed task and a cleared failure flag. A faulted or
                // cancelled task skips it, but open swipe rows are closed in every case.
                if (t.Status == TaskStatus.RanToCompletion && !_viewModel.CurrentContext.IsSetUtilityFailed)
                {
                    _doneToast.Show();
                }

                this.Activity.RunOnUiThread(() =>
                {
                    _swipeListView.closeOpenedItems();
                });
            }, TaskScheduler.FromCurrentSynchronizationContext());
        }

        public override void OnCreate(Bundle savedState)
        {
            _savedState = savedState;
            base.OnCreate(savedState);

            // Without this flag Android would not call OnCreateOptionsMenu for this fragment.
            HasOptionsMenu = true;
        }

        public override void OnCreateOptionsMenu(IMenu menu, MenuInflater inflater)
        {
            // The share item is added for every report type except technical alerts.
            if (!(CurrentContext is TechnicalAlertsRecordViewModel))
            {
                if (menu != null && inflater != null)
                {
                    inflater.Inflate(Resource.Menu.Share_menu, menu);

                    IMenuItem shareItem = menu.FindItem(Resource.Id.itemShare);

                    if (shareItem != null)
                    {
                        shareItem.SetTitle(LocalizationFactory.GetInstance().ShareTitle);
                    }
                }
            }

            base.OnCreateOptionsMenu(menu, inflater);
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            // The view model must be a ReportViewModel, or this cast throws.
            _viewModel = (ReportViewModel)ViewModel;
            CurrentContext = _viewModel.CurrentContext;
            _layoutInflater = inflater;

            // Base is called for its setup only. The returned view is discarded in favour of the
            // layout inflated below.
            var ignore = base.OnCreateView(inflater, container, savedInstanceState);

            // These three group-style reports use the layout without the filter bar. The same
            // three are excluded from swiping in InitializeControls.
            if ((CurrentContext is GroupRoutineRecordViewModel) || (CurrentContext is HeatStressGroupRecordViewModel) || (CurrentContext is TagsToCheckRecordViewModel))
            {
                _rootView = this.BindingInflate(Resource.Layout.fragment_report_without_filters, null);
            }
            else
            {
                _rootView = this.BindingInflate(Resource.Layout.fragment_report_with_filters, null);
            }

            var set = this.CreateBindingSet<ReportView, ReportViewModel>();
            // Pushes CurrentContext.PassedThreshold into the property, running its setter now and
            // on each change.
            set.Bind(this).For(v => v.PassedThreshold).To(vm => vm.CurrentContext.PassedThreshold);
            set.Apply();

            GoogleAnalyticsTracker.NotifyViewAppeared(CurrentContext.ToString().Replace("ViewModel", ""), this.Activity);

            // Hidden while reports load; InitializeControls makes it visible once the adapter is
            // attached.
            if (_selectedItem == null)
            {
                _rootView.Visibility = ViewStates.Invisible;
            }

            _doneToast = new DoneToast(_rootView.Context);
            Activity.RequestedOrientation = ScreenOrientation.Portrait;

            SetAdapter(inflater);

            // Cleared so that the next OnCreateView on this retained instance reloads reports,
            // unless a row is selected again first.
            _selectedItem = null;

            // Keeps this fragment instance, and so fields such as _selectedItem and _shareToken,
            // across activity recreation.
            RetainInstance = true;

            SubscribeToMessages();

            return _rootView;
        }

        /// <summary>
        /// The null check prevents a second subscription. Keeping the token alive is what keeps the
        /// messenger subscription active.
        /// </summary>
        public void SubscribeToMessages()
        {
            if (_shareToken == null)
            {
                IMvxMessenger messenger = IocHelper.Resolve<IMvxMessenger>();
                _shareToken = messenger.SubscribeOnMainThread<ShareMessage>(ShareReport);
            }
        }

        /// <summary>
        /// Sends the view model's report text as plain text through a system chooser. The chooser
        /// is started only while the fragment is added, since StartActivity needs an attached
        /// activity.
        /// </summary>
        public void ShareReport(ShareMessage cMessage)
        {
            string report = _viewModel.GetReportAsMessage();

            Intent intent = new Intent();
            intent.SetAction(Intent.ActionSend);
            intent.PutExtra(Intent.ExtraText, report);
            intent.SetType("text/plain");
            if (IsAdded)
            {
                this.StartActivity(Intent.CreateChooser(intent, LocalizationFactory.GetInstance().ShareTitle));
            }
        }

        /// <summary>
        /// Returns true when there is nothing to show: records are null or the list is empty.
        /// </summary>
        public bool SetData()
        {
            if (_viewModel.CurrentContext.Records == null)
            {
                return true;
            }
            else
            {
                return _viewModel.CurrentContext.Records.Count == 0;
            }
        }

        public override void OnPause()
        {
            base.OnPause();

            // Hides the soft keyboard opened by the search view before the screen leaves.
            InputMethodManager inputMethodManager = (InputMethodManager)_rootView.Context.GetSystemService(Android.Content.Context.InputMethodService);
            inputMethodManager.HideSoftInputFromWindow(_rootView.WindowToken, 0);

            IMvxMessenger messenger = IocHelper.Resolve<IMvxMessenger>();

            // Released here and recreated in OnResume, so a share message only reaches a fragment
            // in the foreground.
            if (_shareToken != null)
            {
                messenger.Unsubscribe<ShareMessage>(_shareToken);
                _shareToken = null;
            }
        }

        public override void OnStop()
        {
            base.OnStop();
            // Resets the action bar so the red threshold colour does not carry over to the next
            // screen.
            Activity.ActionBar.SetBackgroundDrawable(new ColorDrawable(this.Resources.GetColor(Resource.Color.HeaderBackground)));
        }

        public override void OnResume()
        {
            base.OnResume();

            // Restores the colour set by PassedThreshold, since OnStop reset it to normal.
            if (_passedThreshold)
            {
                Activity.ActionBar.SetBackgroundDrawable(new ColorDrawable(this.Resources.GetColor(Resource.Color.TopRedHeaderBackground)));
            }
            else
            {
                Activity.ActionBar.SetBackgroundDrawable(new ColorDrawable(this.Resources.GetColor(Resource.Color.HeaderBackground)));
            }

            if (_shareToken == null)
            {
                IMvxMessenger messenger = IocHelper.Resolve<IMvxMessenger>();
                _shareToken = messenger.SubscribeOnMainThread<ShareMessage>(ShareReport);
            }
        }

        /// <summary>
        /// Picks the title, input class and adapter builder by context type, and the first matching
        /// type wins. A type not listed here gets no adapter, so the root view stays hidden.
        /// </summary>
        void SetAdapter(LayoutInflater inflater)
        {
            _imgToggle = _rootView.FindViewById<ImageView>(Resource.Id.imgToggle);
            _lblToggleTitle = _rootView.FindViewById<TextView>(Resource.Id.lblToggleTitle);
            _filterLayout = _rootView.FindViewById<RelativeLayout>(Resource.Id.rltFilter);

            // The filter controls are reset first, so a repeated call never attaches OnFilter
            // twice and the toggle only appears for the in-heat branch.
            _filterLayout.Click -= OnFilter;
            _imgToggle.Visibility = ViewStates.Invisible;
            _lblToggleTitle.Text = "";

            if (CurrentContext is CowsToCheckRecordViewModel)
            {
                // The discarded parameter is the completed load task; the adapter is built from
                // the records it loaded.
                SetAdapter(LocalizationFactory.GetInstance().HealthReportTitle, InputTypes.ClassPhone, _ =>
                {
                    SetToCheckAdapter(inflater);
                });
            }
            else if (CurrentContext is CowsInHeatRecordViewModel)
            {
                SetAdapter(LocalizationFactory.GetInstance().HeatReportTitle, InputTypes.ClassPhone, _ =>
                {
                    SetInHeatAdapter(inflater);
                });

                // The AI-only toggle appears only for in-heat reports when the configuration flag
                // IsDF2 is set.
                if (LocalSettings.Configuration.IsDF2)
                {
                    _filterLayout.Click += OnFilter;
                    _imgToggle.Visibility = ViewStates.Visible;
                    _lblToggleTitle.Text = LocalizationFactory.GetInstance().ForAIOnlyText;

                    // The toggle's first look mirrors the context's current ForAiOnly value;
                    // OnFilter applies the same styling on each flip.
                    if (((CowsInHeatRecordViewModel)CurrentContext).ForAiOnly)
                    {
                        _lblToggleTitle.SetTextColor(new Color(ContextCompat.GetColor(Activity, 2131099734)));
                        _imgToggle.SetImageDrawable(ContextCompat.GetDrawable(Activity, Resource.Drawable.switch_on));
                    }
                    else
                    {
                        _lblToggleTitle.SetTextColor(new Color(ContextCompat.GetColor(Activity, Resource.Color.PureBlack)));
                        _imgToggle.SetImageDrawable(ContextCompat.GetDrawable(Activity, Resource.Drawable.switch_off));
                    }
                }
            }
            else if (CurrentContext is InStressAlertsRecordViewModel)
            {
                SetAdapter(LocalizationFactory.GetInstance().InStressReportTitle, InputTypes.ClassPhone, _ =>
                {
                    SetInStressAdapter(inflater);
                });
            }
            else if (CurrentContext is NoIDRecordViewModel)
            {
                SetAdapter(LocalizationFactory.GetInstance().NoIDReportTitle, InputTypes.ClassPhone, _ =>
                {
                    SetNoIDAdapter(inflater);
                });
            }
            else if (CurrentContext is TagsToCheckRecordViewModel)
            {
                SetAdapter(LocalizationFactory.GetInstance().TagsToCheck, InputTypes.ClassPhone, _ =>
                {
                    SetTagsToCheckAdapter(inflater);
                });
            }
            else if (CurrentContext is GroupRoutineRecordViewModel)
            {
                SetAdapter(LocalizationFactory.GetInstance().GroupRoutineReportTitle, InputTypes.ClassNumber, _ =>
                {
                    SetGroupRoutineAdapter(inflater);
                });
            }
            else if (CurrentContext is HeatStressGroupRecordViewModel)
            {
                SetAdapter(LocalizationFactory.GetInstance().HeatStressGroupReportTitle, InputTypes.ClassNumber, _ =>
                {
                    SetHeatStressGroupAdapter(inflater);
                });
            }
            else if (CurrentContext is FreshCowRecordViewModel)
            {
                SetAdapter(LocalizationFactory.GetInstance().FreshCowReportTitle, InputTypes.ClassPhone, _ =>
                {
                    SetFreshCowAdapter(inflater);
                });
            }
        }

        /// <summary>
        /// When no row is selected, reports are reloaded and the builder runs on the UI context,
        /// whatever the task status. Otherwise InitializeControls reuses the adapter already held.
        /// </summary>
        void SetAdapter(string title, InputTypes types, Action<Task> action)
        {
            this.Activity.ActionBar.Title = title;
            InputType = types;

            if (_selectedItem == null)
            {
                CurrentContext.StartGetReportsTask().ContinueWith(action, TaskScheduler.FromCurrentSynchronizationContext());
            }
            else
            {
                InitializeControls();
            }
        }

        void SetToCheckAdapter(LayoutInflater inflater)
        {
            // Temperature display is enabled when the context has at least one menu item. This
            // builder alone also guards against a null view model or context.
            bool isTemperatureEnabled = _viewModel != null && _viewModel.CurrentContext != null && _viewModel.CurrentContext.MenuItems != null && _viewModel.CurrentContext.MenuItems.Count != 0;

            // Records are copied into an array, with null records becoming an empty array. The
            // callback closes any open swipe row on the UI thread, and AddNote is the note
            // handler.
            Adapter = new ToCheckAdapter(inflater, (CurrentContext.Records != null) ? CurrentContext.Records.ToArray() : new IMobileSearchable[] { }, Resource.Layout.list_item_animal, isTemperatureEnabled, (s, e) =>
            {
                this.Activity.RunOnUiThread(() =>
                {
                    _swipeListView.closeOpenedItems();
                });
            }, AddNote, Activity);

            InitializeControls();
        }

        void SetInHeatAdapter(LayoutInflater inflater)
        {
            bool isTemperatureEnabled = _viewModel.CurrentContext.MenuItems != null && _viewModel.CurrentContext.MenuItems.Count != 0;

            // Same as the to-check adapter, plus SetAI for the AI swipe action.
            Adapter = new InHeatAdapter(inflater, (CurrentContext.Records != null) ? CurrentContext.Records.ToArray() : new IMobileSearchable[] { }, Resource.Layout.list_item_animal, isTemperatureEnabled, (s, e) =>
            {
                this.Activity.RunOnUiThread(() =>
                {
                    _swipeListView.closeOpenedItems();
                });
            }, AddNote, SetAI, Activity);

            InitializeControls();
        }

        void SetInStressAdapter(LayoutInflater inflater)
        {
            // Temperature is always enabled for in-stress reports rather than derived from menu
            // items.
            Adapter = new InStressAdapter(inflater, (CurrentContext.Records != null) ? CurrentContext.Records.ToArray() : new IMobileSearchable[] { }, Resource.Layout.list_item_animal, true, (s, e) =>
            {
                this.Activity.RunOnUiThread(() =>
                {
                    _swipeListView.closeOpenedItems();
                });
            }, AddNote, Activity);

            InitializeControls();
        }

        void SetNoIDAdapter(LayoutInflater inflater)
        {
            bool isTemperatureEnabled = _viewModel.CurrentContext.MenuItems != null && _viewModel.CurrentContext.MenuItems.Count != 0;

            // Same as the to-check adapter, plus SetTag for assigning a tag.
            Adapter = new NoIDAdapter(inflater, (CurrentContext.Records != null) ? CurrentContext.Records.ToArray() : new IMobileSearchable[] { }, Resource.Layout.list_item_animal, isTemperatureEnabled, (s, e) =>
            {
                this.Activity.RunOnUiThread(() =>
                {
                    _swipeListView.closeOpenedItems();
                });
            }, AddNote, SetTag, Activity);

            InitializeControls();
        }

        void SetTagsToCheckAdapter(LayoutInflater inflater)
        {
            // No swipe or utility callbacks, since tags-to-check lists are not swipeable.
            Adapter = new TagsToCheckAdapter(inflater, (CurrentContext.Records != null) ? CurrentContext.Records.ToArray() : new IMobileSearchable[] { }, Resource.Layout.list_item_animal, Activity);

            InitializeControls();
        }

        void SetGroupRoutineAdapter(LayoutInflater inflater)
        {
            Adapter = new GroupRoutineAdapter(inflater, (CurrentContext.Records != null) ? CurrentContext.Records.ToArray() : new IMobileSearchable[] { }, Resource.Layout.list_item_animal, Activity);

            InitializeControls();
        }

        void SetHeatStressGroupAdapter(LayoutInflater inflater)
        {
            Adapter = new HeatStressGroupAdapter(inflater, (CurrentContext.Records != null) ? CurrentContext.Records.ToArray() : new IMobileSearchable[] { }, Resource.Layout.list_item_animal, Activity);

            InitializeControls();
        }

        void SetFreshCowAdapter(LayoutInflater inflater)
        {
            // Like in-stress, temperature is always enabled here.
            Adapter = new FreshCowAdapter(inflater, (CurrentContext.Records != null) ? CurrentContext.Records.ToArray() : new IMobileSearchable[] { }, Resource.Layout.list_item_animal, true, (s, e) =>
            {
                this.Activity.RunOnUiThread(() =>
                {
                    _swipeListView.closeOpenedItems();
                });
            }, AddNote, Activity);

            InitializeControls();
        }

        /// <summary>
        /// Keeps at most one visible row open. For example, with rows 3 to 8 visible and row 5
        /// opened, rows 3, 4, 6, 7 and 8 are animated closed.
        /// </summary>
        void OnListViewItemOpened(object sender, SwipeListViewOpenedEventArgs e)
        {
            Activity.RunOnUiThread(() =>
             {
                 int firstVisiblePosition = _listView.FirstVisiblePosition;
                 int lastVisiblePosition = _listView.LastVisiblePosition;

                 for (int i = firstVisiblePosition; i <= lastVisiblePosition; i++)
                 {
                     if (i != e.Position)
                     {
                         _swipeListView.closeAnimate(i);
                     }
                 }

                 _selectedItem = Adapter.Items[e.Position];
                 // Adapter items must be BaseCowReportRecord, or this cast throws. The context's
                 // utility commands act on this SelectedCow.
                 _viewModel.CurrentContext.SelectedCow = (BaseCowReportRecord)Adapter.Items[e.Position];
             });
        }

        private void OnFilter(object sender, EventArgs e)
        {
            // Safe only because OnFilter is attached solely for in-heat contexts in SetAdapter.
            CowsInHeatRecordViewModel context = (CowsInHeatRecordViewModel)CurrentContext;
            context.ForAiOnly = !context.ForAiOnly;

            if (context.ForAiOnly)
            {
                _lblToggleTitle.SetTextColor(new Color(ContextCompat.GetColor(Activity, 2131099734)));
                _imgToggle.SetImageDrawable(ContextCompat.GetDrawable(Activity, Resource.Drawable.switch_on));
            }
            else
            {
                _lblToggleTitle.SetTextColor(new Color(ContextCompat.GetColor(Activity, Resource.Color.PureBlack)));
                _imgToggle.SetImageDrawable(ContextCompat.GetDrawable(Activity, Resource.Drawable.switch_off));
            }

            // Reloads with the flipped filter and rebuilds the in-heat adapter. This also re-runs
            // InitializeControls.
            CurrentContext.StartGetReportsTask().ContinueWith(_ =>
            {
                SetInHeatAdapter(_layoutInflater);
            }, TaskScheduler.FromCurrentSynchronizationContext());
        }

        /// <summary>
        /// Runs on the UI thread and can be called many times. Each event uses remove-then-add, so
        /// every handler stays attached exactly once.
        /// </summary>
        void InitializeControls()
        {
            Activity.RunOnUiThread(() =>
            {
                LinearLayout layoutCowNotFound = _rootView.FindViewById<LinearLayout>(Resource.Id.lytCowNotFound);
                _listView = _rootView.FindViewById<ListView>(Resource.Id.lstSearchResults);
                SearchView searchView = _rootView.FindViewById<SearchView>(Resource.Id.searchView);
                searchView.QueryTextChange -= searchView_QueryTextChange;
                searchView.QueryTextChange += searchView_QueryTextChange;

                // Swiping is off for the three group-style reports. For the rest, the layout's
                // list must be an ScrSwipeListView for the cast below.
                bool enableForSwipe = !(CurrentContext is GroupRoutineRecordViewModel) && !(CurrentContext is HeatStressGroupRecordViewModel) && !(CurrentContext is TagsToCheckRecordViewModel);

                if (enableForSwipe)
                {
                    _swipeListView = (ScrSwipeListView)_listView;
                }
                else
                {
                    _listView.ChoiceMode = ChoiceMode.Single;
                }

                // Null or empty records show the not-found panel instead of the list.
                if (_viewModel.CurrentContext.Records == null || _viewModel.CurrentContext.Records.Count == 0)
                {
                    layoutCowNotFound.Visibility = ViewStates.Visible;
                    _listView.Visibility = ViewStates.Invisible;
                }
                else
                {
                    layoutCowNotFound.Visibility = ViewStates.Invisible;
                    _listView.Visibility = ViewStates.Visible;
                }

                if (enableForSwipe)
                {
                    _swipeListView.ItemOpened -= OnListViewItemOpened;
                    _swipeListView.ItemOpened += OnListViewItemOpened;
                }

                // Attaching the adapter and re-enabling the list undoes the disable done in
                // OnItemSelected.
                _listView.Adapter = Adapter;
                _listView.Enabled = true;

                if (Clickable != null && !Clickable.Value)
                {
                    _listView.Clickable = false;

                    // Clicks are disabled and the swipe list is put into swipe mode 3.
                    if (enableForSwipe)
                        _swipeListView.SwipeMode = 3;
                }
                else
                {
                    if (enableForSwipe)
                    {
                        _swipeListView.FrontViewClicked -= HandleViewClicked;
                        _swipeListView.BackViewClicked -= HandleViewClicked;
                        _swipeListView.FrontViewClicked += HandleViewClicked;
                        _swipeListView.BackViewClicked += HandleViewClicked;
                    }
                    else
                    {
                        _listView.ItemClick -= HandleItemSelected;
                        _listView.ItemClick += HandleItemSelected;
                    }
                }

                TextView animalCountLabel = _rootView.FindViewById<TextView>(Resource.Id.lblAnimalCount);
                // A null RowCount leaves the count label empty.
                animalCountLabel.Text = _viewModel.CurrentContext.RowCount.HasValue ? _viewModel.CurrentContext.RowCount.Value.ToString() : null;
                animalCountLabel.SetTypeface(TypefaceFactory.GetInstance().GuardianSansSemiBold, TypefaceStyle.Normal);

                TextView animalsTitleLabel = _rootView.FindViewById<TextView>(Resource.Id.lblAnimalsTitle);
                animalsTitleLabel.Text = _viewModel.CurrentContext.TotalTitle;
                animalsTitleLabel.SetTypeface(TypefaceFactory.GetInstance().GuardianSansRegular, TypefaceStyle.Normal);

                // Reveals the root view hidden in OnCreateView while reports were loading.
                _rootView.Visibility = ViewStates.Visible;
            });
        }

        /// <summary>
        /// Runs the context's AI command, then sets up a set/cancel dialog for the cow with its
        /// event date text. Its SetEvent leads to aiAlertDialog_SetEvent.
        /// </summary>
        private void SetAI(string cowNumber)
        {
            GoogleAnalyticsTracker.NotifyEvent(CurrentContext.ToString().Replace("ViewModel", ""), "Utility Click", "AI Utility", Activity);
            _viewModel.CurrentContext.AICommand.Execute(null);

            UtilityAlertDialog aiAlertDialog = new UtilityAlertDialog(Activity);
            aiAlertDialog.Initialize(_layoutInflater, cowNumber, LocalizationFactory.GetInstance().AITitle, null, Resource.Drawable.ic_ai, _viewModel.CurrentContext.EventDateTimeAsString, this.Resources.DisplayMetrics, Buttons.SetCancel, true);
            aiAlertDialog.SetEvent -= aiAlertDialog_SetEvent;
            aiAlertDialog.SetEvent += aiAlertDialog_SetEvent;
        }

        /// <summary>
        /// Records the analytics event, then runs the context's assign-tag command.
        /// </summary>
        private void SetTag()
        {
            GoogleAnalyticsTracker.NotifyEvent(CurrentContext.ToString().Replace("ViewModel", ""), "Utility Click", "Assign Tag Utility", Activity);
            _viewModel.CurrentContext.AssignTagCommand.Execute(null);
        }

        /// <summary>
        /// Records the analytics event, then runs the context's add-note command.
        /// </summary>
        private void AddNote()
        {
            GoogleAnalyticsTracker.NotifyEvent(CurrentContext.ToString().Replace("ViewModel", ""), "Utility Click", "Add Note Utility", Activity);
            _viewModel.CurrentContext.AddNoteCommand.Execute(null);
        }
    }
}
