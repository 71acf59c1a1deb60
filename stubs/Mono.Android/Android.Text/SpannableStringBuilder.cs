// Stand-in for Android.Text.SpannableStringBuilder: text with spans kept as (span, start, end, flags).
using System.Collections.Generic;
using System.Linq;

namespace Android.Text
{
	public partial class SpannableStringBuilder : Java.Lang.Object, ISpanned
	{
		readonly System.Text.StringBuilder text;
		readonly List<(Java.Lang.Object span, int start, int end, SpanTypes flags)> spans = new List<(Java.Lang.Object, int, int, SpanTypes)> ();

		public SpannableStringBuilder ()
		{
			text = new System.Text.StringBuilder ();
		}

		public SpannableStringBuilder (string text)
		{
			this.text = new System.Text.StringBuilder (text ?? string.Empty);
		}

		public SpannableStringBuilder (Java.Lang.ICharSequence text) : this (text?.ToString ())
		{
		}

		public int Length () => text.Length;
		public char CharAt (int index) => text [index];
		public Java.Lang.ICharSequence SubSequenceFormatted (int start, int end) => new Java.Lang.String (text.ToString (start, end - start));
		public override string ToString () => text.ToString ();

		public SpannableStringBuilder Append (string value)
		{
			text.Append (value);
			return this;
		}

		public void SetSpan (Java.Lang.Object what, int start, int end, SpanTypes flags) => spans.Add ((what, start, end, flags));
		public void RemoveSpan (Java.Lang.Object what) => spans.RemoveAll (s => s.span == what);
		public int GetSpanStart (Java.Lang.Object tag) => spans.FirstOrDefault (s => s.span == tag).start;
		public int GetSpanEnd (Java.Lang.Object tag) => spans.FirstOrDefault (s => s.span == tag).end;
		public SpanTypes GetSpanFlags (Java.Lang.Object tag) => spans.FirstOrDefault (s => s.span == tag).flags;

		public Java.Lang.Object [] GetSpans (int queryStart, int queryEnd, Java.Lang.Class kind) =>
			spans.Where (s => s.start < queryEnd && s.end > queryStart).Select (s => s.span).ToArray ();
	}
}
