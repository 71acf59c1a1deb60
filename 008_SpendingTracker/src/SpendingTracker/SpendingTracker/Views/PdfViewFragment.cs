/*
 * Shows a fragment whose layout holds a WebView, keeps a reference to that WebView, shows an up
 * arrow when the activity declares a parent and finishes the activity when the arrow is pressed.
 * The lifecycle overrides only call their base versions.
 */
using Android.App;
using Android.OS;
using AndroidX.Core.App;
using Android.Views;
using Android.Webkit;
using System;
using Android.Content;
using Uri = Android.Net.Uri;
using AndroidX.Fragment.App;
using Environment = System.Environment;
using SpendingTracker.Utilities;
using Exception = System.Exception;
using AndroidX.AppCompat.App;
using File = Java.IO.File;
using Fragment = AndroidX.Fragment.App.Fragment;

namespace SpendingTracker.Views
{
    public class PdfViewFragment : Fragment
    {
        /// <summary>
        /// Set in OnCreateView from the layout's webView element, and null until then.
        /// </summary>
        WebView browser;
        
        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            // Without this the fragment would not receive OnOptionsItemSelected, including the up
            // arrow.
            HasOptionsMenu = true;
        }

        public override void OnResume()
        {
            base.OnResume();
        }

        public override void OnPause()
        {
            base.OnPause();
        }

		[Obsolete]
		public override void OnCreateOptionsMenu(IMenu menu, MenuInflater inflater)
        {
            base.OnCreateOptionsMenu(menu, inflater);
        }

		[Obsolete]
		public override bool OnOptionsItemSelected(IMenuItem item)
        {
            // Home is the action bar up arrow; finishing the activity returns to whatever screen
            // is below it.
            if (item.ItemId == Android.Resource.Id.Home)
            {
                Activity.Finish();
                return true;
            }
            else
                return base.OnOptionsItemSelected(item);
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            // Inflated with a null parent, so the root view's XML layout parameters are not
            // applied.
            var v = inflater.Inflate(Resource.Layout.fragment_help_view, null);

            // The up arrow is shown only when the manifest metadata names a parent activity.
            if (NavUtils.GetParentActivityName(Activity) != null)
                ((AppCompatActivity) Activity).SupportActionBar.SetDisplayHomeAsUpEnabled(true);

            browser = (WebView) v.FindViewById(Resource.Id.webView);
            return v;
        }

        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);
        }

        class TouchListener : Java.Lang.Object, View.IOnTouchListener
        {
            public bool OnTouch(View v, MotionEvent e)
            {
				// Gives the touched view focus on press or release if it does not already have it.
				if (e.Action == MotionEventActions.Down || e.Action == MotionEventActions.Up)
				{
					if (!v.HasFocus)
						v.RequestFocus();
				}

				// Returning false leaves the event unconsumed, so the view's own touch handling
				// still runs.
				return false;
            }
        }
    }
    public class HelpWebViewClient : WebViewClient
    {
        public HelpWebViewClient()
        {
        }
        /// <summary>
        /// Overridden with an empty body and no base call, so nothing extra happens when a page
        /// starts loading.
        /// </summary>
        public override void OnPageStarted(WebView view, string url, Android.Graphics.Bitmap favicon)
        {
        }
    }
}
