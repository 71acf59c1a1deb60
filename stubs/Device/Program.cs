// `Device APP [--server URL] [--data DIR] [--reset]`: starts APP (a known name such as hc24, or the path of an app
// assembly) and reads commands from standard input, printing the screen after each (see README).
using System;
using System.IO;

namespace Device
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            if (args.Length == 0)
            {
                Console.Error.WriteLine("usage: Device APP [--server URL] [--data DIR] [--reset]   (APP: " + string.Join(", ", Apps.Known.Keys) + ", or an app assembly path)");
                return 2;
            }
            string server = null, data = null;
            var reset = false;
            for (var i = 1; i < args.Length; i++)
            {
                if (args[i] == "--server") server = args[++i];
                else if (args[i] == "--data") data = args[++i];
                else if (args[i] == "--reset") reset = true;
            }
            // the phone in hand has the usual outside apps (store, browser, mail) that intents leaving the app resolve to
            Android.Content.PM.PackageManager.OutsideApps = true;
            using var phone = Phone.Start(args[0], server, data, reset);
            Console.Write(phone.Screen());
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                if (line.Trim() == "quit")
                    break;
                Console.WriteLine("> " + line);
                Console.Write(phone.Run(line));
            }
            return 0;
        }
    }
}
