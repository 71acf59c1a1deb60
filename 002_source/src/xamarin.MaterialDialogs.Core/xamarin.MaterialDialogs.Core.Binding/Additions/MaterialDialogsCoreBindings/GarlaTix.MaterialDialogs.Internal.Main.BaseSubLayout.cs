/*
 * Binds an abstract Java ViewGroup subclass so C# code can read and set its dialog and divider
 * state. Each member forwards to the Java method of the same name through the static _members
 * table, and the Java object holds all the state. Because the class is abstract and only has the
 * protected handle constructor, instances wrap existing Java objects, with BaseSubLayoutInvoker as
 * the concrete wrapper.
 */
using System;
using System.Runtime.CompilerServices;
using Android.Graphics;
using Android.Runtime;
using Java.Interop;

namespace GarlaTix.MaterialDialogs.Internal.Main
{
	[global::Android.Runtime.Register ("com/garlatix/materialdialogs/internal/main/BaseSubLayout", DoNotGenerateAcw=true)]
	public abstract unsafe class BaseSubLayout : global::Android.Views.ViewGroup
	{
		/// <summary>
		/// Maps the Java class name to this managed type; method lookups for every member below go
		/// through it.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/garlatix/materialdialogs/internal/main/BaseSubLayout", typeof (BaseSubLayout));

		internal static IntPtr class_ref {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		public override JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Wraps an existing Java object; transfer says whether the peer takes over the given
		/// reference.
		/// </summary>
		protected BaseSubLayout (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		/// <summary>
		/// The getter wraps the returned local reference, and a Java null comes back as a null
		/// dialog; the setter passes a null value as Java null.
		/// </summary>
		public MaterialDialog Dialog {
			[Register ("getDialog", "()Lcom/garlatix/materialdialogs/MaterialDialog;", "")]
			get { return Java.Lang.Object.GetObject<MaterialDialog> (_members.InstanceMethods.InvokeNonvirtualObjectMethod ("getDialog.()Lcom/garlatix/materialdialogs/MaterialDialog;", this, null).Handle, JniHandleOwnership.TransferLocalRef); }
			[Register ("setDialog", "(Lcom/garlatix/materialdialogs/MaterialDialog;)V", "")]
			set {
				JniArgumentValue* __a = stackalloc JniArgumentValue [1];
				__a [0] = new JniArgumentValue ((value == null) ? IntPtr.Zero : ((Java.Lang.Object) value).Handle);
				_members.InstanceMethods.InvokeNonvirtualVoidMethod ("setDialog.(Lcom/garlatix/materialdialogs/MaterialDialog;)V", this, __a);
			}
		}

		/// <summary>
		/// Only a getter is bound, so this value is read-only from C# and is the Java int as
		/// returned.
		/// </summary>
		protected int DividerHeight {
			[Register ("getDividerHeight", "()I", "")]
			get { return _members.InstanceMethods.InvokeNonvirtualInt32Method ("getDividerHeight.()I", this, null); }
		}
		/// <summary>
		/// Bound as a method rather than a property; each call wraps the local reference Java
		/// returns as a Paint.
		/// </summary>
		[Register ("dividerPaint", "()Landroid/graphics/Paint;", "")]
		protected Paint DividerPaint()
		{
			return Java.Lang.Object.GetObject<Paint> (_members.InstanceMethods.InvokeNonvirtualObjectMethod ("dividerPaint.()Landroid/graphics/Paint;", this, null).Handle, JniHandleOwnership.TransferLocalRef);
		}

		/// <summary>
		/// The flag goes to and from Java as a JNI boolean, with no managed copy.
		/// </summary>
		public bool DrawDivider {
			[Register ("getDrawDivider", "()Z", "")]
			get { return _members.InstanceMethods.InvokeNonvirtualBooleanMethod ("getDrawDivider.()Z", this, null); }
			[Register ("setDrawDivider", "(Z)V", "")]
			set {
				JniArgumentValue* __a = stackalloc JniArgumentValue [1];
				__a [0] = new JniArgumentValue (value);
				_members.InstanceMethods.InvokeNonvirtualVoidMethod ("setDrawDivider.(Z)V", this, __a);
			}
		}
	}
}
