/*
 * Holds the inputs of a challenge login. The constructor rejects a null login, password, IP or
 * writer and any port outside 0 to 50000, then stores the values. The login resolver sends Login,
 * Manufacturer and HaspSerialNumber, and later uses Password and AdditionalMessageWriter to start
 * the challenge request.
 */
using System;

namespace QuavaRel.ActionProtocol.BL.RequestItems
{
    internal class LoginRequestData : ISpecificRequestData
    {
        public LoginRequestData(String login, String password, Int32 port, String ip, UInt16 manufacturer, UInt32 haspSerialNumber, ActionProtocolImpl additionalMessageWriter)
        {

            if (login == null || password == null || ip == null)
            {
                throw new NullReferenceException("Null ref");
            }

            // Both ends are allowed: 0 and 50000 pass, while 50001 throws.
            if (port < 0 || port > 50000)
            {
                throw new ArgumentException("Wrong port number");
            }

            if (additionalMessageWriter == null)
                throw new NullReferenceException();

            Login = login;
            Password = password;
            Port = port;
            Ip = ip;
            Manufacturer = manufacturer;
            HaspSerialNumber = haspSerialNumber;
            AdditionalMessageWriter = additionalMessageWriter;
        }

        public String Login { get; private set; }
        public String Password { get; private set; }
        public String Ip { get; set; }
        public UInt16 Manufacturer { get; set; }
        public UInt32 HaspSerialNumber { get; set; }
        public Int32 Port { get; set; }
        public ActionProtocolImpl  AdditionalMessageWriter { get; private set; }
    }
}
