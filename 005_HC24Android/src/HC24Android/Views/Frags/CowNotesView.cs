/*
 * Shows the notes of one cow inside a parent CowCardView fragment, taking the cow and the notes
 * view model from the parent's data context instead of building its own. OnCreateView inflates the
 * layout and registers this view with the parent. Notes are loaded through InitData only when the
 * cow has a nonzero Id. OnResume attaches the add button and subscribes to cow-navigation and
 * note-deleted messages, and OnPause undoes both and leaves delete mode. A delete runs from the
 * message, through a yes/no dialog, to the view model's delete task and then a toast.
 */
using System;
using System.Threading.Tasks;
using Android.OS;
using Android.Views;
using Android.Widget;

using GALSAZA.Core.Helpers;
using GALSAZA.Core.Messages;
using GALSAZA.Core.Models;
using GALSAZA.Core.Models.Reports;
using GALSAZA.Core.Settings;
using GALSAZA.Core.ViewModels;

using HC24Android.Views.Frags;

using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using MvvmCross.Plugin.Messenger;

namespace HC24Android
{
    /// <summary>
    /// View for cow notes.
    /// </summary>
    [MvxFragmentPresentation(ViewModelType = typeof(CowNotesViewModel))]
    public class CowNotesView : BaseFragmentView
    {
        /// <summary>
        /// Set by DeleteCowNote and read by the dialog handler. A second delete request before the
        /// first dialog is answered replaces it, so the earlier dialog deletes the newer note.
        /// </summary>
        private CowNote _selectedNote; // Represents selected note.
        protected View _rootView; // Represents root view.
        private CowCardView _parentView;
        protected LayoutInflater _layoutInflater; // Layout inflater.
        protected ViewGroup _viewGroup; // View group.
        private CowNotesViewModel _viewModel; // View model.

        // Toasts
        private DoneToast _doneToast;

        // Controls.
        private Button _btnAddNote;
        /// <summary>
        /// Tokens kept from OnResume so that OnPause can unsubscribe exactly those subscriptions.
        /// </summary>
        private MvxSubscriptionToken _navigateBetweenCowsToken;
        protected MvxSubscriptionToken _cowNoteDeletedToken;
        private CowCardViewModel _parentViewModel;

        /// <summary>
        /// Подія натискання кнопки "Додати запис"
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="EventArgs" /> instance containing the event data.</param>
        private void btnAddNote_Click(object sender, EventArgs e)
        {
            GoogleAnalyticsTracker.NotifyEvent("CowNotes", "Button Click", "Add Note", Activity);
            // The new note is tied to the parent's current cow. The calling view type is passed
            // along with it.
            AddNoteNavigationParameters parameters = new AddNoteNavigationParameters() { Id = _parentViewModel.Cow.Id, CowNumber = _parentViewModel.Cow.CowNumber, CallingViewType = typeof(CowNotesView) };
            _viewModel.AddNoteCommand.Execute(parameters);
        }

        /// <summary>
        /// Event handler for alert dialog.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="DialogExtraDataEventArgs"/> instance containing the event data.</param>
        private void uilityAlertDialog_SetEvent(object sender, DialogExtraDataEventArgs e)
        {
            // The continuation runs on the synchronization context captured here, so the toast is
            // shown on the UI thread. It has no continuation options, so it also runs when the
            // delete task faults.
            _viewModel.StartDeleteNoteTask(_selectedNote).ContinueWith(_ =>
            {
                _doneToast.Show();
            }, TaskScheduler.FromCurrentSynchronizationContext());
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);

            _layoutInflater = inflater;
            _viewGroup = container;
            _rootView = this.BindingInflate(Resource.Layout.CowNotesView, null);

            GoogleAnalyticsTracker.NotifyViewAppeared("CowNotes", Activity);

            _btnAddNote = _rootView.FindViewById<Button>(Resource.Id.btnAddNote);
            // The parent is assumed to be a CowCardView. Otherwise the cast yields null and
            // reading DataContext throws.
            object context = (ParentFragment as CowCardView).DataContext;
            _parentView = ParentFragment as CowCardView;
            _parentViewModel = context as CowCardViewModel;
            _parentView.CurrentCowNotesView = this;

