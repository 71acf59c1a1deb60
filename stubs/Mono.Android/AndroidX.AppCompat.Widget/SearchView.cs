// Stand-in for AndroidX.AppCompat.Widget.SearchView (androidx.appcompat): a search box; setting Query tells the listener.
using Android.Content;
using Android.Runtime;

namespace AndroidX.AppCompat.Widget
{
	[Register ("androidx/appcompat/widget/SearchView", DoNotGenerateAcw = true)]
	public partial class SearchView : Android.Widget.LinearLayout
	{
		IOnQueryTextListener listener;
		string query = string.Empty;

		public SearchView (Context context) : base (context)
		{
		}

		public int ImeOptions { get; set; }
		public string QueryHint { get; set; }
		public string Query => query;

		public void SetIconifiedByDefault (bool iconified) { }
		public void SetOnQueryTextListener (IOnQueryTextListener listener) => this.listener = listener;

		public void SetQuery (string text, bool submit)
		{
			query = text ?? string.Empty;
			listener?.OnQueryTextChange (query);
			if (submit)
				listener?.OnQueryTextSubmit (query);
		}

		[Register ("androidx/appcompat/widget/SearchView$OnQueryTextListener", DoNotGenerateAcw = true)]
		public partial interface IOnQueryTextListener : IJavaObject
		{
			bool OnQueryTextChange (string newText);
			bool OnQueryTextSubmit (string query);
		}
	}
}
