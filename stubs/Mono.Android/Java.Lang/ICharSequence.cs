// Stand-in for Java.Lang.ICharSequence (java.lang.CharSequence).
using Android.Runtime;

namespace Java.Lang
{
	[Register ("java/lang/CharSequence", "", "Java.Lang.String")]
	public partial interface ICharSequence : IJavaObject
	{
		int Length ();

		char CharAt (int index);
	}
}
