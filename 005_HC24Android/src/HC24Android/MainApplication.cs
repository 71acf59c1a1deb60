using System;
using Android.App;
using Android.Runtime;
using GALSAZA.Core;
using MvvmCross.Platforms.Android.Views;

namespace HC24Android
{
    [Application(Label = "GALSAZA", Icon = "@drawable/SCRLogoDrawer")]
    public class MainApplication : MvxAndroidApplication<Setup, App>
    {
        public MainApplication(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }
    }
}
