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

		// Its own views, with AppCompat's ids (in the app's Resource class): the query field and the close and go buttons.
		public SearchView (Context context) : base (context)
		{
			var text = new Android.Widget.AutoCompleteTextView (context) { Id = AppCompatId ("search_src_text") };
			text.TextChanged += (s, e) => {
				if (text.Text != query)
					SetQuery (text.Text, false);
			};
			// the keyboard's search (or done) key submits the query
			text.EditorAction += (s, e) => SetQuery (text.Text, true);
			AddView (text);
			AddView (new Android.Widget.ImageView (context) { Id = AppCompatId ("search_close_btn") });
			AddView (new Android.Widget.ImageView (context) { Id = AppCompatId ("search_go_btn") });
		}

		static int AppCompatId (string name) => AndroidHost.Host.Resources != null && AndroidHost.Host.Resources.TryId ("id", name, out var id) ? id : 0;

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
