using System;
using Android.Runtime;
using Java.Interop;

namespace GarlaTix.MaterialDialogs.Color {
	// Metadata.xml XPath class reference: path="/api/package[@name='com.garlatix.materialdialogs.color']/class[@name='ColorPalette']"
	[global::Android.Runtime.Register ("com/garlatix/materialdialogs/color/ColorPalette", DoNotGenerateAcw=true)]
	public sealed class ColorPalette : global::Java.Lang.Object {
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/garlatix/materialdialogs/color/ColorPalette", typeof (ColorPalette));
		internal static new IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		internal ColorPalette (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.garlatix.materialdialogs.color']/class[@name='ColorPalette']/field[@name='INSTANCE']"
		[Register ("INSTANCE")]
		public static global::GarlaTix.MaterialDialogs.Color.ColorPalette Instance {
			get {
				const string __id = "INSTANCE.Lcom/garlatix/materialdialogs/color/ColorPalette;";
				var __v = _members.StaticFields.GetObjectValue (__id);
				return global::Java.Lang.Object.GetObject<global::GarlaTix.MaterialDialogs.Color.ColorPalette> (__v.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.garlatix.materialdialogs.color']/class[@name='ColorPalette']/method[@name='getPrimary' and count(parameter)=0]"
		[Register ("getPrimary", "()[I", "")]
		public unsafe int[] GetPrimary ()
		{
			const string __id = "getPrimary.()[I";
			var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, null);
			return (int[]) JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (int));
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.garlatix.materialdialogs.color']/class[@name='ColorPalette']/method[@name='getPrimarySub' and count(parameter)=0]"
		[Register ("getPrimarySub", "()[[I", "")]
		public unsafe int[][] GetPrimarySub ()
		{
			const string __id = "getPrimarySub.()[[I";
			var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, null);
			return (int[][]) JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (int[]));
		}
	}
}
