// Part of the fake JNI (see Vm.cs): the Java side of a plain Java data class or builder. Its getX()/isX()/hasX()
// and setX(v) calls (when the class declares no such method) read and write the field x; a setter returns this.
using System.Collections.Generic;

namespace JavaSide
{
	public abstract class JBean
	{
		protected readonly Dictionary<string, object> Fields;

		protected JBean ()
		{
			Fields = new Dictionary<string, object> ();
		}

		protected JBean (JBean from)
		{
			Fields = new Dictionary<string, object> (from.Fields);
		}

		public object this [string field] {
			get => Fields.TryGetValue (field, out var v) ? v : null;
			set => Fields [field] = value;
		}

		internal object Access (string name, string sig, object [] args)
		{
			if (args.Length == 1 && name.StartsWith ("set")) {
				this [Field (name.Substring (3))] = args [0];
				return this;
			}
			var field = name.StartsWith ("get") ? Field (name.Substring (3)) : name.StartsWith ("is") ? Field (name.Substring (2)) : name;
			var v = this [field];
			return v == null && sig.EndsWith (")Z") ? false : v;
		}

		static string Field (string name) => char.ToLowerInvariant (name [0]) + name.Substring (1);

		// org.json form of the fields (toJSON() of the Amazon model classes).
		public Org.Json.JSONObject toJSON ()
		{
			var json = new Org.Json.JSONObject ();
			foreach (var f in Fields)
				json.Set (f.Key, f.Value is JBean b ? b.toJSON () : f.Value);
			return json;
		}
	}
}
