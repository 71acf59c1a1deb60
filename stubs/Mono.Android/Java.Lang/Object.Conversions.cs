// Part of the stand-in for Java.Lang.Object: a string converts to a java.lang.String object (as in Mono.Android).
namespace Java.Lang
{
	public partial class Object
	{
		public static implicit operator Object (string value) => value == null ? null : new String (value);
	}
}
