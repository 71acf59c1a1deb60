using System.Collections.Generic;
using Com.Dalvidex;
using Xunit;

namespace Enterprise.Tests.Bindings
{
	public class DalvidexTests
	{
		class Location : Java.Lang.Object, ILocationContext
		{
			public bool DismissedByUser { get; set; }
			public string LocationName => "Main Street Cafe";
			public string PartnerListingId => "L-1";
			public Java.Lang.Integer CyrotiaLocationId => new Java.Lang.Integer (7);
			public void SetUpdateListener (Java.Lang.IRunnable p0) { }
		}

		class Listener : Java.Lang.Object, DalvidexTip.IDalvidexTipListener
		{
			public readonly List<string> Calls = new List<string> ();
			public List<DalvidexTip> Tips = new List<DalvidexTip> ();
			public void DidHide (DalvidexTip p0) { Calls.Add ("didHide"); Tips.Add (p0); }
			public void WillShow (DalvidexTip p0) { Calls.Add ("willShow"); Tips.Add (p0); }
		}

		[Fact]
		public void Tip_style_from_the_builder_and_a_tip_shown_then_dismissed_tell_the_listener()
		{
			var style = DalvidexTipStyle.NewBuilder ()
				.SetBackgroundColor (0x336699)
				.SetShowFromBottom (true)
				.SetLocationNameMinTextSize (12f)
				.Build ();
			Assert.Equal (12f, style.ToBuilder ().LocationNameMinTextSize);

			var location = new Location ();
			var listener = new Listener ();
			var tip = new DalvidexTip (new Android.App.Activity (), location, style);
			Assert.Same (location, tip.Context);

			tip.Show (true, listener);
			tip.Dismiss (true);

			Assert.Equal (new[] { "willShow", "didHide" }, listener.Calls);
			Assert.All (listener.Tips, t => Assert.Same (tip, t));
		}
	}
}
