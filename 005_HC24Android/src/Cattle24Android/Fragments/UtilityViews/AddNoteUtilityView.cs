/*
 * Adds a free-text note to one cow. The cow comes either from the view model's CowId, which skips
 * the search, or from the shared cow search. Once a cow is chosen, the search is hidden and the
 * note box and Add Note button appear with the keyboard raised. The button stays disabled while
 * the note text is empty. Clicking it runs the save task and then HandleUtilityDone, which closes
 * the fragment or calls Initialize again to hide the note controls, clear the text and start a new
 * cow search.
 */
using Android.App;
using Android.Content.PM;
using Android.Graphics;
using Android.OS;
using Android.Support.V4.App;
using Android.Text;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using GALSAZA.Core.Models;
using GALSAZA.Core.Settings;
using GALSAZA.Core.ViewModels;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using System;
using System.Threading.Tasks;

namespace HC24Android
{
    /// <summary>
    /// Register gives the Java peer of this fragment the name shown instead of a generated one.
    /// </summary>
    [Register("AddNoteUtilityView")]
    public class AddNoteUtilityView : CowUtilityView
    {
        AddNoteUtilityViewModel _viewModel;

        void btnAddNote_Click(object sender, EventArgs e)
        {
            GoogleAnalyticsTracker.NotifyEvent("AddNoteUtility", "Button Click", "Add Note", Activity);

            // HandleUtilityDone is called on the UI thread once the save task completes.
            _viewModel.AddNoteTask().ContinueWith(_ =>
            {
                HandleUtilityDone();
            }, TaskScheduler.FromCurrentSynchronizationContext());
        }

        /// <summary>
        /// Re-evaluated on every edit, so deleting the last character disables the button again;
        /// text made only of spaces still counts as non-empty.
        /// </summary>
        void lblNoteText_TextChanged(object sender, TextChangedEventArgs e) =>
            _rootView.FindViewById<Button>(Resource.Id.btnAddNote).Enabled = e.Text.ToString() != string.Empty;

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);
            _rootView = this.BindingInflate(Resource.Layout.addnote_utility_view, null);

            GoogleAnalyticsTracker.NotifyViewAppeared("AddNoteUtility", Activity);

            Activity.RequestedOrientation = ScreenOrientation.Portrait;

            _rootView.FindViewById<SearchLayout>(Resource.Id.laySearchCows).SearchItemSelectedEvent += OnSearchItemSelectedEvent;

            _viewModel = (AddNoteUtilityViewModel)ViewModel;
            _parentViewModel = _viewModel;

            // A non-zero CowId means the cow is already known, so the search step is skipped and
            // the note controls are shown at once; Initialize, and with it the cow list load, does
            // not run on this path.
            if (_viewModel.CowId != 0)
            {
                _cow = new CowRecord
                {
                    Id = _viewModel.CowId,
                    CowNumber = _viewModel.CowNumber
                };

                HandleItemSelected(_cow);
            }
            else
            {
                Initialize();
            }

            // Set action bar titel to utility name
            Activity.ActionBar.Title = _viewModel.Title;

            //Validate if is the note is empty or not.
            var lblNoteText = _rootView.FindViewById<TextView>(Resource.Id.nodeText);
            lblNoteText.TextChanged += lblNoteText_TextChanged;

            var btnAddNote = _rootView.FindViewById<Button>(Resource.Id.btnAddNote);
            // Sets the starting state, since TextChanged only reports later edits.
            btnAddNote.Enabled = (lblNoteText.Text != string.Empty);
            btnAddNote.Click += btnAddNote_Click;

            return _rootView;
        }

        /// <summary>
        /// Only a CowRecord selection changes anything here; any other searchable item is ignored.
        /// </summary>
        protected override void HandleItemSelected(IMobileSearchable searchObject)
        {
            if (searchObject is CowRecord)
            {
                _rootView.FindViewById<SearchLayout>(Resource.Id.laySearchCows).Visibility = ViewStates.Gone;

                var lblSelectedCow = _rootView.FindViewById<TextView>(Resource.Id.lblSelectedCowNumber);

                _cow = (CowRecord)searchObject;
                lblSelectedCow.Text = _cow.CowNumber;
                lblSelectedCow.Visibility = ViewStates.Visible;

                var sendMessaggeCommunication = _rootView.FindViewById<TextView>(Resource.Id.nodeText);
                sendMessaggeCommunication.Visibility = ViewStates.Visible;

                _rootView.FindViewById<Button>(Resource.Id.btnAddNote).Visibility = ViewStates.Visible;

                sendMessaggeCommunication.RequestFocus();

                // Focus on the note box plus an implicit soft-input toggle opens the keyboard so
                // the user can type the note straight away.
                var imm = (Android.Views.InputMethods.InputMethodManager)_rootView.Context.GetSystemService(Android.Content.Context.InputMethodService);
                imm.ToggleSoftInput(Android.Views.InputMethods.ShowFlags.Implicit, Android.Views.InputMethods.HideSoftInputFlags.ImplicitOnly);
            }
        }

        /// <summary>
        /// Resets the note controls before base.Initialize reloads the cows and shows the search,
        /// so the next cow starts from a hidden, empty form with a disabled button.
        /// </summary>
        protected override void Initialize()
        {
            _rootView.FindViewById<TextView>(Resource.Id.lblSelectedCowNumber).Visibility = ViewStates.Gone;

            var noteTextLabel = _rootView.FindViewById<EditText>(Resource.Id.nodeText);
            noteTextLabel.Visibility = ViewStates.Gone;
            noteTextLabel.Text = string.Empty;
            noteTextLabel.SetTypeface(TypefaceFactory.GetInstance().GuardianSansRegular, TypefaceStyle.Normal);

            var btnAddNote = _rootView.FindViewById<Button>(Resource.Id.btnAddNote);
            btnAddNote.Visibility = ViewStates.Gone;
            btnAddNote.Enabled = false;
            btnAddNote.SetTypeface(TypefaceFactory.GetInstance().GuardianSansRegular, TypefaceStyle.Normal);

            base.Initialize();
        }
    }
}
