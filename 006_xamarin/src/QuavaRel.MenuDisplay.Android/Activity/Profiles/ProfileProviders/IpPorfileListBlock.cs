/*
 * Provides the two-row IP section of the profile editing list: a header, then a single address
 * field filled from CurrentProfile.Ip. If ErrorProfile carries a nonempty Ip, that text is shown
 * as a visible error under the field; otherwise the error label is hidden. EditTextFoxusChanged is
 * subscribed to TextChanged, not to focus, and writes each edit straight back into
 * CurrentProfile.Ip.
 */
using System;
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
	class IpProfileListBlock : IProfileDialogListBlock
	{
		private TextView.IOnEditorActionListener _txtListener;
		private CompoundButton.IOnCheckedChangeListener _chkListener;

		public IpProfileListBlock(TextView.IOnEditorActionListener txtListener, CompoundButton.IOnCheckedChangeListener checkboxListener)
		{
			_txtListener = txtListener;
			_chkListener = checkboxListener;
		}

		public Profile ErrorProfile { get; set; }

		public Profile CurrentProfile { get; set; }

		public View GetView(int index, Activity context, View viewToConvert)
		{
			// The field row reads CurrentProfile, so it must be set before views are requested.
			if (CurrentProfile == null)
			{
				throw new NullReferenceException();
			}

			TextView header;
			TextView errorTxt = null;
			EditText txt = null;
			View view = viewToConvert;

			switch (index)
			{
				case 0:
					view = context.LayoutInflater.Inflate(Resource.Layout.profile_list_section_header, null, false);

					header = view.FindViewById<TextView>(Resource.Id.lblProfileListHeader);
					header.Text = context.Resources.GetString(Resource.String.profile_section_ip);


					break;

				case 1:
					// A fresh layout is inflated on every call regardless of viewToConvert.
					view = context.LayoutInflater.Inflate(Resource.Layout.profile_list_et_item, null, false);

					header = view.FindViewById<TextView>(Resource.Id.lblProfileListHeader);
					errorTxt = view.FindViewById<TextView>(Resource.Id.lblProfileErrorTxt);
					txt = view.FindViewById<EditText>(Resource.Id.txtProfileInput);
					header.Text = context.Resources.GetString(Resource.String.profile_list_ip);
					txt.Text = CurrentProfile.Ip;

					// The error text is shown only when ErrorProfile exists and has a nonempty Ip.
					// Otherwise the label is set to Gone so it takes no space.
					if (ErrorProfile != null && !string.IsNullOrEmpty(ErrorProfile.Ip))
					{
						errorTxt.Visibility = ViewStates.Visible;
						errorTxt.Text = ErrorProfile.Ip;
					}
					else
					{
						errorTxt.Visibility = ViewStates.Gone;
					}
					break;

				default:
					throw new IndexOutOfRangeException();
			}

			if (txt != null)
			{
				txt.SetTypeface(Singleton.Instance.Calibri, TypefaceStyle.Normal);
				txt.InputType = global::Android.Text.InputTypes.TextFlagNoSuggestions;
				// Attached after the field was filled, so only user edits reach the profile.
				txt.TextChanged += EditTextFoxusChanged;
			}

			header.SetTypeface(Singleton.Instance.Calibri, TypefaceStyle.Normal);
			// errorTxt stays null for the header row, hence the check.
			if (errorTxt != null) errorTxt.SetTypeface(Singleton.Instance.Calibri, TypefaceStyle.Normal);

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
			// Only indexes 0 and 1 exist; GetView throws for anything else.
			get { return 2; }
		}

		public void DisposeObjectiveC()
		{
		}

		public void EditTextFoxusChanged(object ob, EventArgs args)
		{
			EditText txt = (EditText)ob;

			// Expects the host to have stored an EditTextTagData in the field's Tag with
			// PositionInBlock 1; any other position throws.
			var tag = ((EditTextTagData)(((EditText)ob)?.Tag));

			if (tag.PositionInBlock == 1)
			{
				CurrentProfile.Ip = txt.Text;
				return;
			}
			else
			{
				throw new Exception();
			}
		}

		public bool HasEditText(int index)
		{
			if (index == 1) return true;
			else return false;
		}
	}
}
