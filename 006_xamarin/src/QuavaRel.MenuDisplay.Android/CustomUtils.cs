/*
 * Hides the soft keyboard for the window identified by the given token, using the input method
 * service from the application context.
 */
using System;

using Android.App;
using Android.Content;
using Android.OS;
using Android.Provider;
using Android.Runtime;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;

namespace QuavaRel.DiagnosticApp.Android
{
	public static class CustomUtils
	{
		public static void HideKeyboard(IBinder windowToken)
		{
			var manager = (InputMethodManager)AppContext.GetApplicationContext.GetSystemService(Context.InputMethodService);
			manager.HideSoftInputFromWindow(windowToken, HideSoftInputFlags.None);
		}
	}
}
