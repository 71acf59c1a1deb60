/*
 * Builds the answer to a login challenge. It writes the 16 challenge bytes as uppercase two-digit
 * hex, appends the password, and stores the MD5 hash of that ASCII text in Md5 for the
 * challenge-response packet.
 */
using System;
using System.Security.Cryptography;
using System.Text;

namespace QuavaRel.ActionProtocol.BL.RequestItems
{
    internal class LoginChallengeRequestData : ISpecificRequestData
    {
        public LoginChallengeRequestData(String password, byte[] md5)
        {
            if (md5 == null)
            {
                throw new NullReferenceException("Null ref");
            }

            if (md5.Length != 16)
            {
                throw new ArgumentException("Wrong port number");
            }
            /* calc challenge*/
            var startMd5 = string.Empty;
            foreach (byte b in md5)
            {
                // Each byte gives two characters, for example 0x0A becomes "0A", so the prefix is
                // always 32 characters long.
                startMd5 += b.ToString("X2");
            }
            startMd5 += password;
            var md5Encript = MD5.Create();
            var bytes = Encoding.ASCII.GetBytes(startMd5);
            Md5 = md5Encript.ComputeHash(bytes);
        }

        public byte[] Md5 { get; set; }
    }
}
