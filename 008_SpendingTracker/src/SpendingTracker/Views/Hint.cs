/*
 * Inflates the hint layout: a speech bubble with a text and a close button. It arranges the text
 * and the button according to which side the bubble's pointer is on, and hands closing over to
 * HintHandler.
 */
using System;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Util;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using SpendingTracker.Utilities;

namespace SpendingTracker.Views
{
	public class Hint : RelativeLayout
	{
        public Hint(Context context, string text, SpeechBubble.Position voicePosition) : base(context)
		{
            var layoutInflater = (LayoutInflater)context.GetSystemService(Context.LayoutInflaterService);
			layoutInflater.Inflate(Resource.Layout.Hint, this, true);

            ((TextView)FindViewById(Resource.Id.hint)).Text = text;
            var speechBubble = (SpeechBubble)FindViewById(Resource.Id.speech_bubble);
            // Set before the switch, because the switch reads the position back from the bubble.
            speechBubble.VoicePosition = voicePosition;
			var close = (ImageButton)FindViewById(Resource.Id.close);
			close.Click += close_Click;
            var hintText = (TextView)FindViewById(Resource.Id.hint);
			var buttonLayoutPars = (RelativeLayout.LayoutParams)close.LayoutParameters;
			var hintTextLayoutPars = (RelativeLayout.LayoutParams)hintText.LayoutParameters;
            // The text gets a 20 dp margin on the pointer's side, and the close button goes to a
            // corner away from the pointer. For example, TopMiddle pushes the text down by
            // getDP(20) and puts the button at bottom right. Positions not listed here leave the
            // default layout unchanged.
            switch (speechBubble.VoicePosition) {
                case SpeechBubble.Position.TopLeft:
				case SpeechBubble.Position.TopMiddle:
				case SpeechBubble.Position.TopRight:
					hintTextLayoutPars.TopMargin = Utils.getDP(20);
					buttonLayoutPars.AddRule(LayoutRules.AlignParentBottom);
					buttonLayoutPars.AddRule(LayoutRules.AlignParentRight);
                    break;
                case SpeechBubble.Position.LeftMiddle:
					hintTextLayoutPars.LeftMargin = Utils.getDP(20);
					buttonLayoutPars.AddRule(LayoutRules.AlignParentTop);
					buttonLayoutPars.AddRule(LayoutRules.AlignParentRight);
                    break;
				case SpeechBubble.Position.RightMiddle:
					hintTextLayoutPars.RightMargin = Utils.getDP(20);
					buttonLayoutPars.AddRule(LayoutRules.AlignParentTop);
					buttonLayoutPars.AddRule(LayoutRules.AlignParentLeft);
					break;
				case SpeechBubble.Position.BottomLeft:
				case SpeechBubble.Position.BottomMiddle:
				case SpeechBubble.Position.BottomRight:
					hintTextLayoutPars.BottomMargin = Utils.getDP(20);
					buttonLayoutPars.AddRule(LayoutRules.AlignParentTop);
					buttonLayoutPars.AddRule(LayoutRules.AlignParentRight);
					break;
            }
        }

        private void close_Click(object sender, EventArgs e)
		{
			// Passes true so the shared handler fades the hint out instead of removing it at once.
			HintHandler.Instance.dismissHintOnUIThread(true);
        }
	}	
}
