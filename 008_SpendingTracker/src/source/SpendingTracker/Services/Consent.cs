/*
 * Builds a consent prompt inside a speech bubble. It inflates the layout, gives the bubble a tiled
 * chequered fill, wires the buttons, and renders an HTML notice whose coloured phrase becomes a
 * tappable link. The privacy button opens WebViewActivity with a page address passed as the "url"
 * extra, but first checks for an internet connection and shows an error alert instead when there
 * is none. ConsentWebViewClient and ClickableLinkSpan each keep the Consent they were created with
 * and route their clicks back to its cookiesPolicy method.
 */
using System;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Text;
using Android.Text.Method;
using Android.Text.Style;
using Android.Util;
using Android.Views;
using Android.Webkit;
using Android.Widget;

using SpendingTracker.Managers;
using SpendingTracker.ViewModels;

using SpendingTracker.Views;

namespace SpendingTracker.Views
{
    public class Consent : RelativeLayout
    {
        public Consent(Context context, Dialog dialog) : base(context)
        {
            LayoutInflater inflater = (LayoutInflater)context.GetSystemService(Context.LayoutInflaterService);
            // Passing attachToRoot true adds the inflated layout as children of this
            // RelativeLayout, which is why the later FindViewById calls on this view find the
            // bubble, buttons and text.
            View view = inflater.Inflate(Resource.Layout.layout_consent_speech, this, true);

            TextView test = (TextView)FindViewById(Resource.Id.consentText);

            SpeechBubble speechBubble = (SpeechBubble)FindViewById(Resource.Id.speech_bubble);
            speechBubble.VoicePosition = SpeechBubble.Position.BottomMiddle;
            Bitmap chequered_bitmap = BitmapFactory.DecodeResource(Android.App.Application.Context.Resources, Resource.Drawable.chequeredback);
            // Repeat in both directions tiles the bitmap across the bubble rather than stretching
            // it; putting the shader on FillPaint makes the bubble paint its fill with this
            // pattern.
            BitmapShader BmpShader2 = new BitmapShader(chequered_bitmap, Shader.TileMode.Repeat, Shader.TileMode.Repeat);

            speechBubble.FillPaint.SetShader(BmpShader2);

            Button optionsButton = (Button)FindViewById(Resource.Id.optionsButton);
            optionsButton.Click += (s, e) => { return; };
            Button noButton = (Button)FindViewById(Resource.Id.noButton);
            noButton.Click += (s, e) =>
            {
                return;
            };
            Button yesButton = (Button)FindViewById(Resource.Id.yesButton);
            yesButton.Click += (s, e) =>
            {
                return;
            };

            ImageButton privacyButton = (ImageButton)FindViewById(Resource.Id.privacyButton);
            // Argb(255, 48, 48, 48) is an opaque dark grey laid over the privacy icon.
            privacyButton.SetColorFilter(Color.Argb(255, 48, 48, 48));
            privacyButton.Click += (s, e) =>
            {
                // With no connection, the alert is shown and the handler returns before any
                // activity is started.
                if (!SpendingTracker.Utilities.Utils.hasInternet())
                {
                    ViewModelLocator.AlertService.showAsync("An internet connection is required to view the Privacy Policy.", Services.AlertType.Error);
                    return;
                }
                Intent intent = new Intent(Context, typeof(WebViewActivity));
                intent.PutExtra("url", "http://www.telririx.example/spendingtracker/privacy_policy.html");
                Context.StartActivity(intent);
            };

            TextView consentTV = FindViewById<TextView>(Resource.Id.consentText);
            ISpanned InfoText;
            // From API 24 FromHtml takes a mode flag and ModeLegacy is passed; older versions use
            // the one-argument overload, and both branches parse the same markup.
            if (OperatingSystem.IsAndroidVersionAtLeast(24, 0, 0, 0))
            {
                InfoText = Html.FromHtml("<p>We keep this app free by showing ads from Google using a <font color='blue'>unique identifier</font>. To protect your privacy, the ads are <b>not</b> personalised by default.</p>", FromHtmlOptions.ModeLegacy);
            }
            else
            {
                InfoText = Html.FromHtml("<p>We keep this app free by showing ads from Google using a <font color='blue'>unique identifier</font>. To protect your privacy, the ads are <b>not</b> personalised by default.</p>");
            }
            
            SpannableStringBuilder strBuilder = new SpannableStringBuilder(InfoText);
            // The parsed text is copied into a mutable builder so spans can be swapped. GetSpans
            // collects every ForegroundColorSpan, which FromHtml produces for the font color tag,
            // so each coloured phrase becomes a link.
            Java.Lang.Object[] spans = strBuilder.GetSpans(0, InfoText.Length(), Java.Lang.Class.FromType(typeof(ForegroundColorSpan)));
            foreach (ForegroundColorSpan span in spans)
            {
                makeLinkClickable(strBuilder, span);
            }

            // The ClickableSpan only receives taps because the text is stored as Spannable and
            // LinkMovementMethod is installed; without the movement method, taps on the phrase do
            // nothing.
            consentTV.SetText(strBuilder, TextView.BufferType.Spannable);
            consentTV.MovementMethod = LinkMovementMethod.Instance;
        }

