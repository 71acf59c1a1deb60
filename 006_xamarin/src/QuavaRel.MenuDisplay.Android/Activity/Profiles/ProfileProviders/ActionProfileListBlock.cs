/*
 * Supplies the four rows of the action section in the profile editing list: a header at index 0,
 * then login, password and port fields at 1 to 3. GetView fills each field from CurrentProfile and
 * only then subscribes TextChanged, which writes edits back into that profile by the row position
 * held in the field's EditTextTagData tag. FocusChanged empties the password field when it gains
 * focus. CurrentProfile must be set before any view is requested.
 */
using System;
using System.Linq;
using System.Text;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using QuavaRel.DiagnosticApp.Core.Interface;
using QuavaRel.DiagnosticApp.Core.ProfileManagers;

namespace QuavaRel.DiagnosticApp.Android
{
	class ActionProfileListBlock : IProfileDialogListBlock
	{
		private TextView.IOnEditorActionListener _txtListener;
		private CompoundButton.IOnCheckedChangeListener _chkListener;

		public ActionProfileListBlock(TextView.IOnEditorActionListener txtListener, CompoundButton.IOnCheckedChangeListener checkboxListener)
		{
			_txtListener = txtListener;
			_chkListener = checkboxListener;
		}

		public Profile ErrorProfile { get; set; }

		public Profile CurrentProfile { get; set; }

		public View GetView(int index, Activity context, View viewToConvert)
		{
			// Every row reads CurrentProfile, so asking for a view before it is assigned throws at
			// once.
			if (CurrentProfile == null)
			{
				throw new NullReferenceException();
			}

			TextView header;
			EditText txt = null;
			View view = viewToConvert;

			switch (index)
			{
				case 0:
					// viewToConvert is not reused; each call inflates a fresh layout.
					view = context.LayoutInflater.Inflate(Resource.Layout.profile_list_section_header, null, false);

					header = view.FindViewById<TextView>(Resource.Id.lblProfileListHeader);
					header.Text = context.Resources.GetString(Resource.String.profile_section_action);

					break;
				case 1:
					view = context.LayoutInflater.Inflate(Resource.Layout.profile_list_et_item, null, false);

					header = view.FindViewById<TextView>(Resource.Id.lblProfileListHeader);
					var lblProfileErrorTxt = view.FindViewById<TextView>(Resource.Id.lblProfileErrorTxt);
					txt = view.FindViewById<EditText>(Resource.Id.txtProfileInput);
					header.Text = context.Resources.GetString(Resource.String.profile_list_login);
					txt.Text = CurrentProfile.ActionLogin;
					break;

				case 2:
					view = context.LayoutInflater.Inflate(Resource.Layout.profile_list_et_item, null, false);

					header = view.FindViewById<TextView>(Resource.Id.lblProfileListHeader);
					txt = view.FindViewById<EditText>(Resource.Id.txtProfileInput);
					txt.SetOnEditorActionListener(_txtListener);
					header.Text = context.Resources.GetString(Resource.String.profile_list_password);
					// The stored password is never shown. A nonempty one is replaced by
					// GetFakePasswordString(4) and an empty one stays empty, so ActionPassword
					// must not be null.
					txt.Text = CurrentProfile.ActionPassword.Length > 0 ? Profile.GetFakePasswordString(4) : string.Empty;

					break;

				case 3:
					view = context.LayoutInflater.Inflate(Resource.Layout.profile_list_et_item, null, false);

					header = view.FindViewById<TextView>(Resource.Id.lblProfileListHeader);
					txt = view.FindViewById<EditText>(Resource.Id.txtProfileInput);
					txt.SetOnEditorActionListener(_txtListener);
					header.Text = context.Resources.GetString(Resource.String.profile_list_port);
					// A null port is shown as "8081". Because TextChanged is attached later, this
					// default reaches the profile only if the user edits the field.
					txt.Text = CurrentProfile.ActionPort ?? 8081.ToString();
					break;

				default:
					throw new IndexOutOfRangeException();
			}

			if (txt != null)
			{
				txt.InputType = global::Android.Text.InputTypes.TextFlagNoSuggestions;

				// Only the password row is masked and gets the focus handler.
				if (index == 2)
				{
					txt.TransformationMethod = new global::Android.Text.Method.PasswordTransformationMethod();

					txt.FocusChange += FocusChanged;
				}

				// Subscribed after Text was assigned, so filling the field does not echo back into
				// the profile.
				txt.TextChanged += TextChanged;
				txt.SetTypeface(Singleton.Instance.Calibri, TypefaceStyle.Normal);
			}

			header.SetTypeface(Singleton.Instance.Calibri, TypefaceStyle.Normal);

			return view;
		}

		public bool Edited(int index)
		{
			throw new NotImplementedException();
		}

		public bool IsHeader(int index)
		{
			// Only index 0 is a header; indexes 1 to 3 are editable.
			if (index == 0) return true;
			return false;
		}

		public int Count
		{
			// Must match the cases of GetView: any index of 4 or more throws
			// IndexOutOfRangeException there.
			get { return 4; }
		}

		#region IDisposable Support

		public void DisposeObjectiveC()
		{
		}
		#endregion


		public void FocusChanged(object ob, View.FocusChangeEventArgs args)
		{
			EditText txt = (EditText)ob;

			if (!args.HasFocus) { return; }

			if (txt.Text.Contains('\u001F')) { txt.Text = string.Empty; }
		}

		public void TextChanged(object ob, EventArgs args)
		{
			EditText txt = (EditText)ob;

			// The tag is not set in GetView, so whoever hosts the list must attach an
			// EditTextTagData whose PositionInBlock equals the row index; a missing tag makes the
			// switch throw.
			var tag = ((EditTextTagData)(((EditText)ob)?.Tag));

			switch (tag.PositionInBlock)
			{
				case 1:
					CurrentProfile.ActionLogin = txt.Text;
					break;

				case 2:
					CurrentProfile.ActionPassword = txt.Text;
					break;

				case 3:
					CurrentProfile.ActionPort = txt.Text;
					break;

				// Positions other than 1 to 3 are ignored here.
				default:
					return;
			}
		}

		public bool HasEditText(int index)
		{
			if (index == 1 || index == 2 || index == 3) return true;
			else return false;
		}
	}
}
