/*
 * Shows the list of profiles and lets the user pick, add, edit, delete or copy one. Position 0
 * stands for the mode without a profile, and each later position stands for an entry of
 * ProfileManager.Instance.CurrentProfileList. Add and edit first set the editing mode on
 * ProfileManager, then add ProfileManagerDialog with this fragment as its target. When the dialog
 * saves, it calls FragmentDismissed, which resets the mode, reloads the list and refreshes the IP
 * shown by the Activity. The Activity must implement IIpUpdater, because it is cast to it after
 * every state change.
 */
using System;
using System.Reflection;
using System.Text;
using Android.App;
using Android.OS;
using Android.Views;
using Android.Widget;
using QuavaRel.DiagnosticApp.Core;
using QuavaRel.DiagnosticApp.Core.ProfileManagers;
using QuavaRel.DiagnosticApp.CoreShared.Helpers;
using static Android.Resource;

namespace QuavaRel.DiagnosticApp.Android
{
    [Obfuscation(Exclude = true, ApplyToMembers = false)]
    public class ProfileManagerFragment : global::Android.App.Fragment,IFragmentDismissedListener
    {

        /// <summary>
        /// Tag under which both the add and the edit dialog are added to the fragment manager.
        /// </summary>
        private const string ProfileDialogTag = "ProfDialog";

        bool _isBackboneNetwork;

        #region UI
        ListView _listView;
        ImageButton _btnAdd;
        ImageButton _btnEdit;
        ImageButton _btnDelete;
        ImageButton _btnCopy;
        #endregion

        public ProfileManagerFragment() : base()
        {
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            _isBackboneNetwork = NetworkHelper.IsCaldazaBbnIpAddress();
            var view = inflater.Inflate(Resource.Layout.profile_manager, container, false);
            InitControls(view);
            // Uses the buttons found by InitControls, so it has to run after it.
            UpdateCurrentState();
            return view;
        }


        /// <summary>
        /// Releases the adapter and unsubscribes the handlers set in InitControls; every field is
        /// used without a null check, so this relies on OnCreateView having run.
        /// </summary>
        public override void OnDestroy()
        {
            base.OnDestroy();
		    ((ProfileAdapter)_listView.Adapter).DisposeObjectiveC();
            _listView.Adapter = null;
            _listView.ItemClick -= ItemClick;
            _btnAdd.Click -= AddClick;
            _btnCopy.Click -= CopyClick;
            _btnEdit.Click -= EditClick;
            _btnDelete.Click -= DeleteClick;
            _listView = null;
            _btnAdd = null;
            _btnCopy = null;
            _btnDelete = null;
            _btnEdit = null;
        }

        void InitControls(View view)
        {
            _listView = view.FindViewById<ListView>(Resource.Id.profilefragment_list);
            _btnAdd = view.FindViewById<ImageButton>(Resource.Id.btnAdd);
            _btnCopy = view.FindViewById<ImageButton>(Resource.Id.btnCopy);
            _btnDelete = view.FindViewById<ImageButton>(Resource.Id.btnDelete);
            _btnEdit = view.FindViewById<ImageButton>(Resource.Id.btnEdit);
            _btnAdd.Click += AddClick;
            _btnEdit.Click += EditClick;
            _btnDelete.Click += DeleteClick;
            _btnCopy.Click += CopyClick;

            var adapter = new ProfileAdapter(Activity);
            _listView.Adapter = adapter;
            _listView.ItemClick += ItemClick;
            _listView.ChildViewAdded += _listView_ChildViewAdded;
            _listView.ChildViewRemoved += _listView_ChildViewRemoved;
 
        }

        /// <summary>
        /// Rows built from the profileroweditview layout carry their own edit button. It is wired
        /// to EditClick when the row enters the list and unwired when it leaves, so a row that is
        /// attached again ends up with only one subscription.
        /// </summary>
        private void _listView_ChildViewRemoved(object sender, ViewGroup.ChildViewRemovedEventArgs e)
        {
            if(e.Child.Id == Resource.Id.profileroweditview)
            {
                var editButton = (ImageButton)e.Child.FindViewById(Resource.Id.profilerow_edit);
                editButton.Click -= EditClick;
            }
        }

        private void _listView_ChildViewAdded(object sender, ViewGroup.ChildViewAddedEventArgs e)
        {
            if (e.Child.Id == Resource.Id.profileroweditview)
            {
                var editButton = (ImageButton)e.Child.FindViewById(Resource.Id.profilerow_edit);
                editButton.Click += EditClick;
            }
        }

