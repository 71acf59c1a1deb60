// Stand-in for Android.Widget.SearchView: a query box; setting the query raises QueryTextChange (the Device's `type`).
using System;
using Android.Content;
using Android.Runtime;
using Android.Util;

namespace Android.Widget
{
	[Register ("android/widget/SearchView", DoNotGenerateAcw = true)]
	public partial class SearchView : LinearLayout
	{
		public SearchView (Context context) : base (context)
		{
		}

		public SearchView (Context context, IAttributeSet attrs) : base (context, attrs)
		{
		}

		public event EventHandler<QueryTextChangeEventArgs> QueryTextChange;

		public string Query { get; private set; } = "";

		public void SetQuery (string query, bool submit)
		{
			Query = query ?? "";
			QueryTextChange?.Invoke (this, new QueryTextChangeEventArgs (true, Query));
		}

		public partial class QueryTextChangeEventArgs : EventArgs
		{
			public QueryTextChangeEventArgs (bool handled, string newText)
			{
				Handled = handled;
				NewText = newText;
			}

			public bool Handled { get; set; }
			public string NewText { get; }
		}
	}
}
