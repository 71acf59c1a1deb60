/*
 * Exposes a Java FrameLayout subclass to C# as a managed peer. Every member packs its arguments
 * into a stack-allocated JniArgumentValue array, calls the Java method through the shared _members
 * table by its name-and-signature key, and wraps any returned reference with GetObject. The class
 * keeps no per-instance managed state; the Java object behind Handle holds it all, so every getter
 * reads through to Java. Callers build it with the context constructor, fill it with
 * AddCustomView, AddRecyclerView or SetMessage, and adjust it with the padding methods. Calls that
 * pass managed wrappers end with GC.KeepAlive on those wrappers.
 */
using System;
using Android.Graphics;
using Android.Runtime;
using GarlaTix.MaterialDialogs.Internal.List;
using GarlaTix.MaterialDialogs.Internal.Main;
using Java.Lang;
using System.Runtime.CompilerServices;
using Kotlin.Jvm.Functions;
using AndroidX.RecyclerView.Widget;
using Android.Content;
using Android.Util;

namespace GarlaTix.MaterialDialogs.Internal.Message
{
    [Register("com/garlatix/materialdialogs/internal/message/DialogContentLayout", DoNotGenerateAcw = true)]
    public sealed unsafe class DialogContentLayout : global::Android.Widget.FrameLayout
    {
        /// <summary>
        /// One table per class ties the Java class name to this managed type and caches the Java
        /// method lookups made by the string keys below; every member of this class goes through
        /// it.
        /// </summary>
        static readonly global::Java.Interop.JniPeerMembers _members = new XAPeerMembers("com/garlatix/materialdialogs/internal/message/DialogContentLayout", typeof(DialogContentLayout));

        /// <summary>
        /// The JNI class reference comes from the shared table, so it is not looked up again on
        /// each use.
        /// </summary>
        internal static IntPtr class_ref
        {
            get { return _members.JniPeerType.PeerReference.Handle; }
        }

        public override global::Java.Interop.JniPeerMembers JniPeerMembers
        {
            get { return _members; }
        }

        /// <summary>
        /// Both threshold members report this binding's own Java class and managed type from
        /// _members, so base-class code works with this class's entries rather than FrameLayout's.
        /// </summary>
        protected override IntPtr ThresholdClass
        {
            get { return _members.JniPeerType.PeerReference.Handle; }
        }

        protected override global::System.Type ThresholdType
        {
            get { return _members.ManagedPeerType; }
        }

