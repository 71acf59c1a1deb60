// Stand-in for Android.Runtime.JNIEnv (old binding style): every call goes to the fake JNI (JavaSide.Vm). Class
// handles are java.lang.Class objects; method and field ids are handles of the interned text "name.(sig)".
using System;
using System.Linq;
using JavaSide;

namespace Android.Runtime
{
	public static partial class JNIEnv
	{
		public static IntPtr FindClass (string classname) => Vm.ToHandle (Vm.Class (classname));

		public static IntPtr FindClass (string classname, ref IntPtr cachedJniClassHandle)
		{
			if (cachedJniClassHandle == IntPtr.Zero)
				cachedJniClassHandle = FindClass (classname);
			return cachedJniClassHandle;
		}

		public static IntPtr GetMethodID (IntPtr kls, string name, string signature) => Vm.ToHandle (name + "." + signature);
		public static IntPtr GetStaticMethodID (IntPtr kls, string name, string signature) => Vm.ToHandle (name + "." + signature);
		public static IntPtr GetFieldID (IntPtr kls, string name, string signature) => Vm.ToHandle (name + "." + signature);

		static string ClassOf (IntPtr kls) => ((JClass) Vm.FromHandle (kls)).Name;

		static unsafe object Call (string cls, IntPtr obj, IntPtr id, JValue* args)
		{
			var member = (string) Vm.FromHandle (id);
			int dot = member.IndexOf ('.');
			var sig = member.Substring (dot + 1);
			return Vm.Call (cls, Vm.FromHandle (obj), member.Substring (0, dot), sig, Vm.ReadArgs (sig, (long*) args));
		}

		public static unsafe IntPtr CallObjectMethod (IntPtr jobject, IntPtr jmethod) => Vm.ToHandle (Call (null, jobject, jmethod, null));
		public static unsafe IntPtr CallObjectMethod (IntPtr jobject, IntPtr jmethod, JValue* parms) => Vm.ToHandle (Call (null, jobject, jmethod, parms));
		public static unsafe void CallVoidMethod (IntPtr jobject, IntPtr jmethod) => Call (null, jobject, jmethod, null);
		public static unsafe void CallVoidMethod (IntPtr jobject, IntPtr jmethod, JValue* parms) => Call (null, jobject, jmethod, parms);
		public static unsafe bool CallBooleanMethod (IntPtr jobject, IntPtr jmethod) => (bool) Call (null, jobject, jmethod, null);
		public static unsafe bool CallBooleanMethod (IntPtr jobject, IntPtr jmethod, JValue* parms) => (bool) Call (null, jobject, jmethod, parms);
		public static unsafe int CallIntMethod (IntPtr jobject, IntPtr jmethod, JValue* parms) => Convert.ToInt32 (Call (null, jobject, jmethod, parms));
		public static unsafe IntPtr CallNonvirtualObjectMethod (IntPtr jobject, IntPtr jclass, IntPtr jmethod) => Vm.ToHandle (Call (null, jobject, jmethod, null));
		public static unsafe IntPtr CallNonvirtualObjectMethod (IntPtr jobject, IntPtr jclass, IntPtr jmethod, JValue* parms) => Vm.ToHandle (Call (null, jobject, jmethod, parms));
		public static unsafe void CallNonvirtualVoidMethod (IntPtr jobject, IntPtr jclass, IntPtr jmethod) => Call (null, jobject, jmethod, null);
		public static unsafe void CallNonvirtualVoidMethod (IntPtr jobject, IntPtr jclass, IntPtr jmethod, JValue* parms) => Call (null, jobject, jmethod, parms);
		public static unsafe bool CallNonvirtualBooleanMethod (IntPtr jobject, IntPtr jclass, IntPtr jmethod) => (bool) Call (null, jobject, jmethod, null);
		public static unsafe bool CallNonvirtualBooleanMethod (IntPtr jobject, IntPtr jclass, IntPtr jmethod, JValue* parms) => (bool) Call (null, jobject, jmethod, parms);
		public static unsafe IntPtr CallStaticObjectMethod (IntPtr jclass, IntPtr jmethod) => Vm.ToHandle (Call (ClassOf (jclass), IntPtr.Zero, jmethod, null));

