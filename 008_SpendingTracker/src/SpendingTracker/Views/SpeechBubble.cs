using System;
using Android.Content;
using Android.Graphics;
using Android.Util;
using Android.Widget;

namespace SpendingTracker.Views
{
	// The rounded bubble behind hints and nag views, with its "voice" (the pointer) on one of nine positions.
	public class SpeechBubble : FrameLayout
	{
		public enum Position
		{
			TopLeft,
			TopMiddle,
			TopRight,
			LeftMiddle,
			Middle,
			RightMiddle,
			BottomLeft,
			BottomMiddle,
			BottomRight,
			AboveCenter
		}

		public SpeechBubble(Context context) : base(context)
		{
		}

		public SpeechBubble(Context context, IAttributeSet attrs) : base(context, attrs)
		{
		}

		public Position VoicePosition { get; set; } = Position.BottomMiddle;

		public Paint FillPaint { get; } = new Paint { Color = Color.White };
	}
}
