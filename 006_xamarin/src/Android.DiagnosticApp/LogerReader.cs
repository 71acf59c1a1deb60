/*
 * Reads the app's private log file, which has a fixed name, into one string using the Android
 * context passed in, and turns a missing file into a plain exception.
 */
using System;
using System.IO;
using Android.Content;

namespace QuavaRel.MenuDisplay.Android
{
    internal class LogerReader
    {
        private readonly Context _context;

        public LogerReader(Context context)
        {
            _context = context;
        }

        public string ReadLogs()
        {
            try
            {
                using (var sr = new StreamReader(_context.OpenFileInput("CaldazaLog.txt")))
                {
                    return sr.ReadToEnd();
                }
            }
            catch (Java.IO.FileNotFoundException)
            {
                // Callers get a generic Exception, not the Java FileNotFoundException, so they
                // cannot tell this case apart by exception type.
                throw new Exception("File not found");
            }
        }
    }
}