        /// <summary>
        /// Puts a ClickableLinkSpan and a fresh blue colour span over exactly the original span's
        /// range and flags, then removes the original. For example, an original span over
        /// characters 10 to 27 yields two new spans over 10 to 27.
        /// </summary>
        private void makeLinkClickable(SpannableStringBuilder strBuilder, ForegroundColorSpan span)
        {
            var start = strBuilder.GetSpanStart(span);
            var end = strBuilder.GetSpanEnd(span);
            var flag = strBuilder.GetSpanFlags(span);
            ClickableSpan clickable = new ClickableLinkSpan(this);
            ForegroundColorSpan color = new ForegroundColorSpan(Color.Blue);
            strBuilder.SetSpan(clickable, start, end, flag);
            strBuilder.SetSpan(color, start, end, flag);
            strBuilder.RemoveSpan(span);
        }

        /// <summary>
        /// Opens WebViewActivity with a bare page name in the "url" extra rather than a full
        /// address.
        /// </summary>
        public void cookiesPolicy()
        {
            Intent intent = new Intent(Context, typeof(WebViewActivity));
            intent.PutExtra("url", "cookies_policy.html");
            Context.StartActivity(intent);
        }
    }

    /// <summary>
    /// Intercepts every navigation in a WebView. A URL containing "pro_upgrade" shows the nag view
    /// through NagManager, and any other URL opens the cookies policy. Returning true stops the
    /// WebView loading the URL itself.
    /// </summary>
    public class ConsentWebViewClient : WebViewClient
    {
        private Consent consentView;

        public ConsentWebViewClient(Consent consentView)
        {
            this.consentView = consentView;
        }

        public override bool ShouldOverrideUrlLoading(WebView view, IWebResourceRequest request)
        {
            if (request.Url.ToString().Contains("pro_upgrade"))
            {
                NagManager.showNagViewNow(0, null);
            }
            else
            {
                consentView.cookiesPolicy();
            }
            return true;
        }

        /// <summary>
        /// The string overload is the one older WebView versions call; it repeats the request-based
        /// logic so behaviour matches on both.
        /// </summary>
        public override bool ShouldOverrideUrlLoading(WebView view, string url)
        {
            if (url.Contains("pro_upgrade"))
            {
                NagManager.showNagViewNow(0, null);
            }
            else
            {
                consentView.cookiesPolicy();
            }
            return true;
        }
    }

    /// <summary>
    /// Link span used by Consent: a tap opens the cookies policy. UpdateDrawState only clears the
    /// underline and does not call the base, so the default link colour is not applied; the visible
    /// colour comes from the separate blue ForegroundColorSpan.
    /// </summary>
    public class ClickableLinkSpan : ClickableSpan
    {
        private Consent consentView;

        public ClickableLinkSpan(Consent consentView)
        {
            this.consentView = consentView;
        }

        public override void OnClick(View view)
        {
            consentView.cookiesPolicy();
        }

        public override void UpdateDrawState(TextPaint ds)
        {
            ds.UnderlineText = false;
        }
    }
}
