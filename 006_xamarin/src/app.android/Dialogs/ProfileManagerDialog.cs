/*
 * Shows a modal dialog for adding or editing one profile, using the mode and the profile that
 * ProfileManager.Instance holds when the dialog is created. The profile name is edited in a
 * separate text field. The other fields come from ProfileAdapter, which joins four list blocks
 * into one ListView and maps each list position to a block and to a row inside it. Button clicks
 * are routed through ShowListener, so the dialog stays open when a save is rejected; on success
 * the profile is saved through ProfileManager, the fragment removes itself and its target fragment
 * is told through IFragmentDismissedListener. CustomEditorActionListener moves focus to the next
 * editable row on the keyboard's Next action, and the DisposeObjectiveC methods drop the
 * cross-references when the fragment is destroyed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;
using Android.Graphics;
using QuavaRel.DiagnosticApp.Core;
using Android.Runtime;
using Android.Text;
using static Android.Widget.TextView;
using QuavaRel.DiagnosticApp.Core.ProfileManagers;
using QuavaRel.DiagnosticApp.CoreShared.Helpers;

namespace QuavaRel.DiagnosticApp.Android
{
    class ProfileManagerDialog: DialogFragment
    {
        /// <summary>
        /// Static, so it is shared by every instance of the dialog; the blocks and the name field
        /// write into this same object, and SetProfile replaces it.
        /// </summary>
        private static Profile _profileForEditing;

        private ProfileAdapter _profileAdapter;

        /// <summary>
        /// Copied from ProfileManager.Instance.TypeOfEditing when the dialog is created, and used
        /// by every button handler to choose between add and update.
        /// </summary>
        public ProfileManager.ProfileEditingType TypeOfDialog { get; private set;}

        private ListView _list;
        private EditText _txtName;
        private TextView _txtErrorMain;
        private TextView _txtErrorName;

        /// <summary>
        /// Passed to every list block; ProfileTxtListener returns false, so editor actions fall
        /// through to the default handling.
        /// </summary>
        private IOnEditorActionListener _txtListener = new ProfileTxtListener();
        private CompoundButton.IOnCheckedChangeListener _checkboxListener = new ProfileCheckBoxListener();

        public ProfileManagerDialog()
        {
        }

        public override Dialog OnCreateDialog(Bundle savedInstanceState)
        {
            // The mode must already be set on ProfileManager before this fragment is added, as
            // ProfileManagerFragment does in AddClick and EditClick.
            TypeOfDialog = ProfileManager.Instance.TypeOfEditing;
            switch (TypeOfDialog)
            {
                case ProfileManager.ProfileEditingType.Add:
                    _profileForEditing = ProfileManager.Instance.ProfileForEditing;
                    break;
                case ProfileManager.ProfileEditingType.Edit:
                    _profileForEditing = ProfileManager.Instance.ProfileForEditing;
                    break;
                case ProfileManager.ProfileEditingType.None:
                    _profileForEditing = null;
                    Dismiss();
                    break;
            }

            // Covers both None and a missing ProfileForEditing: the dialog dismisses itself and
            // returns the base dialog without building any views, which leaves _list null for
            // OnDestroy.
            if (_profileForEditing == null)
            {
                Dismiss();
                return base.OnCreateDialog(savedInstanceState);
            }

            AlertDialog.Builder b = new AlertDialog.Builder(Activity);

            if(TypeOfDialog == ProfileManager.ProfileEditingType.Add)
            {
                // HandlerFake is empty, and the real handlers are attached to the buttons in
                // ShowListener.OnShow. That replaces the dialog's own click handling, so a click
                // does not close the dialog by itself and a rejected save can leave it open with
                // errors shown.
                b.SetPositiveButton(Resources.GetString(Resource.String.to_save), HandlerFake);
                b.SetNeutralButton(Resources.GetString(Resource.String.to_save_and_connect), HandlerFake);
            }
            else if(TypeOfDialog == ProfileManager.ProfileEditingType.Edit)
            {
                b.SetPositiveButton(Resources.GetString(Resource.String.update), HandlerFake);
                b.SetNeutralButton(Resources.GetString(Resource.String.update_and_connect), HandlerFake);
            }

            b.SetNegativeButton(Resources.GetString(Resource.String.to_cancel), HandlerFake);
            var v = Activity.LayoutInflater.Inflate(Resource.Layout.profile_control, null, false);
            b.SetView(v);

            var dialog = b.Create();
            dialog.SetCanceledOnTouchOutside(false);
            _list = v.FindViewById<ListView>(Resource.Id.listView1);
            _profileAdapter = new ProfileAdapter(
				Activity,
                _txtListener,
                _checkboxListener,
                _profileForEditing,
                dialog,
				_list);
            _list.Adapter = _profileAdapter;
            _profileAdapter.NotifyDataSetChanged();

            _txtErrorName = v.FindViewById<TextView>(Resource.Id.txtErrorName);
            _txtErrorName.SetTextColor(Constant.RedColor);
            _txtErrorMain = v.FindViewById<TextView>(Resource.Id.txtErrorMain);
            _txtName = v.FindViewById<EditText>(Resource.Id.txtName);

            // Must run after the adapter and the three text views are assigned, because SetProfile
            // writes to all of them. It also runs before the TextChanged subscription, so filling
            // in the name does not call EditTextFoxusChanged.
            SetProfile(_profileForEditing);

            // PositionInBlock 1 is the only tag value EditTextFoxusChanged accepts, so this tag is
            // what lets typed text reach ProfileName.
            _txtName.Tag = new EditTextTagData() { PositionInBlock = 1 };
            _txtName.TextChanged += EditTextFoxusChanged;
            _txtName.InputType = InputTypes.TextFlagNoSuggestions;

            // An AlertDialog's buttons can only be fetched once it is shown, so the three click
            // handlers are hooked up from the show listener rather than here.
            dialog.SetOnShowListener(new ShowListener(PositiveClick,NeutralClick,NegativeClick));
			dialog.Window.SetSoftInputMode(SoftInput.AdjustPan);
            _txtName.SetTypeface(Singleton.Instance.Calibri, TypefaceStyle.Normal);
            _txtErrorMain.SetTypeface(Singleton.Instance.Calibri, TypefaceStyle.Normal);
            _txtErrorName.SetTypeface(Singleton.Instance.Calibri, TypefaceStyle.Normal);

            return dialog;
        }

        public override void OnDismiss(IDialogInterface dialog)
        {
            // Clearing the show listener means the dialog no longer references ShowListener or the
            // handlers it holds.
            base.OnDismiss(dialog);
            ((Dialog)dialog).SetOnShowListener(null);
        }

        public override void OnDestroyView()
        {
            base.OnDestroyView();
        }

        public void HandlerFake(object ob, EventArgs args)
        {

        }


        public override void OnDestroy()
        {
            base.OnDestroy();
            // _list is null when OnCreateDialog dismissed early, and then nothing was created that
            // needs releasing.
            if (_list == null)
            {
                return;
            }
		    ((ProfileAdapter)_list.Adapter).DisposeObjectiveC();
            _list.Adapter = null;
            _list = null;
            _profileAdapter = null;
            _txtName.TextChanged -= EditTextFoxusChanged;
            _txtName = null;
        }


        public void PositiveClick(object ob, EventArgs args)
        {
            Profile profile;
            switch (TypeOfDialog)
            {
                case ProfileManager.ProfileEditingType.Add:
                    // The result decides the outcome: null or a Valid profile counts as saved. Any
                    // other profile is treated as the error profile, which is shown in the list
                    // and the name area while the dialog stays open.
                    profile = ProfileManager.Instance.AddProfile(_profileForEditing);
                    if (profile == null || profile.Valid)
                    {
                        MakeToast();
                        DismissAndUpdate();
                    }
                    else
                    {
                        // The error profile is handed to every block, and the list is redrawn so
                        // the rows are rebuilt against it.
                        _profileAdapter.SetErrorProfile(profile);
						_profileAdapter.NotifyDataSetChanged();
                        SetNameErrorProfile(profile);
                    }
                    break;
                case ProfileManager.ProfileEditingType.Edit:
                    // Same flow as Add, but through UpdateProfile.
                    profile = ProfileManager.Instance.UpdateProfile(_profileForEditing);
                    if (profile == null || profile.Valid)
                    {
                        MakeToast();
                        DismissAndUpdate();
                    }
                    else
                    {
                        _profileAdapter.SetErrorProfile(profile);
                        _profileAdapter.NotifyDataSetChanged();
                        SetNameErrorProfile(profile);
                    }
                    break;
            }

        }

        private void MakeToast()
        {
            StringBuilder b = new StringBuilder();
            // Builds text of the form Profile "name" followed by Added or Updated, all from
            // resource strings; the name is taken from the shared profile.
            b.Append(Resource.String.Profile.GetResourceString()).Append(" \"").Append(_profileForEditing.ProfileName).Append("\" ");
            switch (TypeOfDialog)
            {
                case ProfileManager.ProfileEditingType.Add:
                    b.Append(Resource.String.Added.GetResourceString());
                    break;
                case ProfileManager.ProfileEditingType.Edit:
                    b.Append(Resource.String.Updated.GetResourceString());
                    break;
            }
            Toast.MakeText(AppContext.GetApplicationContext, b.ToString(), ToastLength.Long).Show();
        }

        /// <summary>
        /// Refreshes the IP through the Activity, removes this fragment and then notifies the
        /// target fragment. The target must implement IFragmentDismissedListener;
        /// ProfileManagerFragment sets itself as target, resets the editing mode and reloads the
        /// profile list.
        /// </summary>
        private void DismissAndUpdate()
        {
            // Without an Activity there is no fragment manager to remove this fragment with, so
            // nothing is done and the target fragment is not notified either.
            if (Activity == null)
            {
                return;
            }
            if (Activity != null)
            {
                ((IIpUpdater)Activity).UpdateIp();
            }
            // CommitAllowingStateLoss lets the removal go through even after the Activity's state
            // has been saved, but the removal is then not part of that saved state.
            Activity.FragmentManager.BeginTransaction().Remove(this).CommitAllowingStateLoss();
            ((IFragmentDismissedListener)TargetFragment).FragmentDismissed();
        }

        /// <summary>
        /// Loads a profile into the form. It replaces the shared profile, fills in the name, hides
        /// both error texts and hands the profile to every block, which also clears any error
        /// profile.
        /// </summary>
        private void SetProfile(Profile profile)
        {
            _profileForEditing = profile;


            _txtName.Text = profile.ProfileName;

            _txtErrorMain.Visibility = ViewStates.Gone;
            _txtErrorName.Visibility = ViewStates.Gone;
            _profileAdapter.SetProfile(profile);
            _profileAdapter.NotifyDataSetChanged();
        }

        /// <summary>
        /// A null errorProfile leaves the error texts as they are. Otherwise the generic name error
        /// is shown, the error profile's own name is shown under it only when it is non-empty, and
        /// focus returns to the name field.
        /// </summary>
        public void SetNameErrorProfile(Profile errorProfile)
        {
            if (errorProfile != null)
            {
                _txtErrorMain.SetTextColor(Constant.RedColor);
                _txtErrorMain.Visibility = ViewStates.Visible;
                _txtErrorMain.Text = Resources.GetString(Resource.String.txtNameError);
                if (!string.IsNullOrEmpty(errorProfile.ProfileName))
                {
                    _txtErrorName.Visibility = ViewStates.Visible;
                    _txtErrorName.Text = errorProfile.ProfileName;
                }
                else
                {
                    _txtErrorName.Visibility = ViewStates.Gone;
                }
                _txtName.RequestFocus();
            }

        }

        /// <summary>
        /// Puts ProfileManager back into the current mode and reloads the form from its
        /// ProfileForEditing. This hides the error texts and clears the blocks' error profile, and
        /// the dialog stays open.
        /// </summary>
        public void NeutralClick(object ob, EventArgs args)
        {

            switch (TypeOfDialog)
            {
                case ProfileManager.ProfileEditingType.Add:
                    ProfileManager.Instance.SetEditngAdd();

                    break;
                case ProfileManager.ProfileEditingType.Edit:
                    ProfileManager.Instance.SetEditngEdit();
                    break;
            }
            SetProfile(ProfileManager.Instance.ProfileForEditing);
            _txtName.RequestFocus();
        }

        /// <summary>
        /// Removes the dialog without saving and without calling the target's FragmentDismissed, so
        /// ProfileManager keeps its current editing mode.
        /// </summary>
        public void NegativeClick(object ob, EventArgs args)
        {
            if (Activity == null)
            {
                return;
            }
            Activity.FragmentManager.BeginTransaction().Remove(this).CommitAllowingStateLoss();
        }

        /// <summary>
        /// Runs on every text change of the name field and copies the text straight into
        /// ProfileName; a sender whose tag has any PositionInBlock other than 1 makes it throw.
        /// </summary>
        public void EditTextFoxusChanged(object ob, EventArgs args)
        {
            EditText t = (EditText)ob;
            int itemPosition = ((EditTextTagData)t.Tag).PositionInBlock;

            if (itemPosition == 1)
            {
                _profileForEditing.ProfileName = t.Text;
            }
            else
            {
                throw new Exception();
            }

        }



        /// <summary>
        /// Holds the three click handlers until the dialog is shown, then attaches each non-null
        /// one to its button and keeps that button so DisposeObjectiveC can detach it again.
        /// </summary>
        public class ShowListener : Java.Lang.Object, IDialogInterfaceOnShowListener, Core.Interface.IObjectiveDisposable
        {
            private EventHandler _positiveListener;
            private EventHandler _negativeListener;
            private EventHandler _neutralListener;

            private Button _buttonPositive;
            private Button _buttonNegative;
            private Button _buttonNeutral;


            public ShowListener(EventHandler positiveHandler, EventHandler neutralHandler, EventHandler negativeHandler)
            {
                _positiveListener = positiveHandler;
                _neutralListener = neutralHandler;
                _negativeListener = negativeHandler;
            }

            public void OnShow(IDialogInterface dialog)
            {
                if (_positiveListener != null)
                {
                    // Buttons are looked up through AlertDialog, so this listener works only with
                    // dialogs built by AlertDialog.Builder.
                    _buttonPositive = ((AlertDialog)dialog).GetButton((int)DialogButtonType.Positive);
                    _buttonPositive.Click += _positiveListener;
                }
                if (_neutralListener != null)
                {
                    _buttonNeutral = ((AlertDialog)dialog).GetButton((int)DialogButtonType.Neutral);
                    _buttonNeutral.Click += _neutralListener;
                }
                if (_negativeListener != null)
                {
                    _buttonNegative = ((AlertDialog)dialog).GetButton((int)DialogButtonType.Negative);
                    _buttonNegative.Click += _negativeListener;
                }
            }

            /// <summary>
            /// Detaches only from buttons found in OnShow, so calling it before the dialog was
            /// shown just clears the handler references.
            /// </summary>
            public void DisposeObjectiveC()
            {
                if(_buttonPositive != null) {
                    _buttonPositive.Click -= _positiveListener;
                }
                if (_buttonNeutral != null) {
                    _buttonNeutral.Click -= _neutralListener;
                }
                if (_buttonNegative != null) {
                    _buttonNegative.Click -= _negativeListener;
                }

                _positiveListener = null;
                _negativeListener = null;
                _neutralListener = null;

                _buttonPositive = null;
                _buttonNegative = null;
                _buttonNeutral = null;
            }
        }


        class ProfileAdapter : BaseAdapter, Core.Interface.IObjectiveDisposable
        {
            /// <summary>
            /// Rows of all blocks are laid out one after another in this order; a list position is
            /// mapped to a block by subtracting the counts of the blocks before it.
            /// </summary>
            private IProfileDialogListBlock[] _blocks;
            private Activity _context;
            private Profile _profileForEditing;
            private ListView _list;
            private CustomEditorActionListener _customEditorListener;

            /// <summary>
            /// -1 means not yet computed. Count sums the block counts once and then reuses the
            /// total, and nothing here resets it.
            /// </summary>
            private int _cachedCount = -1;

            public ProfileAdapter(
                Activity context, 
                IOnEditorActionListener txtListener, 
                CompoundButton.IOnCheckedChangeListener checkboxListener,
                Profile profileForEditing,
                Dialog dialog,
                ListView list)
            {
                _context = context;
                _list = list;
                _profileForEditing = profileForEditing;
                _blocks = new IProfileDialogListBlock[]
                {
                    new IpProfileListBlock(txtListener, checkboxListener),
                    new MenuProfileListBlock(txtListener, checkboxListener,dialog),
                    new ActionProfileListBlock(txtListener,checkboxListener),
                    new FTPProfileListBlock(txtListener,checkboxListener)
                };
                // Receives the same block array, so it can map positions exactly as GetView does.
                _customEditorListener = new CustomEditorActionListener(_list, _blocks);
                SetProfile(_profileForEditing);
            }

            /// <summary>
            /// Points every block at the profile and clears the error profile, so errors from an
            /// earlier save attempt disappear.
            /// </summary>
            public void SetProfile(Profile profile)
            {
                foreach (var v in _blocks)
                {
                    v.CurrentProfile = profile;
                }
                SetErrorProfile(null);
            }

            public void SetErrorProfile(Profile profile)
            {
                foreach (var v in _blocks)
                {
                    v.ErrorProfile = profile;
                }
            }


            /// <summary>
            /// The blocks produce the rows, so there is no item object, and the id is simply the
            /// absolute position.
            /// </summary>
            public override Java.Lang.Object GetItem(int position)
            {
                return null;
            }

            public override long GetItemId(int position)
            {
                return position;
            }

            /// <summary>
            /// Walks the blocks, adding up their counts until the position falls inside one. For
            /// example, if the first two blocks had 4 and 6 rows, position 7 fails 7 &lt; 4 and
            /// passes 7 &lt; 10, so the second block serves it as its row 3.
            /// </summary>
            public override View GetView(int position, View convertView, ViewGroup parent)
            {
                int countBefore = 0;

                for (int i = 0; i < _blocks.Length; i++)
                {
                    int count = _blocks[i].Count;

                    if (position < countBefore + count)
                    {
                        View view = _blocks[i].GetView(position - countBefore, _context, convertView);
                        var txt = view.FindViewById<EditText>(Resource.Id.txtEdit);
                        if (txt != null)
                        {
                            // Every edit field in the list shares one editor listener, which uses
                            // the tag set below to find the field's place.
                            txt.SetOnEditorActionListener(_customEditorListener);

                            // The row at absolute position 14 gets the Done action, and rows 5, 10
                            // and 14 switch to numeric input. These are absolute positions, so
                            // they point at different rows if any block's row count changes.
                            if (position == 14)
                            {
                                txt.ImeOptions = global::Android.Views.InputMethods.ImeAction.Done;
                            }

                            switch (position)
                            {
                                case 5:
                                case 10:
                                case 14:
                                    txt.InputType = InputTypes.ClassNumber;
                                    break;
                            }

                            // Position is the absolute list index that CustomEditorActionListener
                            // reads; PositionInBlock is the row index inside the block.
                            txt.Tag = new EditTextTagData()
                            {
                                Position = position,
                                PositionInBlock = position - countBefore
                            };

                        }
                        return view;
                    }
                    countBefore += count;
                }
                // Reached only when the position is at or beyond the sum of all block counts.
                throw new Exception();
            }

            public override int Count
            {
                get
                {
                    if (_cachedCount == -1)
                    {
                        int cnt = 0;
                        foreach (var v in _blocks)
                        {
                            cnt += v.Count;
                        }
                        _cachedCount = cnt;
                    }
                    return _cachedCount;
                }
            }

            /// <summary>
            /// Drops the Activity and list references and lets each block and the editor listener
            /// release theirs; the block array itself is kept.
            /// </summary>
            public void DisposeObjectiveC()
            {
                _context = null;
                _list = null;

				foreach (var v in _blocks) {
                    v.DisposeObjectiveC();
                }
                _customEditorListener.DisposeObjectiveC();
                _customEditorListener = null;
            }
        }

        public class ProfileTxtListener : Java.Lang.Object, IOnEditorActionListener
        {
            public bool OnEditorAction(TextView v, global::Android.Views.InputMethods.ImeAction actionId, global::Android.Views.KeyEvent e)
            {
                return false;
            }
        }

        /// <summary>
        /// On the keyboard's Next action, scrolls to the next row below that contains an edit field
        /// and moves focus into it.
        /// </summary>
        public class CustomEditorActionListener : Java.Lang.Object, IOnEditorActionListener, Core.Interface.IObjectiveDisposable
        {
            private IProfileDialogListBlock[] _blocks;
            private ListView _list;
            public CustomEditorActionListener(ListView list, IProfileDialogListBlock[] blocks)
            {
                _blocks = blocks;
                _list = list;
            }
            /// <summary>
            /// Uses the same position-to-block mapping as ProfileAdapter.GetView; positions past
            /// the last block give false.
            /// </summary>
            public bool HasEditText(int position)
            {
                int countBefore = 0;

                for (int i = 0; i < _blocks.Length; i++)
                {
                    int count = _blocks[i].Count;

                    if (position < countBefore + count)
                    {
                        return _blocks[i].HasEditText(position - countBefore);
                    }
                    countBefore += count;
                }
                return false;
            }

            public bool OnEditorAction(TextView v, global::Android.Views.InputMethods.ImeAction actionId, global::Android.Views.KeyEvent e)
            {
                // The tag set in ProfileAdapter.GetView gives the absolute position of the field
                // that fired the action.
                int position = ((EditTextTagData)v.Tag).Position;
                if (actionId == global::Android.Views.InputMethods.ImeAction.Next)
                {
                    int countItem = _list.Count;
                    // Scans forward from the next position. Only the first row with an edit field
                    // is used, and returning true marks the action as handled.
                    for (int i = position + 1; i < countItem; i++)
                    {
                        if (HasEditText(i))
                        {
                            var _lastView = _list;

                            int targetPosition = i;

                            _lastView.SmoothScrollToPosition(i);

                            // GetChildAt takes an index among the visible children, so the
                            // absolute position is offset by FirstVisiblePosition: with
                            // FirstVisiblePosition 3 and target 5, child 2 is fetched. The result
                            // is null when the row is not on screen yet.
                            var childView = _lastView.GetChildAt(targetPosition - _lastView.FirstVisiblePosition);


                            if (childView == null)
                            {
                                // While the smooth scroll is still running the row may not exist
                                // yet, so the lookup is retried once after 1000 ms. If the row is
                                // still not laid out, focus stays where it is.
                                _lastView.PostDelayed(new Action(() =>
                                {

                                    _lastView.SmoothScrollBy(0, 0);
                                    var child = _lastView.GetChildAt(targetPosition - _lastView.FirstVisiblePosition);
                                    if (child == null)
                                    {
                                        return;
                                    }
                                    var txtNextEdit = child.FindViewById<EditText>(Resource.Id.txtEdit);
                                    if (txtNextEdit != null)
                                    {
                                        txtNextEdit.RequestFocus();
                                    }
                                }), 1000);
                            }
                            else
                            {
                                var txtNextEdit = childView.FindViewById<EditText>(Resource.Id.txtEdit);
                                if (txtNextEdit != null)
                                {
                                    txtNextEdit.RequestFocus();
                                }
                            }
                            return true;
                        }
                    }
                }
                // Returns false for other actions, or when no later row has an edit field, so the
                // default handling applies.
                return false;
            }

            public void DisposeObjectiveC()
            {
                _blocks = null;
                _list = null;
            }
        }

        /// <summary>
        /// Passed to every block, but it does nothing when a box changes.
        /// </summary>
        public class ProfileCheckBoxListener : Java.Lang.Object, CompoundButton.IOnCheckedChangeListener
        {
            public void OnCheckedChanged(CompoundButton buttonView, bool isChecked)
            {

            }
        }
    }
}
