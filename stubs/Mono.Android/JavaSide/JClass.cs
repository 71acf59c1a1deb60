// Part of the fake JNI (see Vm.cs): the Java side of a java.lang.Class object (FindClass/GetObjectClass), one per name.
using System.Collections.Generic;

namespace JavaSide
{
	public sealed class JClass
	{
		internal static readonly Dictionary<string, JClass> All = new Dictionary<string, JClass> ();

		internal JClass (string name)
		{
			Name = name;
		}

		public string Name { get; }

		public string getName () => Name.Replace ('/', '.');

		public override string ToString () => "class " + getName ();
	}
}