        /// <summary>
        /// Wraps a Java object that already exists; transfer tells the peer whether it takes over
        /// the given reference or leaves it to the caller.
        /// </summary>
        internal DialogContentLayout(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        /// <summary>
        /// The getter wraps the returned local reference with TransferLocalRef, so the wrapper owns
        /// it; a Java null comes back as a null View.
        /// </summary>
        public global::Android.Views.View CustomView
        {[Register("getCustomView", "()Landroid/view/View;", "")]
            get { return global::Java.Lang.Object.GetObject<global::Android.Views.View>(_members.InstanceMethods.InvokeNonvirtualObjectMethod("getCustomView.()Landroid/view/View;", this, null).Handle, JniHandleOwnership.TransferLocalRef); }
            [Register("setCustomView", "(Landroid/view/View;)V", "")]

            set
            {
                global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue[1];
                // A null value is passed as IntPtr.Zero, which Java receives as null.
                __args[0] = new global::Java.Interop.JniArgumentValue((value == null) ? IntPtr.Zero : ((global::Java.Lang.Object)value).Handle);
                _members.InstanceMethods.InvokeNonvirtualVoidMethod("setCustomView.(Landroid/view/View;)V", this, __args);
                // Keeps value reachable until the Java call returns, so a collection cannot
                // release its handle while Java is still using it.
                GC.KeepAlive(value);
            }
        }

        /// <summary>
        /// Same read-through pattern as CustomView, typed to DialogRecyclerView; setting null
        /// passes Java null.
        /// </summary>
        public DialogRecyclerView RecyclerView
        {
            [Register("getRecyclerView", "()Lcom/garlatix/materialdialogs/internal/list/DialogRecyclerView;", "")]
            get { return global::Java.Lang.Object.GetObject<global::GarlaTix.MaterialDialogs.Internal.List.DialogRecyclerView>(_members.InstanceMethods.InvokeNonvirtualObjectMethod("getRecyclerView.()Lcom/garlatix/materialdialogs/internal/list/DialogRecyclerView;", this, null).Handle, JniHandleOwnership.TransferLocalRef); }
            [Register("setRecyclerView", "(Lcom/garlatix/materialdialogs/internal/list/DialogRecyclerView;)V", "")]
            set
            {
                global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue[1];
                __args[0] = new global::Java.Interop.JniArgumentValue((value == null) ? IntPtr.Zero : ((global::Java.Lang.Object)value).Handle);
                _members.InstanceMethods.InvokeNonvirtualVoidMethod("setRecyclerView.(Lcom/garlatix/materialdialogs/internal/list/DialogRecyclerView;)V", this, __args);
                GC.KeepAlive(value);
            }
        }

        /// <summary>
        /// Same read-through pattern, typed to DialogScrollView.
        /// </summary>
        public DialogScrollView ScrollView
        {
            [Register("getScrollView", "()Lcom/garlatix/materialdialogs/internal/main/DialogScrollView;", "")]
            get { return global::Java.Lang.Object.GetObject<global::GarlaTix.MaterialDialogs.Internal.Main.DialogScrollView>(_members.InstanceMethods.InvokeNonvirtualObjectMethod("getScrollView.()Lcom/garlatix/materialdialogs/internal/main/DialogScrollView;", this, null).Handle, JniHandleOwnership.TransferLocalRef); }
            [Register("setScrollView", "(Lcom/garlatix/materialdialogs/internal/main/DialogScrollView;)V", "")]
            set
            {
                global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue[1];
                __args[0] = new global::Java.Interop.JniArgumentValue((value == null) ? IntPtr.Zero : ((global::Java.Lang.Object)value).Handle);
                _members.InstanceMethods.InvokeNonvirtualVoidMethod("setScrollView.(Lcom/garlatix/materialdialogs/internal/main/DialogScrollView;)V", this, __args);
                GC.KeepAlive(value);
            }
        }

        /// <summary>
        /// Creates a new Java object for a context and an optional attribute set, the pair used
        /// when views are inflated.
        /// </summary>
        [Register(".ctor", "(Landroid/content/Context;Landroid/util/AttributeSet;)V", "")]
        public DialogContentLayout(global::Android.Content.Context context, global::Android.Util.IAttributeSet attrs) : base((global::System.IntPtr)0, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)
        {
            // When the runtime is wrapping a Java-created instance the handle is already set, so
            // no second Java object is created.
            if (Handle != global::System.IntPtr.Zero)
                return;

            global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue[2];
            __args[0] = new global::Java.Interop.JniArgumentValue((context == null) ? global::System.IntPtr.Zero : ((global::Java.Lang.Object)context).Handle);
            __args[1] = new global::Java.Interop.JniArgumentValue((attrs == null) ? global::System.IntPtr.Zero : ((global::Java.Lang.Object)attrs).Handle);
            // StartCreateInstance obtains the Java object and SetHandle binds it to this peer
            // before FinishCreateInstance completes construction, so the peer is registered while
            // the Java constructor runs.
            var __r = _members.InstanceMethods.StartCreateInstance("(Landroid/content/Context;Landroid/util/AttributeSet;)V", this.GetType(), __args);
            SetHandle(__r.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
            _members.InstanceMethods.FinishCreateInstance("(Landroid/content/Context;Landroid/util/AttributeSet;)V", this, __args);
            // Both arguments stay alive until construction has finished using their handles.
            GC.KeepAlive(context);
            GC.KeepAlive(attrs);
        }

        /// <summary>
        /// res is a boxed java.lang.Integer, so it can be null, and the three flags go as JNI
        /// booleans; the View returned is whatever Java's addCustomView returns, wrapped from its
        /// local reference.
        /// </summary>
        [Register("addCustomView", "(Ljava/lang/Integer;Landroid/view/View;ZZZ)Landroid/view/View;", "")]
        public global::Android.Views.View AddCustomView(global::Java.Lang.Integer res, global::Android.Views.View view, bool scrollable, bool noVerticalPadding, bool horizontalPadding)
        {
            global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue[5];
            __args[0] = new global::Java.Interop.JniArgumentValue((res == null) ? IntPtr.Zero : ((global::Java.Lang.Object)res).Handle);
            __args[1] = new global::Java.Interop.JniArgumentValue((view == null) ? IntPtr.Zero : ((global::Java.Lang.Object)view).Handle);
            __args[2] = new global::Java.Interop.JniArgumentValue(scrollable);
            __args[3] = new global::Java.Interop.JniArgumentValue(noVerticalPadding);
            __args[4] = new global::Java.Interop.JniArgumentValue(horizontalPadding);
            var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod("addCustomView.(Ljava/lang/Integer;Landroid/view/View;ZZZ)Landroid/view/View;", this, __args);
            global::Android.Views.View __retval = global::Java.Lang.Object.GetObject<global::Android.Views.View>(__rm.Handle, JniHandleOwnership.TransferLocalRef);
            GC.KeepAlive(res);
            GC.KeepAlive(view);
            return __retval;
        }

        [Register("addRecyclerView", "(Lcom/garlatix/materialdialogs/MaterialDialog;Landroidx/recyclerview/widget/RecyclerView$Adapter;Landroidx/recyclerview/widget/RecyclerView$LayoutManager;)V", "")]
        public void AddRecyclerView(global::GarlaTix.MaterialDialogs.MaterialDialog dialog, global::AndroidX.RecyclerView.Widget.RecyclerView.Adapter adapter, global::AndroidX.RecyclerView.Widget.RecyclerView.LayoutManager layoutManager)
        {
            // Each of the three wrappers becomes a handle, with null mapped to Java null, and all
            // three are kept alive after the call.
            global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue[3];
            __args[0] = new global::Java.Interop.JniArgumentValue((dialog == null) ? IntPtr.Zero : ((global::Java.Lang.Object)dialog).Handle);
            __args[1] = new global::Java.Interop.JniArgumentValue((adapter == null) ? IntPtr.Zero : ((global::Java.Lang.Object)adapter).Handle);
            __args[2] = new global::Java.Interop.JniArgumentValue((layoutManager == null) ? IntPtr.Zero : ((global::Java.Lang.Object)layoutManager).Handle);
            _members.InstanceMethods.InvokeNonvirtualVoidMethod("addRecyclerView.(Lcom/garlatix/materialdialogs/MaterialDialog;Landroidx/recyclerview/widget/RecyclerView$Adapter;Landroidx/recyclerview/widget/RecyclerView$LayoutManager;)V", this, __args);
            GC.KeepAlive(dialog);
            GC.KeepAlive(adapter);
            GC.KeepAlive(layoutManager);
        }

        [Register("haveMoreThanOneChild", "()Z", "")]
        public bool HaveMoreThanOneChild()
        {
            // No arguments are passed, so a null argument pointer is used and the Java boolean is
            // returned directly.
            return _members.InstanceMethods.InvokeNonvirtualBooleanMethod("haveMoreThanOneChild.()Z", this, null);
        }
		
		/// <summary>
		/// Two plain ints go by value, so unlike the methods that pass wrappers there is nothing to
		/// keep alive.
		/// </summary>
		[Register("modifyFirstAndLastPadding", "(II)V", "")]
        public void ModifyFirstAndLastPadding(int top, int bottom)
        {
            global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue[2];
            __args[0] = new global::Java.Interop.JniArgumentValue(top);
            __args[1] = new global::Java.Interop.JniArgumentValue(bottom);
            _members.InstanceMethods.InvokeNonvirtualVoidMethod("modifyFirstAndLastPadding.(II)V", this, __args);
        }

        /// <summary>
        /// Same by-value pattern as ModifyFirstAndLastPadding, calling the scroll-view variant.
        /// </summary>
        [Register("modifyScrollViewPadding", "(II)V", "")]
        public void ModifyScrollViewPadding(int top, int bottom)
        {
            global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue[2];
            __args[0] = new global::Java.Interop.JniArgumentValue(top);
            __args[1] = new global::Java.Interop.JniArgumentValue(bottom);
            _members.InstanceMethods.InvokeNonvirtualVoidMethod("modifyScrollViewPadding.(II)V", this, __args);
        }

		/// <summary>
		/// The message text needs its own local JNI reference, so the call runs in a try block
		/// whose finally frees that reference and keeps the other four wrappers alive.
		/// </summary>
		[Register("setMessage", "(Lcom/garlatix/materialdialogs/MaterialDialog;Ljava/lang/Integer;Ljava/lang/CharSequence;Landroid/graphics/Typeface;Lkotlin/jvm/functions/Function1;)V", "")]
		public void SetMessage(global::GarlaTix.MaterialDialogs.MaterialDialog dialog, global::Java.Lang.Integer res, global::Java.Lang.ICharSequence text, global::Android.Graphics.Typeface typeface, global::Kotlin.Jvm.Functions.IFunction1 applySettings)
		{
			// ToLocalJniHandle gives this method a local JNI reference it owns; it must be deleted
			// before returning.
			IntPtr native_text = global::Android.Runtime.CharSequence.ToLocalJniHandle (text);
			try {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [5];
				__args [0] = new global::Java.Interop.JniArgumentValue ((dialog == null) ? IntPtr.Zero : ((global::Java.Lang.Object) dialog).Handle);
				__args [1] = new global::Java.Interop.JniArgumentValue ((res == null) ? IntPtr.Zero : ((global::Java.Lang.Object) res).Handle);
				__args [2] = new global::Java.Interop.JniArgumentValue (native_text);
				__args [3] = new global::Java.Interop.JniArgumentValue ((typeface == null) ? IntPtr.Zero : ((global::Java.Lang.Object) typeface).Handle);
				__args [4] = new global::Java.Interop.JniArgumentValue ((applySettings == null) ? IntPtr.Zero : ((global::Java.Lang.Object) applySettings).Handle);
				_members.InstanceMethods.InvokeNonvirtualVoidMethod ("setMessage.(Lcom/garlatix/materialdialogs/MaterialDialog;Ljava/lang/Integer;Ljava/lang/CharSequence;Landroid/graphics/Typeface;Lkotlin/jvm/functions/Function1;)V", this, __args);
			} finally {
				// Deleting in finally releases the local reference even when the Java call throws.
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_text);
				GC.KeepAlive (dialog);
				GC.KeepAlive (res);
				GC.KeepAlive (text);
				GC.KeepAlive (typeface);
				GC.KeepAlive (applySettings);
			}
		}

		/// <summary>
		/// Lets callers pass a C# string: it is wrapped in a temporary Java.Lang.String, a null
		/// string stays null so Java receives a null message, and the temporary is disposed after
		/// the call.
		/// </summary>
		public void SetMessage (global::GarlaTix.MaterialDialogs.MaterialDialog dialog, global::Java.Lang.Integer res, string text, global::Android.Graphics.Typeface typeface, global::Kotlin.Jvm.Functions.IFunction1 applySettings)
		{
			var native_text = text == null ? null : new global::Java.Lang.String (text);
			SetMessage (dialog, res, native_text, typeface, applySettings);
			if (native_text != null)
				native_text.Dispose ();
		}
	}
}