            if (_parentViewModel.Cow == null || _parentViewModel.Cow.Id == 0)
            {
                // Returning null leaves the fragment without a view, and neither the toast nor the
                // notes data is set up. _btnAddNote was already looked up above.
                return null;
            }

            _doneToast = new DoneToast(_rootView.Context);

            InitData(inflater);

            return _rootView;
        }

        public void UnsubscribeFromEvents()
        {
            _btnAddNote.Click -= btnAddNote_Click;
        }

        public override void OnResume()
        {
            base.OnResume();

            // Removing the handler first keeps it attached only once if OnResume runs again
            // without OnPause. Removing a handler that is not attached does nothing.
            UnsubscribeFromEvents();
            _btnAddNote.Click += btnAddNote_Click;

            var messenger = IocHelper.Resolve<IMvxMessenger>();

            _navigateBetweenCowsToken = messenger.SubscribeOnMainThread<NavigateBetweenCows>(message =>
            {
                // After navigating to another cow, the cow is reloaded first. The parent's data
                // context is then read again before the notes are reloaded, because the parent's
                // view model may have changed.
                _parentViewModel.GetCowAsync().ContinueWith(_ =>
                {
                    object context = (ParentFragment as CowCardView).DataContext;
                    _parentViewModel = context as CowCardViewModel;
                    InitData(_layoutInflater);
                }, TaskScheduler.FromCurrentSynchronizationContext());
            });

            _cowNoteDeletedToken = messenger.SubscribeOnMainThread<NoteDeletedMessage>(message =>
            {
                DeleteCowNote(message.Note);
            });
        }
        
        public override void OnPause()
        {
            base.OnPause();

            var messenger = IocHelper.Resolve<IMvxMessenger>();
            messenger.Unsubscribe<NavigateBetweenCows>(_navigateBetweenCowsToken);
            messenger.Unsubscribe<NoteDeletedMessage>(_cowNoteDeletedToken);

            // _viewModel is assigned only in InitData's continuation, so it is still null if the
            // view pauses before the notes finish loading.
            if (_viewModel != null)
            {
                _viewModel.IsDeleteMode = false;
            }
            UnsubscribeFromEvents();
        }

        private void DeleteCowNote(CowNote note)
        {
            GoogleAnalyticsTracker.NotifyEvent("CowNotes", "Button Click", "Delete Note", Activity);
            _selectedNote = note;
            UtilityAlertDialog alert = new UtilityAlertDialog(Activity);
            alert.Initialize(_layoutInflater, _parentViewModel.Cow.CowNumber, LocalizationFactory.GetInstance().DeleteNoteText, Resource.Drawable.questionmark_icon, null, LocalizationFactory.GetInstance().AreYouSureText, Resources.DisplayMetrics, Buttons.YesNo, false, null, false);
            // The dialog uses the cow number as its title. Only a confirmation reaches
            // uilityAlertDialog_SetEvent.
            alert.SetEvent += uilityAlertDialog_SetEvent;
        }

        private void InitData(LayoutInflater inflater)
        {
            _parentViewModel.GetNotesAsync().ContinueWith(_ =>
            {
                // CurrentCowNotesViewModel is read only after GetNotesAsync completes. Both the
                // base ViewModel used by the bindings and the typed field point at it.
                ViewModel = _parentViewModel.CurrentCowNotesViewModel;
                _viewModel = _parentViewModel.CurrentCowNotesViewModel;
                _parentViewModel.AllowNavigation();
                _viewModel.IsDeleteMode = false;
                _viewModel.RaisePropertyChanged(() => _viewModel.HasCowNotes);
                _parentView.SetErrorVisiblity();
                // The bottom bar and the divider stay hidden until the notes have loaded.
                _rootView.FindViewById<LinearLayout>(Resource.Id.Bottom).Visibility = ViewStates.Visible;

                var rpt = _rootView.FindViewById<View>(Resource.Id.divider);
                rpt.Visibility = ViewStates.Visible;
            }, TaskScheduler.FromCurrentSynchronizationContext());
        }
    }
}
