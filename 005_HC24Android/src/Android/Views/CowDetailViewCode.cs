/*
 * Shows one cow's detail rows and lets the user swipe a row left to reveal its action buttons,
 * such as AI, breeding, calving, pregnancy check, tag and group. Tapping a button runs a command
 * or opens a dialog. When that succeeds, a done toast appears and the open rows slide back. The
 * cow's data comes from the parent CowCardView's view model through InitData. InitData runs on
 * creation and again for each NavigateBetweenCows message, which is subscribed in OnResume and
 * unsubscribed in OnPause. Each row's open or closed state is stored only in view tags:
 * "LeftSlidable" marks a closed panel and "RightSlidable" an open one. The buttons are inflated
 * into the row's child tagged "ActionLayout". OnCreateView must run first, because it sets the
 * inflater, animations and toast that the touch handlers and continuations use.
 */
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Views;
using Android.Views.Animations;
using Android.Widget;
using GALSAZA.Core;
using GALSAZA.Core.Helpers;
using GALSAZA.Core.Models;
using GALSAZA.Core.Settings;
using GALSAZA.Core.ViewModels;
using HC24Android.Custom_Views;
using HC24Android.Views.Frags;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Droid.Support.V4;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using System;
using System.Threading.Tasks;

namespace HC24Android
{
    /// <summary>
    /// Presented for CowDetailsViewModel. The class is also the touch listener that
    /// SetSlidableImages registers on each enabled row.
    /// </summary>
    [MvxFragmentPresentation(ViewModelType = typeof(CowDetailsViewModel))]
    public class CowDetailsView : BaseFragmentView, View.IOnTouchListener
    {
        #region Member Variables
        /// <summary>
        /// Captured in OnCreateView and used later to inflate action panels and dialogs.
        /// </summary>
        private LayoutInflater _layoutInflater;
        private View _rootView;
        /// <summary>
        /// Fetched again in OnResume, because ParentFragment is cast on each resume.
        /// </summary>
        private CowCardView _parentView;
        /// <summary>
        /// Assigned only inside the InitData continuation. Commands, dialogs and titles read it, so
        /// they rely on the cow load having completed.
        /// </summary>
        private CowDetailsViewModel _viewModel;
        /// <summary>
        /// Slides an open panel back to its closed position; used when rows are reset.
        /// </summary>
        private Animation _leftToRightAnimation;
        /// <summary>
        /// Slides a closed panel open when a row is swiped left.
        /// </summary>
        private Animation _rightToLeftAnimation;
        private DoneToast _doneToast;
        /// <summary>
        /// Reused by every utility action, which replaces it with a new dialog each time.
        /// </summary>
        private UtilityAlertDialog _uilityAlertDialog;
        private PregnancyCheckAlertDialog _pregnancyCheckAlertDialog;
        /// <summary>
        /// Set on Down in OnTextViewTouch so that later Move events can find the same finger's
        /// current pointer index.
        /// </summary>
        private int _activePointerId;
        /// <summary>
        /// Shared by both touch handlers. It is written on Down and compared on Move to measure
        /// horizontal drag.
        /// </summary>
        private float _lastTouchX;
        private string _tagUpdated;
        private string _groupUpdated;
        /// <summary>
        /// Kept from OnResume until OnPause so the same subscription can be removed.
        /// </summary>
        private MvvmCross.Plugin.Messenger.MvxSubscriptionToken _navigateBetweenCowsToken;
        #endregion

        #region Properties
        /// <summary>
        /// Bound to SCRTagNumberValue. Null values are ignored, so the last tag stays.
        /// </summary>
        public string UpdatedTag
        {
            get { return _tagUpdated; }
            set
            {
                if (value == null) return;
                _tagUpdated = value;
                // A change only counts as a completed update while IsUpdated is true. For example,
                // a new tag arriving with IsUpdated true shows the toast and closes the open rows.
                if (IsUpdated) OnUpdated();
            }
        }
        /// <summary>
        /// Bound to GroupValue, with the same null rule and IsUpdated check as UpdatedTag.
        /// </summary>
        public string UpdatedGroup
        {
            get { return _groupUpdated; }
            set
            {
                if (value == null) return;
                _groupUpdated = value;
                if (IsUpdated) OnUpdated();
            }
        }
        /// <summary>
        /// Bound to the view model's IsUpdated and read by both setters above.
        /// </summary>
        public bool IsUpdated { get; set; }
        #endregion

