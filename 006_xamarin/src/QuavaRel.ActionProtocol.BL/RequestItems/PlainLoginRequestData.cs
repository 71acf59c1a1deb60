/*
 * Holds the inputs of a plain login. It rejects a null login, password or IP and any port outside
 * 0 to 50000, then stores them. PlainLoginSpecificRequestResolver sends Login and Password
 * together in one packet.
 */
using System;

namespace QuavaRel.ActionProtocol.BL.RequestItems
{
    internal class PlainLoginRequestData : ISpecificRequestData
    {
        public PlainLoginRequestData(String login, String password, Int32 port, String ip)
        {

            if (login == null || password == null || ip == null)
            {
                throw new NullReferenceException("Null ref");
            }

            if (port < 0 || port > 50000)
            {
                throw new ArgumentException("Wrong port number");
            }

            Login = login;
            Password = password;
            Port = port;
            Ip = ip;
        }

        public String Login { get; private set; }
        public String Password { get; private set; }
        public String Ip { get; set; }
        public Int32 Port { get; set; }
    }
}
