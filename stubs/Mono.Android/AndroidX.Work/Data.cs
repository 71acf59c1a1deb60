// Stand-in for AndroidX.Work.Data (androidx.work): a worker's input values.
using System.Collections.Generic;

namespace AndroidX.Work
{
	public sealed partial class Data : Java.Lang.Object
	{
		readonly Dictionary<string, object> values = new Dictionary<string, object> ();

		public int [] GetIntArray (string key) => values.TryGetValue (key, out var v) ? (int []) v : null;
		public string GetString (string key) => values.TryGetValue (key, out var v) ? (string) v : null;

		public partial class Builder : Java.Lang.Object
		{
			readonly Data data = new Data ();

			public Builder PutIntArray (string key, int [] value) { data.values [key] = value; return this; }
			public Builder PutString (string key, string value) { data.values [key] = value; return this; }
			public Data Build () => data;
		}
	}
}
