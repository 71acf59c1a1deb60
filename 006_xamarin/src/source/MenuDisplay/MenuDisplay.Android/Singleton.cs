/*
 * Lazily created shared holder for the Calibri typeface loaded from the app's assets, plus a
 * static logger slot. The volatile field and the lock in Instance give double-checked creation of
 * a single instance.
 */
using System;

namespace QuavaRel.DiagnosticApp.Android
{
    public sealed class Singleton
    {
        private static volatile Singleton instance;
        private static readonly Object syncRoot;

        /// <summary>
        /// Loaded once, when the instance is created, so every caller shares one Typeface object.
        /// </summary>
        public global::Android.Graphics.Typeface Calibri = global::Android.Graphics.Typeface.CreateFromAsset(AppContext.GetApplicationContext.Assets, "fonts/calibri.otf");

        static Singleton()
        {
            syncRoot = new Object();
        }

        private Singleton()
        {
        }

        public static Singleton Instance
        {
            get
            {
                if (instance == null)
                {
                    lock (syncRoot)
                    {
                        if (instance == null)
                            instance = new Singleton();
                    }
                }

                return instance;
            }
        }

        public static IAndroidLoger Loger { get; set; }
    }
}
