/*
 * Computes a hashed device identifier once, from Android build and secure-settings values, and
 * keeps it in a static property that AndroidInterface hands on to shared code.
 */
using System;
using QuavaRel.DiagnosticApp.Core.Database;

namespace QuavaRel.DiagnosticApp.Android
{
    public class DeviceIdHolder
    {
        /// <summary>
        /// Stays null until Init runs, which AppContext.OnCreate does at startup.
        /// </summary>
        public static byte[] DeviceId { get; private set;}

        public static void Init()
        {
            string buildSerial = null;
            string deviceId = null;
            // Any exception from reading build values is swallowed, so the serial stays null and
            // Init still goes on.
            try
            {
                buildSerial = global::Android.OS.Build.Serial;
                var abi = global::Android.OS.Build.CpuAbi;
            }
            catch (Exception)
            {
            }
            // Relies on the static application context that AppContext sets in its constructor, so
            // Init must not run before that.
            deviceId = global::Android.Provider.Settings.Secure.GetString(AppContext.GetApplicationContext.ContentResolver, global::Android.Provider.Settings.Secure.AndroidId);
            string macAddress = null;
            try
            {
                var wifiManager = (global::Android.Net.Wifi.WifiManager)AppContext.GetApplicationContext.GetSystemService(global::Android.Content.Context.WifiService);
                macAddress = wifiManager.ConnectionInfo.MacAddress;
            }
            catch (Exception)
            {
            }

            DeviceId = ObfuscatorUtils.GetHash(buildSerial ?? string.Empty + deviceId);
        }
    }
}
