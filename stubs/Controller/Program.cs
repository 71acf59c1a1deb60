// Stand-in for the controller: a console program serving the three protocols until Enter is pressed.
using System;

namespace Controller
{
    public static class Program
    {
        // Arguments: [menuPort] [actionPort] [ftpPort]; defaults 8080 8081 2121, 0 picks a free port.
        public static void Main(string[] args)
        {
            int menu = args.Length > 0 ? int.Parse(args[0]) : 8080;
            int action = args.Length > 1 ? int.Parse(args[1]) : 8081;
            int ftp = args.Length > 2 ? int.Parse(args[2]) : 2121;
            using (var controller = ControllerServer.Start(menu, action, ftp))
            {
                Console.WriteLine("Controller on 127.0.0.1: menu {0}, action {1}, ftp {2}. Users: {3}/{4}. Enter stops.",
                    controller.MenuPort, controller.ActionPort, controller.FtpPort, ControllerServer.User, ControllerServer.Password);
                Console.ReadLine();
            }
        }
    }
}
