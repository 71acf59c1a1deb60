// Stand-in for the HC24 herd portal: `HC24Server [port]` serves its web API on http://127.0.0.1:port/api/.
using System;

namespace HC24Server
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            var port = args.Length > 0 ? int.Parse(args[0]) : 5024;
            Console.WriteLine($"HC24 portal on http://127.0.0.1:{port}/api/");
            PortalHost.Create(port).Run();
        }
    }
}
