using System;
using Android.Content;
using Android.Graphics;
using Android.Util;
using Android.Views;
using Android.Widget;
using GALSAZA.Core.Settings;

namespace HC24Android
{
    /// <summary>
    /// The body of the utility alert (alert_cow_utility): title, utility name, message and the two buttons.
    /// </summary>
    public class CowUtilityDialogLayout : LinearLayout
    {
        public event EventHandler<DialogExtraDataEventArgs> SetEvent;
        public event EventHandler CancelEvent;

        public CowUtilityDialogLayout(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public void Initialize(string title, string utilityName, int? bodyImageResource, int? titleImageResource, string message,
                               Buttons buttons, bool isBodyEventDate, string setBtnText, bool alignToLeft)
        {
            var typeface = TypefaceFactory.GetInstance().GuardianSansRegular;
            SetText(Resource.Id.txtUtilityTitle, title, typeface);
            SetText(Resource.Id.txtUtilityName, utilityName, typeface);
            SetText(Resource.Id.txtUtilityMessage, message, typeface);
            if (bodyImageResource.HasValue)
                FindViewById<ImageView>(Resource.Id.imgUtilityBody).SetImageResource(bodyImageResource.Value);
            else
                FindViewById<ImageView>(Resource.Id.imgUtilityBody).Visibility = ViewStates.Gone;

            var localization = LocalizationFactory.GetInstance();
            var btnSet = FindViewById<Button>(Resource.Id.btnUtilitySet);
            var btnCancel = FindViewById<Button>(Resource.Id.btnUtilityCancel);
            switch (buttons)
            {
                case Buttons.YesNo:
                    btnSet.Text = localization.YesText;
                    btnCancel.Text = localization.NoText;
                    break;
                case Buttons.UpgradeCancel:
                    btnSet.Text = localization.UpgradeText;
                    btnCancel.Text = localization.CancelText;
                    break;
                default:
                    btnSet.Text = setBtnText ?? localization.SetText;
                    btnCancel.Text = localization.CancelText;
                    break;
            }
            btnSet.Click += (s, e) => SetEvent?.Invoke(this, new DialogExtraDataEventArgs());
            btnCancel.Click += (s, e) => CancelEvent?.Invoke(this, EventArgs.Empty);
        }

        private void SetText(int id, string text, Typeface typeface)
        {
            var textView = FindViewById<TextView>(id);
            textView.Text = text;
            textView.SetTypeface(typeface, TypefaceStyle.Normal);
            textView.Visibility = string.IsNullOrEmpty(text) ? ViewStates.Gone : ViewStates.Visible;
        }
    }
}
