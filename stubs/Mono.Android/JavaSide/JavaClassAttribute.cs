// Part of the fake JNI (see Vm.cs): marks a C# class or enum as the Java side of a Java class; further names are the
// Java superclasses and interfaces it is an instance of.
using System;

namespace JavaSide
{
	[AttributeUsage (AttributeTargets.Class | AttributeTargets.Enum)]
	public sealed class JavaClassAttribute : Attribute
	{
		public JavaClassAttribute (params string [] names)
		{
			Names = names;
		}

		public string [] Names { get; }
	}
}
