// Part of the stand-in for Android.Widget.RelativeLayout: its layout parameters (rules kept, nothing is laid out).
using System.Collections.Generic;

namespace Android.Widget
{
	public partial class RelativeLayout
	{
		protected override bool CheckLayoutParams (Android.Views.ViewGroup.LayoutParams p) => p is LayoutParams;
		protected override Android.Views.ViewGroup.LayoutParams GenerateLayoutParams (Android.Views.ViewGroup.LayoutParams p) => LinearLayout.Copy (p, new LayoutParams (p?.Width ?? -1, p?.Height ?? -2));

		public new partial class LayoutParams : Android.Views.ViewGroup.MarginLayoutParams
		{
			readonly Dictionary<LayoutRules, int> rules = new Dictionary<LayoutRules, int> ();

			public LayoutParams (int width, int height) : base (width, height)
			{
			}

			public void AddRule (LayoutRules verb) => rules [verb] = -1;
			public void AddRule (LayoutRules verb, int subject) => rules [verb] = subject;
			public void RemoveRule (LayoutRules verb) => rules.Remove (verb);
			public int [] GetRules () => new int [0];
		}
	}
}
