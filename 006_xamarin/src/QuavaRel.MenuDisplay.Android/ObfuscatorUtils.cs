/*
 * Turns a password into a self-describing string and reverses the process. The string carries a
 * random letter prefix, the AES ciphertext and an encoded password length. The AES key is a copy
 * of the device ID with two bytes replaced by letters stored inside the output, and the IV repeats
 * the first eight prefix characters, so decoding needs the same DeviceId. EncodePasswordString and
 * DecodePasswordString must agree on this layout, and GetPasswordLength reads the length from the
 * tail without decrypting.
 */
using Diagnostic.Core;
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace QuavaRel.DiagnosticApp.Core.Database {

public class ObfuscatorUtils {

    /// <summary>
    /// Shared random source. RandInt locks on it before each read.
    /// </summary>
    private static readonly RandomNumberGenerator _random = RandomNumberGenerator.Create();

    /// <summary>
    /// Returns the 32-byte SHA-256 digest of the UTF-8 bytes of input.
    /// </summary>
    public static byte[] GetHash(string input) {
#pragma warning disable CS0618 // Tür veya üye güncel değil
        HashAlgorithm algorithm = new SHA256Managed();
#pragma warning restore CS0618 // Tür veya üye güncel değil
        return algorithm.ComputeHash(Encoding.UTF8.GetBytes(input), 0, Encoding.UTF8.GetByteCount(input));
    }

    /// <summary>
    /// The output is laid out as seven letters A–Z, then a digit r from 0 to 6 at index 7, then the
    /// Base64 ciphertext. After the ciphertext come two three-character encoded numbers, the key
    /// letter ch2 and one random letter.
    /// </summary>
    public static string EncodePasswordString(string pass) {

        StringBuilder sb = new StringBuilder();

        for (int i = 0; i < 7; i++) {
            sb.Append(RandChar());
        }

        // r picks one of the seven prefix letters to become key byte 3. Appending r as a single
        // digit keeps it at index 7, where DecodePasswordString reads it.
        int r = RandInt(7);
        char ch = sb[r];
        sb.Append(r);

        // Copies DeviceId so the shared array is left unchanged. The key length equals DeviceId's
        // length, which must exceed 13 for the writes below and be a valid AES key size.
        byte[] deviceId = new byte[CommonSingleton.Instance.CommonInterface.DeviceId.Length];

        Array.Copy(CommonSingleton.Instance.CommonInterface.DeviceId, deviceId, CommonSingleton.Instance.CommonInterface.DeviceId.Length);

        char ch2 = RandChar();

        deviceId[3] = (byte)ch;

        deviceId[13] = (byte)ch2;

        byte[] hash = Encoding.UTF8.GetBytes(sb.ToString());

        // The prefix is ASCII, so hash[i % 8] yields its first eight bytes twice. For example, the
        // prefix ABCDEFG3 gives those eight bytes repeated.
        byte[] iv = new byte[16];
        
        for (int i = 0; i < 16; i++) {
            iv[i] = hash[i % 8];
        }

        string result = Convert.ToBase64String(EncryptStringToBytes_Aes(pass, deviceId, iv));

        sb.Append(result);

        // num is between 500 and 999, so it has three digits. last is num minus the password
        // length; for example, num 512 with a 3-character password gives last 509.
        int num = 500 + RandInt(500);

        int last = num - pass.Length;

        sb.Append(ModifyNumber(num));
        sb.Append(ModifyNumber(last));
        sb.Append(ch2);
        sb.Append(RandChar());

        return sb.ToString();
    }
    /// <summary>
    /// Shifts each decimal digit up by 20, turning '0'–'9' into 'D'–'M'. For example, 512 becomes
    /// IEF and 509 becomes IDM.
    /// </summary>
    public static string ModifyNumber(int number) {
        StringBuilder strb = new StringBuilder();
        foreach (char ch in number.ToString().ToCharArray()) {
            strb.Append((char)((byte)ch + (byte)20));
        }
        return strb.ToString();
    }
    /// <summary>
    /// Reverses ModifyNumber by shifting each character down by 20 and parsing the result. A
    /// character outside 'D'–'M' makes int.Parse throw FormatException.
    /// </summary>
    public static int UnModifyNumber(string number) {
        StringBuilder strb = new StringBuilder();
        foreach (char ch in number.ToString().ToCharArray()) {
            strb.Append((char)((byte)ch - (byte)20));
        }
        return int.Parse(strb.ToString());
    }

    public static string DecodePasswordString(string code) {
        // Reads r from index 7, then takes the key letters from index r and from the
        // second-to-last character, rebuilding the encoder's key.
        int r = int.Parse(code[7].ToString());

        char ch = code[r];

        char ch2 = code[code.Length - 2];

        byte[] deviceId = new byte[CommonSingleton.Instance.CommonInterface.DeviceId.Length];

        Array.Copy(CommonSingleton.Instance.CommonInterface.DeviceId, deviceId, CommonSingleton.Instance.CommonInterface.DeviceId.Length);

        deviceId[3] = (byte)ch;

        deviceId[13] = (byte)ch2;

        var hashCode = GetHash(code);
        
        byte[] iv = new byte[16];

        // Rebuilds the IV from the first eight characters of code, matching the encoder's IV built
        // from the same prefix.
        for (int i = 0; i < 16; i++) {
            iv[i] = (byte)code[i % 8];
        }

        // Removes the eight-character prefix and the eight-character tail of two three-character
        // numbers and two letters, leaving the Base64 ciphertext.
        string arg2 = code.Substring(8, code.Length - 8 - 8);

        return ObfuscatorUtils.DecryptStringFromBytes_Aes(Convert.FromBase64CharArray(arg2.ToCharArray(), 0, arg2.Length), deviceId, iv);
    }

    /// <summary>
    /// Reads the two three-character numbers before the last two letters and subtracts them. For
    /// example, IEF and IDM give 512 - 509 = 3.
    /// </summary>
    public static int GetPasswordLength(string str) {
        string str2 = str.Substring(str.Length - 8, 3);
        string str3 = str.Substring(str.Length - 5, 3);
        return UnModifyNumber(str2) - UnModifyNumber(str3);
    }

    private static char RandChar() {
        // 65 plus a value from 0 to 25 yields an uppercase letter A–Z.
        return Convert.ToChar(65 + RandInt(26));
    }

    /// <summary>
    /// Returns 0 when max is zero or less. Otherwise it reduces a random 32-bit value modulo max,
    /// giving a result from 0 to max - 1.
    /// </summary>
    private static int RandInt(int max) {
        if (max <= 0) {
            return 0;
        }
        byte[] buffer = new byte[4];
        lock (_random) {
            _random.GetBytes(buffer);
        }
        return (int)(BitConverter.ToUInt32(buffer, 0) % (uint)max);
    }

    private static string RandomString(int size) {

        StringBuilder builder = new StringBuilder();
        for (int i = 0; i < size; i++) {
            char ch = RandChar();
            builder.Append(ch);
        }
        return builder.ToString();
    }

    /// <summary>
    /// Encrypts the text as UTF-8 with the given key and IV. It throws ArgumentNullException for
    /// null text, or for a null or empty key or IV.
    /// </summary>
    static byte[] EncryptStringToBytes_Aes(string plainText, byte[] Key, byte[] IV) {
        // Check arguments.
        if (plainText == null)
            throw new ArgumentNullException();
        if (Key == null || Key.Length == 0)
            throw new ArgumentNullException();
        if (IV == null || IV.Length == 0)
            throw new ArgumentNullException();

        byte[] encrypted;

        // Create an Aes object

        // with the specified key and IV.

        using (AesManaged aesAlg = new AesManaged()) {
            aesAlg.Key = Key;
            aesAlg.IV = IV;

            // Create an encrytor to perform the stream transform.

            ICryptoTransform encryptor = aesAlg.CreateEncryptor(aesAlg.Key, aesAlg.IV);

            // The default Cipher Mode is CBC and the Padding is PKCS7.

            using (MemoryStream msEncrypt = new MemoryStream()) {
                using (CryptoStream csEncrypt = new CryptoStream(msEncrypt, encryptor, CryptoStreamMode.Write)) {
                    using (StreamWriter swEncrypt = new StreamWriter(csEncrypt)) {
                        swEncrypt.Write(plainText);
                    }
                    // Reading the buffer only after the writer is disposed matters. Disposing the
                    // writer closes the crypto stream and flushes the final padded block.
                    encrypted = msEncrypt.ToArray();
                }
            }
        }

        // Return the encrypted bytes from the memory stream.

        return encrypted;

    }

    /// <summary>
    /// Reverses EncryptStringToBytes_Aes with the same key and IV. Empty ciphertext is rejected up
    /// front, and bytes that do not decrypt cleanly fail while ReadToEnd drains the stream.
    /// </summary>
    static string DecryptStringFromBytes_Aes(byte[] cipherText, byte[] Key, byte[] IV) {
        // Check arguments.
        if (cipherText == null || cipherText.Length <= 0)
            throw new ArgumentNullException();
        if (Key == null || Key.Length <= 0)
            throw new ArgumentNullException();
        if (IV == null || IV.Length <= 0)
            throw new ArgumentNullException();

        // Declare the string used to hold

        // the decrypted text.

        string plaintext = null;

        // Create an Aes object

        // with the specified key and IV.

        using (AesManaged aesAlg = new AesManaged()) {
            aesAlg.Key = Key;
            aesAlg.IV = IV;

            // Create a decrytor to perform the stream transform.
            ICryptoTransform decryptor = aesAlg.CreateDecryptor(aesAlg.Key, aesAlg.IV);

            // Create the streams used for decryption.
            using (MemoryStream msDecrypt = new MemoryStream(cipherText)) {
                using (CryptoStream csDecrypt = new CryptoStream(msDecrypt, decryptor, CryptoStreamMode.Read)) {

                    using (StreamReader srDecrypt = new StreamReader(csDecrypt)) {

                        // Read the decrypted bytes from the decrypting stream
                        // and place them in a string.
                        plaintext = srDecrypt.ReadToEnd();

                    }

                }
            }
        }

        return plaintext;

    }

}

}
