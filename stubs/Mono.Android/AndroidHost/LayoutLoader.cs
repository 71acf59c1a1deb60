// Part of the Android host stand-in: the layout inflater. An element names its view class (a short name is an
// android.widget / android.view class, a dotted name is matched case-insensitively against the loaded C# types, so
// "android.support.v4.widget.DrawerLayout" is Android.Support.V4.Widget.DrawerLayout); the view is built with its
// (Context, IAttributeSet) or (Context) constructor and gets its id, text, hint, visibility, checked state and input type
// (and a navigation bar its app:menu).
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Android.Content;
using Android.Util;
using Android.Views;
using Android.Widget;

namespace AndroidHost
{
	public static partial class LayoutLoader
	{
		static readonly ConcurrentDictionary<string, Type> types = new ConcurrentDictionary<string, Type> ();

		// Called for every view built, with its layout attributes (MvvmCross reads local:MvxBind through it).
		public static View Inflate (Context context, int layoutId, Action<View, XmlAttributes> created)
		{
			var root = Host.Resources.Xml (layoutId).Root;
			return Build (context, root, created);
		}

		static View Build (Context context, XElement element, Action<View, XmlAttributes> created)
		{
			var app = Host.Resources;
			var attributes = new XmlAttributes (element);
			var type = ViewType (element.Name.LocalName);
			var ctor = type.GetConstructor (new [] { typeof (Context), typeof (IAttributeSet) });
			var view = (View) (ctor != null ? ctor.Invoke (new object [] { context, attributes }) : Activator.CreateInstance (type, context));
			var id = attributes ["id"];
			if (id != null)
				view.Id = app.Ref (id);
			if (attributes ["tag"] is string tag)
				view.Tag = new Java.Lang.String (tag);
			var text = attributes ["text"];
			if (text != null && view is TextView tv)
				tv.Text = app.Text (text);
			if (attributes ["hint"] is string hint && view is TextView hv)
				hv.Hint = app.Text (hint);
			if (attributes ["inputType"] is string input && view is TextView iv && input.Contains ("Password"))
				iv.InputType = Android.Text.InputTypes.ClassText | Android.Text.InputTypes.TextVariationPassword;
			if (attributes ["checked"] == "true" && view is CompoundButton cb)
				cb.Checked = true;
			if (attributes ["enabled"] == "false")
				view.Enabled = false;
			if (attributes ["orientation"] == "vertical" && view is LinearLayout ll)
				ll.Orientation = Orientation.Vertical;
			if (attributes ["menu"] is string menu && view is Google.Android.Material.Navigation.NavigationBarView bar)
				bar.InflateMenu (app.Ref (menu));
			view.Visibility = attributes ["visibility"] switch { "gone" => ViewStates.Gone, "invisible" => ViewStates.Invisible, _ => ViewStates.Visible };
			if (view is ViewGroup group)
				foreach (var child in element.Elements ())
					group.AddView (Build (context, child, created));
			created?.Invoke (view, attributes);
			view.FinishInflate ();
			return view;
		}

		static Type ViewType (string name) => types.GetOrAdd (name, n => {
			var all = AppDomain.CurrentDomain.GetAssemblies ().SelectMany (a => { try { return a.GetTypes (); } catch { return new Type [0]; } })
				.Where (t => typeof (View).IsAssignableFrom (t)).ToList ();
			var found = n.Contains ('.')
				? all.FirstOrDefault (t => string.Equals (t.FullName, n, StringComparison.OrdinalIgnoreCase)) ?? all.FirstOrDefault (t => t.Name == n.Substring (n.LastIndexOf ('.') + 1))
				: all.FirstOrDefault (t => t.FullName == "Android.Widget." + n || t.FullName == "Android.Views." + n) ?? all.FirstOrDefault (t => t.Name == n);
			return found ?? throw new InvalidOperationException ($"No view class for layout element <{n}>");
		});
	}
}
