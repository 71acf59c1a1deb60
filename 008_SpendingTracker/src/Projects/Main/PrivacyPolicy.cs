/*
 * Shows a privacy policy fetched over HTTP as a series of header and body text rows inside an
 * inflated layout. loadPolicy shows a progress bar and runs the download and parsing on a worker
 * thread. It expects a JSON array of key/value objects. It then switches to the UI thread, adds
 * one header and one detail TextView per entry (or a single error message) and hides the progress
 * bar. Every row comes from one helper and differs only in text size, top margin and colour.
 */
using Android.Views;
using Android.Widget;
using Android.Content;
using System.Collections.Generic;
using System.Threading.Tasks;

using System.Linq;

using SpendingTracker.Services;
using SpendingTracker;
using System.Net.Http;
using Newtonsoft.Json;
using SpendingTracker.Utilities;
using Android.Text.Method;
using Android.Graphics.Drawables;
using Android.Graphics;

namespace SpendingTracker.Views
{
    public class PrivacyPolicy : FrameLayout
    {
        public int Period { get; set; }
        public int Type { get; set; }

        /// <summary>
        /// Inflates privacy_policy and attaches it to this view, so FindViewById can reach
        /// progressBar1 and layoutPolicy.
        /// </summary>
        public PrivacyPolicy(Context context) : base(context)
        {
            var inflater = (LayoutInflater)context.GetSystemService(Context.LayoutInflaterService);
            inflater.Inflate(Resource.Layout.privacy_policy, this, true);
        }

        /// <summary>
        /// Declared async void, so callers cannot await it; the outcome shows only through the
        /// views it changes.
        /// </summary>
        public async void loadPolicy()
        {
            // Written inside the worker task and read in the UI-thread callback; success stays
            // true unless one of the catch blocks below runs.
            Dictionary<string, string> sections = null;
            var success = true;

            FindViewById(Resource.Id.progressBar1).Visibility = ViewStates.Visible;

            await Task.Run(async () =>
            {
                string json = "";

                try
                {
                    var client = new HttpClient();
                    var r = await client.GetAsync("http://www.policyhost.example/spendingtracker/privacy_policy.json");
                    json = await r.Content.ReadAsStringAsync();

                    try
                    {
                        // Each element needs key and value fields. A null key, a repeated key, or
                        // a body that is not such an array throws here and is caught, marking the
                        // load failed.
                        sections = JsonConvert.DeserializeObject<List<dynamic>>(json).ToDictionary(x => (string)x.key, y => (string)y.value);
                    }
                    catch (System.Exception ex)
                    {
                        success = false;
                        Utils.logDebug("Failed parsing privacy policy: " + ex.ToString());
                    }
                }
                catch (System.Exception)
                {
                    success = false;
                    Utils.logDebug("Failed reading privacy policy");
                }

                // View changes are posted to the UI thread once the fetch has finished, so the
                // progress bar is hidden on both the success and failure paths.
                await ViewModels.ViewModelLocator.AppService.runInUIThread(() => 
                {
                    if(success)
                    {
                        addPolicySections(Context, sections);
                    }
                    else
                    {
                        var textHolder = FindViewById<ViewGroup>(Resource.Id.layoutPolicy);
                        textHolder.AddView(createDetailTextView(Context, "Privacy Policy could not be loaded. Please check your internet connection and try again."));
                    }
    			    
    			    FindViewById(Resource.Id.progressBar1).Visibility = ViewStates.Gone;
    			});
            });
        }

        private void addPolicySections(Context context, Dictionary<string, string> sections)
        {
            var textHolder = FindViewById<ViewGroup>(Resource.Id.layoutPolicy);

            // Each entry adds two rows in the dictionary's enumeration order: a header holding the
            // key, then a detail text holding the value.
            foreach (string key in sections.Keys)
            {
                string value = sections[key];

                textHolder.AddView(createHeaderTextView(context, key));
                textHolder.AddView(createDetailTextView(context, value));
            }
        }

        private TextView createHeaderTextView(Context context, string text)
        {
            // Headers are size 18, black, with a 20dp top gap; details below are size 15, grey
            // (150,150,150), with a 10dp gap.
            return createTextView(context, text, 18, 20, Utils.getColour(Android.Resource.Color.Black));
        }

        private TextView createDetailTextView(Context context, string text)
        {
            return createTextView(context, text, 15, 10, Android.Graphics.Color.Argb(255, 150, 150, 150));
        }

        private TextView createTextView(Context context, string text, int textSize, int topMargin, Android.Graphics.Color color)
        {
            // Wrap-content size with layout weight 3; the top margin and the 10dp right padding
            // both go through Utils.getDP.
            var layoutParams = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent, 3f);
            layoutParams.TopMargin = Utils.getDP(topMargin);

            var textView = new TextView(context);
            textView.LayoutParameters = layoutParams;

            textView.TextSize = (float)textSize;
            textView.SetTextColor(color);

            textView.SetPadding(Utils.getDP(0f), Utils.getDP(0f), Utils.getDP(10f), Utils.getDP(0f));
            
            textView.Text = text;

            return textView;
        }
    }
}
