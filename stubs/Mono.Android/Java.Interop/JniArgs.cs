// Part of the fake JNI: what JniPeerMembers' Invoke* methods take for `JniArgumentValue*`, so that generated methods
// not marked unsafe may pass null (as in the real generator's output for parameterless calls).
namespace Java.Interop
{
	public sealed unsafe class JniArgs
	{
		internal readonly long* Slots;

		JniArgs (JniArgumentValue* args)
		{
			Slots = (long*) args;
		}

		public static implicit operator JniArgs (JniArgumentValue* args) => args == null ? null : new JniArgs (args);

		internal static object [] Read (string sig, JniArgs args) => JavaSide.Vm.ReadArgs (sig, args == null ? null : args.Slots);
	}
}
