// Stand-in for Java.Interop.JniPeerMembers: the members of one bound Java class. Each Invoke*/field access is
// dispatched by the fake JNI (JavaSide.Vm) by JNI class name, method name and signature ("name.(sig)ret").
using System;

namespace Java.Interop
{
	public class JniPeerMembers
	{
		public JniPeerMembers (string jniPeerTypeName, Type managedPeerType)
		{
			JniPeerTypeName = jniPeerTypeName;
			ManagedPeerType = managedPeerType;
			JniPeerType = new JniType (jniPeerTypeName);
			InstanceMethods = new JniInstanceMethods (this);
			StaticMethods = new JniStaticMethods (this);
			StaticFields = new JniStaticFields (this);
			InstanceFields = new JniInstanceFields ();
		}

		public string JniPeerTypeName { get; }
		public Type ManagedPeerType { get; }
		public JniType JniPeerType { get; }
		public JniInstanceMethods InstanceMethods { get; }
		public JniStaticMethods StaticMethods { get; }
		public JniStaticFields StaticFields { get; }
		public JniInstanceFields InstanceFields { get; }

		static object Call (string cls, IJavaPeerable self, string encodedMember, JniArgs args)
		{
			int dot = encodedMember.IndexOf ('.');
			string sig = encodedMember.Substring (dot + 1);
			object target = self == null ? null : JavaSide.Vm.FromHandle (((Java.Lang.Object) self).Handle);
			return JavaSide.Vm.Call (cls, target, encodedMember.Substring (0, dot), sig, JniArgs.Read (sig, args));
		}

		static JniObjectReference Ref (object javaValue) => new JniObjectReference (JavaSide.Vm.ToHandle (javaValue));

		public sealed class JniInstanceMethods
		{
			readonly JniPeerMembers members;

			internal JniInstanceMethods (JniPeerMembers members)
			{
				this.members = members;
			}

			public JniObjectReference InvokeVirtualObjectMethod (string encodedMember, IJavaPeerable self, JniArgs args) => Ref (Call (members.JniPeerTypeName, self, encodedMember, args));
			public JniObjectReference InvokeNonvirtualObjectMethod (string encodedMember, IJavaPeerable self, JniArgs args) => Ref (Call (members.JniPeerTypeName, self, encodedMember, args));
			public JniObjectReference InvokeAbstractObjectMethod (string encodedMember, IJavaPeerable self, JniArgs args) => Ref (Call (members.JniPeerTypeName, self, encodedMember, args));
			public bool InvokeVirtualBooleanMethod (string encodedMember, IJavaPeerable self, JniArgs args) => (bool) Call (members.JniPeerTypeName, self, encodedMember, args);
			public bool InvokeNonvirtualBooleanMethod (string encodedMember, IJavaPeerable self, JniArgs args) => (bool) Call (members.JniPeerTypeName, self, encodedMember, args);
			public int InvokeNonvirtualInt32Method (string encodedMember, IJavaPeerable self, JniArgs args) => Convert.ToInt32 (Call (members.JniPeerTypeName, self, encodedMember, args));
			public void InvokeNonvirtualVoidMethod (string encodedMember, IJavaPeerable self, JniArgs args) => Call (members.JniPeerTypeName, self, encodedMember, args);
			public void InvokeAbstractVoidMethod (string encodedMember, IJavaPeerable self, JniArgs args) => Call (members.JniPeerTypeName, self, encodedMember, args);
			public void InvokeVirtualVoidMethod (string encodedMember, IJavaPeerable self, JniArgs args) => Call (members.JniPeerTypeName, self, encodedMember, args);

			public JniObjectReference StartCreateInstance (string constructorSignature, Type declaringType, JniArgs args) =>
				Ref (JavaSide.Vm.New (members.JniPeerTypeName, JniArgs.Read (constructorSignature, args)));

			public void FinishCreateInstance (string constructorSignature, IJavaPeerable self, JniArgs args)
			{
			}
		}

		public sealed class JniStaticMethods
		{
			readonly JniPeerMembers members;

			internal JniStaticMethods (JniPeerMembers members)
			{
				this.members = members;
			}

			public JniObjectReference InvokeObjectMethod (string encodedMember, JniArgs args) => Ref (Call (members.JniPeerTypeName, null, encodedMember, args));
			public void InvokeVoidMethod (string encodedMember, JniArgs args) => Call (members.JniPeerTypeName, null, encodedMember, args);
			public bool InvokeBooleanMethod (string encodedMember, JniArgs args) => (bool) Call (members.JniPeerTypeName, null, encodedMember, args);
		}

		public sealed class JniStaticFields
		{
			readonly JniPeerMembers members;

			internal JniStaticFields (JniPeerMembers members)
			{
				this.members = members;
			}

			public JniObjectReference GetObjectValue (string encodedMember) =>
				Ref (JavaSide.Vm.GetStaticField (members.JniPeerTypeName, encodedMember.Substring (0, encodedMember.IndexOf ('.'))));
		}

		public sealed class JniInstanceFields
		{
			public JniObjectReference GetObjectValue (string encodedMember, IJavaPeerable self) =>
				Ref (JavaSide.Vm.GetField (JavaSide.Vm.FromHandle (((Java.Lang.Object) self).Handle), encodedMember.Substring (0, encodedMember.IndexOf ('.'))));

			public void SetValue (string encodedMember, IJavaPeerable self, JniObjectReference value) =>
				JavaSide.Vm.SetField (JavaSide.Vm.FromHandle (((Java.Lang.Object) self).Handle), encodedMember.Substring (0, encodedMember.IndexOf ('.')), JavaSide.Vm.FromHandle (value.Handle));
		}
	}
}
