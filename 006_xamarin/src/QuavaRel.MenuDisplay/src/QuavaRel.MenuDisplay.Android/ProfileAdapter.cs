/*
 * Feeds a list view with one extra row ahead of the profiles from ProfileManager. Position 0 is
 * the no-profile choice, and position n maps to profile n − 1. GetItemId does that shift. GetView
 * then shows either the no-profile label with NonProfileMode, or a profile's name and whether it
 * is the active profile. It reuses the recycled row view when one is given.
 */
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Views;
using Android.Widget;
using QuavaRel.DiagnosticApp.Core.Interface;
using QuavaRel.DiagnosticApp.Core.ProfileManagers;
using QuavaRel.DiagnosticApp.CoreShared.Helpers;
using System;

namespace QuavaRel.DiagnosticApp.Android
{
	class ProfileAdapter : BaseAdapter<Profile>, IObjectiveDisposable
	{
		public const int NonProfileCell = 1; 
		public const int NonProfileCellId = 0;
		Context _context;
		bool _isBbnNetwork;

		public ProfileAdapter(Activity activity)
		{
			_context = activity;
			_isBbnNetwork = NetworkHelper.IsCaldazaBbnIpAddress ();
			// Refreshes the profile list once at creation, before Count and the indexer read it.
			ProfileManager.Instance.UpdateProfileList ();
		}

		public override Profile this[int index]
		{
			get { 
				return ProfileManager.Instance.CurrentProfileList[index];
			}
		}

		public override int Count
		{
			get {
				// The extra row is the no-profile entry at position 0.
				return ProfileManager.Instance.Count + 1;
			}
		}

		public override long GetItemId (int position)
		{
			// Position 0 gives -1 for the no-profile row; position 3 gives profile index 2.
			return (position - 1);
		}

		public override View GetView (int position, View convertView, ViewGroup parent)
		{
			int profileId = (int) GetItemId (position);

			View rootView;

			if (convertView == null) {
				rootView = LayoutInflater.From (_context).Inflate (Resource.Layout.expandedProfileList, parent , false);
			} else {
				rootView = convertView;
			}

			var profTxtName = rootView.FindViewById (Resource.Id.profileName) as TextView;
			var profRadioButton = rootView.FindViewById (Resource.Id.profileRadiobutton) as RadioButton;

			if (profTxtName != null) {
				profTxtName.SetTypeface (Singleton.Instance.Calibri, TypefaceStyle.Normal);
			}

			if (profileId == -1) {
				if (profTxtName != null) {
					profTxtName.Text = _context.Resources.GetString (Resource.String.NonProfilePanelName);
				}
				profRadioButton.Checked = ProfileManager.Instance.NonProfileMode;
			} else if (profileId >= 0) {
				var profile = this [profileId];
				if (profTxtName != null) {
					profTxtName.Text = profile.ProfileName;
				}
				if(profRadioButton != null) {
					profRadioButton.Checked = profile.ID == ProfileManager.Instance.ActiveProfile.ID;
				}
			}
			else {
				// Reached only for negative positions.
				throw new IndexOutOfRangeException ("Wrong profile index");
			}
			return rootView;
		}

		public void DisposeObjectiveC ()
		{
			_context = null;
		}
	}
}
