// Part of the Android host stand-in: drawables by resource id. An <animation-list> in Resources/drawable is an
// AnimationDrawable, a <selector> a StateListDrawable; any other drawable id is a placeholder image (nothing is drawn).
using System.Linq;
using Android.Graphics.Drawables;
using Android.Views;
using Android.Widget;

namespace AndroidHost
{
	public static class Drawables
	{
		public sealed class Placeholder : Drawable
		{
			public Placeholder (int id)
			{
				Id = id;
			}

			public int Id { get; }
		}

		public static Drawable Get (int id)
		{
			try {
				var root = Host.Resources.Xml (id).Root.Name.LocalName;
				if (root == "animation-list")
					return new AnimationDrawable ();
				if (root == "selector")
					return new StateListDrawable ();
			} catch (System.IO.FileNotFoundException) {
			} catch (System.InvalidOperationException) {
				// a platform drawable (android.R.drawable): a placeholder too
			}
			return new Placeholder (id);
		}

		// The texts shown in a view tree (a custom toast's message).
		public static string TextOf (View view) => view switch {
			TextView t => t.Text,
			ViewGroup g => string.Join (" ", Enumerable.Range (0, g.ChildCount).Select (i => TextOf (g.GetChildAt (i))).Where (s => !string.IsNullOrEmpty (s))),
			_ => ""
		};
	}
}
