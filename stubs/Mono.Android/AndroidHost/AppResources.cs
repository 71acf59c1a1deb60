// Part of the Android host stand-in: the started app's resources. Resource ids come by name from the app's generated
// `Resource` class (reflection); layouts, menus, values and the manifest are the app's Resources/ files, embedded in
// its assembly under their paths ("Resources/layout/LoginView.xml", "AndroidManifest.xml").
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;

namespace AndroidHost
{
	public sealed class AppResources
	{
		public static readonly XNamespace AndroidNs = "http://schemas.android.com/apk/res/android";

		readonly Dictionary<(string kind, string name), int> ids = new Dictionary<(string, string), int> ();
		readonly Dictionary<int, (string kind, string name)> names = new Dictionary<int, (string, string)> ();
		readonly Dictionary<string, string> files;
		readonly Dictionary<string, string> strings = new Dictionary<string, string> ();
		readonly Dictionary<string, string> colors = new Dictionary<string, string> ();
		readonly Dictionary<string, string []> arrays = new Dictionary<string, string []> ();
		readonly Dictionary<string, float> dimens = new Dictionary<string, float> ();

		public AppResources (Assembly app)
		{
			Assembly = app;
			var resource = app.GetTypes ().FirstOrDefault (t => t.Name == "Resource" && t.GetNestedType ("Id") != null);
			foreach (var kind in resource?.GetNestedTypes () ?? new Type [0])
				foreach (var field in kind.GetFields (BindingFlags.Public | BindingFlags.Static).Where (f => f.FieldType == typeof (int))) {
					var id = (int) field.GetValue (null);
					ids [(kind.Name.ToLowerInvariant (), field.Name)] = id;
					if (!names.ContainsKey (id) || kind.Name == "Id")
						names [id] = (kind.Name.ToLowerInvariant (), field.Name);
				}
			files = app.GetManifestResourceNames ().ToDictionary (n => n.Replace ('\\', '/').ToLowerInvariant (), n => n);
			foreach (var values in files.Keys.Where (k => k.StartsWith ("resources/values/")).ToList ())
				foreach (var e in Xml (values).Root.Elements ()) {
					if (e.Name.LocalName == "string")
						strings [(string) e.Attribute ("name")] = e.Value.Replace ("\\'", "'").Replace ("\\n", "\n");
					else if (e.Name.LocalName == "color")
						colors [(string) e.Attribute ("name")] = e.Value.Trim ();
					else if (e.Name.LocalName == "dimen")
						dimens [(string) e.Attribute ("name")] = float.Parse (new string (e.Value.Trim ().TakeWhile (c => char.IsDigit (c) || c == '.' || c == '-').ToArray ()), System.Globalization.CultureInfo.InvariantCulture);
					else if (e.Name.LocalName.EndsWith ("array"))
						arrays [(string) e.Attribute ("name")] = e.Elements ().Select (i => Text (i.Value)).ToArray ();
				}
			var manifest = files.ContainsKey ("androidmanifest.xml") ? Xml ("androidmanifest.xml").Root : new XElement ("manifest");
			PackageName = (string) manifest.Attribute ("package") ?? app.GetName ().Name.ToLowerInvariant ();
			VersionName = (string) manifest.Attribute (AndroidNs + "versionName") ?? "1.0";
			VersionCode = (int?) manifest.Attribute (AndroidNs + "versionCode") ?? 1;
			Label = Text ((string) manifest.Element ("application")?.Attribute (AndroidNs + "label")) ?? PackageName;
		}

		public Assembly Assembly { get; }
		public string PackageName { get; }
		public string VersionName { get; }
		public int VersionCode { get; }
		public string Label { get; }

		// The id of R.kind.name; fails loudly when the Resource class lacks it.
		public int Id (string kind, string name) =>
			ids.TryGetValue ((kind.ToLowerInvariant (), name), out var id) ? id
			: kind == "id" && name == "list" ? Android.Resource.Id.List
			: throw new InvalidOperationException ($"Resource.{kind}.{name} is not in the app's Resource class");

		public bool TryId (string kind, string name, out int id) => ids.TryGetValue ((kind.ToLowerInvariant (), name), out id);

		public string Name (int id) => names.TryGetValue (id, out var n) ? n.name : id == Android.Resource.Id.List ? "list" : null;

		public (string kind, string name) Entry (int id) =>
			names.TryGetValue (id, out var n) ? n : throw new InvalidOperationException ($"Resource id 0x{id:x} is not in the app's Resource class");

		// Resources/<folder>/<name>.xml of the resource with this id (layout, menu, xml...).
		public XDocument Xml (int id)
		{
			var (kind, name) = Entry (id);
			return Xml ($"resources/{kind}/{name.ToLowerInvariant ()}.xml");
		}

		XDocument Xml (string path)
		{
			if (!files.TryGetValue (path.ToLowerInvariant (), out var resourceName))
				throw new FileNotFoundException ("The app has no " + path);
			using var stream = Assembly.GetManifestResourceStream (resourceName);
			return XDocument.Load (stream);
		}

		public string GetString (string name) =>
			strings.TryGetValue (name, out var s) ? s : throw new InvalidOperationException ($"@string/{name} is not in the app's Resources/values");

		public string GetString (int id) => GetString (Entry (id).name);

		// A dimension in dp (or sp).
		public float GetDimension (int id)
		{
			var name = Entry (id).name;
			return dimens.TryGetValue (name, out var d) ? d : throw new InvalidOperationException ($"@dimen/{name} is not in the app's Resources/values");
		}

		// Resources/raw/<name>.* of a raw resource.
		public Stream OpenRaw (int id)
		{
			var name = Entry (id).name.ToLowerInvariant ();
			var key = files.Keys.FirstOrDefault (k => k.StartsWith ("resources/raw/") && Path.GetFileNameWithoutExtension (k) == name)
				?? throw new FileNotFoundException ("The app has no raw resource " + name);
			return Assembly.GetManifestResourceStream (files [key]);
		}

		public string [] GetStringArray (int id)
		{
			var name = Entry (id).name;
			return arrays.TryGetValue (name, out var a) ? a : throw new InvalidOperationException ($"@array/{name} is not in the app's Resources/values");
		}

		public Android.Graphics.Color GetColor (int id)
		{
			var name = Entry (id).name;
			return colors.TryGetValue (name, out var c) ? Android.Graphics.Color.ParseColor (c) : throw new InvalidOperationException ($"@color/{name} is not in the app's Resources/values");
		}

		// A layout attribute's text: "@string/name" is looked up, anything else is literal.
		public string Text (string value) => value != null && value.StartsWith ("@string/") ? GetString (value.Substring (8)) : value;

		// "@+id/name" / "@id/name" / "@layout/name" ... → the id.
		public int Ref (string value)
		{
			var slash = value.IndexOf ('/');
			var kind = value.Substring (1, slash - 1).TrimStart ('+');
			if (kind == "android:id")
				return value.EndsWith ("/home") ? Android.Resource.Id.Home : value.EndsWith ("/list") ? Android.Resource.Id.List : 0;
			return Id (kind, value.Substring (slash + 1));
		}
	}
}