        /// <summary>
        /// Position 0 switches to the mode without a profile; any other position is shifted down by
        /// one into CurrentProfileList, so tapping position 3 activates CurrentProfileList[2].
        /// </summary>
        void ItemClick(object ob, AdapterView.ItemClickEventArgs e)
        {
            if(e.Position == 0)
            {
                ProfileManager.Instance.SetNonProfileMode();
            }
            else
            {
                ProfileManager.Instance.SetActiveProfile(ProfileManager.Instance.CurrentProfileList[e.Position - 1].ID);
            }

            ((ProfileAdapter)_listView.Adapter).NotifyDataSetChanged();
            UpdateCurrentState();
        }

        /// <summary>
        /// In the mode without a profile the three buttons are made Invisible rather than Gone, so
        /// they keep their space in the layout.
        /// </summary>
        void UpdateCurrentState()
        {
            if(ProfileManager.Instance.NonProfileMode)
            {
                _btnDelete.Visibility = ViewStates.Invisible;
                _btnCopy.Visibility = ViewStates.Invisible;
                _btnEdit.Visibility = ViewStates.Invisible;
            }
            else
            {
                _btnDelete.Visibility = ViewStates.Visible;
                _btnCopy.Visibility = ViewStates.Visible;
                _btnEdit.Visibility = ViewStates.Visible;
            }
            ((IIpUpdater)Activity).UpdateIp();
        }


        /// <summary>
        /// The editing mode is set before the transaction because ProfileManagerDialog reads it in
        /// OnCreateDialog; the target fragment is how the dialog reaches FragmentDismissed after
        /// saving.
        /// </summary>
        void AddClick(object ob, EventArgs args)
        {
            var dial = new ProfileManagerDialog();
            ProfileManager.Instance.SetEditngAdd();
            dial.SetTargetFragment(this, 0);
            var transaction = Activity.FragmentManager.BeginTransaction();
            transaction.Add(dial, ProfileDialogTag);
            transaction.CommitAllowingStateLoss();
        }

        void EditClick(object ob, EventArgs args)
        {
            var dial = new ProfileManagerDialog();
            ProfileManager.Instance.SetEditngEdit();
            dial.SetTargetFragment(this, 0);
            var transaction = Activity.FragmentManager.BeginTransaction();
            transaction.Add(dial, ProfileDialogTag);
            transaction.CommitAllowingStateLoss();
        }

        /// <summary>
        /// The toast is built before DeleteProfile because it reads the active profile's name. In
        /// every case the mode ends up without a profile and the buttons are updated.
        /// </summary>
        void DeleteClick(object ob, EventArgs args)
        {
            if(ProfileManager.Instance.NonProfileMode == false)
            {
                if(ProfileManager.Instance.ActiveProfile != null)
                {
                    MakeDeleteToast();
                    ProfileManager.Instance.DeleteProfile(ProfileManager.Instance.ActiveProfile.ID);
                    FragmentDismissed();
                }
            }
            ProfileManager.Instance.SetNonProfileMode();
            UpdateCurrentState();
        }


        private void MakeDeleteToast()
        {
            StringBuilder b = new StringBuilder();
            b.Append(Resource.String.Profile.GetResourceString()).Append(" \"").Append(ProfileManager.Instance.ActiveProfile.ProfileName).Append("\" ");
            b.Append(Resource.String.Deleted.GetResourceString());
            Toast.MakeText(AppContext.GetApplicationContext, b.ToString(), ToastLength.Long).Show();
        }

        /// <summary>
        /// Adds a copy of the active profile with the copy resource string in brackets after its
        /// name, then refreshes the list through FragmentDismissed. UpdateCurrentState hides the
        /// copy button in the mode without a profile.
        /// </summary>
        void CopyClick(object ob, EventArgs args)
        {
            var v = ProfileManager.Instance.ActiveProfile.CopyNotNonProfile();
            v.ProfileName += " (" + Resources.GetString(Resource.String.copy) + ")";
            ProfileManager.Instance.AddProfile(v);
            this.FragmentDismissed();
        }

        /// <summary>
        /// Resets the editing mode to None, so a dialog created later without a new mode dismisses
        /// itself, then reloads and redraws the list; UpdateIp is skipped when the fragment has no
        /// Activity.
        /// </summary>
        public void FragmentDismissed()
        {
            ProfileManager.Instance.SetEditngNone();
            ProfileManager.Instance.UpdateProfileList();
            ((ProfileAdapter)_listView.Adapter).NotifyDataSetChanged();
            if (Activity != null)
            {
                ((IIpUpdater)Activity).UpdateIp();
            }


        }
    }
}
