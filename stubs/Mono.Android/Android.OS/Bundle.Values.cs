// Part of the stand-in for Android.OS.Bundle: the other value kinds.
namespace Android.OS
{
	public sealed partial class Bundle
	{
		public void PutLong (string key, long value) => values [key] = value;
		public void PutDouble (string key, double value) => values [key] = value;
		public void PutParcelable (string key, IParcelable value) => values [key] = value;
		public long GetLong (string key, long defaultValue = 0) => values.TryGetValue (key, out var v) && v is long l ? l : defaultValue;
		public double GetDouble (string key, double defaultValue = 0) => values.TryGetValue (key, out var v) && v is double d ? d : defaultValue;
		public Java.Lang.Object GetParcelable (string key) => values.TryGetValue (key, out var v) ? v as Java.Lang.Object : null;
		public Java.Lang.Object GetParcelable (string key, Java.Lang.Class clazz) => GetParcelable (key);
		public bool ContainsKey (string key) => values.ContainsKey (key);
	}
}
