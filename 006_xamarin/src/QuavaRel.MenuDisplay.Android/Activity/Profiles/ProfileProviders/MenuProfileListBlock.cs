/*
 * Builds the menu-connection section of the profile editing list in five rows: a header, the name,
 * password and port fields, and a checkbox for MenuActive. Text edits flow back through
 * TextChanged into CurrentProfile, chosen by the field's EditTextTagData position, while the
 * checkbox writes through its own CheckBoxListener. Handlers are removed before being added, so a
 * field that passes through GetView again is not subscribed twice. The constructor keeps a Dialog
 * reference, which DisposeObjectiveC releases.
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
	class MenuProfileListBlock : IProfileDialogListBlock
	{
		private TextView.IOnEditorActionListener _txtListener;
		private CompoundButton.IOnCheckedChangeListener _chkListener;
		private Dialog _dialog;

		public MenuProfileListBlock(TextView.IOnEditorActionListener txtListener, CompoundButton.IOnCheckedChangeListener checkboxListener, Dialog dialog)
		{
			_txtListener = txtListener;
			_chkListener = checkboxListener;
			_dialog = dialog;
		}

		public Profile ErrorProfile { get; set; } // = null

		public Profile CurrentProfile { get; set; } // = null

		public View GetView(int index, Activity context, View viewToConvert)
		{
			// Every row reads CurrentProfile; it must be assigned before the list requests views.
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
					// Each index inflates a new layout; viewToConvert is not reused.
					view = context.LayoutInflater.Inflate(Resource.Layout.profile_list_section_header, null, false);

					header = view.FindViewById<TextView>(Resource.Id.lblProfileListHeader);
					header.Text = context.Resources.GetString(Resource.String.profile_section_identifier);
					break;

				case 1:
					view = context.LayoutInflater.Inflate(Resource.Layout.profile_list_et_item, null, false);

					header = view.FindViewById<TextView>(Resource.Id.lblProfileListHeader);
					txt = view.FindViewById<EditText>(Resource.Id.txtProfileInput);
					header.Text = context.Resources.GetString(Resource.String.profile_list_login);
					txt.Text = CurrentProfile.MenuName;
					break;

				case 2:
					view = context.LayoutInflater.Inflate(Resource.Layout.profile_list_et_item, null, false);

					header = view.FindViewById<TextView>(Resource.Id.lblProfileListHeader);
					txt = view.FindViewById<EditText>(Resource.Id.txtProfileInput);
					txt.SetOnEditorActionListener(_txtListener);
					header.Text = context.Resources.GetString(Resource.String.profile_list_password);
					// The real password is never displayed: a nonempty one becomes
					// GetFakePasswordString(4), and MenuPassword must not be null.
					txt.Text = CurrentProfile.MenuPassword.Length > 0 ? Profile.GetFakePasswordString(4) : string.Empty;
					break;

				case 3:
					view = context.LayoutInflater.Inflate(Resource.Layout.profile_list_et_item, null, false);

					header = view.FindViewById<TextView>(Resource.Id.lblProfileListHeader);
					txt = view.FindViewById<EditText>(Resource.Id.txtProfileInput);
					txt.SetOnEditorActionListener(_txtListener);
					header.Text = context.Resources.GetString(Resource.String.profile_list_port);
					// A missing port is displayed as "8080" but reaches the profile only if the
					// user edits it, since TextChanged is attached afterwards.
					txt.Text = CurrentProfile.MenuPort ?? 8080.ToString() ;
					break;

				case 4:
					view = context.LayoutInflater.Inflate(Resource.Layout.profile_list_checkbox_item, null, false);

					header = view.FindViewById<TextView>(Resource.Id.lblProfileListHeader);
					var chkBox = view.FindViewById<CheckBox>(Resource.Id.chkProfileInput);
					// The listener is attached before Checked is assigned. When MenuActive is
					// true, the assignment fires it once, writing the same value back.
					chkBox.SetOnCheckedChangeListener(new CheckBoxListener(CurrentProfile));
					header.Text = context.Resources.GetString(Resource.String.profile_list_default);
					chkBox.Checked = CurrentProfile.MenuActive;
					break;

				default:
					throw new IndexOutOfRangeException();
			}

			if (txt != null)
			{
				// Only this block forces the fields to a single line.
				txt.SetSingleLine(true);
				txt.InputType = global::Android.Text.InputTypes.TextFlagNoSuggestions;

				if (index == 2) //Hack : this is the password input, set as such
				{
					txt.TransformationMethod = new global::Android.Text.Method.PasswordTransformationMethod();

					// Removing first keeps at most one subscription if the same EditText comes
					// through GetView again.
					txt.FocusChange -= FocusChanged;
					txt.FocusChange += FocusChanged;
				}

				// The same remove-then-add pattern guarantees a single TextChanged handler per
				// field.
				txt.TextChanged -= TextChanged;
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
			if (index == 0) return true;
			return false;
		}

		public int Count
		{
			// Rows 0 to 4; index 4 is the checkbox, which HasEditText reports as not editable.
			get { return 5; }
		}

		#region IDisposable Support

		public void DisposeObjectiveC()
		{
			// Drops the held Dialog reference; nothing else in this block is released.
			_dialog = null;
		}
		#endregion


		/// <summary>
		/// Returning false leaves the editor action unconsumed, so the keyboard's default handling
		/// still runs.
		/// </summary>
		public class CustomFocusChangeListener : Java.Lang.Object, TextView.IOnEditorActionListener
		{
			public bool OnEditorAction(TextView v, global::Android.Views.InputMethods.ImeAction actionId, KeyEvent e)
			{
				return false;
			}
		}


		/// <summary>
		/// Writes the checkbox state into the profile it was created with, not into whatever
		/// CurrentProfile later holds.
		/// </summary>
		public class CheckBoxListener : Java.Lang.Object, CompoundButton.IOnCheckedChangeListener
		{
			private Profile _profile;

			public CheckBoxListener(Profile profileForEditing) : base()
			{
				_profile = profileForEditing;
			}

			public void OnCheckedChanged(CompoundButton buttonView, bool isChecked)
			{
				_profile.MenuActive = isChecked;
			}
		}

		public void FocusChanged(object ob, View.FocusChangeEventArgs args)
		{
			EditText txt = (EditText)ob;

			if (!args.HasFocus) { return; }

			if (txt.Text.Contains('\u001F')) { txt.Text = string.Empty; }
		}

		public void TextChanged(object ob, EventArgs args)
		{
			EditText txt = (EditText)ob;

			if (txt.Text.Contains('\u001F')) { txt.Text = string.Empty; }

			// The host must have set an EditTextTagData tag whose PositionInBlock equals the row
			// index; GetView does not set it.
			var tag = ((EditTextTagData)(((EditText)ob)?.Tag));

			switch (tag.PositionInBlock)
			{
				case 1:
					CurrentProfile.MenuName = txt.Text;
					break;

				case 2:
					CurrentProfile.MenuPassword = txt.Text;
					break;

				case 3:
					CurrentProfile.MenuPort = txt.Text;
					break;

				// Positions outside 1 to 3 throw, so only the three text rows may use this
				// handler.
				default:
					throw new Exception();
			}
		}

		public bool HasEditText(int index)
		{
			if (index == 1 || index == 2 || index == 3) return true;
			else return false;
		}
	}
}