		static string FieldName (IntPtr jfieldID) => ((string) Vm.FromHandle (jfieldID)).Split ('.') [0];
		public static IntPtr GetObjectField (IntPtr jobject, IntPtr jfieldID) => Vm.ToHandle (Vm.GetField (Vm.FromHandle (jobject), FieldName (jfieldID)));
		public static float GetFloatField (IntPtr jobject, IntPtr jfieldID) => Convert.ToSingle (Vm.GetField (Vm.FromHandle (jobject), FieldName (jfieldID)));
		public static void SetField (IntPtr jobject, IntPtr jfieldID, IntPtr val) => Vm.SetField (Vm.FromHandle (jobject), FieldName (jfieldID), Vm.FromHandle (val));
		public static void SetField (IntPtr jobject, IntPtr jfieldID, float val) => Vm.SetField (Vm.FromHandle (jobject), FieldName (jfieldID), val);

		static string JniName (Type type)
		{
			for (var t = type; t != null; t = t.BaseType)
				if (t.GetCustomAttributes (typeof (RegisterAttribute), false).FirstOrDefault () is RegisterAttribute r)
					return r.Name;
			return "java/lang/Object";
		}

		public static unsafe IntPtr StartCreateInstance (Type type, string jniCtorSignature, JValue* constructorParameters) =>
			StartCreateInstance (JniName (type), jniCtorSignature, constructorParameters);
		public static unsafe IntPtr StartCreateInstance (Type type, string jniCtorSignature) => StartCreateInstance (type, jniCtorSignature, null);
		public static unsafe IntPtr StartCreateInstance (string jniClassName, string jniCtorSignature, JValue* constructorParameters) =>
			Vm.ToHandle (Vm.New (jniClassName, Vm.ReadArgs (jniCtorSignature, (long*) constructorParameters)));
		public static unsafe IntPtr StartCreateInstance (string jniClassName, string jniCtorSignature) => StartCreateInstance (jniClassName, jniCtorSignature, null);
		public static unsafe IntPtr StartCreateInstance (IntPtr jniClass, IntPtr constructorId, JValue* constructorParameters) =>
			StartCreateInstance (ClassOf (jniClass), ((string) Vm.FromHandle (constructorId)).Substring (7), constructorParameters);
		public static unsafe IntPtr StartCreateInstance (IntPtr jniClass, IntPtr constructorId) => StartCreateInstance (jniClass, constructorId, null);

		public static unsafe void FinishCreateInstance (IntPtr instance, string jniCtorSignature, JValue* constructorParameters) { }
		public static void FinishCreateInstance (IntPtr instance, string jniCtorSignature) { }
		public static unsafe void FinishCreateInstance (IntPtr instance, IntPtr jniClass, IntPtr constructorId, JValue* constructorParameters) { }
		public static void FinishCreateInstance (IntPtr instance, IntPtr jniClass, IntPtr constructorId) { }

		public static IntPtr NewString (string text) => Vm.ToHandle (text);
		public static string GetString (IntPtr value, JniHandleOwnership transfer) => (string) Vm.FromHandle (value);
		public static IntPtr ToLocalJniHandle (IJavaObject value) => value == null ? IntPtr.Zero : value.Handle;
		public static void DeleteLocalRef (IntPtr jobject) { }
		public static IntPtr NewGlobalRef (IntPtr jobject) => jobject;
		public static void DeleteGlobalRef (IntPtr jobject) { }
		public static IntPtr GetObjectClass (IntPtr jobject) => FindClass (Vm.ClassName (Vm.FromHandle (jobject)));
		public static bool IsInstanceOf (IntPtr obj, IntPtr clazz) => Vm.IsInstanceOf (Vm.FromHandle (obj), ClassOf (clazz));
		public static string GetClassNameFromInstance (IntPtr jobject) => Vm.ClassName (Vm.FromHandle (jobject)).Replace ('/', '.');

		public static IntPtr NewArray (int [] array) => array == null ? IntPtr.Zero : Vm.ToHandle ((int []) array.Clone ());
		public static IntPtr NewArray<T> (T [] array) => array == null ? IntPtr.Zero : Vm.ToHandle (array.Select (v => Vm.ToJava (v)).ToArray ());

		public static void CopyArray (IntPtr src, int [] dest) => Array.Copy ((int []) Vm.FromHandle (src), dest, dest.Length);
		public static void CopyArray<T> (IntPtr src, T [] dest)
		{
			var a = (Array) Vm.FromHandle (src);
			for (int i = 0; i < dest.Length; i++)
				dest [i] = (T) Vm.ToManaged (a.GetValue (i), typeof (T));
		}

		public static Array GetArray (IntPtr array_ptr, JniHandleOwnership transfer, Type element_type)
		{
			if (array_ptr == IntPtr.Zero)
				return null;
			var a = (Array) Vm.FromHandle (array_ptr);
			var r = Array.CreateInstance (element_type, a.Length);
			for (int i = 0; i < a.Length; i++)
				r.SetValue (Vm.ToManaged (a.GetValue (i), element_type), i);
			return r;
		}
	}
}
