/*
 * Implements ICommonInterface for Android, so platform-neutral code can reach the device ID,
 * main-thread dispatch, a CPU-based power tier, localized strings, bundled asset text and a
 * logger. Most members read AppContext's static application context, so an instance only works
 * once that context is set. AppContext.OnCreate creates the instance and passes it to
 * CommonSingleton.Init.
 */
using System;
using Android.OS;
using QuavaRel.DiagnosticApp.Core.Interface;
using QuavaRel.DiagnosticApp.CoreShared;
using QuavaRel.MenuProtocol;

namespace QuavaRel.DiagnosticApp.Android
{
    public class AndroidInterface : ICommonInterface
    {
        public byte[] DeviceId => DeviceIdHolder.DeviceId;
        
        public void InvokeOnMainThread(Action action)
        {
            // A Handler bound to the main looper queues the action, so it runs later on the UI
            // thread, not inside this call.
            using (global::Android.OS.Handler h = new global::Android.OS.Handler(global::Android.OS.Looper.MainLooper))
            {
                h.Post(action);
            }
        }
        
        public int MaxChartsOnPage => 5;

        /// <summary>
        /// Maps processor count to a tier from 0 to 4: for example 1 core gives 0, 2 give 1, 3 or 4
        /// give 2, 6 give 3, and 12 give 4.
        /// </summary>
        public int GetDevicePowerIndex 
        { 
            get
            {
                var procCnt = Java.Lang.Runtime.GetRuntime().AvailableProcessors();
                if(procCnt <= 1)
                    return 0;
                if(procCnt <= 2)
                    return 1;
                if(procCnt <= 4)
                    return 2;
                if(procCnt <= 8)
                    return 3;
                return 4;
            }
        }

        public IApplerLoger MenuLoger => _menuLoger;

        /// <summary>
        /// Looks up a string resource named "Common" plus the id, so id "Save" finds CommonSave. A
        /// missing resource, or a null string, gives an empty string instead of an error.
        /// </summary>
        public string Translate(string id)
        {
            string resname = "Common" + id;
            int resId = AppContext.GetApplicationContext.Resources.GetIdentifier(resname, "string", AppContext.GetApplicationContext.PackageName);
            if (resId == 0)
                return string.Empty;
            return AppContext.GetApplicationContext.Resources.GetString(resId) ?? string.Empty;
        }

        /// <summary>
        /// Opens an asset under OperationPanel/, so ("menu", "json") reads
        /// OperationPanel/menu.json. If the asset can't be opened, it returns an empty string.
        /// </summary>
        public string GetFile(string name, string extension)
        {
            System.IO.Stream stream = null;
            try
            {
                stream = AppContext.GetApplicationContext.Assets.Open("OperationPanel/" + name + "." + extension);
            }
            catch (Exception)
            {
                return "";
            }
            System.IO.TextReader reader = new System.IO.StreamReader(stream);
            var ret = reader.ReadToEnd();
            return ret;
        }
        public bool IsIos => false;

        private IApplerLoger _menuLoger = new MenuLoger();
    }
}