        #region EventListeners
        /// <summary>
        /// Attached to the action buttons inside an open panel. A horizontal drag of more than 20
        /// pixels closes the row; lifting the finger runs the action for that button and row.
        /// </summary>
        private void OnTextViewTouch(object sender, View.TouchEventArgs e)
        {
            View subView = (View)sender;

            switch (e.Event.Action)
            {
                case MotionEventActions.Down:
                    _lastTouchX = e.Event.GetX();

                    // Remembers which finger went down. Pointer indices can change as other
                    // fingers touch or lift, but pointer ids stay the same.
                    _activePointerId = e.Event.GetPointerId(0);

                    break;

                case MotionEventActions.Move:
                    // Converts the remembered pointer id into its index in this event, so the X
                    // read comes from the same finger.
                    int pointerIndex = e.Event.FindPointerIndex(_activePointerId);
                    if (Math.Abs(e.Event.GetX(pointerIndex) - _lastTouchX) > 20.0f)
                    {
                        // Walks up the parent chain to the row that holds this button. The action
                        // panel sits inside the row's "ActionLayout", so a TableRow ancestor is
                        // there to find.
                        while (!(subView is TableRow))
                        {
                            subView = (View)subView.Parent;
                        }

                        TableRow row = (TableRow)subView;
                        // The open panel carries the "RightSlidable" tag; sliding it left-to-right
                        // closes the row and clears its buttons.
                        View currentView = row.FindViewWithTag("RightSlidable");
                        SetSlidableRow(currentView, row, _leftToRightAnimation, "LeftSlidable", false);
                        return;
                    }

                    break;

                case MotionEventActions.Cancel:
                    break;

                case MotionEventActions.Up:

                    // Reads the touched button's id before subView is reassigned to the row.
                    int id = subView.Id;
                    while (!(subView is TableRow))
                    {
                        subView = (View)subView.Parent;
                    }

                    // Example: lifting on set_textview inside cow_details_ai_row gives
                    // SetAction(cow_details_ai_row, set_textview), which opens the AI dialog.
                    SetAction(subView.Id, id);
                    break;
            }

            return;
        }

        /// <summary>
        /// Registered on each enabled row by SetSlidableImages. It returns true to consume the Down
        /// event, so the row keeps receiving the Move events that drive the swipe.
        /// </summary>
        public bool OnTouch(View v, MotionEvent e)
        {
            switch (e.Action)
            {
                case MotionEventActions.Down:

                    _lastTouchX = e.GetX();
                    break;

                case MotionEventActions.Move:

                    // Example: Down at 300 and a move to RawX 270 is a 30-pixel leftward drag,
                    // which opens the row. A move to 290 is only 10 pixels and is not a rightward
                    // move, so nothing happens.
                    if (e.RawX < _lastTouchX && _lastTouchX - e.RawX > 20.0f)
                    {
                        //swipe to the left reveals the row actions
                        View leftSlidable = v.FindViewWithTag("LeftSlidable");
                        // Null once the row is already open, because its panel's tag has become
                        // "RightSlidable". This keeps repeated moves from inflating the buttons
                        // again.
                        if (leftSlidable != null)
                        {
                            // Closes any other open row in the table before this one opens.
                            ResetAllSlidableRows();
                            SetSlidableRow(leftSlidable, v, _rightToLeftAnimation, "RightSlidable", true);
                        }
                    }
                    else if (e.RawX > _lastTouchX)
                    {
                        //reset all rows
                        ResetAllSlidableRows();
                    }

                    break;

            }

            return true;
        }

        /// <summary>
        /// Adapts the parameterless reset to a click-handler signature, for the panel's cancel
        /// button.
        /// </summary>
        private void ResetAllSlidableRows(object sender, EventArgs args) 
        {
            ResetAllSlidableRows();
        }

        /// <summary>
        /// Sends the chosen date index to the view model. The continuation runs on the UI
        /// synchronization context because it touches views. If IsSetUtilityFailed is true, nothing
        /// happens and the row stays open.
        /// </summary>
        private void aiAlertDialog_SetEvent(object sender, DialogExtraDataEventArgs e)
        {
            GoogleAnalyticsTracker.NotifyEvent("CowDetails", "Button Click", "Set AI", Activity);
            _viewModel.StartSetAITask(e.DateIndex).ContinueWith(_ =>
            {
                if (!(_viewModel.IsSetUtilityFailed))
                {
                    _doneToast.Show();
                    ResetAllSlidableRows();
                }

            }, TaskScheduler.FromCurrentSynchronizationContext());
        }

