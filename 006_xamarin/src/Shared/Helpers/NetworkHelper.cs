using System;
using System.Net;

namespace QuavaRel.DiagnosticApp.CoreShared.Helpers
{
    /// <summary>
    /// Network helper.
    /// </summary>
    public class NetworkHelper
    {
        /// <summary>
        /// Determines whether the specified ipAddress is a caldaza wifi IP address.
        /// </summary>
        /// <returns><c>true</c> if the specified ipAddress is a caldaza wifi IP address; otherwise, <c>false</c>.</returns>
        /// <param name="ipAddress">Ip address.</param>
        public static bool IsCaldazaWifiIpAddress(string ipAddress)
        {
            // Plain text prefix test. The trailing dot stops "172.180.x.x" from matching. A null
            // address throws.
            return ipAddress.StartsWith("172.18.");
        }

        /// <summary>
        /// Determines whether this instance is caldaza bbn IP address.
        /// </summary>
        /// <returns><c>true</c> if this instance is caldaza bbn IP address; otherwise, <c>false</c>.</returns>
        public static bool IsCaldazaBbnIpAddress()
        {
            // Resolves the local host name and returns true if any of its addresses has the bbn
            // prefix. Resolution failures propagate to the caller.
            var hostAddresses = Dns.GetHostEntry(Dns.GetHostName());
            bool result = false;
            foreach (IPAddress ipAddress in hostAddresses.AddressList)
            {
                string ip = ipAddress.ToString();
                // |= keeps a single match true for the rest of the loop. An empty address list
                // gives false.
                result |= IsCaldazaBbnIpAddress(ip);
            }
            return result;
        }

        /// <summary>
        /// Determines whether this instance is caldaza bbn IP address the specified ipAddress.
        /// </summary>
        /// <returns><c>true</c> if this instance is caldaza bbn IP address the specified ipAddress; otherwise, <c>false</c>.</returns>
        /// <param name="ipAddress">Ip address.</param>
        public static bool IsCaldazaBbnIpAddress(string ipAddress)
        {
            return ipAddress.StartsWith("172.16.");
        }

        public static bool IsCommunicationError(string error)
        {
            // Case-insensitive exact match against the two error texts. Any other wording is not
            // treated as a communication error.
            return string.Compare("Timeout", error, true) == 0 || string.Compare("Can not connect to server", error, true) == 0;
        }
    }
}
