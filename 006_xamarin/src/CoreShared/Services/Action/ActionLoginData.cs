/*
 * Holds a login name, password, host address and port as mutable properties, all four set together
 * by the single constructor.
 */
using System;

namespace QuavaRel.DiagnosticApp.Core.Services.Action
{
    public class ActionLoginData
    {
        public ActionLoginData(string name, string pas, string ip, int port)
        {
            Name = name;
            Password = pas;
            IP = ip;
            Port = port;
        }
        public string Name { get; set; }
        public string Password { get; set; }
        public string IP { get; set; }
        public int Port { get; set; }
    }
}