        /// <summary>
        /// Besides the usual toast and reset, this refreshes the breed icon and tells the parent
        /// card the new do-not-breed state.
        /// </summary>
        private void breedAlertDialog_SetEvent(object sender, DialogExtraDataEventArgs e)
        {
            GoogleAnalyticsTracker.NotifyEvent("CowDetails", "Button Click", "Set Breed", Activity);
            _viewModel.StartSetBreedTask(e.DateIndex).ContinueWith(_ =>
            {
                if (!(_viewModel.IsSetUtilityFailed))
                {
                    _doneToast.Show();
                    ResetAllSlidableRows();

                    //update icon
                    TextView textView = (TextView)_rootView.FindViewById(Resource.Id.cow_details_breed_value);
                    // DoNotBreed is nullable, so comparing with true treats null as false and
                    // leaves the icon cleared.
                    if (_viewModel.Cow.DoNotBreed == true)
                    {
                        var drawable = Resources.GetDrawable(Resource.Drawable.pink_paw, null);
                        textView.SetCompoundDrawablesWithIntrinsicBounds(drawable, null, null, null);
                    }
                    else
                    {
                        textView.SetCompoundDrawablesWithIntrinsicBounds(null, null, null, null);
                    }

                    ((CowCardView)ParentFragment).SetDNB(_viewModel.Cow.DoNotBreed == true);
                }

            }, TaskScheduler.FromCurrentSynchronizationContext());
        }

        private void calvingAlertDialog_SetEvent(object sender, DialogExtraDataEventArgs e)
        {
            GoogleAnalyticsTracker.NotifyEvent("CowDetails", "Button Click", "Set Calving", Activity);
            _viewModel.StartSetCalvingTask(e.DateIndex).ContinueWith(_ =>
            {
                if (!(_viewModel.IsSetUtilityFailed))
                {
                    _doneToast.Show();
                    ResetAllSlidableRows();
                }

            }, TaskScheduler.FromCurrentSynchronizationContext());
        }

        /// <summary>
        /// The dialog reports both the check result and the date index; both are passed to the view
        /// model.
        /// </summary>
        private void pregnancyCheckAlertDialog_SetEvent(object sender, SetPregnanacyCheckEventArgs e)
        {
            GoogleAnalyticsTracker.NotifyEvent("CowDetails", "Button Click", "Set Pregnancy Check", Activity);
            _viewModel.StartSetPregnancyCheckTask(e.IsPositivePregnancyCheck, e.DateIndex).ContinueWith(_ =>
            {
                if (!(_viewModel.IsSetUtilityFailed))
                {
                    _doneToast.Show();
                    ResetAllSlidableRows();
                    // Redraws the result icon from the updated cow. For example, a positive test
                    // with a pregnancy date shows the positive drawable.
                    SetRowImage(Resource.Id.cow_details_pregnancy_check_results_value, GetPregnancyCheckResultImage(_viewModel.Cow.IsPositivePregnancyTest, _viewModel.Cow.PregnancyDate.HasValue));
                }

            }, TaskScheduler.FromCurrentSynchronizationContext());
        }

        /// <summary>
        /// Removing a tag needs no date, so the event data is not used here.
        /// </summary>
        private void removeTagAlertDialog_SetEvent(object sender, DialogExtraDataEventArgs e)
        {
            GoogleAnalyticsTracker.NotifyEvent("CowDetails", "Button Click", "Set Remove Tag", Activity);
            _viewModel.StartSetRemoveTagTask().ContinueWith(_ =>
            {
                if (!(_viewModel.IsSetUtilityFailed))
                {
                    _doneToast.Show();
                    ResetAllSlidableRows();
                }
                
            }, TaskScheduler.FromCurrentSynchronizationContext());
        }

        /// <summary>
        /// Raised when any utility dialog is cancelled, so the open row slides closed.
        /// </summary>
        private void AlertDialogCancelEvent(object sender, EventArgs e)
        {
            ResetAllSlidableRows();
        }
        #endregion

        #region Lifecycle
        /// <summary>
        /// The toast and animations are created before set.Apply(). Applying bindings can run the
        /// bound setters, and OnUpdated uses the toast. InitData starts an asynchronous load whose
        /// continuation assigns ViewModel and _viewModel later.
        /// </summary>
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);

            _layoutInflater = inflater;
            // Inflated with binding support and no parent, so the fragment returns it as its own
            // root.
            _rootView = this.BindingInflate(Resource.Layout.cow_details_page, null);
            _parentView = (CowCardView)ParentFragment;

