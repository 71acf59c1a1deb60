// Part of the Android host stand-in: shared preferences kept in a JSON file (Android keeps them in
// shared_prefs/<name>.xml). Values keep their type (boolean, int, long, float, string) as on Android.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using Android.Content;

namespace JavaSide
{
	public sealed class SharedPreferencesFile : ISharedPreferences
	{
		static readonly Dictionary<string, SharedPreferencesFile> open = new Dictionary<string, SharedPreferencesFile> ();

		readonly string path;
		readonly Dictionary<string, object> values = new Dictionary<string, object> ();

		SharedPreferencesFile (string path)
		{
			this.path = path;
			if (File.Exists (path)) {
				foreach (var entry in JsonSerializer.Deserialize<Dictionary<string, JsonElement[]>> (File.ReadAllText (path)))
					values [entry.Key] = read (entry.Value [0].GetString (), entry.Value [1]);
			}
		}

		/// <summary>The preferences called name of the app (one object per file, as on Android).</summary>
		public static SharedPreferencesFile Open (string name)
		{
			var file = Path.Combine (AppData.Directory, "shared_prefs", name + ".json");
			lock (open) {
				if (!open.TryGetValue (file, out var prefs))
					open [file] = prefs = new SharedPreferencesFile (file);
				return prefs;
			}
		}

		static object read (string type, JsonElement value) => type switch {
			"boolean" => value.GetBoolean (),
			"int" => value.GetInt32 (),
			"long" => value.GetInt64 (),
			"float" => value.GetSingle (),
			_ => value.GetString (),
		};

		static string typeName (object value) => value switch {
			bool => "boolean",
			int => "int",
			long => "long",
			float => "float",
			_ => "string",
		};

		void save ()
		{
			Directory.CreateDirectory (Path.GetDirectoryName (path));
			var json = values.ToDictionary (v => v.Key, v => new object [] { typeName (v.Value), v.Value });
			File.WriteAllText (path, JsonSerializer.Serialize (json));
		}

		public IDictionary<string, object> All {
			get {
				lock (values)
					return new Dictionary<string, object> (values);
			}
		}

		public bool Contains (string key)
		{
			lock (values)
				return values.ContainsKey (key);
		}

		T get<T> (string key, T defValue)
		{
			lock (values) {
				if (!values.TryGetValue (key, out var value))
					return defValue;
				if (value is T typed)
					return typed;
				throw new InvalidCastException (value.GetType ().Name + " cannot be cast to " + typeof (T).Name);
			}
		}

		public bool GetBoolean (string key, bool defValue) => get (key, defValue);
		public float GetFloat (string key, float defValue) => get (key, defValue);
		public int GetInt (string key, int defValue) => get (key, defValue);
		public long GetLong (string key, long defValue) => get (key, defValue);
		public string GetString (string key, string defValue) => get (key, defValue);

		public ISharedPreferencesEditor Edit () => new Editor (this);

		sealed class Editor : ISharedPreferencesEditor
		{
			readonly SharedPreferencesFile prefs;
			readonly Dictionary<string, object> changes = new Dictionary<string, object> ();
			readonly HashSet<string> removals = new HashSet<string> ();

			public Editor (SharedPreferencesFile prefs)
			{
				this.prefs = prefs;
			}

			ISharedPreferencesEditor put (string key, object value)
			{
				changes [key] = value;
				return this;
			}

			public ISharedPreferencesEditor PutBoolean (string key, bool value) => put (key, value);
			public ISharedPreferencesEditor PutFloat (string key, float value) => put (key, value);
			public ISharedPreferencesEditor PutInt (string key, int value) => put (key, value);
			public ISharedPreferencesEditor PutLong (string key, long value) => put (key, value);
			public ISharedPreferencesEditor PutString (string key, string value) => value == null ? Remove (key) : put (key, value);

			public ISharedPreferencesEditor Remove (string key)
			{
				removals.Add (key);
				return this;
			}

			public bool Commit ()
			{
				lock (prefs.values) {
					foreach (var key in removals)
						prefs.values.Remove (key);
					foreach (var change in changes)
						prefs.values [change.Key] = change.Value;
					prefs.save ();
				}
				return true;
			}
		}
	}
}
