// Stand-in for Org.Json.JSONObject (org.json.JSONObject): named values, written out as JSON text; its own Java side.
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Android.Runtime;

namespace Org.Json
{
	[Register ("org/json/JSONObject", DoNotGenerateAcw = true)]
	public partial class JSONObject : Java.Lang.Object
	{
		readonly Dictionary<string, object> values = new Dictionary<string, object> ();

		public JSONObject ()
		{
		}

		internal JSONObject Set (string name, object value) { values [name] = value; return this; }

		public override string ToString () =>
			"{" + string.Join (",", values.Select (p => Quote (p.Key) + ":" + Text (p.Value))) + "}";

		static string Text (object v) => v switch {
			null => "null",
			bool b => b ? "true" : "false",
			long l => l.ToString (CultureInfo.InvariantCulture),
			int i => i.ToString (CultureInfo.InvariantCulture),
			Java.Util.Date d => d.Time.ToString (CultureInfo.InvariantCulture),
			JSONObject o => o.ToString (),
			Java.Lang.Integer or Java.Lang.Float or Java.Lang.Boolean => v.ToString (),
			_ => Quote (v.ToString ()),
		};

		static string Quote (string s) => System.Text.Json.JsonSerializer.Serialize (s);
	}
}
