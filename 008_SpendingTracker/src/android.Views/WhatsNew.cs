/*
 * Builds a "what's new" panel by inflating the whatsnew layout, styling its speech bubble and
 * appending a version to the title. Each dictionary entry becomes a heading and a description text
 * view in the container. Pressing close fades the panel, clears NagManager's nagging flag at once,
 * and after the fade hides the panel, dismisses the owning dialog and, if consent is pending,
 * sends a ConsentMessage.
 */
using System.Collections.Generic;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Views;
using Android.Widget;
using Android.Views.Animations;
using Android.App;
using SpendingTracker.Managers;
using GalaSoft.MvvmLight.Messaging;
using SpendingTracker.Utilities;

namespace SpendingTracker.Views
{
	public class WhatsNew: RelativeLayout
	{
		/// <summary>
		/// Keys become headings and values descriptions, shown in the dictionary's enumeration
		/// order.
		/// </summary>
		Dictionary<string, string> whatsNew = new Dictionary<string, string>
		{
			{ "Dark Theme", "There is now a 'Dark Theme' option. This can be turned on in the Settings area, and can be configured to be on all the time, or follow the Dark Mode setting of your device." }
		};

		public WhatsNew (Context context, Dialog dialog) : base (context)
		{
			LayoutInflater inflater = (LayoutInflater)context.GetSystemService(Context.LayoutInflaterService);

			inflater.Inflate(Resource.Layout.whatsnew, this, true);

			SpeechBubble bubble = (SpeechBubble)FindViewById(Resource.Id.nagBubble);

			bubble.VoicePosition = SpeechBubble.Position.BottomMiddle;
			bubble.FillPaint.Color = Color.Argb (255, 220, 238, 249);

			TextView version = FindViewById<TextView> (Resource.Id.title);

			// Appends to the text set by the layout rather than replacing it.
			version.Text += " in 2.5";

			ImageButton buttonClose = (ImageButton)FindViewById(Resource.Id.buttonClose);
			buttonClose.Click += (s, e) => {
				Animation anim = AnimationUtils.LoadAnimation ((Context)SpendingTrackerApp.Instance.CurrentActivity, Resource.Animation.abc_fade_out);

				// Done at animation end so the fade is seen before the dialog closes.
				anim.AnimationEnd += (s2, e2) => {
					Visibility = ViewStates.Gone;
					dialog.Dismiss ();
					if( NagManager.Instance.ConsentPending )
					{
						// Cleared before sending so a later close does not send the message again.
						NagManager.Instance.ConsentPending = false;
						Messenger.Default.Send<ConsentMessage> (new ConsentMessage ());
					}
				};

				this.StartAnimation (anim);
				// Runs right after starting the animation, before the fade finishes.
				NagManager.Instance.Nagging = false;
			};

			// Counts entries so only headings after the first get a 10 dp top margin; with one
			// entry no extra margin is added.
			int count = 1;

			ViewGroup container = FindViewById<ViewGroup> (Resource.Id.relLayoutWhatsNewContainer);

			foreach (var kvp in whatsNew)
			{
				TextView textView1 = new TextView(SpendingTrackerApp.Instance.CurrentActivity);
				LinearLayout.LayoutParams layoutParams1 = new LinearLayout.LayoutParams(Android.Views.ViewGroup.LayoutParams.MatchParent, Android.Views.ViewGroup.LayoutParams.WrapContent, 3);

				if (count > 1)
				{
					layoutParams1.TopMargin = Utils.getDP(10);
				}

				textView1.Text = kvp.Key;
				textView1.SetTextColor(Color.Black);
				textView1.SetTextSize(Android.Util.ComplexUnitType.Sp, 18);

				container.AddView(textView1, layoutParams1);

				TextView textView2 = new TextView(SpendingTrackerApp.Instance.CurrentActivity);
				layoutParams1 = new LinearLayout.LayoutParams(Android.Views.ViewGroup.LayoutParams.MatchParent, Android.Views.ViewGroup.LayoutParams.WrapContent, 3);
				// Leaves a 2 dp gap between each heading and its description.
				layoutParams1.TopMargin = Utils.getDP(2);

				textView2.Text = kvp.Value;
				textView2.SetTextColor(Color.Gray);
				textView2.SetTextSize(Android.Util.ComplexUnitType.Sp, 16);

				container.AddView(textView2, layoutParams1);

				++count;
			}
		}
	}
}
