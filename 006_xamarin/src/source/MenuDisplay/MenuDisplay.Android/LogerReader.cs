/*
 * Reads back, as one string, the whole fatal-error log file that Loger writes to the given
 * context's private storage.
 */
using System.IO;
using Android.Content;
using Java.IO;

namespace QuavaRel.DiagnosticApp.Android {
    class LogerReader {
        private readonly Context _context;

        public LogerReader(Context context)
        {
            _context = context;
        }

        public string ReadLogs()
        {

            try
            {
                // Returns null instead of throwing when no log file exists yet.
                using (var sr = new StreamReader(_context.OpenFileInput("CaldazaLog.txt")))
                {
                    return sr.ReadToEnd();
                }
            }
            catch (Java.IO.FileNotFoundException)
            {
                return null;
            }
        }
    }
}
