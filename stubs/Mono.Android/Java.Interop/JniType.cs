// Stand-in for Java.Interop.JniType: a Java class, its PeerReference the handle of its class object.
namespace Java.Interop
{
	public sealed class JniType
	{
		public JniType (string name)
		{
			Name = name;
			PeerReference = new JniObjectReference (JavaSide.Vm.ToHandle (JavaSide.Vm.Class (name)));
		}

		public string Name { get; }

		public JniObjectReference PeerReference { get; }
	}
}
