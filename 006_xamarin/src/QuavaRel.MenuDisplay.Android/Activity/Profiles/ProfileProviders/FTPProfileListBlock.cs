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
	class FTPProfileListBlock : IProfileDialogListBlock
	{
		private TextView.IOnEditorActionListener _txtListener;
		private CompoundButton.IOnCheckedChangeListener _chkListener;

		public FTPProfileListBlock(TextView.IOnEditorActionListener txtListener, CompoundButton.IOnCheckedChangeListener checkboxListener)
		{
			_txtListener = txtListener;
			_chkListener = checkboxListener;
		}

		public Profile ErrorProfile { get; set; }

		public Profile CurrentProfile { get; set; }

		public View GetView(int index, Activity context, View viewToConvert)
		{
			// All rows read CurrentProfile, so it must be assigned before the list asks for views.
			if (CurrentProfile == null)
			{
				throw new NullReferenceException();
			}

			TextView header;
			TextView lblProfileErrorTxt = null;
			EditText txt = null;
			View view = viewToConvert;

			switch (index)
			{
				case 0:
					// Each call inflates a new layout; viewToConvert is never reused.
					view = context.LayoutInflater.Inflate(Resource.Layout.profile_list_section_header, null, false);

					header = view.FindViewById<TextView>(Resource.Id.lblProfileListHeader);
					header.Text = context.Resources.GetString(Resource.String.profile_section_ftp);
					break;

				case 1:
					view = context.LayoutInflater.Inflate(Resource.Layout.profile_list_et_item, null, false);

					header = view.FindViewById<TextView>(Resource.Id.lblProfileListHeader);
					lblProfileErrorTxt = view.FindViewById<TextView>(Resource.Id.lblProfileErrorTxt);
					txt = view.FindViewById<EditText>(Resource.Id.txtProfileInput);
					header.Text = context.Resources.GetString(Resource.String.profile_list_login);

					txt.Text = CurrentProfile.FtpLogin;
					break;

				case 2:
					view = context.LayoutInflater.Inflate(Resource.Layout.profile_list_et_item, null, false);

					header = view.FindViewById<TextView>(Resource.Id.lblProfileListHeader);
					lblProfileErrorTxt = view.FindViewById<TextView>(Resource.Id.lblProfileErrorTxt);
					txt = view.FindViewById<EditText>(Resource.Id.txtProfileInput);
					txt.SetOnEditorActionListener(_txtListener);
					header.Text = context.Resources.GetString(Resource.String.profile_list_password);

					// A stored password is displayed only as GetFakePasswordString(4), never as
					// itself; FtpPassword must be non-null for the Length check.
					txt.Text = CurrentProfile.FtpPassword.Length > 0 ? Profile.GetFakePasswordString(4) : string.Empty;
					break;

				case 3:
					view = context.LayoutInflater.Inflate(Resource.Layout.profile_list_et_item, null, false);

					header = view.FindViewById<TextView>(Resource.Id.lblProfileListHeader);
					lblProfileErrorTxt = view.FindViewById<TextView>(Resource.Id.lblProfileErrorTxt);
					txt = view.FindViewById<EditText>(Resource.Id.txtProfileInput);
					header.Text = context.Resources.GetString(Resource.String.profile_list_port);

					// When no port is stored, "21" is displayed but written to the profile only if
					// the user then edits the field.
					txt.Text = CurrentProfile.FtpPort ?? 21.ToString();
					break;

				default:
					// Any index outside 0 to 3 is rejected, in step with Count.
					throw new IndexOutOfRangeException();
			}

			if (txt != null)
			{
				txt.InputType = global::Android.Text.InputTypes.TextFlagNoSuggestions;

				if (index == 2) //Hack : this is the password input, set as such
				{
					// Masks the typed characters; only row 2 gets this and the focus handler.
					txt.TransformationMethod = new global::Android.Text.Method.PasswordTransformationMethod();

					txt.FocusChange += FocusChanged;
				}

				// Attached after the Text assignments above, so populating the row does not
				// trigger a write-back.
				txt.TextChanged += TextChanged;
				txt.SetTypeface(Singleton.Instance.Calibri, TypefaceStyle.Normal);
			}
			// Only field rows have an error label; for the header it stays null.
			if (lblProfileErrorTxt != null)
			{
				lblProfileErrorTxt.SetTypeface(Singleton.Instance.Calibri, TypefaceStyle.Normal);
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
			// Four rows: one header plus three fields.
			get { return 4; }
		}

		#region IDisposable Support

		public void DisposeObjectiveC()
		{
		}
		#endregion


		public void FocusChanged(object ob, EventArgs args)
		{
			EditText txt = (EditText)ob;

			if (txt.Text.Contains('\u001F')) { txt.Text = null; }
		}

		public void TextChanged(object ob, EventArgs args)
		{
			EditText txt = (EditText)ob;

			// Depends on the host having set an EditTextTagData tag on the field; GetView does not
			// set it.
			var tag = ((EditTextTagData)(((EditText)ob)?.Tag));

			switch (tag.PositionInBlock)
			{
				case 1:
					CurrentProfile.FtpLogin = txt.Text;
					break;

				case 2:
					CurrentProfile.FtpPassword = txt.Text;
					break;

				case 3:
					CurrentProfile.FtpPort = txt.Text;
					break;

				// A position outside 1 to 3 throws instead of being ignored.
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
