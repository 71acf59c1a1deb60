// Stand-in for Android.Text.SpannableString: text with style spans (the spans are kept, nothing is drawn).
using System.Collections.Generic;
using Android.Runtime;

namespace Android.Text
{
	[Register ("android/text/SpannableString", DoNotGenerateAcw = true)]
	public partial class SpannableString : Java.Lang.Object, ISpanned
	{
		readonly string text;

		public SpannableString (string source)
		{
			text = source ?? "";
		}

		public List<(Java.Lang.Object what, int start, int end)> Spans { get; } = new List<(Java.Lang.Object, int, int)> ();

		public void SetSpan (Java.Lang.Object what, int start, int end, SpanTypes flags) => Spans.Add ((what, start, end));

		public int Length () => text.Length;
		public char CharAt (int index) => text [index];
		public override string ToString () => text;
	}
}
