/*
 * Appends fatal error text to a log file in the application's private storage, the same file
 * LogerReader reads back.
 */
using System;
using System.IO;
using Android.Content;
using Java.IO;

namespace QuavaRel.DiagnosticApp.Android {
    class Loger {
        static Loger()
        {
        }

        public static void WriteInfo(string str)
        {
        }

        public static void WriteError(string str)
        {
        }
        
        public static void WriteFatalError(string str)
        {
            // Append mode keeps earlier entries, and each entry is wrapped between separator
            // lines.
            using (var outputStreamWriter = new StreamWriter(AppContext.GetApplicationContext.OpenFileOutput("CaldazaLog.txt", FileCreationMode.Append)))
            {
                outputStreamWriter.Write("======Exception=======\n");
                if (outputStreamWriter == null)
                    return;

                outputStreamWriter.Write(str);
                outputStreamWriter.WriteLine();

                outputStreamWriter.Flush();
                outputStreamWriter.Write("=============\n");
            }
        }
    }
}