            GoogleAnalyticsTracker.NotifyViewAppeared("CowDetails", Activity);

            // The parent card's DataContext supplies the cow loader and the detail view model.
            CowCardViewModel parentViewModel = (CowCardViewModel)((CowCardView)ParentFragment).DataContext;
            // Registers this fragment with the parent card so the card can reach it.
            _parentView.CurrentCowDetailsView = this;

            InitData(parentViewModel);
            SetSlidableImages();

            _doneToast = new DoneToast(_rootView.Context);
            _leftToRightAnimation = AnimationUtils.LoadAnimation(Activity, Resource.Animation.left_to_right);
            _rightToLeftAnimation = AnimationUtils.LoadAnimation(Activity, Resource.Animation.right_to_left);

            var set = this.CreateBindingSet<CowDetailsView, CowDetailsViewModel>();

            // bind string
            set.Bind(this).For(v => v.UpdatedTag).To(vm => vm.SCRTagNumberValue);

            set.Bind(this).For(v => v.UpdatedGroup).To(vm => vm.GroupValue);

            set.Bind(this).For(v => v.IsUpdated).To(vm => vm.IsUpdated);

            set.Apply();

            return _rootView;
        }

        /// <summary>
        /// Registers again as the parent's current details view and subscribes for cow navigation.
        /// Each message closes any open row and reloads data for the newly selected cow.
        /// </summary>
        public override void OnResume()
        {
            base.OnResume();

            _parentView = (CowCardView)ParentFragment;
            _parentView.CurrentCowDetailsView = this;

            //re-subscribe
            var messenger = IocHelper.Resolve<MvvmCross.Plugin.Messenger.IMvxMessenger>();
            // Delivered on the main thread, because the handler touches views and starts InitData.
            _navigateBetweenCowsToken = messenger.SubscribeOnMainThread<GALSAZA.Core.Messages.NavigateBetweenCows>((message) => 
            {
                ResetAllSlidableRows();
                
                CowCardViewModel parentViewModel01 = (CowCardViewModel)((CowCardView)ParentFragment).DataContext;
                InitData(parentViewModel01);
            
            });
        }

        /// <summary>
        /// Hides any open soft keyboard using the root view's window token. It then removes the
        /// subscription made in OnResume, so each resume has only one active subscription.
        /// </summary>
        public override void OnPause()
        {
            base.OnPause();
            ((Android.Views.InputMethods.InputMethodManager)_rootView.Context.GetSystemService(Context.InputMethodService)).HideSoftInputFromWindow(_rootView.WindowToken, 0);

            //unsubscribe
            var messenger = IocHelper.Resolve<MvvmCross.Plugin.Messenger.IMvxMessenger>();
            messenger.Unsubscribe<GALSAZA.Core.Messages.NavigateBetweenCows>(_navigateBetweenCowsToken);
        }
        #endregion

        #region CustomMethods
        /// <summary>
        /// Runs AICommand first, so the view model's AITitle and EventDateTimeAsString feed the
        /// dialog. The dialog includes a date spinner. Removing each handler before adding it
        /// ensures a single subscription.
        /// </summary>
        private void AIAction()
        {
            CowRecord cow = new CowRecord
            {
                CowNumber = _viewModel.Cow.CowNumber,
                Id = _viewModel.Cow.Id
            };

            GoogleAnalyticsTracker.NotifyEvent("CowDetails", "Utility Click", "AI Utility", Activity);

            _viewModel.AICommand.Execute();
            _uilityAlertDialog = new UtilityAlertDialog(Activity);
            _uilityAlertDialog.Initialize(_layoutInflater, cow.CowNumber, _viewModel.AITitle, utility_icon_id: Resource.Drawable.syringe, eventDateTimeAsString: _viewModel.EventDateTimeAsString, metrics: Resources.DisplayMetrics, showDateSpinner: true);
            _uilityAlertDialog.SetEvent -= aiAlertDialog_SetEvent;
            _uilityAlertDialog.SetEvent += aiAlertDialog_SetEvent;
            _uilityAlertDialog.CancelEvent -= AlertDialogCancelEvent;
            _uilityAlertDialog.CancelEvent += AlertDialogCancelEvent;
        }

        /// <summary>
        /// Opens no dialog here. Completion comes back through the bound GroupValue and IsUpdated,
        /// which trigger OnUpdated.
        /// </summary>
        private void GroupAction()
        {
            GoogleAnalyticsTracker.NotifyEvent("CowDetails", "Utility Click", "Change Group Utility", Activity);
            
            _viewModel.ChangeGroupCommand.Execute();
        }

        /// <summary>
        /// Like GroupAction, completion comes back through the bound SCRTagNumberValue and
        /// IsUpdated.
        /// </summary>
        private void SCRTagNumberAction()
        {
            GoogleAnalyticsTracker.NotifyEvent("CowDetails", "Utility Click", "Assign Tag Utility", Activity);
            
            _viewModel.AssignTagCommand.Execute();
        }

        /// <summary>
        /// Asks for yes/no confirmation before removing the tag. No view-model command runs before
        /// the dialog opens.
        /// </summary>
        private void RemoveTagAction()
        {
            GoogleAnalyticsTracker.NotifyEvent("CowDetails", "Utility Click", "Remove Tag Utility", Activity);

            _uilityAlertDialog = new UtilityAlertDialog(Activity);
            _uilityAlertDialog.Initialize(_layoutInflater, _viewModel.Cow.CowNumber, _viewModel.RemoveTagAlertTitle, title_icon_id: Resource.Drawable.utilities_dialog_head_red, utility_text: LocalizationFactory.GetInstance().AreYouSureText, metrics: Resources.DisplayMetrics, buttonType: Buttons.YesNo);
            _uilityAlertDialog.SetEvent -= removeTagAlertDialog_SetEvent;
            _uilityAlertDialog.SetEvent += removeTagAlertDialog_SetEvent;
            _uilityAlertDialog.CancelEvent -= AlertDialogCancelEvent;
            _uilityAlertDialog.CancelEvent += AlertDialogCancelEvent;
        }
        
        /// <summary>
        /// Runs BreedCommand first for the title and date text. This dialog has no date spinner.
        /// </summary>
        private void BreedAction()
        {
            CowRecord cow = new CowRecord
            {
                CowNumber = _viewModel.Cow.CowNumber,
                Id = _viewModel.Cow.Id
            };

            GoogleAnalyticsTracker.NotifyEvent("CowDetails", "Utility Click", "DNB Utility", Activity);

            _viewModel.BreedCommand.Execute();
            // The icon shows the action about to happen. For example, a cow marked do-not-breed
            // gets the syringe icon for allowing breeding again; otherwise the pink paw.
            int iconID = _viewModel.Cow.DoNotBreed == true ? Resource.Drawable.syringe_02 : Resource.Drawable.pink_paw_02;
            _uilityAlertDialog = new UtilityAlertDialog(Activity);
            _uilityAlertDialog.Initialize(_layoutInflater, cow.CowNumber, _viewModel.BreedUtilityName, utility_icon_id: iconID, eventDateTimeAsString: _viewModel.EventDateTimeAsString, metrics: Resources.DisplayMetrics);
            _uilityAlertDialog.SetEvent -= breedAlertDialog_SetEvent;
            _uilityAlertDialog.SetEvent += breedAlertDialog_SetEvent;
            _uilityAlertDialog.CancelEvent -= AlertDialogCancelEvent;
            _uilityAlertDialog.CancelEvent += AlertDialogCancelEvent;
        }
        
        private void CalvingAction() 
        {
            CowRecord cow = new CowRecord
            {
                CowNumber = _viewModel.Cow.CowNumber,
                Id = _viewModel.Cow.Id
            };

            GoogleAnalyticsTracker.NotifyEvent("CowDetails", "Utility Click", "Calving Utility", Activity);

            _viewModel.CalvingCommand.Execute();
            _uilityAlertDialog = new UtilityAlertDialog(Activity);
            _uilityAlertDialog.Initialize(_layoutInflater, cow.CowNumber, _viewModel.CalvingTitle, utility_icon_id: Resource.Drawable.calving_card_valf, eventDateTimeAsString: _viewModel.EventDateTimeAsString, metrics: Resources.DisplayMetrics, showDateSpinner: true);
            _uilityAlertDialog.SetEvent -= calvingAlertDialog_SetEvent;
            _uilityAlertDialog.SetEvent += calvingAlertDialog_SetEvent;
            _uilityAlertDialog.CancelEvent -= AlertDialogCancelEvent;
            _uilityAlertDialog.CancelEvent += AlertDialogCancelEvent;
        }

        /// <summary>
        /// Uses a separate dialog type that collects a positive or negative result along with the
        /// date index.
        /// </summary>
        private void PregnancyCheckAction()
        {
            CowRecord cow = new CowRecord
            {
                CowNumber = _viewModel.Cow.CowNumber,
                Id = _viewModel.Cow.Id
            };

            GoogleAnalyticsTracker.NotifyEvent("CowDetails", "Utility Click", "Pregnancy Check Utility", Activity);

            _viewModel.PregnancyCheckCommand.Execute();
            _pregnancyCheckAlertDialog = new PregnancyCheckAlertDialog(Activity);
            _pregnancyCheckAlertDialog.Initialize(_layoutInflater, cow, _viewModel.PregnancyCheckTitle, eventDateTimeAsString: _viewModel.EventDateTimeAsString, metrics: Resources.DisplayMetrics);
            _pregnancyCheckAlertDialog.SetEvent -= pregnancyCheckAlertDialog_SetEvent;
            _pregnancyCheckAlertDialog.SetEvent += pregnancyCheckAlertDialog_SetEvent;
            _pregnancyCheckAlertDialog.CancelEvent -= AlertDialogCancelEvent;
            _pregnancyCheckAlertDialog.CancelEvent += AlertDialogCancelEvent;
        }

        /// <summary>
        /// Called from the bound setters once an assign-tag or change-group update has arrived.
        /// </summary>
        private void OnUpdated()
        {
            _doneToast.Show();
            ResetAllSlidableRows();
        }

        /// <summary>
        /// Puts a drawable to the left of a value text. Passing 0 as the resource id clears it.
        /// </summary>
        private void SetRowImage(int valueIDResource, int leftImageId)
        {
            TextView textView = (TextView)_rootView.FindViewById(valueIDResource);
            textView.SetCompoundDrawablesWithIntrinsicBounds(leftImageId, 0, 0, 0);
        }

        /// <summary>
        /// Example: no pregnancy date returns 0, so no icon. With a date, true returns positive,
        /// and false or null returns negative.
        /// </summary>
        private int GetPregnancyCheckResultImage(bool? isPositivePregnancyTest, bool hasPregnancyChechDate)
        {
            if (!hasPregnancyChechDate)
            {
                return 0;
            }
            else 
            {
                return isPositivePregnancyTest != null && isPositivePregnancyTest.Value ? Resource.Drawable.positive : Resource.Drawable.negative;
            }
        }

        /// <summary>
        /// Reads the actions allowed in local settings. For each one, it shows the row's indicator
        /// image and makes the row swipeable. Rows for actions not listed get no listener and
        /// cannot be opened. REPORT maps to the pregnancy-check row and REMOVE_TAG to the tag row.
        /// Unknown values are ignored.
        /// </summary>
        private void SetSlidableImages()
        {
            var actions = LocalSettings.GetAvailableActions();

            foreach (var a in actions)
            {
                switch (a)
                {
                    case GeneralActions.INSEMINATION:
                        {
                            _rootView.FindViewById<ImageView>(Resource.Id.cow_details_ai_image).Visibility = ViewStates.Visible;
                            _rootView.FindViewById<TableRow>(Resource.Id.cow_details_ai_row).SetOnTouchListener(this);
                            break;
                        }
                    case GeneralActions.REPORT:
                        {
                            _rootView.FindViewById<ImageView>(Resource.Id.cow_details_pregnancy_check_image).Visibility = ViewStates.Visible;
                            _rootView.FindViewById<TableRow>(Resource.Id.cow_details_pregnancy_check_row).SetOnTouchListener(this);

                            break;
                        }
                    case GeneralActions.CALVING:
                        {
                            _rootView.FindViewById<ImageView>(Resource.Id.cow_details_calving_image).Visibility = ViewStates.Visible;
                            _rootView.FindViewById<TableRow>(Resource.Id.cow_details_calving_row).SetOnTouchListener(this);

                            break;
                        }
                    case GeneralActions.CHECK_BREED:
                        {
                            _rootView.FindViewById<ImageView>(Resource.Id.cow_details_breed_image).Visibility = ViewStates.Visible;
                            _rootView.FindViewById<TableRow>(Resource.Id.cow_details_breed_row).SetOnTouchListener(this);

                            break;
                        }
                    case GeneralActions.REMOVE_TAG:
                        {
                            _rootView.FindViewById<ImageView>(Resource.Id.cow_details_scr_tag_image).Visibility = ViewStates.Visible;
                            _rootView.FindViewById<TableRow>(Resource.Id.cow_details_scr_tag_row).SetOnTouchListener(this);

                            break;
                        }
                    case GeneralActions.CHANGE_GROUP:
                        {
                            _rootView.FindViewById<ImageView>(Resource.Id.cow_details_group_image).Visibility = ViewStates.Visible;
                            _rootView.FindViewById<TableRow>(Resource.Id.cow_details_group_row).SetOnTouchListener(this);

                            break;
                        }
                    default:
                        {
                            break;
                        }
                }
            }
        }

        /// <summary>
        /// Fills a freshly inflated action panel with the icon, text and touch handler for the row
        /// it belongs to. Unknown rows are left unfilled.
        /// </summary>
        private void InitActionViews(View parentRow, View layout)
        {
            switch (parentRow.Id)
            {
                case Resource.Id.cow_details_ai_row:

                    InitActionView(Resource.Drawable.syringe, _viewModel.AISetTitle, layout);
                    break;

                case Resource.Id.cow_details_group_row:
                    InitActionView(Resource.Drawable.change_group, _viewModel.GroupSetTitle, layout);
                    break;

                case Resource.Id.cow_details_scr_tag_row:
                    // With no tag, there is one assign button. With a tag, set_textview shows the
                    // remove title, the separator becomes visible, and set_textview02 is filled
                    // with the assign title and the remove_tag icon.
                    if (string.IsNullOrEmpty(_viewModel.SCRTagNumberValue))
                    {
                        InitActionView(Resource.Drawable.tag_edit, _viewModel.SCRTagNumberSetTitle, layout);
                    }
                    else 
                    {
                        TextView setTextSCR = (TextView)layout.FindViewById(Resource.Id.set_textview);
                        setTextSCR.Touch += OnTextViewTouch;
                        setTextSCR.Text = _viewModel.RemoveTagSetTitle;

                        View action = (View)layout.FindViewById(Resource.Id.vertical_line02);
                        action.Visibility = ViewStates.Visible;
                        InitActionView(Resource.Drawable.remove_tag, _viewModel.SCRTagNumberSetTitle, layout, Resource.Id.set_textview02);
                    }
                    break;

                case Resource.Id.cow_details_breed_row:
                    InitActionView(Resource.Drawable.syringe_02, _viewModel.BreedSetUtilityName, layout);
                    break;

                case Resource.Id.cow_details_calving_row:
                    InitActionView(Resource.Drawable.calving_card_valf, _viewModel.CalvingSetTitle, layout);
                    break;

                case Resource.Id.cow_details_pregnancy_check_row:
                    InitActionView(Resource.Drawable.uterus_finger, _viewModel.PregnancyCheckSetTitle, layout);
                    break;

                default: { return; }
            }
        }

        /// <summary>
        /// The panel is inflated again each time a row opens, so each button instance gets the
        /// touch handler only once.
        /// </summary>
        private void InitActionView(int drawableId, string text, View layout, int btnId = Resource.Id.set_textview)
        {
            TextView setText = (TextView)layout.FindViewById(btnId);
            setText.SetCompoundDrawablesWithIntrinsicBounds(drawableId, 0, 0, 0);
            setText.Text = text;
            setText.Touch += OnTextViewTouch;
        }

        /// <summary>
        /// Maps the row id and the touched button id to an action. For most rows, only set_textview
        /// does anything.
        /// </summary>
        private void SetAction(int parentId, int actionId)
        {
            switch (parentId)
            {
                case Resource.Id.cow_details_ai_row:
                    if (actionId == Resource.Id.set_textview)
                        AIAction();
                    break;

                case Resource.Id.cow_details_group_row:
                    if (actionId == Resource.Id.set_textview)
                        GroupAction();
                    break;

                case Resource.Id.cow_details_scr_tag_row:
                    // Example: with a tag, set_textview removes the tag and set_textview02 assigns
                    // one. With no tag, the condition fails, so any button here assigns a tag.
                    if (actionId == Resource.Id.set_textview && !string.IsNullOrEmpty(_viewModel.SCRTagNumberValue))
                        RemoveTagAction();
                    else
                        SCRTagNumberAction();
                    break;

                case Resource.Id.cow_details_breed_row:
                    if (actionId == Resource.Id.set_textview)
                        BreedAction();
                    break;

                case Resource.Id.cow_details_calving_row:
                    if (actionId == Resource.Id.set_textview)
                        CalvingAction();
                    break;

                case Resource.Id.cow_details_pregnancy_check_row:
                    if (actionId == Resource.Id.set_textview)
                        PregnancyCheckAction();
                    break;

                default: { return; }
            }
        }

        /// <summary>
        /// Checks only the direct TableRow children of row_layout. Rows already closed carry no
        /// "RightSlidable" tag and are not touched.
        /// </summary>
        private void ResetAllSlidableRows()
        {
            //get all slidable rows (basically rows with tag "RightSlidable") and reset its state to their original state ("LeftSlidable")
            TableLayout layout = (TableLayout)_rootView.FindViewById(Resource.Id.row_layout);
            for (int i = 0; i < layout.ChildCount; i++)
            {
                View parentRow = layout.GetChildAt(i);

                if (parentRow is TableRow)
                {
                    View currentSlidableView = parentRow.FindViewWithTag("RightSlidable");
                    if (currentSlidableView != null)
                    {
                        SetSlidableRow(currentSlidableView, parentRow, _leftToRightAnimation, "LeftSlidable", false);
                    }
                }
            }
        }
        
        /// <summary>
        /// Swapping the tag is the only record of a row's state. OnTouch and ResetAllSlidableRows
        /// both read it to decide whether to open or close the row.
        /// </summary>
        private void SetSlidableRow(View slidable, View parentRow, Animation animation, string tag, bool isEnabled)
        {
            slidable.StartAnimation(animation);
            slidable.Tag = tag;

            LinearLayout actionLayout = (LinearLayout)parentRow.FindViewWithTag("ActionLayout");
            if (isEnabled)
            {
                // Inflated without attaching to the parent, so it can be filled first and then
                // added explicitly with AddView.
                View actionsView = _layoutInflater.Inflate(Resource.Layout.cow_details_utility_actions, actionLayout, false);
                Button cancelBtn = (Button)actionsView.FindViewById(Resource.Id.cancel_textview);
                cancelBtn.Text = LocalizationFactory.GetInstance().CancelText;
                cancelBtn.Click += ResetAllSlidableRows;

                // Fills the new panel's buttons for this specific row.
                InitActionViews(parentRow, actionsView);
                actionLayout.AddView(actionsView);
            }
            else
                actionLayout.RemoveAllViews();
        }

        /// <summary>
        /// Runs only while the parent card shows tab 0. It waits for GetCowAsync, then continues on
        /// the UI context. The view model is assigned first, so the bindings and actions point at
        /// the current cow before any view is updated.
        /// </summary>
        private void InitData(CowCardViewModel parentViewModel)
        {
            if (((CowCardView)ParentFragment).CurrentTab != 0) { return; }
            parentViewModel.GetCowAsync().ContinueWith(_ =>
            {
                ViewModel = parentViewModel.CurrentCowDetailsViewModel;
                _viewModel = parentViewModel.CurrentCowDetailsViewModel;
                // Navigation is allowed again before the cow is checked, so it is re-enabled even
                // when no cow is returned.
                parentViewModel.AllowNavigation();

                if (_viewModel.Cow == null)
                {
                    _parentView.SetErrorVisiblity();
                    return;
                }
                else 
                {
                    _parentView.SetErrorVisiblity();

                    //set top icons
                    SetRowImage(Resource.Id.cow_details_pregnancy_check_results_value, GetPregnancyCheckResultImage(_viewModel.Cow.IsPositivePregnancyTest, _viewModel.Cow.PregnancyDate.HasValue));
                    // Example: DoNotBreed true shows the pink paw; false or null passes 0 and
                    // clears the icon.
                    SetRowImage(Resource.Id.cow_details_breed_value, _viewModel.Cow.DoNotBreed == true ? Resource.Drawable.pink_paw : 0);

                    //set suspected for abortion text color
                    var color = _viewModel.SuspectedForAbortion ? Resources.GetColor(Resource.Color.medium_red_color) : Resources.GetColor(Resource.Color.dark_grey_text);
                    _rootView.FindViewById<CustomTextView>(Resource.Id.cow_details_suspected_abortion_background).SetTextColor(color);
                }

                //navigate to chart if it is a new event, otherwise delay
                if (LocalSettings.IsFromPush || (_parentView.IsLoading && parentViewModel.FullRecordList != null && parentViewModel.FullRecordList.Count != 0 &&
                    (parentViewModel.FullRecordList[0] is HealthReportRecord ||
                    parentViewModel.FullRecordList[0] is DistressReportRecord || 
                    parentViewModel.FullRecordList[0] is HeatReportRecord)))
                {
                    // Clearing IsLoading means later reloads, such as navigating to another cow,
                    // do not jump to the chart unless the launch came from a push.
                    _parentView.IsLoading = false;
                    ((CowCardView)ParentFragment).GoToChart();
                }
            }, TaskScheduler.FromCurrentSynchronizationContext());
        }
        #endregion
    }
}
